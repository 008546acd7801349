/*
 * Sizes and optionally positions its own RectTransform from the screen size, the parent's size or
 * a second RectTransform. Fix runs once in Start, then on every frame for the following second,
 * and on every frame while DebugMode is set. Fix starts from the current rect size and overwrites
 * it through the proportional branch, then the Stick block, then the fill flags, so a later step
 * always overrides an earlier one. The final pair is written to sizeDelta.
 */
using UnityEngine;

public class AutoUI : MonoBehaviour
{
    public bool Horizon = true;
    public float Rate = 0.5f;
    public float HRate = 1f;
    /// <summary>
    /// Keeps Update calling Fix until EndFix clears it, one second after Start.
    /// </summary>
    bool fix = true;
    public bool FormParent;
    RectTransform rt;
    public bool StandH;
    public bool Stick;
    public RectTransform StickTransform;
    public float XSnapRate;
    public float YSnapRate;
    public bool WidthAutoFill;
    public bool HeightAutoFill;
    public bool EqualStickWidth;
    public bool EqualStickHeight;
    public bool WidthFillScreen;
    public bool HeightFillScreen;
    public bool FillScreenRestX;
    public bool FillScreenRestY;
    public bool DebugMode;

    void Fix()
    {
        int X = Screen.width; int Y = Screen.height;
        float Width = rt.rect.width;
        float Height = rt.rect.height;
        // With Rate at zero or below, the proportional branch is skipped and the current rect size
        // is the starting value for the overrides below.
        if (Rate > 0)
        {
            if (!StandH)
            {
                // Here height follows width through HRate. For example, a 1920-pixel-wide screen
                // with Rate 0.5 and HRate 1 gives 960 by 960. When Horizon is false, the width is
                // taken from the height instead.
                if (Horizon)
                {
                    if (FormParent)
                    {
                        Width = base.transform.parent.GetComponent<RectTransform>().rect.width * Rate;
                        Height = Width * HRate;
                    }
                    else
                    {
                        Width = X * Rate;
                        Height = Width * HRate;
                    }
                }
                else if (FormParent)
                {
                    Width = base.transform.parent.GetComponent<RectTransform>().rect.height * Rate;
                    Height = Width * HRate;
                }
                else
                {
                    Width = Y * Rate;
                    Height = Width * HRate;
                }
            }
            else if (FormParent)
            {
                Width = base.transform.parent.GetComponent<RectTransform>().rect.width * Rate;
                Height = base.transform.parent.GetComponent<RectTransform>().rect.height * HRate;
            }
            else
            {
                Width = X * Rate;
                Height = Y * HRate;
            }
        }
        if (Stick)
        {
            // Places this rect at the stick target's position, shifted by a fraction of the
            // target's size; XSnapRate 1 moves it one full target width to the right.
            float posx = StickTransform.position.x + StickTransform.rect.width * XSnapRate;
            float posy = StickTransform.position.y + StickTransform.rect.height * YSnapRate;
            rt.position = new Vector2(posx, posy);
            if (WidthAutoFill)
            {
                Width = X - StickTransform.rect.width;
            }

            if (HeightAutoFill)
            {
                Height = Y - StickTransform.rect.height;
            }
            // The equal-size flags come after the auto-fill flags, so they win when both are set.
            if (EqualStickHeight)
            {
                Height = StickTransform.rect.height;
            }
            if (EqualStickWidth)
            {
                Width = StickTransform.rect.width;
            }
        }

        if (WidthFillScreen)
        {
            Width = X;
        }
        if (HeightFillScreen)
        {
            Height = Y;
        }
        // Uses the position just set by Stick when Stick is on, so the width reaches from that
        // point to the screen's right edge.
        if (FillScreenRestX)
        {
            Width = (X - rt.position.x);
        }
        if (FillScreenRestY)
        {
            Height = (Y - rt.position.y);
        }
        // sizeDelta equals the rect size only when the anchors meet at a point.
        rt.sizeDelta = new Vector2(Width, Height);
    }
    void Start()
    {
        
        rt = gameObject.GetComponent<RectTransform>();
        Fix();
        Invoke("EndFix", 1f);
    }
    void EndFix()
    {
        fix = false; CancelInvoke("EndFix");
    }
    void Update()
    {
        if (DebugMode)
        {
            Fix();
        }
        if (fix)
        {
            Fix();
        }
    }
}
