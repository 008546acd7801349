/*
 * Wires a character's child objects (HEAD, ROIT, AEX, AMMOR, HAMMER, AS, BLOOD, back) into its own
 * BasicControlSystem and AINav, then runs the AINav every physics step. Start fills in bcs before
 * AI.Start receives it, and hands the same bcs to the ROIT and AEX children. Hit is the entry
 * point attackers such as Aex call: it forwards damage to bcs.Hit with the attacker as source and
 * shows the health bar for 5 seconds. FixedUpdate removes the object once bcs.Heath is zero or
 * less.
 */
using UnityEngine;

public class AI_HUMAN : MonoBehaviour {
    public int AILEVEL=0;
    //基础系统，需要外部访问
    public BasicControlSystem bcs = new BasicControlSystem();
    public bool NoFriendly;
    public bool Friendly;
    private Transform blood;
    private AINav AI = new AINav();
    private RoitAtk roit;
    private Aex aex;
    private bool canbecut=true;
    private GameObject back;
    public int weapon_id=0;
    public int headid;
    public Color bodycolor;
    // Use this for initialization
    void Start()
    {
        PublicResources.LoadResources();
        back = transform.FindChild("back").gameObject;
        back.SetActive(false);
        roit = transform.FindChild("ROIT").GetComponent<RoitAtk>();
        aex = transform.FindChild("AEX").GetComponent<Aex>();
        blood = transform.FindChild("BLOOD");
        bcs.rig = GetComponent<Rigidbody2D>();
        bcs.sr= gameObject.GetComponent<SpriteRenderer>();
        bcs.sr_ammor = transform.FindChild("AMMOR").GetComponent<SpriteRenderer>();
        bcs.sr_hammer = transform.FindChild("HAMMER").GetComponent<SpriteRenderer>();
        bcs.sr_head=transform.FindChild("HEAD").GetComponent<SpriteRenderer>();
        bcs.sr_roit=transform.FindChild("ROIT").GetComponent<SpriteRenderer>();
        bcs.sr_round=transform.FindChild("AEX").GetComponent<SpriteRenderer>();
        bcs.BuildHM(bodycolor,headid);
        bcs.audioX = transform.FindChild("AS").GetComponent<AudioSource>();
        bcs.ai = AI;
        // weapon_id picks the Data.weapon entry and is set from the inspector.
        bcs.weapon = Data.weapon[weapon_id];
        roit.bcs = bcs;
        aex.bcs = bcs;
        AI.AILevel = AILEVEL;
        AI.Start(transform, bcs, blood);
        // BlockLayer, NoFriendly and Friendly are assigned after AI.Start, so AI.Start itself
        // still sees their earlier values.
        AI.BlockLayer = gameObject.layer;
        AI.NoFriendly = NoFriendly;
        AI.Friendly = Friendly;
        blood.gameObject.SetActive(false);
    }
    //受击方法
    public void Hit(float atk,BasicControlSystem Hate)
    {
        if (canbecut)
        {
            // canbecut drops for 0.5 s, so further triggers in that window deal no damage;
            // CancelInvoke restarts the 5 s bar timer on each accepted hit.
            canbecut = false;
            Invoke("resetcut", 0.5f);
            CancelInvoke("HideBlood");
            bcs.Hit(atk, Hate);
            blood.gameObject.SetActive(true);
            back.SetActive(true);
            Invoke("HideBlood", 5f);
        }
    }
    void resetcut()
    {
        canbecut = true;
        CancelInvoke("resetcut");
    }
    void HideBlood()
    {
        blood.gameObject.SetActive(false);
        back.SetActive(false);
    }

    //状态更新
    void FixedUpdate()
    {
        AI.Update();
        // Death is checked every physics step after the AI update. Experience goes only to the
        // object named "PL" that it holds a grudge against, once.
        if(bcs.Heath<=0)
        {
            HideBlood();
            Destroy(gameObject);
            // Destroy waits for the end of the frame; disabling stops the later physics steps of
            // this frame from paying the experience again.
            enabled = false;
            if (AI.hate != null)
            {
                if (AI.hate.sr.gameObject.name == "PL")
                {
                    PL.Exp += bcs.Exp();
                }
            }
        }
    }
}
