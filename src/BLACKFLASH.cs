/*
 * Full-screen fade. The static Drak and Light choose a direction, and each frame Update moves the
 * black Image's alpha toward 1 or 0 by Time.deltaTime, so a full fade lasts one second. isflashing
 * reports a fade in progress and isDark reports alpha at 1. These statics are shared by every
 * instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class BLACKFLASH : MonoBehaviour {
    public Image flash;
    static bool dark=false;
    static bool lighten=false;
    public static bool isflashing = false;
    public static bool isDark = false;
    public static void Drak()
    {
        dark = true;
        lighten = false;
    }
    public static void Light()
    {
        lighten = true;
        dark = false;
    }
    void Update () {
        float f = flash.color.a;
        isflashing = false;
        if(lighten)
        {
            isflashing = true;
            dark=false;
            f -= Time.deltaTime;
            if(f<0)
            {
                f = 0;
                lighten = false;
                isflashing = false;
            }
            flash.color = new Color(0,0,0,f);
        }
        if(dark)
        {
            isflashing = true;
            lighten=false;
            f += Time.deltaTime;
            if(f>1)
            {
                f = 1;
                dark = false;
                isflashing = false;
            }
            flash.color = new Color(0, 0, 0, f);
        }
        // isDark is checked after any fade step, so it turns true in the same frame alpha reaches
        // 1.
        if(f>=1)
        {
            isDark = true;
        }else
        {
            isDark=false;
        }
    }

}
