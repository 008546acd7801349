/*
 * On-screen and keyboard buttons that write shared static flags, which other scripts read each
 * frame. A, B and C stay true while held; E is a one-shot pulse. The keys A, LeftShift, S and E
 * map to A, B, C and E, and pointer events map through each instance's key field. E_TAB raises E
 * for 0.1 s and then refuses more pulses until the button or key is released, so holding E
 * triggers one interaction.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MUBTN : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public enum KEY
    {
        A,
        B,
        C,
        E
    }

    /// <summary>
    /// Static so that movement, attack and interaction code can read them without a reference to a
    /// button.
    /// </summary>
    public static bool A;
    public static bool B;
    public static bool C;
    public static bool E;

    public KEY key;

    private bool ecanbetab = true;//是否可以敲击按钮E

    private void Start()
    {
        // Every instance's Start clears all four flags, so no held state carries over from an
        // earlier scene.
        A = false;
        B = false;
        C = false;
        E = false;

    }
    /// <summary>
    /// Runs on every instance, so the keyboard is polled once per button each frame; the writes
    /// give the same result however many times they repeat.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            E_TAB();
        }

        if (Input.GetKeyUp(KeyCode.E))
        {
            ecanbetab = true;
        }

        if (Input.GetKeyDown(KeyCode.A))
        {
            A = true;
        }

        if (Input.GetKeyUp(KeyCode.A))
        {
            A = false;
        }

        if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            B = true;
        }

        if (Input.GetKeyUp(KeyCode.LeftShift))
        {
            B = false;
        }

        if (Input.GetKeyDown(KeyCode.S))
        {
            C = true;
        }

        if (Input.GetKeyUp(KeyCode.S))
        {
            C = false;
        }

    }

    public void OnPointerUp(PointerEventData eventData)
    {
        switch (key)
        {
            case KEY.A:
                A = false;
                break;
            case KEY.B:
                B = false;
                break;
            case KEY.C:
                C = false;
                break;
            case KEY.E:
                ecanbetab = true;
                break;
        }

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        switch (key)
        {
            case KEY.A:
                A = true;
                break;
            case KEY.B:
                B = true;
                break;
            case KEY.C:
                C = true;
                break;
            case KEY.E:
                E_TAB();
                break;
        }

    }

    private void E_TAB()
    {
        if (ecanbetab == true)
        {
            CancelInvoke("Eunact");
            E = true;
            // Clears E after 0.1 s; the CancelInvoke above drops any pending clear left from an
            // earlier pulse.
            Invoke("Eunact", 0.1f);
            ecanbetab = false;
        }
    }
    private void Eunact()
    {
        E = false;
        CancelInvoke("Eunact");
    }

}
