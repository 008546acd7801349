/*
 * Door that moves the player to Target when E is pressed inside its trigger, optionally only while
 * the player faces FaceRequied. The move runs as a timed chain: the player freezes and the screen
 * fades to dark; after 1 s STEPONE sets the lighting preferences and moves the player and camera;
 * 0.5 s later STEPTWO fades back in; and 0.5 s later STEP3 unfreezes the player, about 2 s in all.
 */
using UnityEngine;

public class Teleport : MonoBehaviour
{
    public bool Noface;
    public Face FaceRequied;
    private AudioSource audios;
    public Transform Target;
    public bool LightType;
    public bool Alwaysdark;
    private bool inside = false;

    private void Start()
    {
        audios = GetComponent<AudioSource>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only an object named PL sets inside; other bodies passing through are ignored.
        if (collision != null && collision.gameObject.name == "PL")
        {
            inside = true;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision != null && collision.gameObject.name == "PL")
        {
            inside = false;
        }
    }

    private void STEPONE()
    {
        // LightType and Alwaysdark become the player's lighting preferences at the destination.
        PL.AlwaysLight = LightType;//黑暗偏好
        PL.Dark = Alwaysdark;
        PL.me.transform.position = Target.position;
        // Snaps the camera to the player instead of letting PL's easing pan across the map; z is
        // set to -1.
        Camera.main.transform.position = new Vector3(PL.me.transform.position.x, PL.me.transform.position.y, -1);
        Invoke("STEPTWO", 0.5f);
        CancelInvoke("STEPONE");
    }

    private void STEPTWO()
    {
        BLACKFLASH.Light();
        Invoke("STEP3", 0.5f);
        CancelInvoke("STEPTWO");
    }

    private void STEP3()
    {
        PL.me.Freeze = false;
        CancelInvoke("STEP3");
    }

    private void Update()
    {
        if (inside == true && MUBTN.E)
        {
            // Cleared as a teleport starts so a single E press starts only one; a press with the
            // wrong facing leaves the door ready.
            if (Noface == true)
            {
                inside = false;
                PL.me.Freeze = true;
                BLACKFLASH.Drak();
                Invoke("STEPONE", 1f);
                audios.Play();
            }
            else if (PL.me.bcs.face == FaceRequied)
            {
                inside = false;
                PL.me.Freeze = true;
                BLACKFLASH.Drak();
                Invoke("STEPONE", 1f);
                audios.Play();
            }
        }
    }
}
