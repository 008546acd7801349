/*
 * Cooking station that works through a queue of Cooking orders one at a time against the game
 * clock PL.time. Update starts the first waiting order, or advances the first order in progress by
 * computing its remaining minutes and a progress bar, and marks it Finish when time runs out;
 * finished orders are skipped. Each state change refreshes the UI_COOK panel, and pressing E
 * nearby opens that panel with this station as the current one.
 */
using System.Collections.Generic;
using UnityEngine;

//Cooking 类，记录烹饪进度。
public class Cooking
{
    /// <summary>
    /// States are compared by string value, so State must hold exactly one of these three labels.
    /// </summary>
    public static string None = "等待烹调";
    public string State = None;

    public static string isCooking = "烹调中";

    public static string Finish = "完成";

    public int CDid;
    public float lefttime;
    public System.DateTime start;

    public void Cook(int cookid)
    {
        CDid = cookid;
    }

    /// <summary>
    /// CDid indexes Data.Cooks; the recipe's Fid is the food produced.
    /// </summary>
    public int FoodID()
    {
        return Data.Cooks[CDid].Fid;
    }
}

public class NPC_COOK : UI_Show
{
    public List<Cooking> CookList = new List<Cooking>();

    public Sprite Light;
    public Sprite Dark;
    private SpriteRenderer sr;
    private GameObject back;//黑底
    private Transform blood;

    private void Start()
    {
        back = transform.FindChild("back").gameObject;
        back.SetActive(false);
        blood = transform.FindChild("BLOOD");
        blood.gameObject.SetActive(false);

        sr = GetComponent<SpriteRenderer>();

    }

    public override void showx()
    {
        base.showx();
        TimeCtrl.GameContinue();
        UI_COOK.now = this;

    }

    private void Update()
    {
        // MUBTN.E stays true for 0.1 s; clearing inside stops the panel from reopening on every
        // frame of that pulse.
        if (inside == true && MUBTN.E)
        {
            inside = false;

            showx();
        }
        //遍厉烹调列表。
        if (CookList.Count > 0)
        {
            // Finished entries fall through to the else branch and the loop continues. The first
            // waiting or cooking entry ends the scan with break, so entries later in the list wait
            // their turn.
            for (int i = 0; i < CookList.Count; i++)
            {
                //查询每一个，如果是等待烹调则开始烹调，什么也不做输出。
                if (CookList[i].State == Cooking.None)
                {
                    CookList[i].State = Cooking.isCooking;
                    GameObject.Find("MUUI").GetComponent<UI_COOK>().Updata_Lpp();
                    // The start time is the in-game clock, which PL advances 30 seconds per real
                    // second.
                    CookList[i].start = PL.time;
                    break;
                }
                //如果是烹调中则计算剩余时间。
                else if (CookList[i].State == Cooking.isCooking)
                {
                    back.SetActive(true);
                    blood.gameObject.SetActive(true);
                    sr.sprite = Light;

                    System.TimeSpan elapsed = PL.time - CookList[i].start;

                    // Example: recipe time 30 with 12.7 minutes elapsed gives lefttime 30 − 12 =
                    // 18 and a bar rate of 12.7/30 ≈ 0.42; it finishes at 30 game minutes, about
                    // 60 real seconds at normal time scale.
                    CookList[i].lefttime = Data.Cooks[CookList[i].CDid].time - (int)elapsed.TotalMinutes;

                    float rate = (float)elapsed.TotalMinutes / Data.Cooks[CookList[i].CDid].time;

                    blood.localScale = new Vector3(rate, 1, 1);

                    //如果剩余时间到了则完成烹调。
                    if (CookList[i].lefttime <= 0)
                    {
                        CookList[i].State = Cooking.Finish;
                        GameObject.Find("MUUI").GetComponent<UI_COOK>().Updata_Lpp();
                    }
                    break;
                }
                else
                {
                    back.SetActive(false);
                    blood.gameObject.SetActive(false);
                    sr.sprite = Dark;
                }
            }
        }
        else
        {
            back.SetActive(false);
            blood.gameObject.SetActive(false);
        }
    }
}
