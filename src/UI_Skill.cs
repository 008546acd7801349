/*
 * Each frame copies PL.me.bcs stat values into Data.Skill levels, greys out unlearned icons and
 * rebuilds the text for the selected skill: name, description, level, stat requirement and point
 * cost. ResSkill selects a skill by index and opens the info box. LearnSkill spends PL.SkillPoint
 * on the selected skill, then writes levels 0 to 5 back into the stats. Update and LearnSkill
 * share Data.Skill and Skillnow, and Skillnow must stay a valid Data.Skill index for both.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Skill purchase panel. Data.Skill indices 0 to 5 are tied one-to-one to the player's sps, spa,
/// spe, spc, spi and spl values, so reordering Data.Skill breaks both the copy in Update and the
/// write-back in LearnSkill.
/// </summary>
public class UI_Skill : MonoBehaviour {
    /// <summary>
    /// Update puts Normal on an icon whose skill level is above 0 and Gray otherwise.
    /// </summary>
    public UnityEngine.Material Gray;
    public UnityEngine.Material Normal;
    public GameObject SkillINF;
    public Text SkillText;
    /// <summary>
    /// Index of the shown and learnable skill; only ResSkill changes it, and it starts at 0.
    /// </summary>
    private int Skillnow;
    /// <summary>
    /// Icons in Data.Skill order; Update reads Data.Skill at each icon's position, so Data.Skill
    /// needs at least as many entries as this array.
    /// </summary>
    public Image[] SkillIMG;
    // Use this for initialization
    void Start () {
    }


	// Update is called once per frame
	void Update () {
        // Copies the current stats into Data.Skill every frame; the float values are truncated by
        // the int cast, so 3.9 becomes level 3.
        Data.Skill[0].Level=(int)PL.me.bcs.sps;
        Data.Skill[1].Level=(int)PL.me.bcs.spa;
        Data.Skill[2].Level=(int)PL.me.bcs.spe;
        Data.Skill[3].Level=(int)PL.me.bcs.spc;
        Data.Skill[4].Level=(int)PL.me.bcs.spi;
        Data.Skill[5].Level=(int)PL.me.bcs.spl;
		// Materials are set again every frame, so icons follow learning and stat changes with no
		// extra calls.
		for(int i=0;i<SkillIMG.Length;i++)
        {
            if(Data.Skill[i].Level>0)
            {
                SkillIMG[i].material = Normal;
            }else
            {
                SkillIMG[i].material = Gray;
            }
        }

        // Layout: name, blank line, INF, current level, the stat requirement for type A skills
        // below level 4, then the point cost and the available points, padded with six trailing
        // newlines.
        string S = Data.Skill[Skillnow].Name;
        S = S + "\n";
        S = S + "\n";
        S = S + Data.Skill[Skillnow].INF;
        S = S + "\n";
        S = S + "当前等级：" + Data.Skill[Skillnow].Level;
        S = S + "\n";
        // Only type A skills have stat requirements and rising costs; other types cost 1 point per
        // level, as the else branch below and in LearnSkill show.
        if (Data.Skill[Skillnow].Type == "A")
        {
            if(Data.Skill[Skillnow].Level<4)
            {
                S = S + "学习需求：";
                switch (Data.Skill[Skillnow].Dtype)
                {
                    case "S":
                        S = S + "力量等级达到";
                        break;
                    case "A":
                        S = S + "敏捷等级达到";
                        break;
                    case "E":
                        S = S + "耐力等级达到";
                        break;
                    case "C":
                        S = S + "魅力等级达到";
                        break;
                    case "I":
                        S = S + "智力等级达到";
                        break;
                    case "L":
                        S = S + "幸运等级达到";
                        break;
                }
                // Thresholds by current level: 0 shows 1, 1 shows 4, 2 shows 8; LearnSkill checks
                // the 4 and 8 when learning from levels 1 and 2.
                if (Data.Skill[Skillnow].Level == 0)
                {
                    S = S + "1";
                }
                if (Data.Skill[Skillnow].Level == 1)
                {
                    S = S + "4";
                }
                if (Data.Skill[Skillnow].Level == 2)
                {
                    S = S + "8";
                }
                S = S + "\n";
            }

        }
        if (Data.Skill[Skillnow].Type == "A")
        {
            // Cost by current level: 0 costs 1, 1 costs 3, 2 costs 5, the same amounts LearnSkill
            // subtracts.
            S = S + "学习需要技能点：";
            switch (Data.Skill[Skillnow].Level)
            {
                case 0:
                    S = S + "1";
                    break;
                case 1:
                    S = S + "3";
                    break;
                case 2:
                    S = S + "5";
                    break;
            }
        }
        else
        {
            // Non-A skills show a flat cost of 1 whatever their level.
            S = S + "学习需要技能点：1";
        }
        S = S + "\n";
        // LearnSkill changes PL.SkillPoint, and this text shows the new count on the next frame.
        S = S + "可用技能点："+PL.SkillPoint;

        S = S + "\n";
        S = S + "\n";
        S = S + "\n";
        S = S + "\n";
        S = S + "\n";
        S = S + "\n";
        SkillText.text = S;


    }
    /// <summary>
    /// Selects skill i and shows SkillINF; the next Update fills in its text. i is used as given,
    /// so it must be below the length of Data.Skill.
    /// </summary>
    public void ResSkill(int i)
    {

        SkillINF.SetActive(true);
        Skillnow = i;

    }
    /// <summary>
    /// For type A: level 0 to 1 costs 1 point with no stat check, 1 to 2 costs 3 and needs the
    /// matching stat at least 4, 2 to 3 costs 5 and needs it at least 8, and at 3 a max-level
    /// message appears. Other types cost 1 point a level up to 10. A failed check shows a
    /// MessageBox and changes no level or points.
    /// </summary>
    public void LearnSkill()
    {
        if (Data.Skill[Skillnow].Type == "A")
        {
            // The six cases differ only in the stat compared and the message text, so a cost or
            // threshold change has to be made in all six.
            switch (Data.Skill[Skillnow].Dtype)
            {
                case "S":
                    // From level 0 the only check is the point count; "> 0" means at least 1.
                    if (Data.Skill[Skillnow].Level == 0)
                    {
                        if (PL.SkillPoint > 0)
                        {
                            Data.Skill[Skillnow].Level += 1;
                            PL.SkillPoint -= 1;
                        }
                        else
                        {
                            MessageBox.Show("没有足够的技能点。");
                        }
                    }
                    else
                    {
                        if (Data.Skill[Skillnow].Level == 1)
                        {
                            if (PL.SkillPoint >= 3)
                            {
                                // Points are checked before the stat, so with too few points the
                                // stat message never appears; 3 points with sps 4.0 take level 1
                                // to 2 and leave 0 points.
                                if (PL.me.bcs.sps >= 4f)
                                {
                                    Data.Skill[Skillnow].Level += 1;
                                    PL.SkillPoint -= 3;
                                }else
                                {
                                    MessageBox.Show("力量等级不足。");
                                }
                            }
                            else
                            {
                                MessageBox.Show("没有足够的技能点。");
                            }
                        }
                        else
                        {
                            if (Data.Skill[Skillnow].Level == 2)
                            {
                                if (PL.SkillPoint >= 5)
                                {
                                    // The float is compared as is: sps 7.9 fails here.
                                    if (PL.me.bcs.sps >= 8f)
                                    {
                                        Data.Skill[Skillnow].Level += 1;
                                        PL.SkillPoint -= 5;
                                    }
                                    else
                                    {
                                        MessageBox.Show("力量等级不足。");
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("没有足够的技能点。");
                                }
                            }
                            else
                            {
                                // Only level 3 gets a message; any higher level does nothing.
                                if (Data.Skill[Skillnow].Level == 3)
                                {
                                    MessageBox.Show("技能达到最大等级。");
                                }
                            }
                        }
                    }
                    break;
                // Same steps as S, checked against spa with the agility message.
                case "A":
                    if (Data.Skill[Skillnow].Level == 0)
                    {
                        if (PL.SkillPoint > 0)
                        {
                            Data.Skill[Skillnow].Level += 1;
                            PL.SkillPoint -= 1;
                        }
                        else
                        {
                            MessageBox.Show("没有足够的技能点。");
                        }
                    }
                    else
                    {
                        if (Data.Skill[Skillnow].Level == 1)
                        {
                            if (PL.SkillPoint >= 3)
                            {
                                if (PL.me.bcs.spa >= 4f)
                                {
                                    Data.Skill[Skillnow].Level += 1;
                                    PL.SkillPoint -= 3;
                                }
                                else
                                {
                                    MessageBox.Show("敏捷等级不足。");
                                }
                            }
                            else
                            {
                                MessageBox.Show("没有足够的技能点。");
                            }
                        }
                        else
                        {
                            if (Data.Skill[Skillnow].Level == 2)
                            {
                                if (PL.SkillPoint >= 5)
                                {
                                    if (PL.me.bcs.spa >= 8f)
                                    {
                                        Data.Skill[Skillnow].Level += 1;
                                        PL.SkillPoint -= 5;
                                    }
                                    else
                                    {
                                        MessageBox.Show("敏捷等级不足。");
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("没有足够的技能点。");
                                }
                            }
                            else
                            {
                                if (Data.Skill[Skillnow].Level == 3)
                                {
                                    MessageBox.Show("技能达到最大等级。");
                                }
                            }
                        }
                    }
                    break;
                // Same steps as S, checked against spe.
                case "E":
                    if (Data.Skill[Skillnow].Level == 0)
                    {
                        if (PL.SkillPoint > 0)
                        {
                            Data.Skill[Skillnow].Level += 1;
                            PL.SkillPoint -= 1;
                        }
                        else
                        {
                            MessageBox.Show("没有足够的技能点。");
                        }
                    }
                    else
                    {
                        if (Data.Skill[Skillnow].Level == 1)
                        {
                            if (PL.SkillPoint >= 3)
                            {
                                if (PL.me.bcs.spe >= 4f)
                                {
                                    Data.Skill[Skillnow].Level += 1;
                                    PL.SkillPoint -= 3;
                                }
                                else
                                {
                                    MessageBox.Show("耐力等级不足。");
                                }
                            }
                            else
                            {
                                MessageBox.Show("没有足够的技能点。");
                            }
                        }
                        else
                        {
                            if (Data.Skill[Skillnow].Level == 2)
                            {
                                if (PL.SkillPoint >= 5)
                                {
                                    if (PL.me.bcs.spe >= 8f)
                                    {
                                        Data.Skill[Skillnow].Level += 1;
                                        PL.SkillPoint -= 5;
                                    }
                                    else
                                    {
                                        MessageBox.Show("耐力等级不足。");
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("没有足够的技能点。");
                                }
                            }
                            else
                            {
                                if (Data.Skill[Skillnow].Level == 3)
                                {
                                    MessageBox.Show("技能达到最大等级。");
                                }
                            }
                        }
                    }
                    break;
                // Same steps as S, checked against spc.
                case "C":
                    if (Data.Skill[Skillnow].Level == 0)
                    {
                        if (PL.SkillPoint > 0)
                        {
                            Data.Skill[Skillnow].Level += 1;
                            PL.SkillPoint -= 1;
                        }
                        else
                        {
                            MessageBox.Show("没有足够的技能点。");
                        }
                    }
                    else
                    {
                        if (Data.Skill[Skillnow].Level == 1)
                        {
                            if (PL.SkillPoint >= 3)
                            {
                                if (PL.me.bcs.spc >= 4f)
                                {
                                    Data.Skill[Skillnow].Level += 1;
                                    PL.SkillPoint -= 3;
                                }
                                else
                                {
                                    MessageBox.Show("魅力等级不足。");
                                }
                            }
                            else
                            {
                                MessageBox.Show("没有足够的技能点。");
                            }
                        }
                        else
                        {
                            if (Data.Skill[Skillnow].Level == 2)
                            {
                                if (PL.SkillPoint >= 5)
                                {
                                    if (PL.me.bcs.spc >= 8f)
                                    {
                                        Data.Skill[Skillnow].Level += 1;
                                        PL.SkillPoint -= 5;
                                    }
                                    else
                                    {
                                        MessageBox.Show("魅力等级不足。");
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("没有足够的技能点。");
                                }
                            }
                            else
                            {
                                if (Data.Skill[Skillnow].Level == 3)
                                {
                                    MessageBox.Show("技能达到最大等级。");
                                }
                            }
                        }
                    }
                    break;
                // Same steps as S, checked against spi.
                case "I":
                    if (Data.Skill[Skillnow].Level == 0)
                    {
                        if (PL.SkillPoint > 0)
                        {
                            Data.Skill[Skillnow].Level += 1;
                            PL.SkillPoint -= 1;
                        }
                        else
                        {
                            MessageBox.Show("没有足够的技能点。");
                        }
                    }
                    else
                    {
                        if (Data.Skill[Skillnow].Level == 1)
                        {
                            if (PL.SkillPoint >= 3)
                            {
                                if (PL.me.bcs.spi >= 4f)
                                {
                                    Data.Skill[Skillnow].Level += 1;
                                    PL.SkillPoint -= 3;
                                }
                                else
                                {
                                    MessageBox.Show("智力等级不足。");
                                }
                            }
                            else
                            {
                                MessageBox.Show("没有足够的技能点。");
                            }
                        }
                        else
                        {
                            if (Data.Skill[Skillnow].Level == 2)
                            {
                                if (PL.SkillPoint >= 5)
                                {
                                    if (PL.me.bcs.spi >= 8f)
                                    {
                                        Data.Skill[Skillnow].Level += 1;
                                        PL.SkillPoint -= 5;
                                    }
                                    else
                                    {
                                        MessageBox.Show("智力等级不足。");
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("没有足够的技能点。");
                                }
                            }
                            else
                            {
                                if (Data.Skill[Skillnow].Level == 3)
                                {
                                    MessageBox.Show("技能达到最大等级。");
                                }
                            }
                        }
                    }
                    break;
                // Same steps as S, checked against spl.
                case "L":
                    if (Data.Skill[Skillnow].Level == 0)
                    {
                        if (PL.SkillPoint > 0)
                        {
                            Data.Skill[Skillnow].Level += 1;
                            PL.SkillPoint -= 1;
                        }
                        else
                        {
                            MessageBox.Show("没有足够的技能点。");
                        }
                    }
                    else
                    {
                        if (Data.Skill[Skillnow].Level == 1)
                        {
                            if (PL.SkillPoint >= 3)
                            {
                                if (PL.me.bcs.spl >= 4f)
                                {
                                    Data.Skill[Skillnow].Level += 1;
                                    PL.SkillPoint -= 3;
                                }
                                else
                                {
                                    MessageBox.Show("幸运等级不足。");
                                }
                            }
                            else
                            {
                                MessageBox.Show("没有足够的技能点。");
                            }
                        }
                        else
                        {
                            if (Data.Skill[Skillnow].Level == 2)
                            {
                                if (PL.SkillPoint >= 5)
                                {
                                    if (PL.me.bcs.spl >= 8f)
                                    {
                                        Data.Skill[Skillnow].Level += 1;
                                        PL.SkillPoint -= 5;
                                    }
                                    else
                                    {
                                        MessageBox.Show("幸运等级不足。");
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("没有足够的技能点。");
                                }
                            }
                            else
                            {
                                if (Data.Skill[Skillnow].Level == 3)
                                {
                                    MessageBox.Show("技能达到最大等级。");
                                }
                            }
                        }
                    }
                    break;
            }
        }
        else
        {
            // Non-A skills: level 9 can still go to 10, and at 10 the max-level message shows.
            if (Data.Skill[Skillnow].Level < 10)
            {
                if (PL.SkillPoint > 0)
                {
                    Data.Skill[Skillnow].Level += 1;
                    PL.SkillPoint -= 1;
                }
                else
                {
                    MessageBox.Show("没有足够的技能点。");
                }
            }
            else
            {
                MessageBox.Show("技能达到最大等级。");

            }
        } 
        // A learned stat skill raises the stat it stands for.
        PL.me.bcs.sps = Data.Skill[0].Level;
        // This write-back runs after every call, even when nothing was learned, and assigns whole
        // levels. Update copied each stat in truncated form, so a stat of 4.5 becomes 4 after any
        // LearnSkill call. Learning a skill at index 6 or above also triggers it.
        PL.me.bcs.spa = Data.Skill[1].Level;
        PL.me.bcs.spe = Data.Skill[2].Level;
        PL.me.bcs.spc = Data.Skill[3].Level;
        PL.me.bcs.spi = Data.Skill[4].Level;
        PL.me.bcs.spl = Data.Skill[5].Level;
    }
}
