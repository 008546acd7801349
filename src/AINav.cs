/*
 * Runs one AI character each frame. Start raises the controlled BasicControlSystem's stats by
 * difficulty and fills health and stamina. Update then refreshes the health bar, handles death,
 * and otherwise chooses between wandering, chasing and attacking. RayserDect finds targets by
 * casting one ray per call, along a direction that walks round the edge of a square, so a full
 * sweep takes many frames. A hit on layer 8, 9 or 11 becomes hate, and AtkState steers toward it
 * and attacks. The shared way vector carries the heading between AtkState, the chase branches and
 * RandomMove.
 */
using UnityEngine;
//计算射线
public class AINav 
{
    /// <summary>
    /// When true, giving up on a target never sets Friendly.
    /// </summary>
    public bool NoFriendly = false;
    /// <summary>
    /// While true, Update skips ray detection and wanders; this class only ever sets it to true.
    /// </summary>
    public bool Friendly;
    private Transform transform;
    private BasicControlSystem bcs;
    private Transform blood;
    /// <summary>
    /// Layer left out of the detection ray; a target that moves onto this layer is dropped in
    /// Update.
    /// </summary>
    public int BlockLayer;
    public int AILevel;
    /// <summary>
    /// Current target; kept until it dies, moves onto BlockLayer or is dropped at range in Update.
    /// </summary>
    public BasicControlSystem hate;
    /// <summary>
    /// Time of the last wandering-direction pick; starts at 0.
    /// </summary>
    private float Rtime;
    /// <summary>
    /// Heading shared by AtkState, the chase branches and RandomMove.
    /// </summary>
    private Vector2 way;
    private float ix=-1f;
    private float iy = -1f;
    /// <summary>
    /// Starting at 100 makes the first RayserDect call jump from step 0 to step 1 with iyt = 5.
    /// </summary>
    private int iyt = 100;
    private int ixt=100;
    /// <summary>
    /// Reset each Update so AtkState acts at most once per frame.
    /// </summary>
    private bool atk;
    /// <summary>
    /// Scan edge: 0 walks y = +5 with x rising, 1 walks x = +5 with y falling, 2 walks y = -5 with
    /// x falling, 3 walks x = -5 with y rising.
    /// </summary>
    private int step = 0;
    /// <summary>
    /// Stats rise before Heath and Stamina are set, so the maxima include the boost; e.g. AILevel 2
    /// at HardLevel 3 adds 6 to each of the six stats.
    /// </summary>
    public void Start(Transform t,BasicControlSystem AIbcs,Transform AIBlood)
    {
        transform = t;
        bcs = AIbcs;
        blood = AIBlood;
        bcs.sps += AILevel*PL.HardLevel;
        bcs.spa += AILevel * PL.HardLevel;
        bcs.spc += AILevel * PL.HardLevel;
        bcs.spi += AILevel * PL.HardLevel;
        bcs.spl += AILevel * PL.HardLevel;
        bcs.spe += AILevel * PL.HardLevel;
        bcs.Heath = bcs.MaxHeath();
        bcs.Stamina = bcs.MaxStamina();
    }
    /// <summary>
    /// seeking is true when the ray hits the current target, or, with no target, any collider on
    /// layer 8, 9 or 11.
    /// </summary>
    private void RayserDect(out bool seeking)//搜索到敌人返回ture
    {
        seeking = false;
        RaycastHit2D hit = new RaycastHit2D();
        //计算点位
        switch (step)
        {
            // Each step moves one unit along its edge and hands over past the corner; e.g. in step
            // 1 with iyt = 3 the next point is (5, 2), giving direction (1, 0.4).
            case 0:
                ixt = ixt + 1;
                iyt = 5;
                if (ixt > 5)
                {
                    step = 1;
                    iyt = 5;
                }
                break;
            case 1:
                iyt = iyt - 1;
                ixt = 5;
                if (iyt < -5)
                {
                    step = 2;
                    ixt = 5;
                }
                break;
            case 2:
                ixt = ixt - 1;
                iyt = -5;
                if (ixt < -5)
                {
                    step = 3;
                    ixt = -5;
                }
                break;
            case 3:
                iyt = iyt + 1;
                ixt = -5;
                if (iyt > 5)
                {
                    step = 0;
                    iyt = -5;
                }
                break;
        }
        ix = ixt / 5f;
        iy = iyt / 5f;
        // Only directions within 65 degrees of way are cast, a 130-degree cone around the heading;
        // other points just advance the scan.
        Vector2 DW = new Vector2(ix, iy);
        //求夹角、
        if (Vector2.Angle(way, DW) < 65)
        {
            // The mask keeps every layer except BlockLayer, and the ray reaches 8 units.
            hit = Physics2D.Raycast(transform.position, DW, 8f, ~(1 << BlockLayer) | 0);//进行探测
            if (hit.collider != null)
            {
                BasicControlSystem target = new BasicControlSystem();
                // With a target locked, only a hit on that target's own object counts; other
                // creatures in view are ignored.
                if (hate != null)
                {
                    if (hate.sr.gameObject == hit.collider.gameObject)
                    {
                        switch (hit.collider.gameObject.layer)
                        {
                            case 8:
                                target = hit.collider.gameObject.GetComponent<PL>().bcs;
                                AtkState(target);
                                seeking = true;
                                break;
                            case 9:
                                target = hit.collider.gameObject.GetComponent<AI_HUMAN>().bcs;
                                AtkState(target);
                                seeking = true;
                                break;
                            case 11:
                                target = hit.collider.gameObject.GetComponent<AI_Zombie>().bcs;
                                AtkState(target);
                                seeking = true;
                                break;
                        }
                    }
                }
                else
                {
                    // With no target, the first creature hit on layer 8, 9 or 11 becomes hate;
                    // hits on other layers do nothing.
                    switch (hit.collider.gameObject.layer)
                    {
                        case 8:
                            target = hit.collider.gameObject.GetComponent<PL>().bcs;
                            AtkState(target);
                            hate = target;
                            seeking = true;
                            break;
                        case 9:
                            target = hit.collider.gameObject.GetComponent<AI_HUMAN>().bcs;
                            AtkState(target);
                            hate = target;
                            seeking = true;
                            break;
                        case 11:
                            target = hit.collider.gameObject.GetComponent<AI_Zombie>().bcs;
                            AtkState(target);
                            hate = target;
                            seeking = true;
                            break;
                    }
                }

            }
        } 
    }
    public void Update()
    {
        // Distance to hate, left at 10, above the 5-unit chase range, when there is no target.
        float ss = 10f;
        if (hate != null)
        {
            if (hate.Heath <= 0)
            {
                hate = null;
                if (!NoFriendly) { Friendly = true; }
              
            }
            else
            {
                ss = DustMath.Dis(hate.sr.transform.position, transform.position);
                // A target that moves onto BlockLayer is released as if out of range.
                if (hate.sr.gameObject.layer == BlockLayer)
                { hate = null; ss = 10f; if (!NoFriendly) { Friendly = true; } }
            }
        }
        atk = false;
        // Health ratio scales the bar's x; e.g. 30 of 120 health gives 0.25.
        float t = bcs.Heath / bcs.MaxHeath();
        blood.localScale = new Vector3(t, 1, 1);
        // Death turns attacks off, sets OutCtrl and hides the bar.
        if (t <= 0)//死亡
        {
            bcs.Atk(way,false);
            bcs.OutCtrl = true;
            blood.gameObject.SetActive(false);
        }
        else//行动
        {
            bcs.AutoHeal();
            bcs.AutoJZ();
            bool Get = false;
            // Friendly forces ss to 9, which falls into the wandering branch below.
            if (Friendly) { ss = 9; Get = false; }
            else { RayserDect(out Get); } 
            if (Get == false)
            {
                // Reached whenever this frame's single ray found nothing.
                bcs.Atk(way, false);//停止攻击,因为只有真正被激怒才攻击
                if (ss > 5)
                {
                    RandomMove();
                    hate = null;
                    if(!NoFriendly){ Friendly = true; }
                }
                else if (ss > 2.5f)
                {
                    // Between 2.5 and 5 units the chase goes on only while a component of
                    // MUWAY.value lies beyond ±0.5; otherwise the target is dropped.
                    if (MUWAY.value.x > 0.5f || MUWAY.value.x < -0.5f || MUWAY.value.y > 0.5f || MUWAY.value.y < -0.5f)
                    {
                        way = hate.sr.gameObject.transform.position - transform.position;
                        way = DustMath.ClampVector(way, 1f);
                        bcs.Move(way, 2.5f);
                    }
                    else { RandomMove(); hate = null; if (!NoFriendly) { Friendly = true; } }
                }
                else if (ss <= 2.5f)
                {
                    // Within 2.5 units the AI keeps closing in without a fresh ray hit.
                    if (hate != null)
                    {
                        way = hate.sr.gameObject.transform.position - transform.position;
                        way = DustMath.ClampVector(way, 1f);
                        bcs.Move(way, 2.5f);
                    }
                    else{ if (!NoFriendly) { Friendly = true; }}
                }
            }
            else
            {
                // AtkState has just aimed way at the target, and RandomMove keeps that heading
                // unless 3 seconds have passed, so the AI mostly keeps moving toward it at speed
                // 2.
                RandomMove();
            }
        }
    }
    private void RandomMove()
    {
        //随机移动
        float Rx = UnityEngine.Random.Range(-0.6f, 0.6f);
        float Ry = UnityEngine.Random.Range(-0.6f, 0.6f);
        // Components are drawn from [-0.6, 0.6] on every call but used only when more than 3
        // seconds have passed since the last pick.
        if (Time.time - Rtime > 3f) 
        {
            Rtime = Time.time;
            way = new Vector2(Rx, Ry);
        }
        bcs.Move(way, 2f);
    }
    private void AtkState(BasicControlSystem bcst)
    {
        // A dead target is not locked; the attack is switched off instead.
        if (!atk)
        {
            if (bcst.Heath > 0)//进入攻击状态
            {
                hate = bcst;
                way = bcst.sr.gameObject.transform.position - transform.position;
                way = DustMath.ClampVector(way, 1f);
                bcs.Move(way, 2.5f);
                float f = DustMath.Dis(transform.position, bcst.sr.gameObject.transform.position);
                // Attacks only within 1.5 units; e.g. at 2 units it just moves closer with the
                // attack off.
                if (f < 1.5f)
                { bcs.Atk(way, true); }
                else
                { bcs.Atk(way, false); }
                atk = true;
            }
            else { bcs.Atk(way, false); }
        }
    }
}
