/*
 * Models one game character on top of a Unity Rigidbody2D: its stats and the bonuses stacked on
 * them, hunger, thirst and sleep drain, health and stamina, eating, movement and facing, a dash,
 * and melee attacks. A caller is expected to drive the per-frame methods each frame: Drug rebuilds
 * the temporary bonuses, AutoDry and AutoHeal update the survival values and the battle timer,
 * AutoJZ releases the stun that Hit sets, and Move, Flash and Atk turn input into motion and
 * swings. The f-prefixed getters sum base, temporary and equipment values, and the sizes, damage
 * and limits are derived from them. DustMath supplies the distance and clamping helpers that Move
 * and Flash use.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class BasicControlSystem
{
    /// <summary>
    /// Holds the last facing code that Move dispatched on. Starting at 999, which Move never
    /// produces, makes the very first Move call always run the switch.
    /// </summary>
    private int oldtype = 999;
    /// <summary>
    /// Move writes this body's velocity and physics material, and Flash adds dash impulses to the
    /// same velocity.
    /// </summary>
    public Rigidbody2D rig;                                             //rig
    public SpriteRenderer sr, sr_head, sr_ammor, sr_hammer, sr_roit,sr_round;         //debug用
    public AudioSource audioX;
    public Face face = Face.down;                                       //当前一个图片
    public ItemSystem IS = new ItemSystem();                            //背包
    /// <summary>
    /// Base stats. AddSP never leaves one below 1, and Exp sums all six of them.
    /// </summary>
    public float sps = 1, spe = 1, spc = 1, spi = 1, spa = 1, spl = 1;  //Spar属性
    /// <summary>
    /// Facing code chosen by Move: 0 down, 1 up, 2 right, 3 left, 4 while control is locked.
    /// </summary>
    private int type;                                                   //当前Debug状态码


    //--主动技能加成--
    public float
        SkillCarry = 1, //技能 背负
        SkillAtk = 0, //技能 攻力
        SkillCollectRate = 1, //技能 采集速率
        SkillCritRate = 1, //技能 暴击攻力
        SkillBulletRate = 1, //技能 子弹损坏
        SkillDrugRate = 1, //技能 药物效果
        SkillBuildLevel = 1, //技能 建筑
        SkillMakeLevel = 1, //技能 合成
        SkillGunLevel = 1, //技能 射击
        SkillHealth = 0, //技能 生命
        SkillEatRate = 1, //技能 消耗
        SkillTiredRate = 1, //技能 疲劳
        SkillBuyRate = 1, //技能 购买
        SkillNPCLoveRate = 1, //技能 交涉
        SkillNPCTalkRate = 1, //技能 交谈
        SkillSta = 0, //技能 体力
        SkillRunRate = 1, //技能 奔跑
        SkillAtkRate = 1; //技能 攻击
    //--主动技能加成--
    public float eat = 100, drink = 100, sleep = 100;//温饱值
    /// <summary>
    /// Hit sets this to true, and Move then ignores input and Atk ignores the attack request. Once
    /// JZtime runs out, AutoJZ clears it on every call, so a true value set from anywhere else is
    /// also cleared on the next AutoJZ call.
    /// </summary>
    public bool OutCtrl;//无法操作时的巨型
    public AINav ai;
    public bool isBattle,                                               //是否开启战斗状态
                isRuning,                                               //是否开启奔跑状态
                isPlayer,                                               //是否用户活跃
                Ammored,                                                //铠甲装备状态
                Helmeted;                                               //头盔装备状态
    /// <summary>
    /// Temporary stat bonuses. Drug zeroes them and rebuilds them from the active drug entries on
    /// each call, so they are only current after Drug has run that frame.
    /// </summary>
    public float tsps,                                                  //运行时 追加 sps 数值
                tspe,                                                   //运行时 追加 spe 数值
                tspc,                                                   //运行时 追加 spc 数值
                tspi,                                                   //运行时 追加 spi 数值
                tspa,                                                   //运行时 追加 spa 数值
                tspl;                                                   //运行时 追加 spl 数值
    public Weapon weapon = new Weapon();
    public Helmet helmet = new Helmet();
    public Ammor ammor = new Ammor();
    public float Heath, Stamina;
    /// <summary>
    /// Remaining stun time in seconds. Hit sets it and AutoJZ counts it down.
    /// </summary>
    private float JZtime;
    public bool faceleft;
    #region DrugtPackage
    /// <summary>
    /// Active timed effects added by Eat. Drug sums them into the temporary stats and removes each
    /// entry once its leftime reaches zero.
    /// </summary>
    List<drugdata> drugs = new List<drugdata>();
    public class drugdata
    {
        /// <summary>
        /// Per-stat amounts that one eaten item contributes, already scaled by SkillDrugRate, plus
        /// its remaining duration in seconds.
        /// </summary>
        public float
            s, a, e, c, i, l,
            leftime;
    }
    #endregion

    #region ExpPackage
    public float Exp()
    {
        // The six base stats summed and divided by PL.HardLevel. Temporary and equipment bonuses
        // are not included.
        return (sps + spe + spc + spi + spa + spl) / PL.HardLevel;
    }
    #endregion
    
    #region AtkPackage
    public float atk()
    {
        // Random.Range with int arguments excludes the upper bound, so crit is 0 to 99 and fspl
        // acts as a percent chance. For example, fspl 15 gives a crit on 15 of the 100 possible
        // rolls.
        int crit = UnityEngine.Random.Range(0, 100);//计算是否暴击
        // Worked example: fsps 10, a crit, SkillCritRate 1, weapon.atk 5 and SkillAtk 2.7 give
        // 10*2*1 + 5 + 2 = 27. The int cast drops the fraction of SkillAtk.
        float Dmg = fsps();
        if (crit<fspl())
        {
            Dmg *= 2;
            Dmg *= SkillCritRate;
        }
        Dmg += weapon.atk;
        Dmg += (int)SkillAtk;
        return Dmg;
    }
    /// <summary>
    /// Seconds left in battle state. Hit sets it to 5 and AutoHeal counts it down.
    /// </summary>
    float battlecount;
    /// <summary>
    /// Time built up since the last footstep sound. Move resets it each time it plays one.
    /// </summary>
    float MoveTime = 0;
    public void Hit(float atk, BasicControlSystem Hate)
    {
        if (!isPlayer)//是否为玩家
        {
            // Only a non-player character retargets its AI. The player's ai reference is never
            // touched here, so it may be unset for a player.
            ai.Friendly = false;//取消ai友好
            ai.hate = (Hate);//让ai仇恨我
        }
        
        battlecount = 5;//战斗状态5秒
        isBattle = true;
        // Health is lowered here with no clamp at zero. Any death check has to compare Heath
        // itself.
        Heath -= atk;//减去血量
        OutCtrl = true;//停止操作
        // The stun lasts only while AutoJZ keeps being called, because that is the only place the
        // timer counts down and OutCtrl is released.
        JZtime = 0.2f;//停止0.2秒
    }
    public void AutoJZ()
    {
        // After the timer passes zero it stays negative, so from then on every call sets OutCtrl
        // to false.
        if (JZtime<0)
        {
            OutCtrl = false;
        }
        else
        {
            JZtime -= Time.deltaTime;
        }
    }
    #endregion
    #region UpPackage
    public void AddSP(Sp sp, int value)
    {
        // Each branch adds the signed value and clamps at 1, so a large negative value leaves the
        // stat at 1 and never below it. An Sp value not listed here changes nothing.
        switch (sp)

        {
            case Sp.S:
                sps += value;
                if (sps < 1){sps = 1;}
                break;
            case Sp.E:
                spe += value;
                if (spe < 1) { spe = 1; }
                break;
            case Sp.C:
                spc += value;
                if (spc < 1) { spc = 1; }
                break;
            case Sp.A:
                spa += value;
                if (spa < 1) { spa = 1; }
                break;
            case Sp.I:
                spi += value;
                if (spi < 1) { spi = 1; }
                break;
            case Sp.L:
                spl += value;
                if (spl < 1) { spl = 1; }
                break;
        }
    }
    #endregion

    #region DryPackage
    public float MaxStamina()
    {
        // Example: fspa 5 and SkillSta 0 give 5*10 + 100 + 0 = 150.
        float max = fspa() * 10 + 100 + SkillSta;
        return max;
    }
    public float MaxHeath()
    {
        // Example: fspe 3 and SkillHealth 0 give 90. There is no constant base here, unlike
        // MaxStamina and MaxCarry.
        return fspe() * 30 + SkillHealth;
    }
    public float Carry()
    {
        // Total weight is the sum of number times type.weight over every non-empty slot in the
        // five item lists held by IS. Slots flagged empty are skipped whatever their number is.
        float carry;
        carry = 0;
        foreach (FoodX item in IS.foods)
        {
            if (!item.empty)
            {
                carry += item.number * item.type.weight;
            }
        }
        foreach (WeaponX item in IS.weapons)
        {
            if (!item.empty)
            {
                carry += item.number * item.type.weight;
            }
        }
        foreach (MaterialX item in IS.materials)
        {
            if (!item.empty)
            {
                carry += item.number * item.type.weight;
            }
        }
        foreach (HelmetX item in IS.helmets)
        {
            if (!item.empty)
            {
                carry += item.number * item.type.weight;
            }
        }
        foreach (AmmorX item in IS.ammors)
        {
            if (!item.empty)
            {
                carry += item.number * item.type.weight;
            }
        }
        return carry;
    }
    public float MaxCarry()
    {
        // Example: fsps 5 with the default SkillCarry of 1 gives 50 + 100 + 1 = 151. AutoDry
        // compares Carry against this value to choose the overloaded drain rate.
        return fsps() * 10 + 100 + SkillCarry;
    }
    #endregion
    #region SkillPackageStep1
    public void SkillCount()
    {
        // Each block copies the level 1, 2 or 3 value of one Data.Skill entry, indices 6 to 23,
        // into its matching field. Level 0 or any other level leaves the field as it was, so
        // lowering a skill to 0 does not restore the default set in the field declaration.
        switch (Data.Skill[6].Level)
        {
            case 0:
                break;
            case 1:
                SkillCarry = Data.Skill[6].L1;
                break;
            case 2:
                SkillCarry = Data.Skill[6].L2; break;
            case 3:
                SkillCarry = Data.Skill[6].L3; break;
            default:
                break;
        }
        switch (Data.Skill[7].Level)
        {
            case 0:
                break;
            case 1:
                SkillAtk = Data.Skill[7].L1;
                break;
            case 2:
                SkillAtk = Data.Skill[7].L2; break;
            case 3:
                SkillAtk = Data.Skill[7].L3; break;
            default:
                break;
        }
        switch (Data.Skill[8].Level)
        {
            case 0:
                break;
            case 1:
                SkillCollectRate = Data.Skill[8].L1;
                break;
            case 2:
                SkillCollectRate = Data.Skill[8].L2; break;
            case 3:
                SkillCollectRate = Data.Skill[8].L3; break;
            default:
                break;
        }
        switch (Data.Skill[9].Level)
        {
            case 0:
                break;
            case 1:
                SkillCritRate = Data.Skill[9].L1;
                break;
            case 2:
                SkillCritRate = Data.Skill[9].L2; break;
            case 3:
                SkillCritRate = Data.Skill[9].L3; break;
            default:
                break;
        }
        switch (Data.Skill[10].Level)
        {
            case 0:
                break;
            case 1:
                SkillBulletRate = Data.Skill[10].L1;
                break;
            case 2:
                SkillBulletRate = Data.Skill[10].L2; break;
            case 3:
                SkillBulletRate = Data.Skill[10].L3; break;
            default:
                break;
        }
        switch (Data.Skill[11].Level)
        {
            case 0:
                break;
            case 1:
                SkillDrugRate = Data.Skill[11].L1;
                break;
            case 2:
                SkillDrugRate = Data.Skill[11].L2; break;
            case 3:
                SkillDrugRate = Data.Skill[11].L3; break;
            default:
                break;
        }
        switch (Data.Skill[12].Level)
        {
            case 0:
                break;
            case 1:
                SkillBuildLevel = Data.Skill[12].L1;
                break;
            case 2:
                SkillBuildLevel = Data.Skill[12].L2; break;
            case 3:
                SkillBuildLevel = Data.Skill[12].L3; break;
            default:
                break;
        }
        switch (Data.Skill[13].Level)
        {
            case 0:
                break;
            case 1:
                SkillMakeLevel = Data.Skill[13].L1;
                break;
            case 2:
                SkillMakeLevel = Data.Skill[13].L2; break;
            case 3:
                SkillMakeLevel = Data.Skill[13].L3; break;
            default:
                break;
        }
        switch (Data.Skill[14].Level)
        {
            case 0:
                break;
            case 1:
                SkillGunLevel = Data.Skill[14].L1;
                break;
            case 2:
                SkillGunLevel = Data.Skill[14].L2; break;
            case 3:
                SkillGunLevel = Data.Skill[14].L3; break;
            default:
                break;
        }
        switch (Data.Skill[15].Level)
        {
            case 0:
                break;
            case 1:
                SkillHealth = Data.Skill[15].L1;
                break;
            case 2:
                SkillHealth = Data.Skill[15].L2; break;
            case 3:
                SkillHealth = Data.Skill[15].L3; break;
            default:
                break;
        }
        switch (Data.Skill[16].Level)
        {
            case 0:
                break;
            case 1:
                SkillEatRate = Data.Skill[16].L1;
                break;
            case 2:
                SkillEatRate = Data.Skill[16].L2; break;
            case 3:
                SkillEatRate = Data.Skill[16].L3; break;
            default:
                break;
        }
        switch (Data.Skill[17].Level)
        {
            case 0:
                break;
            case 1:
                SkillTiredRate = Data.Skill[17].L1;
                break;
            case 2:
                SkillTiredRate = Data.Skill[17].L2; break;
            case 3:
                SkillTiredRate = Data.Skill[17].L3; break;
            default:
                break;
        }
        switch (Data.Skill[18].Level)
        {
            case 0:
                break;
            case 1:
                SkillBuyRate = Data.Skill[18].L1;
                break;
            case 2:
                SkillBuyRate = Data.Skill[18].L2; break;
            case 3:
                SkillBuyRate = Data.Skill[18].L3; break;
            default:
                break;
        }
        switch (Data.Skill[19].Level)
        {
            case 0:
                break;
            case 1:
                SkillNPCLoveRate = Data.Skill[19].L1;
                break;
            case 2:
                SkillNPCLoveRate = Data.Skill[19].L2; break;
            case 3:
                SkillNPCLoveRate = Data.Skill[19].L3; break;
            default:
                break;
        }
        switch (Data.Skill[20].Level)
        {
            case 0:
                break;
            case 1:
                SkillNPCTalkRate = Data.Skill[20].L1;
                break;
            case 2:
                SkillNPCTalkRate = Data.Skill[20].L2; break;
            case 3:
                SkillNPCTalkRate = Data.Skill[20].L3; break;
            default:
                break;
        }
        switch (Data.Skill[21].Level)
        {
            case 0:
                break;
            case 1:
                SkillSta = Data.Skill[21].L1;
                break;
            case 2:
                SkillSta = Data.Skill[21].L2; break;
            case 3:
                SkillSta = Data.Skill[21].L3; break;
            default:
                break;
        }
        switch (Data.Skill[22].Level)
        {
            case 0:
                break;
            case 1:
                SkillRunRate = Data.Skill[22].L1;
                break;
            case 2:
                SkillRunRate = Data.Skill[22].L2; break;
            case 3:
                SkillRunRate = Data.Skill[22].L3; break;
            default:
                break;
        }
        switch (Data.Skill[23].Level)
        {
            case 0:
                break;
            case 1:
                SkillAtkRate = Data.Skill[23].L1;
                break;
            case 2:
                SkillAtkRate = Data.Skill[23].L2; break;
            case 3:
                SkillAtkRate = Data.Skill[23].L3; break;
            default:
                break;
        }
    }
    #endregion
    public void AutoDry()
    {
        float moveplus;
        // Low sleep makes eat and drink drain half again as fast, while sleep's own drain is not
        // multiplied.
        if (sleep < 20)
        {
            moveplus = 1.5f;
        }
        else
        {
            moveplus = 1;
        }
        // The drain rate per second times PL.HardLevel is 0.2 when running, 0.4 when walking
        // overloaded and 0.1 otherwise. Overload is only checked when not running. Example: not
        // running, not overloaded, sleep 10, HardLevel 2 and SkillEatRate 1 make eat fall by
        // 0.1*2*1.5 = 0.3 per second.
        if (isRuning)
        {
            // Drink has no skill multiplier, unlike eat and sleep.
            eat -= Time.deltaTime * 0.2f * PL.HardLevel * moveplus * SkillEatRate;
            drink -= Time.deltaTime * 0.2f * PL.HardLevel * moveplus;
            sleep -= Time.deltaTime * 0.2f * PL.HardLevel * SkillTiredRate;
        }
        else
        {
            if (Carry()>MaxCarry())
            {
                eat -= Time.deltaTime * 0.4f * PL.HardLevel * moveplus * SkillEatRate;
                drink -= Time.deltaTime * 0.4f * PL.HardLevel * moveplus;
                sleep -= Time.deltaTime * 0.4f * PL.HardLevel * SkillTiredRate;
            }
            else
            {
                eat -= Time.deltaTime * 0.1f * PL.HardLevel * moveplus * SkillEatRate;
                drink -= Time.deltaTime * 0.1f * PL.HardLevel * moveplus;
                sleep -= Time.deltaTime * 0.1f * PL.HardLevel * SkillTiredRate;
            }
            
        }
        // Values are clamped at zero here, but there is no upper clamp. Eat clamps at 100 instead.
        if (eat < 0)
        {
            eat = 0;
        }
        if (drink < 0)
        {
            drink = 0;
        }
        if (sleep < 0)
        {
            sleep = 0;
        }
    }
    public void AutoHeal()
    {
        // isBattle turns off on the first call after the 5-second counter from Hit reaches zero or
        // less.
        if (battlecount > 0)
        {
            battlecount -= Time.deltaTime;
        }
        else
        {
            isBattle = false;
        }
        if (!isRuning)
        {
            if (drink>20)
            {

                // Stamina regenerates by a fixed 0.2 per call, not per second, only when not
                // running and drink is above 20, and it is capped at MaxStamina.
                Stamina += 0.2f;
                if (Stamina > MaxStamina())
                {
                    Stamina = MaxStamina();
                }
            }
            
        }

    }
    public void Eat(int foodid)
    {
        // foodid indexes IS.foods directly, so it must be a valid slot. A slot with no items left
        // makes the call do nothing.
        if (IS.foods[foodid].number > 0)
        {
            Food food = IS.foods[foodid].type;
            IS.foods[foodid].number--;
            // The food's stat bonuses become a timed entry, and the next Drug call adds them to
            // the temporary stats for food.time seconds. Example: tsps 2 with SkillDrugRate 1.5
            // adds 3 to tsps on each Drug call until the entry expires.
            drugdata drug = new drugdata();
            drug.s = food.tsps * SkillDrugRate;
            drug.a = food.tspa * SkillDrugRate;
            drug.e = food.tspe * SkillDrugRate;
            drug.c = food.tspc * SkillDrugRate;
            drug.i = food.tspi * SkillDrugRate;
            drug.l = food.tspl * SkillDrugRate;
            drug.leftime = food.time;
            drugs.Add(drug);
            // Health and stamina are capped at the current maximums, which are computed before
            // this item's bonuses appear in tspe and tspa on the next Drug call.
            Heath += food.heath * SkillDrugRate;
            if (Heath > MaxHeath())
            {
                Heath = MaxHeath();
            }
            Stamina += food.sta * SkillDrugRate;
            if (Stamina > MaxStamina())
            {
                Stamina = MaxStamina();
            }
            eat += food.hungry * SkillDrugRate;
            if (eat > 100)
            {
                eat = 100;
            }
            drink += food.disty * SkillDrugRate;
            if (drink > 100)
            {
                drink = 100;
            }
            sleep += food.tired * SkillDrugRate;
            if (sleep > 100)
            {
                sleep = 100;
            }
        }
    }
    //--------------------------------------------------
    //进入使用Drug时对工具
    //1:foods是属性集 --namuexfoodx
    //2:Drugs是使用属性的队列集 使用Drug时 suo有属性应该加入 --private
    //3:tsps是临时属性值 --private
    //--------------------------------------------------
    public void Drug()
    {
        // The totals are rebuilt from zero on each call, so an entry's bonus disappears as soon as
        // the entry is removed.
        tsps = 0;
        tspa = 0;
        tspe = 0;
        tspc = 0;
        tspi = 0;
        tspl = 0;


        for (int i = 0; i < drugs.Count; i++)
        {
            // The entry is removed and i is stepped back so that the element moved into this index
            // is not skipped. An entry with leftime of zero or less adds nothing in this call.
            if (drugs[i].leftime <= 0)
            {
                drugs.Remove(drugs[i]);
                i--;
            }
            else
            {
                // Time is deducted before the entry is summed, so an entry still counts in the
                // call in which its time drops below zero, and it is removed on the next call.
                drugs[i].leftime -= Time.deltaTime;
                tsps += drugs[i].s;
                tspa += drugs[i].a;
                tspe += drugs[i].e;
                tspc += drugs[i].c;
                tspi += drugs[i].i;
                tspl += drugs[i].l;
            }
        }

    }
    public float fsps()
    {
        // The effective value is base, plus temporary, plus equipment. Example: sps 5, tsps 3 and
        // Helmeted with helmet.sps 2 give 10.
        return sps + tsps + esps();
    }
    public float fspa()
    {
        return spa + tspa + espa();
    }
    public float fspe()
    {
        return spe + tspe + espe();
    }
    public float fspc()
    {
        return spc + tspc + espc();
    }
    public float fspi()
    {
        return spi + tspi + espi();
    }
    public float fspl()
    {
        return spl + tspl + espl();
    }
    public int esps()
    {
        // Equipment bonuses are whole numbers. Each piece counts only while its equipped flag is
        // set, whatever is stored in helmet or ammor.
        int es = 0;
        if (Helmeted)
        {
            es += helmet.sps;
        }
        if (Ammored)
        {
            es += ammor.sps;
        }
        return es;
    }
    public int espa()
    {
        int es = 0;
        if (Helmeted)
        {
            es += helmet.spa;
        }
        if (Ammored)
        {
            es += ammor.spa;
        }
        return es;
    }
    public int espe()
    {
        int es = 0;
        if (Helmeted)
        {
            es += helmet.spe;
        }
        if (Ammored)
        {
            es += ammor.spe;
        }
        return es;
    }
    public int espc()
    {
        int es = 0;
        if (Helmeted)
        {
            es += helmet.spc;
        }
        if (Ammored)
        {
            es += ammor.spc;
        }
        return es;
    }
    public int espi()
    {
        int es = 0;
        if (Helmeted)
        {
            es += helmet.spi;
        }
        if (Ammored)
        {
            es += ammor.spi;
        }
        return es;
    }
    public int espl()
    {
        int es = 0;
        if (Helmeted)
        {
            es += helmet.spl;
        }
        if (Ammored)
        {
            es += ammor.spl;
        }
        return es;
    }
    public void BuildHM(Color bodycolor, int HeadID)
    {
        //身体
        sr.sprite = PublicResources.BODY;
        sr.color = bodycolor;
        //头
        sr_head.sprite = PublicResources.HEADS[HeadID];
        //其余
        BaseSpeed = 1;
        // Both attack flags are cleared so that a rebuilt character does not start mid-swing.
        sr_roit.gameObject.GetComponent<Animator>().SetBool("Atk", false);
        sr_roit.gameObject.GetComponent<Animator>().SetBool("zAtk", false);

    }
    public void BuildZB()
    {
        //身体
        sr.sprite = PublicResources.BODY;
        // The same body sprite tinted green, with head sprite index 5 and a movement multiplier of
        // 0.3 against 1 in BuildHM.
        sr.color = Color.green;
        //头
        sr_head.sprite = PublicResources.HEADS[5];
        //其余
        BaseSpeed = (0.3f);
        sr_roit.gameObject.GetComponent<Animator>().SetBool("Atk", false);
        sr_roit.gameObject.GetComponent<Animator>().SetBool("zAtk", false);
    }
    private void UpType()
    {
        face = Face.up;
    }
    private void DownType()
    {
        face = Face.down;
    }
    public void LeftType()
    {
        face = Face.left;
    }
    public void RightType()
    {
        face = Face.right;
    }
    public void HitType()
    {

    }




    /// <summary>
    /// Multiplies every velocity Move sets. BuildHM and BuildZB write it.
    /// </summary>
    float BaseSpeed = 1;
    public void Move(Vector2 way, float speed)
    {
        if (!OutCtrl)
        {
            // While controllable, the physics material is cleared. While stunned it is swapped to
            // PublicResources.ph, and the velocity is left to the physics engine.
            rig.sharedMaterial = null;
            rig.velocity = way * speed * BaseSpeed;
            //面部判断
            if (way.y > 0)
            {
                // The vertical sign picks up or down, and a horizontal part beyond ±0.5 overrides
                // it with right or left. Example: (0.7, 0.7) gives 2, and (0.3, -1) gives 0. When
                // y is exactly 0, type keeps its previous value.
                type = 1;
                if (way.x > 0.5f)
                {
                    type = 2;
                }
                if (way.x < -0.5f)
                {
                    type = 3;
                }
            }
            else if (way.y < 0)
            {
                type = 0;
                if (way.x > 0.5f)
                {
                    type = 2;
                }
                if (way.x < -0.5f)
                {
                    type = 3;
                }
            }
            if (way.x > 0)
            {
                // The body sprite is mirrored by the sign of x. At x equal to 0 both the scale and
                // faceleft keep their last values.
                sr.transform.localScale = new Vector3(1, 1, 1);
                faceleft = true;
            }
            if (way.x < 0)
            {
                sr.transform.localScale = new Vector3(-1, 1, 1);
                faceleft = false;
            }
            // Footsteps repeat at 0.75/(input length*speed/2) seconds. Example: input length 1 and
            // speed 3 give one step every 0.5 s. With speed 0 the limit is infinite, so no
            // footstep plays.
            float speends = DustMath.Dis(Vector2.zero,way);
            if (speends > 0.1f)
            {
                MoveTime += Time.deltaTime;
                if (MoveTime>0.75f/(speends*(speed /2)))
                {
                    MoveTime = 0;
                    audioX.clip = PublicResources.Walk;
                    audioX.Play();
                }
                
            }
        }
        else
        {
            rig.sharedMaterial = PublicResources.ph;
            type = 4;
        }

        // The face handlers only run when the code changes. Code 4 calls HitType, which is empty,
        // so face keeps its previous direction during a stun.
        if (oldtype != type)
        {
            switch (type)
            {
                case 0:
                    DownType();
                    break;
                case 1:
                    UpType();
                    break;
                case 2:
                    RightType();
                    break;
                case 3:
                    LeftType();
                    break;
                case 4:
                    HitType();
                    break;
            }
            oldtype = type;
        }



    }
    /// <summary>
    /// Latches a dash while the button is held, so holding it produces exactly one dash until
    /// Flashing goes false.
    /// </summary>
    bool flash_flag;
    public void Flash(Vector2 way, bool Flashing)
    {
        if (Flashing)
        {
            if (!flash_flag)
            {
                // A dash needs more than 20 stamina and a non-zero direction. It adds the
                // direction, clamped to length 1, times 30 to the current velocity and costs 20
                // stamina.
                if (Stamina>20)
                {
                    if (way!=Vector2.zero)
                    {
                        flash_flag = true;
                        rig.velocity += DustMath.ClampVector(way) * 30;
                        Stamina -= 20;
                    }
                    
                }
            }
        }
        else
        {
            flash_flag = false;
        }
    }
    //攻击CD
    public float AtkSitckTime = 1, AtkCountTime = 0;
    #region AtkPackage
    /// <summary>
    /// Cooldown gate shared by all weapon types. A swing clears it, and it comes back once
    /// AtkCountTime has counted down to zero.
    /// </summary>
    private bool AtkAble = true;//是否可以攻击
    /// <summary>
    /// Last aim angle. It is kept when way is zero, so a swing with no input reuses the previous
    /// direction.
    /// </summary>
    float angle = 180;//角度
    public void Atk(Vector2 way,bool atkindi)
    {

        // Below 21 spa, the cooldown grows by (20 - spa)/40 seconds. Example: spa 10 and atktime
        // 0.5 give 0.5 + 0.25 = 0.75 s. Because spa is a float, the division keeps the fraction.
        if (spa>20)
        {
            AtkSitckTime = weapon.atktime;
        }
        else
        {
            AtkSitckTime = weapon.atktime + (20 - spa)/40;
        }
        
        // A stunned character still runs the cooldown and animation timers below but cannot start
        // a new swing.
        if (OutCtrl)
            atkindi = false;
        if (way!=Vector2.zero)
        {
            // Vector2.Angle returns an unsigned 0–180 angle from straight up. Negating it for
            // rightward input turns it into a signed z rotation, because positive z rotates
            // counter-clockwise in Unity.
            angle = Vector2.Angle(Vector2.up, way);
        }
        if (way.x>0)
        {
            angle = -angle;
        }
        // The weapon type string chooses the swing path. Any other value does nothing, not even
        // the cooldown countdown.
        switch (weapon.type)
            {
                case "Round":
                    // The round weapon uses its own sprite and collider, so both animator flags of
                    // the other style are forced off.
                    vRoundWeaponAtk(way, atkindi, PublicResources.RoundWeapon[weapon.TextureIndex]);
                    sr_roit.gameObject.GetComponent<Animator>().SetBool("Atk",false);
                    sr_roit.gameObject.GetComponent<Animator>().SetBool("zAtk", false);
                    break;
                case "Roit":
                    if (!AtkAble)
                        AtkCountTime -= Time.deltaTime;
                    if (AtkCountTime <= 0)
                        AtkAble = true;
                    // The swing timer and animator flag are inside this stamina check, so they
                    // only advance while Stamina exceeds the cost of one swing.
                    if (Stamina > weapon.sta * SkillAtkRate)
                    {
                        if (atkindi && AtkAble)
                        {
                            Stamina -= weapon.sta * SkillAtkRate;
                            sr_roit.transform.eulerAngles = new Vector3(0, 0, angle);
                            AtkAble = false;
                            AtkCountTime = AtkSitckTime;
                            Roiting = true;
                        }
                        if (Roiting)
                            roittime += Time.deltaTime;
                        // An animation flag stays set for just over 0.5 s of accumulated time
                        // after each swing starts.
                        if (roittime >0.5f)
                        {
                            roittime = 0;
                            Roiting = false;
                        }
                        sr_roit.gameObject.GetComponent<Animator>().SetBool("Atk", Roiting);
                    }

                    break;
                // Same flow as the case above but driving the zAtk animator flag.
                case "zRoit":
                    if (!AtkAble)
                        AtkCountTime -= Time.deltaTime;
                    if (AtkCountTime <= 0)
                        AtkAble = true;
                    if (Stamina > weapon.sta * SkillAtkRate)
                    {
                        if (atkindi && AtkAble)
                        {
                            Stamina -= weapon.sta * SkillAtkRate;
                            sr_roit.transform.eulerAngles = new Vector3(0, 0, angle);
                            AtkAble = false;
                            AtkCountTime = AtkSitckTime;
                            Roiting = true;
                        }
                        if (Roiting)
                            roittime += Time.deltaTime;
                        if (roittime > 0.5f)
                        {
                            roittime = 0;
                            Roiting = false;
                        }
                        sr_roit.gameObject.GetComponent<Animator>().SetBool("zAtk", Roiting);
                    }

                    break;
                default:
                    break;
            }
    }
    /// <summary>
    /// Whether a Roit or zRoit animation is in progress. roittime holds how long it has run.
    /// </summary>
    private bool Roiting;
    private float roittime;
    #region RoundWeaponAtkPackage
    /// <summary>
    /// Whether a round-weapon swing is active. RoundWeaponAtktime holds its remaining seconds,
    /// starting at 0.2.
    /// </summary>
    bool RoundWeaponAtk;
    float RoundWeaponAtktime;
    private void vRoundWeaponAtk(Vector2 way, bool atkindi, Sprite weapon)
    {
        // The weapon parameter shadows the field of the same name, so the field is reached through
        // this.weapon for the stamina cost.
        this.sr_round.sprite = weapon;
        if (!AtkAble)
            AtkCountTime -= Time.deltaTime;
        if (AtkCountTime <= 0)
            AtkAble = true;
        // A new swing needs the attack request, no swing already running, enough stamina and an
        // expired cooldown.
        if (atkindi && !RoundWeaponAtk && Stamina > this.weapon.sta * SkillAtkRate && AtkAble)
        {

            AtkAble = false;
            AtkCountTime = AtkSitckTime;
            Stamina -= this.weapon.sta * SkillAtkRate;
            // The sprite starts 45 degrees off the aim on one side, chosen by faceleft, and then
            // turns 10 degrees clockwise per call for the 0.2 s swing.
            if (faceleft)
            {
                sr_round.transform.eulerAngles = new Vector3(0, 0, angle + 45);
            }
            else
            {
                sr_round.transform.eulerAngles = new Vector3(0, 0, angle + -45);
            }
            audioX.clip = PublicResources.Aex_Atk;
            if (!audioX.isPlaying)
            {
                audioX.Play();
            }

            this.RoundWeaponAtk = true;
            RoundWeaponAtktime = 0.2f;
            sr_round.enabled = true;
            // The collider is enabled only for the duration of the swing, and the else branch
            // disables it again. Hits from a round weapon can therefore only happen during those
            // frames.
            sr_round.gameObject.GetComponent<PolygonCollider2D>().enabled = true;
        }
        if (RoundWeaponAtk)
        {
            RoundWeaponAtktime -= Time.deltaTime;
            if (RoundWeaponAtktime < 0)
            {
                RoundWeaponAtk = false;
            }
            sr_round.transform.Rotate(new Vector3(0, 0, -10));
        }
        else
        {
            sr_round.enabled = false;
            sr_round.gameObject.GetComponent<PolygonCollider2D>().enabled = false;
        }
    }
    #endregion
    #endregion
}

/// <summary>
/// Static vector and array helpers. Move uses Dis for the input length, and Flash uses ClampVector
/// to limit the dash direction.
/// </summary>
public class DustMath
{

    public static float Dis(Vector2 p0, Vector2 p1)
    {
        float Dis = 0;
        float x0 = p0.x;
        float y0 = p0.y;
        float x1 = p1.x;
        float y1 = p1.y;
        float x = (x0 - x1);
        float y = (y0 - y1);
        float xx = x * x;
        float yy = y * y;
        float xy = xx + yy;
        // Euclidean distance between the two points. Example: (0,0) and (3,4) give 5.
        Dis = (Mathf.Sqrt(xy));
        return Dis;
    }
    public static float Min(float[] Numbers)
    {
        // The array must hold at least one element, because element 0 is read first. The loop also
        // compares element 0 with itself, which changes nothing.
        float min = Numbers[0];
        for (int i = 0; i < Numbers.Length; i++)
        {
            if (Numbers[i] < min)
            {
                min = Numbers[i];
            }
        }
        return min;
    }
    public static float Max(float[] Numbers)
    {
        float max = Numbers[0];
        for (int i = 0; i < Numbers.Length; i++)
        {
            if (Numbers[i] > max)
            {
                max = Numbers[i];
            }
        }
        return max;
    }
    public static int Min(int[] Numbers)
    {
        int min = Numbers[0];
        for (int i = 0; i < Numbers.Length; i++)
        {
            if (Numbers[i] < min)
            {
                min = Numbers[i];
            }
        }
        return min;
    }
    public static int Max(int[] Numbers)
    {
        int max = Numbers[0];
        for (int i = 0; i < Numbers.Length; i++)
        {
            if (Numbers[i] > max)
            {
                max = Numbers[i];
            }
        }
        return max;
    }
    public static float VectorWeight(Vector2 vt)
    {
        float VW = 0;
        float x = vt.x;
        float y = vt.y;
        float xx = x * x;
        float yy = y * y;
        float xy = xx + yy;
        // Length of the vector from the origin, the same result as Dis from Vector2.zero.
        VW = (Mathf.Sqrt(xy));
        return VW;
    }
    public static Vector2 ClampVector(Vector2 orgvector, float ClampLength = 1f, Vector2 StartPoint = default(Vector2))
    {
        Vector2 clampvector = Vector2.zero;
        // Only a vector longer than ClampLength, measured from StartPoint, is rescaled. Example:
        // (3,4) with length 1 and a zero start becomes (0.6, 0.8). Shorter vectors, including
        // zero, are returned unchanged, which avoids dividing by a zero length.
        if (VectorWeight(orgvector- StartPoint)> ClampLength)
        {
            float nx = orgvector.x - StartPoint.x;
            float ny = orgvector.y - StartPoint.y;

            float nn = ClampLength;
            float nv = nx * (nn / (Mathf.Sqrt(nx * nx + ny * ny)));
            float nu = ny * (nn / (Mathf.Sqrt(nx * nx + ny * ny)));
            clampvector = new Vector2(nv, nu);
            clampvector += StartPoint;
        }
        else
        {
            clampvector = orgvector;
        }
        return clampvector;
    }
}
