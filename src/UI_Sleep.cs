/*
 * Shows a sleep panel that previews how health and the sleep value will change for the chosen
 * number of hours, and then carries out the sleep. GoSleep hides the panel and darkens the screen.
 * After one second it starts lg repeating every 0.01 s, and each lg call stands for one game
 * minute. The run stops itself once sleeptime hours have passed and resets sleeptime to 1. Uptime
 * and DownTime change sleeptime, which every Update reads.
 */
using UnityEngine;
using UnityEngine.UI;

//睡眠
public class UI_Sleep : MonoBehaviour
{
    public GameObject sleepui;
    public Text detail;
    /// <summary>
    /// Hours to sleep. DownTime keeps it at least 1, and Uptime sets no upper bound.
    /// </summary>
    private int sleeptime = 1;
    void Update()
    {
        string neirong = string.Empty;
        neirong += "\n";
        neirong += "睡眠时间：" + sleeptime;
        neirong += "\n";
        neirong += "当前生命值：" + PL.me.bcs.Heath;
        neirong += "\n";
        // The preview adds 20 health per hour, capped at MaxHeath. For example, Heath 50, max 100
        // and 3 hours give 50 + 60 = 110, which is shown as 100.
        if (PL.me.bcs.Heath + 20 * sleeptime > PL.me.bcs.MaxHeath())
            neirong += "睡眠后将恢复至：" + PL.me.bcs.MaxHeath();
        else
            neirong += "睡眠后将恢复至：" + (PL.me.bcs.Heath + 20 * sleeptime);
        neirong += "\n";
        neirong += "当前疲劳值：" + PL.me.bcs.sleep.ToString("00");
        neirong += "\n";
        if (PL.me.bcs.sleep + 10 * sleeptime > 100)
            neirong += "睡眠后将恢复至：100";
        else
            neirong += "睡眠后将恢复至：" + (PL.me.bcs.sleep + 10 * sleeptime).ToString("00");
        neirong += "\n";
        neirong += "\n";
        neirong += "\n";
        neirong += "\n";
        neirong += "\n";
        neirong += "\n";
        neirong += "\n";
        neirong += "\n";
        detail.text = neirong;
    }

    public void GoSleep()
    {
        sleepui.SetActive(false);
        // Invoke runs on scaled time, so timeScale is set back to 1 for the delayed and repeating
        // calls to fire.
        Time.timeScale = 1;
        BLACKFLASH.Drak();
        Invoke("wg", 1);
    }

    private float xsleep = 0;
    void wg()
    {
        InvokeRepeating("lg", 0, 0.01f);
        xsleep = 0;
        CancelInvoke("wg");
    }

    void lg()
    {
        // Each step is capped as it is added, so neither value passes its maximum.
        if (PL.me.bcs.sleep > 100)
            PL.me.bcs.sleep = 100;
        else
            PL.me.bcs.sleep = System.Math.Min(PL.me.bcs.sleep + 10 / 60f, 100);
        if (PL.me.bcs.Heath > PL.me.bcs.MaxHeath())
            PL.me.bcs.Heath = PL.me.bcs.MaxHeath();
        else
            PL.me.bcs.Heath = System.Math.Min(PL.me.bcs.Heath + 20 / 60f, PL.me.bcs.MaxHeath());
        PL.me.bcs.drink -= 12 / 60f;
        PL.me.bcs.eat -= 8 / 60f;
        if (PL.me.bcs.eat < 0)
            PL.me.bcs.eat = 0;
        if (PL.me.bcs.drink < 0)
            PL.me.bcs.drink = 0;

        //恢复体力值
        PL.me.bcs.Stamina = PL.me.bcs.MaxStamina();

        PL.time = PL.time.AddMinutes(1);
        xsleep += 1 / 60f;
        // xsleep grows by 1/60 per call, so 3 hours take about 180 calls and advance PL.time by
        // about 180 minutes.
        if (xsleep >= sleeptime)
        {
            sleeptime = 1;
            BLACKFLASH.Light();
            CancelInvoke("lg");
        }
    }

    public void Uptime()
    {
        sleeptime++;
    }
    public void DownTime()
    {
        sleeptime--;
        if (sleeptime < 1)
        {
            sleeptime = 1;
        }
    }

}
