/*
 * Same child wiring and 0.5 s hit cooldown as AI_HUMAN, but with Data.weapon entry 6, BuildZB
 * instead of BuildHM, no AEX child, and NoFriendly forced on. Here AINav and the death check run
 * from Update, once per frame. On death, when the last hate source's sprite object is named PL,
 * PL.me receives material 11 items as well as the experience.
 */
using UnityEngine;

public class AI_Zombie : MonoBehaviour {
    public int AILEVEL = 0;
    //基础系统，需要外部访问
    public BasicControlSystem bcs = new BasicControlSystem();
    private Transform blood;
    private AINav AI = new AINav();
    private RoitAtk roit;
    private bool canbecut = true;
    private GameObject back;
    // Use this for initialization
    void Start()
    {
        PublicResources.LoadResources();
        back = transform.FindChild("back").gameObject;
        back.SetActive(false);
        roit = transform.FindChild("ROIT").GetComponent<RoitAtk>();
        blood = transform.FindChild("BLOOD");
        bcs.rig = GetComponent<Rigidbody2D>();
        bcs.sr = gameObject.GetComponent<SpriteRenderer>();
        bcs.sr_head = transform.FindChild("HEAD").GetComponent<SpriteRenderer>();
        bcs.sr_roit = transform.FindChild("ROIT").GetComponent<SpriteRenderer>();
        bcs.BuildZB();
        bcs.audioX = transform.FindChild("AS").GetComponent<AudioSource>();
        bcs.ai = AI;
        bcs.weapon = Data.weapon[6];
        roit.bcs = bcs;
        roit.iszombie=true;
        AI.AILevel = AILEVEL;
        AI.Start(transform, bcs, blood);
        AI.BlockLayer = gameObject.layer;
        // These two are fixed in code; this class exposes no inspector fields for them.
        AI.NoFriendly = true;
        AI.Friendly = false;
        blood.gameObject.SetActive(false);
    }
    //受击方法
    public void Hit(float atk, BasicControlSystem Hate)
    {
        if (canbecut)
        {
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
    void Update()
    {
        AI.Update();
        if (bcs.Heath <= 0)
        {
            HideBlood();
            // Destroy takes effect at the end of the frame, so the drop and experience below still
            // run in this call.
            Destroy(gameObject);
            // count is 1 or 2, since the int overload excludes the maximum 3.
            int count = UnityEngine.Random.Range(1, 3);
            if (AI.hate != null)
            {
                if (AI.hate.sr.gameObject.name == "PL")
                {
                    PL.me.bcs.IS.AddItem(ItemSystem.MATERIAL, 11, count);
                    PL.Exp += bcs.Exp();
                }
            }
        }
    }
}
