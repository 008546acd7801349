/*
 * Drives the game end to end through the Play helper. Each test starts a fresh Play, or passes an
 * earlier run's Prefs to imitate a restart, and issues text commands through Do: clicks, taps,
 * keys, held keys, drags and frame counts. It then checks scene names, UI text, sprites and static
 * game fields such as PL and Data. Those fields are read directly after the commands, so every
 * expected value depends on the frames run before it. FightAt is a shared helper that keeps the
 * player next to a spawner's unit until experience changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test a job of ../shared/DESIGN.md, each from its start through the host's scenes and commands.
public class JobTests
{
    /// <summary>
    /// Reads the sprite name of the Image on the named object. The sound tests tell the On and Off
    /// icons apart by this name.
    /// </summary>
    static string Sprite(string name) { return Play.Go(name).GetComponent<Image>().sprite.name; }

    [Fact]
    public void Job01_StartUp_TitleShowsLanguageVersionAndSavedSound()
    {
        new Play();
        // Comparing tuples checks all three labels in one assert, so a failure prints the whole
        // set of values.
        Assert.Equal(("新的游戏", "继续游戏", "声音"), (Play.Label("NewGameBtn"), Play.Label("ContinueBtn"), Play.Label("SoundBtn")));
        Assert.Equal("版本：1.0", Play.Text("Version"));
        // No "AVolume" saved yet: the title starts muted.
        Assert.Equal("Off", Sprite("Sound"));
        Assert.Equal(0, AudioListener.volume);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Job02_Sound_ToggleIsKeptAcrossRestarts()
    {
        var p = new Play();
        p.Do("click SoundBtn");
        Assert.Equal((1f, "On"), (AudioListener.volume, Sprite("Sound")));
        // The new Play gets the previous run's Prefs, so the toggle is checked across a restart
        // rather than within one run.
        p = new Play(p.Prefs);
        Assert.Equal("On", Sprite("Sound"));
        p.Do("click SoundBtn");
        Assert.Equal((0f, "Off"), (AudioListener.volume, Sprite("Sound")));
        p = new Play(p.Prefs);
        Assert.Equal("Off", Sprite("Sound"));
    }

    [Fact]
    public void Job03_Continue_PanelWithoutSaveWorldWithSave()
    {
        var p = new Play();
        p.Do("click ContinueBtn", "frames 2");
        Assert.True(Play.Go("NoSave").activeInHierarchy);
        // Without a save, the game stays on the "003" scene after two frames; the same scene name
        // comes back after game over in Job08.
        Assert.Equal("003", Host.SceneName);
        Assert.False(PL.loadfile);

        // NewGame gets the same Prefs, so the save made here is the one that Continue reads after
        // the next restart.
        p = Play.NewGame(p.Prefs);
        p.Walk(100, 0, 30);
        p.Do("click MenuBtn", "click TabSystem", "click Save", "click OK");
        p = new Play(p.Prefs);
        p.Do("click ContinueBtn", "frames 3");
        Assert.Equal("World00", Host.SceneName);
        Assert.True(PL.loadfile);
        Assert.Equal("阿明", PL.PlayerName);
        // A 30-frame walk from the start ends near x 17. Job06's 60-frame walk ends near 18, which
        // puts the start near x 16.
        Assert.InRange(PL.me.transform.position.x, 16.9f, 17.1f);
        Assert.Equal("游戏读取完毕", Play.Message);
    }

    [Fact]
    public void Job04_NewGameForm_PointsDifficultyNameThenWorld()
    {
        var p = new Play();
        p.Do("click NewGameBtn", "click spsp", "click spsp", "click spsp");
        // Three increments leave the remaining count at 0, so the form starts with three points.
        Assert.Equal(("3", "剩余技能点数：0"), (Play.Text("sps"), Play.Text("SpText")));
        // spsm returns one point to the pool and spcp spends it again.
        p.Do("click spsm", "click spcp", "click ZC", "type IF 小红");
        Assert.Equal("难度：正常", Play.Text("ND"));
        p.Do("click StartBtn");
        // StartBtn goes through the "loading" scene first; the world scene appears two frames
        // later.
        Assert.Equal("loading", Host.SceneName);
        p.Do("frames 2");
        Assert.Equal("World00", Host.SceneName);
        Assert.Equal((2, 2, 1, "小红"), (PL.HardLevel, PL.Fspc, PL.Fspe, PL.PlayerName));
        Assert.Equal((2f, 2f), (Play.Me.sps, Play.Me.spc));
        // "正常" sets HardLevel 2, whose starting kit is the axe and the pickaxe only.
        var bag = Play.Me.IS;
        Assert.Equal((1, 1, 0, 0), (bag.weapons[1].number, bag.weapons[2].number, bag.weapons[4].number, bag.helmets[3].number));
    }

    [Fact]
    public void Job05_PlayerStart_StatsKitAndClock()
    {
        var p = Play.NewGame();
        var me = Play.Me;
        // Every table holds the rows shipped in src/Resources, with an icon for each row.
        Assert.True(PublicResources.loaded);
        Assert.Equal((8, 5, 5, 17, 12, 2, 5, 5, 5, 4, 24), (Data.weapon.Length, Data.helmet.Length, Data.ammor.Length, Data.food.Length,
            Data.material.Length, Data.special.Length, Data.Cooks.Length, Data.Factory.Length, Data.Formula.Length, Data.Build.Length, Data.Skill.Length));
        // Icon arrays are checked only for the six item tables and the buildings, against the
        // counts 8, 5, 5, 17, 12, 2 and 4 above.
        Assert.Equal((8, 5, 5, 17, 12, 2, 4), (PublicResources.ICON_WEAPON.Length, PublicResources.ICON_HELMET.Length, PublicResources.ICON_AMMOR.Length,
            PublicResources.ICON_FOOD.Length, PublicResources.ICON_MATERIAL.Length, PublicResources.ICON_SPECIAL.Length, PublicResources.ICON_BUILDING.Length));
        Assert.Equal((2f, 1f, 2f), (me.sps, me.spa, me.spe));
        Assert.Equal((60f, 110f), (me.Heath, me.Stamina));
        // Unlike the HardLevel 2 start in Job04, the default new game also carries weapon 4 and
        // helmet 3.
        Assert.Equal((0, 1, 1, 0, 1), (me.IS.weapons[0].number, me.IS.weapons[1].number, me.IS.weapons[2].number, me.IS.weapons[3].number, me.IS.weapons[4].number));
        Assert.Equal((1, 1), (me.IS.helmets[3].number, me.IS.ammors[3].number));
        Assert.Equal((1, 52f, 0), (PL.Level, PL.Exp, me.weapon.id));
        DateTime t = PL.time;
        p.Do("frames 60");
        // 60 frames move the clock 30 seconds, half a game second per frame; Job19 shows the same
        // rate with 120 frames and 60 seconds.
        Assert.Equal(30, (PL.time - t).TotalSeconds);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Job06_Moving_WalkRunSlowCameraNeedsWarningsIdle()
    {
        var p = Play.NewGame();
        p.Walk(100, 0, 60);
        Assert.InRange(PL.me.transform.position.x, 17.95f, 18.05f);
        // The camera may trail the player by up to half a unit.
        Assert.InRange(Camera.main.transform.position.x, 17.5f, 18.05f);
        p.Do("hold LeftShift");
        p.Walk(100, 0, 60);
        p.Do("release LeftShift");
        // With LeftShift held, the same 60 frames cover 4 units instead of 2: from about 18 to 22.
        Assert.InRange(PL.me.transform.position.x, 21.9f, 22.1f);
        // Running costs stamina: from the starting 110 down to between 107 and 109.
        Assert.InRange(Play.Me.Stamina, 107f, 109f);
        Assert.InRange(Play.Me.eat, 99f, 99.9f);
        Assert.InRange(Play.Go("ST").transform.localScale.x, 0.97f, 0.995f);
        Play.Me.eat = 0;
        // With eat forced to 0, two frames are enough for the warning text to appear.
        p.Do("frames 2");
        Assert.Equal("角色极度饥饿\n", Play.Text("Warn"));
        p.Do("frames 660");
        Assert.Equal("今天真是个好日子。", Play.Go("PL").transform.FindChild("Text").GetComponent<TextMesh>().text);
        p.Do("hold S", "frames 2");
        // Holding S for two frames halves the time scale.
        Assert.Equal(0.5f, Time.timeScale);
    }

    [Fact]
    public void Job07_FightAndGather_TreeGrassRabbit()
    {
        var p = Play.NewGame();
        var bag = Play.Me.IS;
        // Using the first entry in the bag makes weapon 1 the held weapon before the gathering
        // starts.
        p.Do("click MenuBtn", "click TabItem", "click ItemGrid 0", "click Use", "click MenuClose");
        Assert.Equal(1, Play.Me.weapon.id);
        p.WalkTo(18, 16);
        // Holding A for 700 frames next to (18, 16) fells the tree; the drop is 3 or 4 of material
        // 0, and the tree's sprite is then hidden.
        p.Do("hold A", "frames 700", "release A", "frames 2");
        Assert.InRange(bag.materials[0].number, 3, 4);
        Assert.False(Play.Go("Tree").GetComponent<SpriteRenderer>().enabled);
        p.WalkTo(14, 16);
        // touch and untouch press and release the on-screen BtnA instead of a key.
        p.Do("frames 90", "touch BtnA", "frames 3", "untouch BtnA", "frames 30");
        Assert.InRange(bag.materials[8].number, 1, 2);
        Assert.False(Play.Go("Grass").GetComponent<SpriteRenderer>().enabled);
        p.Do("frames 90");
        // The rabbit is moved 1.5 units right of the player so a short press of A reaches it. The
        // kill gives food 16 and raises experience from 52 to 62.
        Play.Go("Rabbit").transform.position = PL.me.transform.position + new Vector3(1.5f, 0, 0);
        p.Do("hold A", "frames 3", "release A", "frames 30");
        Assert.Null(Host.FindAny("Rabbit"));
        Assert.Equal(1, bag.foods[16].number);
        Assert.Equal(62, PL.Exp);
        Assert.Empty(Host.Errors);
    }

    // Holds A next to the first unit of a spawner until the player's experience grows.
    static void FightAt(Play p, string spawner)
    {
        float exp = PL.Exp;
        p.Do("hold A");
        // The loop stops as soon as experience changes, or after 100 rounds of 30 frames (3000
        // frames). It does not fail by itself; the caller's asserts catch a fight that never paid.
        for (int i = 0; i < 100 && PL.Exp == exp; i++)
        {
            // The break keeps only the first child. A spawner with no children leaves the player
            // where it is for that round.
            foreach (Transform t in Play.Go(spawner).transform)
            {
                // The player is set 1.2 units below that unit each round, since the unit may move
                // between rounds.
                PL.me.transform.position = t.position + new Vector3(0, -1.2f, 0);
                break;
            }
            p.Do("frames 30");
        }
        p.Do("release A", "frames 2");
    }

    [Fact]
    public void Job08_Enemies_SpawnFightPayRefillDie()
    {
        var p = Play.NewGame();
        Assert.Equal((2, 3), (Play.Shown("HumanSpawner"), Play.Shown("ZombieSpawner")));
        p.Do("click MenuBtn", "click TabItem", "click ItemGrid 0", "click Use", "click MenuClose");
        FightAt(p, "HumanSpawner");
        // 52 is the starting experience (Job05). Whatever came in beyond it must be a multiple of
        // six, one human's pay.
        float paid = PL.Exp - 52;
        Assert.True(paid > 0 && paid % 6 == 0, "a human pays its six points: " + paid);
        // Killing humans adds none of material 11.
        Assert.Equal(0, Play.Me.IS.materials[11].number);
        Assert.True(Play.Shown("HumanSpawner") < 2);

        FightAt(p, "ZombieSpawner");
        // Zombie kills are counted from the rest of the gain. Example: Exp 70 with paid 6 gives
        // (70 - 52 - 6) / 6 = 2 kills.
        int kills = (int)(PL.Exp - 52 - paid) / 6;
        Assert.True(kills >= 1 && PL.Exp == 52 + paid + 6 * kills);
        // Each zombie drops one or two of material 11.
        Assert.InRange(Play.Me.IS.materials[11].number, kills, 2 * kills);
        PL.me.transform.position = new Vector3(16, 16, 0);
        p.Do("frames 610");
        // After 610 frames away at (16, 16), both spawners are back to 2 and 3 units.
        Assert.Equal((2, 3), (Play.Shown("HumanSpawner"), Play.Shown("ZombieSpawner")));
        // A zombie bitten by another zombie 4 units off drops it (its own layer) while the player walks.
        var zombies = Play.Units<AI_Zombie>("ZombieSpawner");
        zombies[1].transform.position = zombies[0].transform.position + new Vector3(4, 0, 0);
        zombies[1].Hit(1, zombies[0].bcs);
        p.Do("drag 100 0", "frames 3", "drop");
        Assert.Null(zombies[1].bcs.ai.hate);
        Assert.Empty(Host.Errors);

        // With health at 0, two frames are enough to reach the GameOver scene.
        Play.Me.Heath = 0;
        p.Do("frames 2");
        Assert.Equal(("GameOver", "你死了"), (Host.SceneName, Play.Text("GameOverText")));
        p.Do("click BackBtn", "frames 2");
        Assert.Equal("003", Host.SceneName);
    }

    [Fact]
    public void Job09_Pickups_EInsideTakesTheBook()
    {
        var p = Play.NewGame();
        p.WalkTo(13, 19);
        Assert.False(Data.special[0].isHave);
        p.Do("key E", "frames 30");
        Assert.True(Data.special[0].isHave);
        Assert.Null(Host.FindAny("Book"));
        Assert.NotNull(Host.FindAny("Torch"));
        Assert.False(Data.special[1].isHave);
    }

    [Fact]
    public void Job10_BagMenu_ListsDetailsEatEquipDiscard()
    {
        var p = Play.NewGame();
        var me = Play.Me;
        me.IS.AddItem(ItemSystem.FOOD, 1, 2);
        me.eat = 50;
        p.Do("click MenuBtn", "click TabItem");
        Assert.Equal(0, Time.timeScale);
        // The added bread makes six entries in the bag grid.
        Assert.Equal(6, Play.Shown("ItemGrid"));
        p.Do("click ItemGrid 0");
        Assert.StartsWith("名称：面包\n重量：0.3\n饥饿恢复：30", Play.Text("ItemText"));
        p.Do("click Use");
        // Food 1 restores 30: eat goes from 50 to 80 and the count from 2 to 1.
        Assert.Equal((80f, 1), (me.eat, me.IS.foods[1].number));
        p.Do("click Weapon", "click ItemGrid 2");
        // The weapon list shows weapons 1, 2 and 4, so its third entry is weapon 4.
        Assert.Equal(("装备", 3), (Play.Label("Use"), Play.Shown("ItemGrid")));
        p.Do("click Use");
        Assert.Equal((4, "卸下"), (me.weapon.id, Play.Label("Use")));
        p.Do("click Use");
        Assert.Equal(0, me.weapon.id);
        // The category starts at id 0, a helmet (and an armour) the player lacks: Use puts nothing on.
        p.Do("click Helmet", "click Use", "click Ammor", "click Use");
        Assert.Equal((false, false), (me.Helmeted, me.Ammored));
        p.Do("click Helmet", "click ItemGrid 0", "click Use");
        // Helmet 3 raises MaxHeath to 90.
        Assert.Equal((true, 3, 90f), (me.Helmeted, me.helmet.id, me.MaxHeath()));
        p.Do("click Use");
        Assert.False(me.Helmeted);
        p.Do("click Ammor", "click ItemGrid 0", "click Use");
        Assert.Equal((true, 3), (me.Ammored, me.ammor.id));
        // The held pickaxe discarded is put away, and Use then cannot take it up again.
        p.Do("click Weapon", "click ItemGrid 1", "click Use", "click Discard");
        Assert.Equal((0, 2, 0), (me.IS.weapons[2].number, Play.Shown("ItemGrid"), me.weapon.id));
        p.Do("click Use");
        Assert.Equal(0, me.weapon.id);
        p.Do("click MenuClose");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Job11_SaveLoad_EveryFieldBackInSessionAndAfterRestart()
    {
        var p = Play.NewGame();
        var me = Play.Me;
        p.Walk(100, 0, 30);
        me.IS.AddItem(ItemSystem.MATERIAL, 0, 7);
        me.IS.AddItem(ItemSystem.FOOD, 1, 2);
        me.IS.AddItem(ItemSystem.SPECIAL, 1, 1);
        me.Helmeted = true;
        me.helmet = Data.helmet[3];
        me.weapon = Data.weapon[4];
        (me.eat, me.drink, me.sleep, me.Heath, me.spl) = (50, 40, 30, 20, 5);
        (PL.FireBar, PL.Exp, PL.SkillPoint, PL.HardLevel) = (true, 70, 13, 3);
        Data.Switches[1] = true;
        Data.Skill[6].Level = 2;
        // Food 1 is assigned to shortcut slot 0; Check later expects ResType 0 and ResID 1 for
        // that slot.
        p.Do("click MenuBtn", "click TabItem", "click Food", "click ItemGrid 0", "click Assign", "click ScutRes 0", "click TabSystem", "click Save");
        Assert.Equal("游戏储存完毕", Play.Message);
        DateTime saved = PL.time;

        // Check runs twice: after loading in the same session and after a restart with Continue.
        void Check()
        {
            var m = Play.Me;
            Assert.InRange(PL.me.transform.position.x, 16.9f, 17.1f);
            Assert.Equal((7, 2, true), (m.IS.materials[0].number, m.IS.foods[1].number, Data.special[1].isHave));
            Assert.Equal((true, 3, 4), (m.Helmeted, m.helmet.id, m.weapon.id));
            // The needs are rounded to one decimal because they keep changing in the frames
            // between save, load and check.
            Assert.Equal((50.0, 40.0, 30.0), (Math.Round(m.eat, 1), Math.Round(m.drink, 1), Math.Round(m.sleep, 1)));
            Assert.Equal((20f, 5f, 2f), (m.Heath, m.spl, m.sps));
            Assert.Equal((true, 70f, "阿明", 13, 3), (PL.FireBar, PL.Exp, PL.PlayerName, PL.SkillPoint, PL.HardLevel));
            Assert.Equal((true, 2), (Data.Switches[1], Data.Skill[6].Level));
            Assert.Equal((0, 1), (UI_MENU.ResType[0], UI_MENU.ResID[0]));
            // Loading restores the saved clock; the frames run since then may add up to 60
            // seconds.
            Assert.InRange((PL.time - saved).TotalSeconds, 0, 60);
        }

        // Every field checked is changed after the save, so only the load can bring the saved
        // values back. The negative count removes the seven materials again.
        p.Walk(100, 0, 30);
        me.IS.AddItem(ItemSystem.MATERIAL, 0, -7);
        (me.eat, me.spl, PL.FireBar, Data.Switches[1], Data.Skill[6].Level, PL.SkillPoint, PL.HardLevel) = (90, 1, false, false, 0, 0, 1);
        me.Helmeted = false;
        // Another slot keeps its own skill levels.
        IO.IOPlayer.Write("001");
        // OK closes the message shown by the save before Load is clicked.
        p.Do("click OK", "click Load");
        Assert.Equal("游戏读取完毕", Play.Message);
        Check();

        p = new Play(p.Prefs);
        // Three frames after Continue, the world scene is loaded with the same saved values.
        p.Do("click ContinueBtn", "frames 3");
        Check();
    }

    [Fact]
    public void Job12_Skills_LearnCarryAndApplyIt()
    {
        var p = Play.NewGame();
        // The game is saved before learning, so the Load later restores the stats from before this
        // test changed them.
        p.Do("click MenuBtn", "click TabSystem", "click Save", "click OK", "click TabSkill", "click Skill6");
        Assert.StartsWith("负重\n\n提高可以背负的重量。\n当前等级：0\n学习需求：力量等级达到1\n学习需要技能点：1\n可用技能点：1", Play.Text("SkillText"));
        // Carry capacity is 121 at skill level 0 and 140 after one level, 19 more.
        Assert.Equal(121, Play.Me.MaxCarry());
        p.Do("click Learn", "frames 1");
        Assert.Equal((1, 0), (Data.Skill[6].Level, PL.SkillPoint));
        Assert.Contains("当前等级：1", Play.Text("SkillText"));
        p.Do("click MenuClose", "frames 2");
        Assert.Equal(140, Play.Me.MaxCarry());
        // A point added on the state page outlasts the skill page; a load then brings back the saved stats.
        PL.SkillPoint = 1;
        p.Do("click MenuBtn", "click AddE", "click TabSkill");
        // AddE raises spe from 2 to 3.
        Assert.Equal(3f, Play.Me.spe);
        p.Do("click TabSystem", "click Load", "click OK", "click TabSkill");
        Assert.Equal((2f, 2f), (Play.Me.sps, Play.Me.spe));
    }

    [Fact]
    public void Job13_Shop_OpenBuySell()
    {
        var p = Play.NewGame();
        var bag = Play.Me.IS;
        p.WalkTo(23, 16);
        Assert.Equal("您好！客人，需要点什么吗？", Play.Go("Shopkeeper").transform.FindChild("Text").GetComponent<TextMesh>().text);
        p.Do("touch BtnE", "untouch BtnE");
        Assert.True(Play.Go("ShopPanel").activeSelf);
        // The shop lists 11 goods and 5 items of the bag that can be sold.
        Assert.Equal((11, 5), (Play.Shown("Goods"), Play.Shown("SellGrid")));
        p.Do("click Goods 0", "click BuyBtn");
        // The first purchase fails because the player holds none of material 11 yet.
        Assert.Equal("变异晶体不足", Play.Message);
        p.Do("click OK", "click SellGrid 0", "click BuyBtn");
        Assert.Equal("物品出售成功", Play.Message);
        // Selling weapon 1 pays 10, and the Money text shows that amount.
        Assert.Equal((0, "变异晶体：10"), (bag.weapons[1].number, Play.Text("Money")));
        p.Do("click OK", "click Goods 0", "click BuyBtn");
        // Good 0 costs 2: material 11 drops from 10 to 8 and food 0 rises to 1.
        Assert.Equal((1, 8), (bag.foods[0].number, bag.materials[11].number));
        p.Do("click OK", "click ShopClose");
        Assert.False(Play.Go("ShopPanel").activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Job14_Cooking_QueueCookOnGameTimeCollect()
    {
        var p = Play.NewGame();
        var bag = Play.Me.IS;
        bag.AddItem(ItemSystem.FOOD, 16, 1);
        p.WalkTo(23, 16);
        // The stove is reached in two legs, through (23, 16).
        p.WalkTo(23, 20);
        p.Do("key E");
        // The cooking panel leaves time running, since the cooking proceeds on the game clock.
        Assert.Equal((true, 1f), (Play.Go("CookPanel").activeSelf, Time.timeScale));
        Assert.Equal(2, Play.Shown("Recipes"));
        p.Do("click Recipes 0", "click CookAct", "frames 2");
        Assert.Equal((0, "烹调中"), (bag.foods[16].number, Play.Label("CookQueue", 0)));
        Assert.True(Play.Go("Stove").transform.FindChild("BLOOD").gameObject.activeSelf);
        // After 1152 frames (576 game seconds) the dish is still cooking; 100 frames later it is
        // done.
        p.Do("frames 1150");
        Assert.Equal("烹调中", Play.Label("CookQueue", 0));
        p.Do("frames 100", "click CookQueue 0");
        Assert.Equal(("完成", "拿取食物"), (Play.Label("CookQueue", 0), Play.Label("CookAct")));
        p.Do("click CookAct");
        // Collecting gives food 5 and removes the entry from the queue.
        Assert.Equal((1, 0), (bag.foods[5].number, Play.Shown("CookQueue")));
        // The collected entry is gone: the button goes back to the recipe picked last.
        Assert.Equal("加入列队", Play.Label("CookAct"));
        p.Do("click CookAct");
        // A second cook fails: the only food 16 was used by the first one.
        Assert.Equal("材料不足。", Play.Message);
    }

    [Fact]
    public void Job15_Refining_QueueRefineOnGameTimeCollect()
    {
        var p = Play.NewGame();
        var bag = Play.Me.IS;
        bag.AddItem(ItemSystem.MATERIAL, 0, 2);
        p.WalkTo(23, 16);
        p.WalkTo(23, 12);
        p.Do("key E");
        Assert.True(Play.Go("FactPanel").activeSelf);
        Assert.Equal(2, Play.Shown("Jobs"));
        p.Do("click Jobs 0", "click FactAct", "frames 2");
        Assert.Equal((0, "精炼中"), (bag.materials[0].number, Play.Label("FactQueue", 0)));
        // 1252 frames after queuing, the two wood have become one of material 4.
        p.Do("frames 1250", "click FactQueue 0");
        Assert.Equal(("完成", "拿取材料"), (Play.Label("FactQueue", 0), Play.Label("FactAct")));
        p.Do("click FactAct");
        Assert.Equal((1, 0), (bag.materials[4].number, Play.Shown("FactQueue")));
        Assert.Equal("加入列队", Play.Label("FactAct"));
        p.Do("click FactAct");
        Assert.Equal("材料不足。", Play.Message);
    }

    [Fact]
    public void Job16_Workbench_CraftBuildHouseAppears()
    {
        var p = Play.NewGame();
        var bag = Play.Me.IS;
        bag.AddItem(ItemSystem.MATERIAL, 0, 7);
        Assert.False(Play.Go("House").GetComponent<SpriteRenderer>().enabled);
        p.WalkTo(28, 16);
        p.Do("key E", "click Craft");
        Assert.Equal(3, Play.Shown("Products"));
        // Product 0 uses two wood: seven become five, and weapon 3 is added.
        p.Do("click Products 0", "click Make");
        Assert.Equal("合成成功。", Play.Message);
        Assert.Equal((1, 5), (bag.weapons[3].number, bag.materials[0].number));
        p.Do("click OK", "click Build", "click Products 0");
        Assert.StartsWith("篝火\n需求材料：木头x5", Play.Text("WorkText"));
        p.Do("click Make");
        Assert.Equal("建造成功。", Play.Message);
        // The build takes the remaining five wood and sets Data.Switches[1]. A second build then
        // fails for lack of wood.
        Assert.Equal((true, 0), (Data.Switches[1], bag.materials[0].number));
        p.Do("click OK", "click Make");
        Assert.Equal("材料不足。", Play.Message);
        p.Do("click OK", "click WorkClose", "frames 2");
        // The house sprite and roof appear after the panel closes and two frames run.
        Assert.True(Play.Go("House").GetComponent<SpriteRenderer>().enabled);
        Assert.True(Play.Go("Roof").activeSelf);
    }

    [Fact]
    public void Job17_Sleep_HoursPreviewRestoreClock()
    {
        var p = Play.NewGame();
        var me = Play.Me;
        p.WalkTo(28, 16);
        p.WalkTo(28, 20);
        (me.Heath, me.sleep, me.Stamina) = (20, 50, 10);
        // Two clicks of Up raise the sleep time to 3 hours; after waking it reads 1 again.
        p.Do("key E", "click Up", "click Up");
        Assert.Equal((true, 0f), (Play.Go("SleepPanel").activeSelf, Time.timeScale));
        // The preview shows health going from 20 to 60 and the sleep need from 50 to 80 for three
        // hours.
        Assert.StartsWith("\n睡眠时间：3\n当前生命值：20\n睡眠后将恢复至：60\n当前疲劳值：50\n睡眠后将恢复至：80", Play.Text("SleepText"));
        DateTime t = PL.time;
        p.Do("click GoSleep", "frames 300");
        Assert.InRange(me.sleep, 79.5f, 80.5f);
        Assert.InRange(me.Heath, 60f, 60.4f);
        Assert.Equal(110, me.Stamina);
        // 300 frames of sleep move the clock about three hours, not the usual 150 seconds.
        Assert.InRange((PL.time - t).TotalMinutes, 180, 184);
        Assert.Equal(0, Play.Go("Flash").GetComponent<Image>().color.a);
        Assert.Contains("睡眠时间：1\n", Play.Text("SleepText"));
    }

    [Fact]
    public void Job18_Doors_FacingDownThroughAndBack()
    {
        var p = Play.NewGame();
        p.WalkTo(28, 16);
        p.WalkTo(28, 12);
        // Walking down to (28, 12) leaves the player facing down, which the door needs.
        Assert.Equal(Face.down, Play.Me.face);
        p.Do("key E", "frames 30");
        Assert.True(PL.me.Freeze);
        Assert.True(Play.Go("Flash").GetComponent<Image>().color.a > 0.3f);
        p.Do("frames 170");
        // The door moves the player to (40, 40); the camera follows at z -1.
        Assert.Equal(new Vector3(40, 40, 0), PL.me.transform.position);
        Assert.Equal(new Vector3(40, 40, -1), Camera.main.transform.position);
        Assert.Equal((false, false, false), (PL.me.Freeze, PL.AlwaysLight, PL.Dark));
        Assert.Equal(0, Play.Go("Flash").GetComponent<Image>().color.a);
        p.Do("key E", "frames 100");
        // The same key at the destination leads back to the door's tile.
        Assert.Equal(new Vector3(28, 12, 0), PL.me.transform.position);
        // The door used again while the screen still fades in: it goes black again first.
        p.Do("key E", "frames 30");
        Assert.Equal(1, Play.Go("Flash").GetComponent<Image>().color.a);
        p.Do("frames 200");
        Assert.Equal(new Vector3(40, 40, 0), PL.me.transform.position);
    }

    [Fact]
    public void Job19_DayNight_LightFollowsClockPauseStopsIt()
    {
        var p = Play.NewGame();
        Light light = Play.Go("Light").GetComponent<Light>();
        Assert.Equal(Color.white, light.color);
        PL.AlwaysLight = false;
        p.Do("frames 1");
        // Once AlwaysLight is off, the light goes black at the start time; twelve hours later it
        // is full white.
        Assert.Equal(new Color(0, 0, 0), light.color);
        PL.time = PL.time.AddHours(12);
        p.Do("frames 1");
        Assert.Equal(new Color(1, 1, 1), light.color);
        p.Do("click MenuBtn");
        DateTime t = PL.time;
        p.Do("frames 120");
        // While the menu is open, the clock does not move at all.
        Assert.Equal(t, PL.time);
        p.Do("click MenuClose", "frames 120");
        Assert.Equal(60, (PL.time - t).TotalSeconds);
    }

    [Fact]
    public void Job20_SpecialItems_BookReaderPagesTorchFire()
    {
        var p = Play.NewGame();
        Play.Me.IS.AddItem(ItemSystem.SPECIAL, 0, 1);
        Play.Me.IS.AddItem(ItemSystem.SPECIAL, 1, 1);
        string[] tips = PublicResources.TIPS;
        p.Do("click MenuBtn", "click TabItem", "click Special", "click ItemGrid 0", "click Use");
        Assert.True(Play.Go("ReadPanel").activeSelf);
        Assert.Equal(tips[0], Play.Text("ReadText"));
        p.Do("click NextPage");
        Assert.Equal(tips[1], Play.Text("ReadText"));
        // From page 1, two clicks of PrevPage stop at page 0.
        p.Do("click PrevPage", "click PrevPage");
        Assert.Equal(tips[0], Play.Text("ReadText"));
        // This loop clicks NextPage one time more than there are pages, so the text must stop at
        // the last page rather than wrap around.
        for (int i = 0; i <= tips.Length; i++)
            p.Do("click NextPage");
        Assert.Equal(tips[tips.Length - 1], Play.Text("ReadText"));
        p.Do("click ReadClose", "click ItemGrid 1", "click Use");
        Assert.Equal((true, "已装备火把。"), (PL.FireBar, Play.Message));
        p.Do("click OK", "click MenuClose", "frames 2");
        Assert.True(Play.Go("Fire").activeSelf);
    }

    [Fact]
    public void Job21_Map_OneTilePerCellOfTheIsland()
    {
        Play.NewGame();
        var tiles = new Dictionary<Vector2, string>();
        foreach (Transform t in Play.Go("Tiles").transform)
            tiles.Add(t.position, t.GetComponent<SpriteRenderer>().sprite.name);
        // Dictionary.Add throws on a repeated position, so a count of 34 * 34 = 1156 proves
        // exactly one tile per cell.
        Assert.Equal(34 * 34, tiles.Count);
        // The corners of the 13..20 square show sprites 10 to 13, its edges 02 to 05, the inside
        // 00, and cells outside it 01.
        Assert.Equal(("10", "11", "13", "12"), (tiles[new Vector2(13, 13)], tiles[new Vector2(20, 13)], tiles[new Vector2(13, 20)], tiles[new Vector2(20, 20)]));
        Assert.Equal(("00", "01", "01"), (tiles[new Vector2(15, 15)], tiles[new Vector2(0, 0)], tiles[new Vector2(21, 15)]));
        Assert.Equal(("04", "05", "03", "02"), (tiles[new Vector2(15, 13)], tiles[new Vector2(15, 20)], tiles[new Vector2(13, 15)], tiles[new Vector2(20, 15)]));
    }

    [Fact]
    public void Job22_DebugOverlay_FpsAndCheatButtons()
    {
        var p = Play.NewGame();
        var me = Play.Me;
        p.Do("frames 60");
        Assert.Empty(Host.GuiLines);
        p.Do("key F2", "frames 70");
        // After 70 frames with the overlay on, the frame-rate line reads 60, followed by the four
        // cheat buttons.
        Assert.Equal(new[] { "fps：60\n", "down", "EXP", "SUPERMAN", "Add" }, Host.GuiLines);
        p.Do("gui Add");
        Assert.Equal((1, 1, 2, true), (me.IS.foods[0].number, me.IS.materials[11].number, me.IS.weapons[1].number, Data.special[1].isHave));
        p.Do("gui SUPERMAN");
        Assert.Equal((100f, 3000f), (me.sps, me.Heath));
        p.Do("gui EXP");
        // EXP adds 100000 to the starting 52.
        Assert.Equal(100052, PL.Exp);
        p.Do("key F3");
        Assert.Empty(Host.GuiLines);
    }

    [Fact]
    public void Job23_Layout_PanelsFromScreenGridFromParent()
    {
        var p = Play.NewGame();
        p.Do("click MenuBtn", "frames 1");
        // The menu panel is a square whose side is 0.8 times the screen width.
        Assert.Equal(new Vector2(Screen.width * 0.8f, Screen.width * 0.8f), Play.Go("MenuPanel").GetComponent<RectTransform>().sizeDelta);
        p.Do("click TabSkill", "frames 1");
        Assert.Equal(new Vector2(100, 100), Play.Go("SkillGrid").GetComponent<GridLayoutGroup>().cellSize);
    }

    [Fact]
    public void Job24_MessageBox_ShowsTextOkCloses()
    {
        var p = Play.NewGame();
        Play.Me.IS.AddItem(ItemSystem.MATERIAL, 0, 1);
        Assert.Null(Play.Message);
        p.Do("click MenuBtn", "click TabItem", "click Material", "click ItemGrid 0", "click Use");
        // Material 0 cannot be used, so a message is shown; OK clears it back to null.
        Assert.Equal("该物品无法使用！", Play.Message);
        p.Do("click OK");
        Assert.Null(Play.Message);
    }
}
