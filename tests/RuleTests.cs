/*
 * Each fact starts its own game through Play, which resets the process-wide state and drives the
 * scenes with typed shell commands, then sets fields on the player's control system, bag or UI and
 * asserts the numbers, messages, labels or scene that follow. Frame counts run at 60 a second,
 * which follows from Play.WalkTo's 30 frames per unit at 2 units a second, so "frames 300" is 5 s.
 * Local helpers such as Seen and Learn close over the test's Play so that repeated steps read as
 * one call.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the jobs rest on, related cases grouped, each case a branch of its own.
public class RuleTests
{
    /// <summary>
    /// Scenes lie on the z = 0 plane, so whole positions compare exactly against this.
    /// </summary>
    static Vector3 At(float x, float y) { return new Vector3(x, y, 0); }

    [Fact]
    public void Physics_ZombieSeesPlayerByRayWithin8UnitsNotThroughItsOwnLayer()
    {
        var p = Play.NewGame();
        var zombies = Play.Units<AI_Zombie>("ZombieSpawner");
        // The spawner's children in order; only the first three are used.
        AI_Zombie watcher = zombies[0], between = zombies[1];
        // Zombies stand still for their first 3 s and sweep rays all round; these two are set apart
        // from the scene, the second one on the line between the first and the player.
        watcher.transform.position = At(46, 30);
        between.transform.position = At(46, 27);
        // Parked far off so that a third zombie cannot take part in the sighting.
        zombies[2].transform.position = At(70, 70);
        // A sighting holds the target only until the next frame's search misses (beyond 5 units).
        BasicControlSystem Seen()
        {
            // 50 single frames, keeping the last non-null target because hate clears when a later
            // search misses; the two calls take 100 frames, under the 180 frames of the 3 s
            // standstill.
            BasicControlSystem seen = null;
            for (int i = 0; i < 50; i++)
            {
                p.Do("frames 1");
                seen = watcher.bcs.ai.hate ?? seen;
            }
            return seen;
        }
        // 9 units below the watcher, beyond the 8-unit ray, so nothing is seen.
        PL.me.transform.position = At(46, 21);
        Assert.Null(Seen());
        // 7 units away with the other zombie between; the sighting still comes, so the ray passes
        // the zombies' own layer.
        PL.me.transform.position = At(46, 23);
        Assert.Same(Play.Me, Seen());
    }

    [Fact]
    public void Physics_PlayersOwnSwingNeverHitsThePlayer()
    {
        var p = Play.NewGame();
        // Uses the first item from the item tab before the swing.
        p.Do("click MenuBtn", "click TabItem", "click ItemGrid 0", "click Use", "click MenuClose");
        PL.me.transform.position = At(30, 30);
        // The rabbit stands 1.5 units to the player's right, within reach of the held attack.
        Play.Go("Rabbit").transform.position = At(31.5f, 30);
        p.Do("hold A", "frames 120");
        // Two seconds of attacks leave one of food 16 in the bag.
        Assert.Equal(1, Play.Me.IS.foods[16].number);
        // Weapon 0 is bare hands, the same cell the shop refuses to buy.
        Play.Me.weapon = Data.weapon[0];
        bool thrust = false;
        for (int i = 0; i < 120; i++)
        {
            p.Do("frames 1");
            // ROIT's collider counts as a thrust on any frame it is enabled, hence the |=.
            thrust |= Play.Go("ROIT").GetComponent<Collider2D>().enabled;
        }
        p.Do("release A");
        Assert.True(thrust);
        // Health unchanged at 60 and no battle started: the player's own swing never counted as a
        // hit.
        Assert.Equal((60f, false), (Play.Me.Heath, Play.Me.isBattle));
    }

    [Fact]
    public void Bcs_AttackCritAndHitLock()
    {
        var p = Play.NewGame();
        var b = Play.Me;
        (b.sps, b.spl, b.SkillCritRate, b.SkillAtk, b.weapon) = (10, 0, 1.5f, 2.7f, Data.weapon[1]);
        // Luck 0 never crits: 10 + axe 4 + (int)2.7; luck 100 always does: 10 * 2 * 1.5 + 4 + 2.
        Assert.Equal(16, b.atk());
        b.spl = 100;
        Assert.Equal(36, b.atk());
        (b.sps, b.spl) = (2, 1);

        // Holding the joystick to the right means any movement after the lock shows in x.
        p.Do("drag 100 0");
        // The player takes one hit per 0.5 s; a hit locks control for 0.2 s and starts 5 s of battle.
        PL.me.Hit(5, null);
        // Arrives within 0.5 s of the first, so it is ignored: 60 - 5 = 55, not 50.
        PL.me.Hit(5, null);
        Assert.Equal((55f, true, true), (b.Heath, b.OutCtrl, b.isBattle));
        p.Do("frames 6");
        // Six frames is 0.1 s, still inside the 0.2 s lock, so the player has not moved from x =
        // 16.
        Assert.Equal(16, PL.me.transform.position.x);
        // 36 frames in total is 0.6 s, past the lock, so the held drag now moves the player.
        p.Do("frames 30", "drop");
        Assert.False(b.OutCtrl);
        Assert.True(PL.me.transform.position.x > 16.1f);
        // 342 frames since the hit is past the 5 s (300 frame) battle time.
        p.Do("frames 300");
        Assert.False(b.isBattle);
    }

    [Fact]
    public void Bcs_PointsMaximaCarryAndEquipment()
    {
        var p = Play.NewGame();
        var b = Play.Me;
        // Strength 2 - 5 floors at 1; luck 1 + 3 gives 4.
        b.AddSP(Sp.S, -5);
        b.AddSP(Sp.L, 3);
        Assert.Equal((1f, 4f), (b.sps, b.spl));
        Assert.Equal((60f, 110f), (b.MaxHeath(), b.MaxStamina()));
        (b.SkillHealth, b.SkillSta) = (20, 20);
        // Each of the two skills adds its 20 straight onto the maximum: 60 → 80 and 110 → 130.
        Assert.Equal((80f, 130f), (b.MaxHeath(), b.MaxStamina()));
        Assert.Equal((11.5f, 111f), (b.Carry(), b.MaxCarry()));
        b.helmet = Data.helmet[4];
        b.ammor = Data.ammor[4];
        // Merely assigned, the helmet and armour leave the attributes at 1 and 2.
        Assert.Equal((1f, 2f), (b.fsps(), b.fspe()));
        b.Helmeted = true;
        // Once the helmet is worn, both attributes double: 1 → 2 and 2 → 4.
        Assert.Equal((2f, 4f), (b.fsps(), b.fspe()));
        b.Ammored = true;
        // Wearing the armour as well adds 3 more endurance: 4 → 7.
        Assert.Equal(7f, b.fspe());
        // A hundred of material 1 exceed the carry limit; the warning shows within two frames.
        b.IS.AddItem(ItemSystem.MATERIAL, 1, 100);
        p.Do("frames 2");
        Assert.Equal("人物负重超载\n", Play.Text("Warn"));
    }

    // Drain of eat, drink and sleep over one second of play (50 fixed steps) at difficulty 2.
    static float[] Drain(Action act)
    {
        var b = Play.Me;
        float e = b.eat, d = b.drink, s = b.sleep;
        act();
        // Rounded to two places so that float drift does not break exact equality.
        return new[] { e - b.eat, d - b.drink, s - b.sleep }.Select(x => (float)Math.Round(x, 2)).ToArray();
    }

    [Fact]
    public void Bcs_NeedsDrainThreeRatesLowSleepAndStaminaRegen()
    {
        // Level "ZC" picks the difficulty the Drain rates are stated for.
        var p = Play.NewGame(level: "ZC");
        var b = Play.Me;
        Assert.Equal(new[] { 0.2f, 0.2f, 0.2f }, Drain(() => p.Do("frames 60")));
        // The extra frame after letting go adds a little more drain, so this result is also
        // rounded to one place.
        Assert.Equal(new[] { 0.4f, 0.4f, 0.4f }, Drain(() => p.Do("hold LeftShift", "drag 100 0", "frames 60", "release LeftShift", "drop", "frames 1")).Select(x => (float)Math.Round(x, 1)));
        Assert.True(b.Stamina < 110);
        b.IS.AddItem(ItemSystem.MATERIAL, 1, 100);
        // Overloaded, every rate doubles to 0.8, while standing still refills stamina to its 110
        // maximum.
        Assert.Equal(new[] { 0.8f, 0.8f, 0.8f }, Drain(() => p.Do("frames 60")));
        Assert.Equal(110, b.Stamina);
        b.sleep = 10;
        // With sleep low, eat and drink drain at 1.2, sleep stays at 0.8, and "困了" joins the
        // warnings.
        Assert.Equal(new[] { 1.2f, 1.2f, 0.8f }, Drain(() => p.Do("frames 60")));
        Assert.Equal("人物负重超载\n困了\n", Play.Text("Warn"));
        (b.Stamina, b.drink, b.eat) = (50, 10, 0.5f);
        p.Do("frames 60");
        // Over that second stamina stays at 50 and eat stops at 0 rather than going below.
        Assert.Equal((50f, 0f), (b.Stamina, b.eat));
        Assert.Equal("人物负重超载\n角色极度饥饿\n口渴\n困了\n", Play.Text("Warn"));
    }

    [Fact]
    public void Bcs_EatClampsAndDrugBuffExpires()
    {
        var p = Play.NewGame();
        var b = Play.Me;
        b.IS.AddItem(ItemSystem.FOOD, 10, 1);
        b.IS.AddItem(ItemSystem.FOOD, 2, 1);
        b.IS.AddItem(ItemSystem.FOOD, 8, 1);
        b.Heath = 50;
        // Food 10 heals 10 (50 → 60) and uses up the one held.
        b.Eat(10);
        Assert.Equal((60f, 0), (b.Heath, b.IS.foods[10].number));
        b.Heath = 50;
        // None left now, so eating again changes nothing.
        b.Eat(10);
        Assert.Equal(50, b.Heath);
        (b.eat, b.drink) = (90, 99);
        b.Eat(2);
        // Food 2 pushes eat and drink past 100, and both are clamped at 100.
        Assert.Equal((100f, 100f), (b.eat, b.drink));
        (b.Stamina, b.SkillDrugRate) = (100, 1.5f);
        b.Eat(8);
        // Stamina caps at its 110 maximum.
        Assert.Equal(110, b.Stamina);
        p.Do("frames 2");
        // The drug's buff shows after two frames: tspa 3, agility 1 + 3 = 4, stamina maximum 140.
        Assert.Equal((3f, 4f, 140f), (b.tspa, b.fspa(), b.MaxStamina()));
        p.Do("frames 3550");
        // 3552 frames in total, still buffed; after 3612 frames it is gone, so the buff ends
        // between about 59.2 and 60.2 s.
        Assert.Equal(3f, b.tspa);
        p.Do("frames 60");
        Assert.Equal((0f, 1f), (b.tspa, b.fspa()));
    }

    [Fact]
    public void ItemSystem_AddItemFloorsSpecialsAndUnknownTypes()
    {
        // Play only loads the data tables here; the bag checked is a separate ItemSystem.
        new Play();
        var s = new ItemSystem();
        s.BuildSystem();
        s.AddItem(ItemSystem.MATERIAL, 0, 3);
        // 3 - 5 floors at 0 rather than going negative, and likewise the weapon at 0 - 1.
        s.AddItem(ItemSystem.MATERIAL, 0, -5);
        s.AddItem(ItemSystem.WEAPON, 1, -1);
        Assert.Equal((0, 0), (s.materials[0].number, s.weapons[1].number));
        // For specials only ownership counts: any non-zero count sets isHave, zero clears it.
        s.AddItem(ItemSystem.SPECIAL, 1, -4);
        Assert.True(Data.special[1].isHave);
        s.AddItem(ItemSystem.SPECIAL, 1, 0);
        Assert.False(Data.special[1].isHave);
        // Type 7 matches no bag, so no count in any bag changes.
        s.AddItem(7, 0, 5);
        Assert.All(new[] { s.foods[0].number, s.materials[0].number, s.weapons[0].number, s.helmets[0].number, s.ammors[0].number }, n => Assert.Equal(0, n));
    }

    [Fact]
    public void IO_SlotMarkerAndSlotWithoutClock()
    {
        var p = Play.NewGame();
        Assert.False(IO.FileEx("000"));
        p.Do("click MenuBtn", "click TabSystem", "click Save", "click OK");
        Assert.True(IO.FileEx("000"));
        Assert.False(IO.FileEx("001"));
        // A zero year makes reading the slot throw, as DateTime rejects year 0.
        PlayerPrefs.SetInt("YEAR000", 0);
        Assert.Throws<ArgumentOutOfRangeException>(() => IO.IOPlayer.Read("000"));
        p.Do("frames 1");
        // A restart on the same prefs file, so the broken slot is what Continue finds.
        p = new Play(p.Prefs);
        p.Do("click ContinueBtn", "frames 3");
        Assert.Equal("World00", Host.SceneName);
        Assert.Equal("存档文件错误，数据有可能丢失。\n带来不便，多多见谅。", Play.Message);
    }

    /// <summary>
    /// Shows each entry as type,id,number, with spaces between entries.
    /// </summary>
    static string Ums(Um[] ums) { return string.Join(" ", ums.Select(u => u.type + "," + u.id + "," + u.number)); }

    [Fact]
    public void Parsers_SkillWithoutHeaderAndIngredientTriples()
    {
        // The tables read the same under a locale that writes decimals with a comma.
        var culture = System.Globalization.CultureInfo.CurrentCulture;
        // de-DE writes decimals with a comma; the tables are loaded under it and the culture is
        // put back in finally even if loading throws.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try { new Play(); }
        finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
        Assert.Equal((3f, 0.8f), (Data.weapon[1].weight, Data.weapon[1].atktime));
        // 24 rows, and row 0 is already the first skill, so no header line is skipped.
        Assert.Equal(24, Data.Skill.Length);
        Assert.Equal(("B", "S", "力量"), (Data.Skill[0].Type, Data.Skill[0].Dtype, Data.Skill[0].Name));
        Assert.Equal(("省力", 0.9f, 0.8f, 0.7f), (Data.Skill[23].Name, Data.Skill[23].L1, Data.Skill[23].L2, Data.Skill[23].L3));
        var f = Data.Formula[2];
        Assert.Equal((5, 1, "3,5,1", "1,4,1 1,6,1 1,3,1"), (Data.Formula.Length, f.it, Ums(new[] { f.target }), Ums(f.ums)));
        var b = Data.Build[1];
        Assert.Equal(("木屋", 2, 1, "1,4,10 1,9,5"), (b.name, b.switchid, b.it, Ums(b.ums)));
        var c = Data.Cooks[4];
        Assert.Equal((11, 4, 60, "0,15,3 1,11,1"), (c.Fid, c.it, c.time, Ums(c.ums)));
        var r = Data.Factory[2];
        Assert.Equal((3, 2, 30, "1,2,2 1,7,1"), (r.Mid, r.it, r.time, Ums(r.ums)));
    }

    [Fact]
    public void Shop_SpecialsHalfPriceZeroEquippedSaleTooFewCrystalsBuyRate()
    {
        var p = Play.NewGame();
        var b = Play.Me;
        b.IS.AddItem(ItemSystem.WEAPON, 0, 1);
        b.IS.AddItem(ItemSystem.SPECIAL, 0, 1);
        b.IS.AddItem(ItemSystem.MATERIAL, 11, 5);
        b.weapon = Data.weapon[4];
        // (23, 16) is in front of the shop; E opens it.
        p.WalkTo(23, 16);
        p.Do("key E", "click BuyBtn");
        Assert.Equal("请选择物品。", Play.Message);
        // Sell cells: crystals, the book, bare hands, axe, pickaxe, knife, helmet, armour.
        p.Do("click OK", "click SellGrid 1", "click BuyBtn");
        Assert.Equal(("特殊物品无法出售。", true), (Play.Message, Data.special[0].isHave));
        p.Do("click OK", "click SellGrid 2", "click BuyBtn");
        // Bare hands are refused and the single weapon 0 stays.
        Assert.Equal(("嗨，月球人！\n我们不是收破烂的！", 1), (Play.Message, b.IS.weapons[0].number));
        p.Do("click OK", "click SellGrid 5", "click BuyBtn");
        // Cell 5 is the equipped weapon 4: it is sold for nothing, the crystals stay at 11 and the
        // hands go back to weapon 0.
        Assert.Equal((0, 11, 0), (b.IS.weapons[4].number, b.IS.materials[11].number, b.weapon.id));
        p.Do("click OK", "click Goods 7", "click BuyBtn");
        Assert.Equal(("变异晶体不足", 11, 0), (Play.Message, b.IS.materials[11].number, b.IS.weapons[4].number));
        // With bargaining at level 1 the same goods cost 10: 11 → 1 crystals.
        Data.Skill[18].Level = 1;
        p.Do("click OK", "frames 1", "click Goods 7", "click BuyBtn");
        Assert.Equal(("物品购买成功", 1, 1), (Play.Message, b.IS.materials[11].number, b.IS.weapons[4].number));
        // The bargaining skill lowers buying prices only: the pickaxe's sale pays the price shown.
        p.Do("click OK", "click SellGrid 4");
        Assert.Contains("出售价格：10变异晶体", Play.Text("ShopDetail"));
        p.Do("click BuyBtn");
        // 1 + 10 = 11, so the pickaxe's sale paid its full price.
        Assert.Equal((0, 11), (b.IS.weapons[2].number, b.IS.materials[11].number));
    }

    [Fact]
    public void Cook_QueueOrderShortfallAndRefundOnCancel()
    {
        var p = Play.NewGame();
        var bag = Play.Me.IS;
        bag.AddItem(ItemSystem.FOOD, 16, 2);
        bag.AddItem(ItemSystem.FOOD, 4, 2);
        bag.AddItem(ItemSystem.FOOD, 0, 1);
        p.WalkTo(23, 16);
        // (23, 20) is the stove, reached from the shop's spot.
        p.WalkTo(23, 20);
        // Two of recipe 0 and one of recipe 1 use up the bag exactly.
        p.Do("key E", "click Recipes 0", "click CookAct", "click CookAct", "click Recipes 1", "click CookAct");
        Assert.Equal((0, 0, 0), (bag.foods[16].number, bag.foods[4].number, bag.foods[0].number));
        p.Do("click CookAct");
        // A fourth order lacks ingredients, so the queue stays at three.
        Assert.Equal(("材料不足。", 3), (Play.Message, Play.Shown("CookQueue")));
        Assert.Equal(("烹调中", "等待烹调", "等待烹调"), (Play.Label("CookQueue", 0), Play.Label("CookQueue", 1), Play.Label("CookQueue", 2)));
        p.Do("click OK", "click CookQueue 2");
        Assert.Equal("取消烹调", Play.Label("CookAct"));
        p.Do("click CookAct");
        // Cancelling the waiting recipe 1 gives back 2 of food 4 and 1 of food 0.
        Assert.Equal((2, 1, 2), (bag.foods[4].number, bag.foods[0].number, Play.Shown("CookQueue")));
        // 1260 frames is 21 s: the first dish is done and the second is now cooking.
        p.Do("frames 1260");
        Assert.Equal(("完成", "烹调中"), (Play.Label("CookQueue", 0), Play.Label("CookQueue", 1)));
        p.Do("click CookQueue 1", "click CookAct");
        // Cancelling the one cooking returns its food 16 too, leaving only the finished dish.
        Assert.Equal((1, 1), (bag.foods[16].number, Play.Shown("CookQueue")));
    }

    [Fact]
    public void Refine_CancelRefundsEveryIngredient()
    {
        var p = Play.NewGame();
        var bag = Play.Me.IS;
        bag.AddItem(ItemSystem.MATERIAL, 0, 2);
        p.WalkTo(23, 16);
        // (23, 12) is the refinery, reached from the shop's spot.
        p.WalkTo(23, 12);
        p.Do("key E", "click Jobs 0", "click FactAct", "frames 300");
        Assert.Equal(0, bag.materials[0].number);
        p.Do("click FactQueue 0");
        Assert.Equal("取消精炼", Play.Label("FactAct"));
        p.Do("click FactAct");
        // Both of material 0 return and no material 4 is made, even after 5 s of refining.
        Assert.Equal((2, 0, 0), (bag.materials[0].number, bag.materials[4].number, Play.Shown("FactQueue")));
    }

    [Fact]
    public void Skill_CostsStatRequirementsAndCaps()
    {
        var p = Play.NewGame();
        // Clicks the skill and Learn, dismisses any message and returns it, or null on success.
        string Learn(string skill)
        {
            p.Do("click " + skill, "click Learn");
            string m = Play.Message;
            if (m != null)
                p.Do("click OK");
            return m;
        }
        p.Do("click MenuBtn", "click TabSkill");
        // 负重 (type A, strength): levels cost 1, 3, 5 points and need strength -, 4, 8.
        Assert.Null(Learn("Skill6"));
        PL.SkillPoint = 2;
        Assert.Equal("没有足够的技能点。", Learn("Skill6"));
        PL.SkillPoint = 3;
        // Three points pay for level 2 but strength 2 is below 4; nothing is spent.
        Assert.Equal(("力量等级不足。", 1, 3), (Learn("Skill6"), Data.Skill[6].Level, PL.SkillPoint));
        PL.SkillPoint = 9;
        Learn("Skill0");
        Learn("Skill0");
        // Each strength level costs one point: 9 → 7 and strength 2 → 4.
        Assert.Equal((4f, 7), (Play.Me.sps, PL.SkillPoint));
        Assert.Null(Learn("Skill6"));
        Assert.Equal((2, 4), (Data.Skill[6].Level, PL.SkillPoint));
        // Level 3 costs 5 and 4 points remain.
        Assert.Equal("没有足够的技能点。", Learn("Skill6"));
        PL.SkillPoint = 5;
        Assert.Equal("力量等级不足。", Learn("Skill6"));
        PL.SkillPoint = 9;
        for (int i = 0; i < 4; i++)
            Learn("Skill0");
        Assert.Null(Learn("Skill6"));
        // Four more strength levels leave 5 points and strength 8, exactly what level 3 needs.
        Assert.Equal((3, 0, 8f), (Data.Skill[6].Level, PL.SkillPoint, Play.Me.sps));
        Assert.Equal("技能达到最大等级。", Learn("Skill6"));
        PL.SkillPoint = 5;
        Learn("Skill0");
        Learn("Skill0");
        // Strength stops at level 10; the third try is refused and no point is taken.
        Assert.Equal(("技能达到最大等级。", 10, 3), (Learn("Skill0"), Data.Skill[0].Level, PL.SkillPoint));
    }

    [Fact]
    public void NewGame_FormChecksEachMessage()
    {
        var p = new Play();
        // The pool starts at 2 with strength at 1; the first press takes strength to 0 and returns
        // one point, the second does nothing at 0.
        p.Do("click NewGameBtn", "click spsm", "click spsm");
        Assert.Equal(("0", "剩余技能点数：3"), (Play.Text("sps"), Play.Text("SpText")));
        p.Do("click spap", "click spap", "click spap", "type IF 阿明", "click StartBtn");
        // All points are spent but strength is 0.
        Assert.Equal("请确保每项属性最少分配一点属性点。", Play.Message);
        p.Do("click OK", "click spam", "click spsp", "click spsm", "click StartBtn");
        // Strength 0 with one point left gives the unused-points message, so that check comes
        // before the per-attribute one.
        Assert.Equal("存在仍未使用的属性点。", Play.Message);
        p.Do("click OK", "click spsp", "type IF", "click StartBtn");
        Assert.Equal("名称不能为空。", Play.Message);
        p.Do("click OK", "frames 3");
        // The refused start leaves the title scene in place.
        Assert.Equal("003", Host.SceneName);
    }

    [Fact]
    public void Menu_QuickSlotsClearTo99AttributePointsSystemPage()
    {
        var p = Play.NewGame();
        var b = Play.Me;
        b.IS.AddItem(ItemSystem.FOOD, 1, 1);
        b.eat = 50;
        p.Do("click MenuBtn", "click TabItem", "click Food", "click ItemGrid 0", "click Assign");
        Assert.True(Play.Go("ScutRes").activeSelf);
        p.Do("click ScutRes 0", "click Weapon", "click ItemGrid 0", "click Assign", "click ScutRes 1", "click MenuClose");
        // Slot 0 shows the food's count; slot 1 takes the weapon.
        Assert.Equal((false, "x1"), (Play.Go("ScutRes").activeSelf, Play.Label("Scut", 0)));
        p.Do("click Scut 0", "frames 1");
        // Eating from the slot raises eat 50 → 80 and, with none left, clears the slot to type 99
        // with an empty label.
        Assert.Equal((80.0, 99, ""), (Math.Round(b.eat, 1), UI_MENU.ResType[0], Play.Label("Scut", 0)));
        p.Do("click Scut 1");
        Assert.Equal((1, "已装备"), (b.weapon.id, Play.Label("Scut", 1)));
        p.Do("click Scut 1");
        // Clicking the equipped weapon's slot again takes it off.
        Assert.Equal(0, b.weapon.id);

        p.Do("click MenuBtn", "click AddS");
        // The one point goes into strength, 2 → 3.
        Assert.Equal((3f, 0), (b.sps, PL.SkillPoint));
        Assert.Contains("力量：3\n", Play.Text("TState"));
        p.Do("click AddS");
        // With no points left the press changes nothing.
        Assert.Equal(3f, b.sps);

        p.Do("click TabSystem");
        // The world starts muted: loading it restores the saved "AVolume", none here.
        Assert.Contains("声音：关\n操作提示：开\n", Play.Text("TSystem"));
        p.Do("click SoundSwitch", "click TipsSwitch");
        Assert.Contains("声音：开\n操作提示：关\n", Play.Text("TSystem"));
        // The switch restores full volume and saves it under "AVolume".
        Assert.Equal((1f, 1f, false), (AudioListener.volume, PlayerPrefs.GetFloat("AVolume"), PL.CtrlTips));
        p.Do("click MenuClose", "frames 2");
        Assert.False(Play.Go("TipsPanel").activeSelf);
        p.Do("click MenuBtn", "click TabSystem", "click Quit");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void PL_LevelsOneAFrameAboveTheThreshold()
    {
        var p = Play.NewGame();
        // Plenty of experience still gives only one level, and one point, per frame.
        PL.Exp = 1000;
        p.Do("frames 1");
        Assert.Equal((2, 2), (PL.Level, PL.SkillPoint));
        p.Do("frames 1");
        Assert.Equal(3, PL.Level);
        p.Do("frames 20");
        // 22 frames after the jump: level 9 with nine points.
        Assert.Equal((9, 9), (PL.Level, PL.SkillPoint));
        PL.Exp = 10 * 50 + 1024;
        p.Do("frames 3");
        // At exactly this value the level stays at 9; one more experience raises it.
        Assert.Equal(9, PL.Level);
        PL.Exp += 1;
        p.Do("frames 3");
        Assert.Equal(10, PL.Level);
        // A new game after a death in the same run starts again at level 1 with one skill point.
        Play.Me.Heath = 0;
        p.Do("frames 2", "click BackBtn", "frames 2");
        p.Do("click NewGameBtn", "click spsp", "click spep", "type IF 阿明", "click StartBtn", "frames 5");
        Assert.Equal(("World00", 1, 1), (Host.SceneName, PL.Level, PL.SkillPoint));
    }

    [Fact]
    public void WorldLight_ByHourDarkAndAlwaysLight()
    {
        var p = Play.NewGame();
        Light light = Play.Go("Light").GetComponent<Light>();
        PL.AlwaysLight = false;
        // Light rises 0.25 an hour from 3 to 7 and falls the same from 15 to 19, full in between.
        var byHour = new (int, float)[] { (3, 0), (4, .25f), (5, .5f), (6, .75f), (7, 1), (15, 1), (16, .75f), (17, .5f), (18, .25f), (19, 0) };
        foreach (var (hour, v) in byHour)
        {
            PL.time = new DateTime(1, 1, 1, hour, 0, 0);
            p.Do("frames 1");
            Assert.Equal(new Color(v, v, v), light.color);
        }
        (PL.Dark, PL.AlwaysLight) = (true, true);
        p.Do("frames 1");
        // Dark wins over AlwaysLight.
        Assert.Equal(new Color(0, 0, 0), light.color);
        PL.Dark = false;
        p.Do("frames 1");
        // Without Dark, AlwaysLight gives full light whatever the hour.
        Assert.Equal(new Color(1, 1, 1), light.color);
    }

    [Fact]
    public void Teleport_WrongFacingKeepsTheDoorReady()
    {
        var p = Play.NewGame();
        p.WalkTo(28, 16);
        // (28, 12.3) stands at the door, reached from (28, 16).
        p.WalkTo(28, 12.3f);
        // Two frames turn the player up while moving them only a little.
        p.Walk(0, 100, 2);
        Assert.Equal(Face.up, Play.Me.face);
        p.Do("key E", "frames 120");
        // Facing the wrong way, E moves the player no more than 0.2 units and leaves them
        // unfrozen.
        Assert.InRange(PL.me.transform.position.y, 12.3f, 12.5f);
        Assert.False(PL.me.Freeze);
        // That press used nothing up: facing down, the next press goes through without leaving the door.
        p.Walk(0, -100, 2);
        Assert.Equal(Face.down, Play.Me.face);
        p.Do("key E", "frames 120");
        // Facing down, the same door sends the player to (40, 40).
        Assert.Equal(At(40, 40), PL.me.transform.position);
    }

    [Fact]
    public void Sleep_HoursFloorAndPreviewCaps()
    {
        var p = Play.NewGame();
        var b = Play.Me;
        p.WalkTo(28, 16);
        // (28, 20) is the bed.
        p.WalkTo(28, 20);
        (b.Heath, b.sleep) = (30, 95);
        p.Do("key E", "click Down", "click Down");
        // Two presses of Down leave 1 hour; the preview caps fatigue at 100 and shows health 30 →
        // 50.
        Assert.StartsWith("\n睡眠时间：1\n当前生命值：30\n睡眠后将恢复至：50\n当前疲劳值：95\n睡眠后将恢复至：100\n", Play.Text("SleepText"));
        p.Do("click GoSleep", "frames 200");
        // After 200 frames both values sit close to the preview.
        Assert.InRange(b.sleep, 99.5f, 100.2f);
        Assert.InRange(b.Heath, 49.9f, 50.4f);
    }

    [Fact]
    public void Gather_WeaponBonusCutPauseRockDropGrassOnlyForThePlayer()
    {
        var p = Play.NewGame();
        var b = Play.Me;
        var tree = Play.Go("Tree").GetComponent<TreeX>();
        var rock = Play.Go("Rock").GetComponent<MAP_ROCK>();
        // The BLOOD bar's x scale shows how much is left of a tree or rock.
        float Bar(Component c) { return c.transform.FindChild("BLOOD").localScale.x; }
        b.weapon = Data.weapon[2];
        tree.Cut(b);
        rock.Cut(b);
        // The pickaxe takes more off the rock than off the tree.
        Assert.Equal((2.91f, 0.976f), (Bar(tree), Bar(rock)));
        b.weapon = Data.weapon[1];
        tree.Cut(b);
        // A second cut straight away does nothing: cuts pause between swings.
        Assert.Equal(2.91f, Bar(tree));
        p.Do("frames 31");
        tree.Cut(b);
        rock.Cut(b);
        // After 31 frames the axe cuts the tree deeply (2.91 → 2.52) and the rock barely (0.976 →
        // 0.972).
        Assert.Equal((2.52f, 0.972f), (Bar(tree), Bar(rock)));
        b.weapon = Data.weapon[2];
        // One pickaxe cut every 31 frames, at most 60, until the rock's sprite hides.
        for (int i = 0; i < 60 && rock.GetComponent<SpriteRenderer>().enabled; i++)
        {
            p.Do("frames 31");
            rock.Cut(b);
        }
        Assert.False(rock.GetComponent<SpriteRenderer>().enabled);
        // The broken rock drops one to four of material 1.
        Assert.InRange(b.IS.materials[1].number, 1, 4);
        var human = Play.Units<AI_HUMAN>("HumanSpawner")[0];
        Play.Go("Grass").GetComponent<Grass>().Cut(human.bcs);
        Assert.False(Play.Go("Grass").GetComponent<SpriteRenderer>().enabled);
        // A human's cut removes the grass but gives the player no material 8.
        Assert.Equal(0, b.IS.materials[8].number);
    }
}
