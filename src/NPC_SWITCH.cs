/*
 * Shows or hides an object according to a global flag in Data.Switches. When the flag is true the
 * collider, sprite and every child are enabled; otherwise all are disabled. Start applies the flag
 * once, and Update applies it again only when it differs from the cached switch_state, so other
 * code can toggle the object just by changing Data.Switches.
 */
using UnityEngine;

public class NPC_SWITCH : MonoBehaviour
{
    public int Switch_ID;
    private Collider2D c2d;
    private SpriteRenderer sr;
    /// <summary>
    /// Last applied flag value, kept so Update can detect a change.
    /// </summary>
    private bool switch_state;

    private void Start()
    {
        c2d = GetComponent<Collider2D>();
        sr = GetComponent<SpriteRenderer>();
        if (Data.Switches[Switch_ID] == true)
        {
            c2d.enabled = true;
            sr.enabled = true;
            foreach (Transform t in transform)
            {
                t.gameObject.SetActive(true);
            }
        }
        else
        {
            c2d.enabled = false;
            sr.enabled = false;
            foreach (Transform t in transform)
            {
                t.gameObject.SetActive(false);
            }

        }

        switch_state = Data.Switches[Switch_ID];
    }

    void Update()
    {
        // Compares against the cached value so components are not rewritten every frame.
        if (switch_state != Data.Switches[Switch_ID])
        {
            if (Data.Switches[Switch_ID] == true)
            {
                c2d.enabled = true;
                sr.enabled = true;
                foreach (Transform t in transform)
                {
                    t.gameObject.SetActive(true);
                }
            }
            else
            {
                c2d.enabled = false;
                sr.enabled = false;
                foreach (Transform t in transform)
                {
                    t.gameObject.SetActive(false);
                }

            }

            switch_state = Data.Switches[Switch_ID];
        }
    }
}
