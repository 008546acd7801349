/*
 * Refining station built the same way as the cooking station. Facting orders are processed in list
 * order against PL.time: the first waiting one is started, the first in-progress one gets its
 * remaining time and progress bar updated, and it becomes Finish at zero. Each change refreshes
 * the UI_Factory panel, which E opens with this station set as UI_Factory.now.
 */
using System.Collections.Generic;
using UnityEngine;

//Facting 类，记录精炼进度。
public class Facting
{
    /// <summary>
    /// States are compared by string value, so State must be exactly one of these labels.
    /// </summary>
    public static string None = "等待精炼";
    public string State = None;

    public static string isfacting = "精炼中";

    public static string Finish = "完成";

    public int Fid;
    public float lefttime;
    public System.DateTime start;

    public void Fact(int id)
    {
        Fid = id;
    }

    /// <summary>
    /// Fid indexes Data.Factory; the entry's Mid is the material produced.
    /// </summary>
    public int MtID()
    {
        return Data.Factory[Fid].Mid;
    }
}

public class NPC_FACTORY : UI_Show
{
    public List<Facting> FactList = new List<Facting>();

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
        UI_Factory.now = this;
    }

    private void Update()
    {
        if (inside == true && MUBTN.E)
        {
            // Cleared so the 0.1 s E pulse opens the panel once.
            inside = false;

            showx();
        }

        //遍厉精炼列表。
        if (FactList.Count > 0)
        {
            // Skips finished entries and stops at the first waiting or refining one, so only one
            // order makes progress at a time.
            for (int i = 0; i < FactList.Count; i++)
            {
                //查询每一个，如果是等待精炼则开始精炼，什么也不做输出。
                if (FactList[i].State == Facting.None)
                {
                    FactList[i].State = Facting.isfacting;
                    GameObject.Find("MUUI").GetComponent<UI_Factory>().Updata_Lpp();
                    FactList[i].start = PL.time;
                    break;
                }
                //如果是精炼中则计算剩余时间。
                else if (FactList[i].State == Facting.isfacting)
                {
                    back.SetActive(true);
                    blood.gameObject.SetActive(true);

                    sr.sprite = Light;

                    System.TimeSpan elapsed = PL.time - FactList[i].start;

                    // Example: refine time 20 with 5.5 minutes elapsed gives lefttime 20 − 5 = 15
                    // and a bar rate of 0.275.
                    FactList[i].lefttime = Data.Factory[FactList[i].Fid].time - (int)elapsed.TotalMinutes;

                    float rate = (float)elapsed.TotalMinutes / Data.Factory[FactList[i].Fid].time;

                    blood.localScale = new Vector3(rate, 1, 1);

                    //如果剩余时间到了则完成精炼。
                    if (FactList[i].lefttime <= 0)
                    {
                        FactList[i].State = Facting.Finish;
                        GameObject.Find("MUUI").GetComponent<UI_Factory>().Updata_Lpp();
                    }
                    break;
                }
                else
                {
                    // A finished entry sets the idle look, but an in-progress entry later in the
                    // same pass switches it back to Light.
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
