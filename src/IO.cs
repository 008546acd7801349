/*
 * Saves and restores the player's game state in Unity PlayerPrefs under one save-slot key. Each
 * value goes under a fixed tag with the slot key appended, and per-entry values put the entry
 * index between them, so skill 3 in slot "A" is "SKILLLVL3A". PFx splits vectors into one float
 * key per component and stores booleans as text. UI_Write sets a "Y" marker under the bare slot
 * key, which FileEx checks, and then IOPlayer.Write dumps skills, player stats, equipment,
 * shortcuts, clock, flags, inventory and switches. Read walks the same keys in the same groups and
 * pushes the values back into PL, UI_MENU and Data.
 */
using UnityEngine;

public class IO
{

    public IO()
    {
    }
    /// <summary>
    /// Sets the marker before the data is written and then shows a completion message box. FileEx
    /// reports a slot as existing from this marker alone.
    /// </summary>
    public static void UI_Write(string key)
    {
        PlayerPrefs.SetString(key, "Y");
        IOPlayer.Write(key);
        MessageBox.Show("游戏储存完毕");
    }
    /// <summary>
    /// Reads without checking FileEx first, so callers should check the marker themselves before
    /// calling.
    /// </summary>
    public static void UI_Read(string key)
    {
        IOPlayer.Read(key);
        MessageBox.Show("游戏读取完毕");
    }
    public static bool FileEx(string key)
    {
        // PlayerPrefs returns an empty string for a key that was never set, so an unused slot
        // gives false. Only the exact text "Y" counts as a save.
        string marker = PlayerPrefs.GetString(key);
        if (marker == "Y")
            return true;
        else
            return false;
    }
    public class PFx
    {
        public PFx()
        {

        }
        /// <summary>
        /// Writes three float keys formed by adding ".x", ".y" and ".z" to the key, so key
        /// "CAMERAA" becomes "CAMERAA.x", "CAMERAA.y" and "CAMERAA.z".
        /// </summary>
        public static void SetVector3(string key, Vector3 value)
        {
            PlayerPrefs.SetFloat(key+".x", value.x);
            PlayerPrefs.SetFloat(key+".y", value.y);
            PlayerPrefs.SetFloat(key+".z", value.z);
        }
        /// <summary>
        /// Any component key that was never written reads back as 0, so a missing vector becomes
        /// (0, 0, 0).
        /// </summary>
        public static Vector3 GetVector3(string key)
        {
            float x = PlayerPrefs.GetFloat(key+".x");
            float y = PlayerPrefs.GetFloat(key+".y");
            float z = PlayerPrefs.GetFloat(key+".z");
            return new Vector3(x, y, z);
        }

        /// <summary>
        /// Uses the same suffix scheme as SetVector3 without the ".z" key.
        /// </summary>
        public static void SetVector2(string key, Vector2 value)
        {
            PlayerPrefs.SetFloat(key+".x", value.x);
            PlayerPrefs.SetFloat(key+".y", value.y);
        }
        public static Vector2 GetVector2(string key)
        {
            float x = PlayerPrefs.GetFloat(key+".x");
            float y = PlayerPrefs.GetFloat(key+".y");
            return new Vector2(x, y);
        }
        /// <summary>
        /// Stores the value as bool.ToString() text, which is "True" or "False".
        /// </summary>
        public static void SetBoolean(string key, bool value)
        {
            PlayerPrefs.SetString(key, value.ToString());
        }
         /// <summary>
         /// Parses the text written by SetBoolean. A key that was never written reads as an empty
         /// string, and bool.Parse rejects that with a FormatException.
         /// </summary>
         public static bool GetBoolean(string key)
        {
           string x = PlayerPrefs.GetString(key);
           return bool.Parse(x);
        }

    }
    public class IOPlayer
    {
        public IOPlayer()
        {

        }
        /// <summary>
        /// Needs PL.me with its bcs and inventory, plus Camera.main, to be in place. The inventory
        /// loops run to each Data table's length rather than to 999, so only the slots that
        /// BuildSystem links to definitions are saved.
        /// </summary>
        public static void Write(string key)
        {
            for (int i = 0; i < Data.Skill.Length; i++)
            {
                // The index comes before the slot key, so for slot "A" the levels go to
                // "SKILLLVL0A", "SKILLLVL1A" and so on.
                PlayerPrefs.SetInt("SKILLLVL"+i+key, Data.Skill[i].Level);
            }
            IO.PFx.SetVector3("PLLOCATION"+key,PL.me.transform.position);
            IO.PFx.SetVector3("CAMERA"+key, Camera.main.transform.position);
            PlayerPrefs.SetString("PLNAME"+key, PL.PlayerName);
            PlayerPrefs.SetFloat("PLHP"+key, PL.me.bcs.Heath);
            PlayerPrefs.SetFloat("PLST"+key, PL.me.bcs.Stamina);
            PlayerPrefs.SetFloat("PLSPS"+key, PL.me.bcs.sps);
            PlayerPrefs.SetFloat("PLSPA"+key, PL.me.bcs.spa);
            PlayerPrefs.SetFloat("PLSPE"+key, PL.me.bcs.spe);
            PlayerPrefs.SetFloat("PLSPC"+key, PL.me.bcs.spc);
            PlayerPrefs.SetFloat("PLSPI"+key, PL.me.bcs.spi);
            PlayerPrefs.SetFloat("PLSPL"+key, PL.me.bcs.spl);
            // Equipped items are saved as ids only. Read uses each id as an index into the
            // matching Data array, so a definition's id must equal its position there.
            PlayerPrefs.SetInt("PLWEAPONID"+key, PL.me.bcs.weapon.id);
            IO.PFx.SetBoolean("PLHELMETABLE"+key, PL.me.bcs.Helmeted);
            PlayerPrefs.SetInt("PLHELMETID"+key, PL.me.bcs.helmet.id);
            IO.PFx.SetBoolean("PLAMMORABLE"+key, PL.me.bcs.Ammored);
            PlayerPrefs.SetInt("PLAMMORID"+key, PL.me.bcs.ammor.id);
            PlayerPrefs.SetFloat("PLEAT"+key, PL.me.bcs.eat);
            PlayerPrefs.SetFloat("PLDRINK"+key, PL.me.bcs.drink);
            PlayerPrefs.SetFloat("PLSLEEP"+key, PL.me.bcs.sleep);
            // The number of shortcuts written follows the current ResID length, while Read always
            // restores exactly 6. ResType is indexed with the same bound, so it must be at least
            // as long as ResID.
            for (int i = 0; i < UI_MENU.ResID.Length; i++)
            {
                PlayerPrefs.SetInt("UISHORTCUTTYPE"+i+key, UI_MENU.ResType[i]);
                PlayerPrefs.SetInt("UISHORTCUTID"+i+key, UI_MENU.ResID[i]);
            }
            // This key has no slot suffix, so every save slot shares one control-tips setting.
            IO.PFx.SetBoolean("PLCTRLTIPS",PL.CtrlTips);

            // The in-game clock is split into six integer keys, which Read combines again into a
            // DateTime.
            PlayerPrefs.SetInt("YEAR"+key, PL.time.Year);
            PlayerPrefs.SetInt("MONTH"+key, PL.time.Month);
            PlayerPrefs.SetInt("DAY"+key, PL.time.Day);
            PlayerPrefs.SetInt("HOUR"+key, PL.time.Hour);
            PlayerPrefs.SetInt("MINUTE"+key, PL.time.Minute);
            PlayerPrefs.SetInt("SCENOND"+key, PL.time.Second);
            IO.PFx.SetBoolean("ALWAYSLIGHT"+key, PL.AlwaysLight);
            IO.PFx.SetBoolean("DARK"+key, PL.Dark);
            IO.PFx.SetBoolean("FIREBAR"+key, PL.FireBar);
            PlayerPrefs.SetFloat("EXP"+key, PL.Exp);
            PlayerPrefs.SetInt("LEVEL"+key, PL.Level);
            PlayerPrefs.SetInt("SKILLPOINT"+key, PL.SkillPoint);
            PlayerPrefs.SetInt("HARDLEVEL"+key, PL.HardLevel);

            for (int i = 0; i < Data.food.Length; i++)
            {
                IO.PFx.SetBoolean("ITEMFOODABLE" + i+key, PL.me.bcs.IS.foods[i].empty);
                PlayerPrefs.SetInt("ITEMFOODNUMBER"+i+key, PL.me.bcs.IS.foods[i].number);
                PlayerPrefs.SetInt("ITEMFOODID"+i+key, PL.me.bcs.IS.foods[i].type.id);
            }
            for (int i = 0; i < Data.material.Length; i++)
            {
                IO.PFx.SetBoolean("ITEMMATERIALABLE" + i+key,PL.me.bcs.IS.materials[i].empty);
                PlayerPrefs.SetInt("ITEMMATERIALNUMBER"+i+key,PL.me.bcs.IS.materials[i].number);
                PlayerPrefs.SetInt("ITEMMATERIALID"+i+key, PL.me.bcs.IS.materials[i].type.id);
            }
            for (int i = 0; i < Data.special.Length; i++)
            {
                IO.PFx.SetBoolean("ITEMSPECIALABLE" + i +key, PL.me.bcs.IS.specials[i].empty);
                // Specials have no count, so this key holds the owned flag as a boolean.
                IO.PFx.SetBoolean("ITEMSPECIALNUMBER" + i +key, PL.me.bcs.IS.specials[i].type.isHave);
                PlayerPrefs.SetInt("ITEMSPECIALID" + i +key, PL.me.bcs.IS.specials[i].type.id);
            }
            for (int i = 0; i < Data.weapon.Length; i++)
            {
                IO.PFx.SetBoolean("ITEMWEAPONABLE" + i + key, PL.me.bcs.IS.weapons[i].empty);
                PlayerPrefs.SetInt("ITEMWEAPONNUMBER" + i + key, PL.me.bcs.IS.weapons[i].number);
                PlayerPrefs.SetInt("ITEMWEAPONID" + i + key, PL.me.bcs.IS.weapons[i].type.id);
            }
            for (int i = 0; i < Data.helmet.Length; i++)
            {
                IO.PFx.SetBoolean("ITEMHELMETABLE" + i + key, PL.me.bcs.IS.helmets[i].empty);
                PlayerPrefs.SetInt("ITEMHELMETNUMBER" + i + key, PL.me.bcs.IS.helmets[i].number);
                PlayerPrefs.SetInt("ITEMHELMETID" + i + key, PL.me.bcs.IS.helmets[i].type.id);
            }
            for(int i=0;i<Data.ammor.Length;i++)
            {
                IO.PFx.SetBoolean("ITEMAMMORABLE"+i+key, PL.me.bcs.IS.ammors[i].empty);
                PlayerPrefs.SetInt("ITEMAMMORNUMBER"+i+key, PL.me.bcs.IS.ammors[i].number);
                PlayerPrefs.SetInt("ITEMAMMORID"+i+key, PL.me.bcs.IS.ammors[i].type.id);
            }
            // Each of the 999 switches gets its own boolean key.
            for (int i = 0; i < Data.Switches.Length; i++)
            {
                IO.PFx.SetBoolean("SWITCHES"+i+key,Data.Switches[i]);
            }
        }
        /// <summary>
        /// Writes values into existing objects instead of creating them. Data's tables must
        /// therefore be loaded and the inventory built with BuildSystem before this runs, or the
        /// indexing fails.
        /// </summary>
        public static void Read(string key)
        {
            for (int i = 0; i < Data.Skill.Length; i++)
            {
                Data.Skill[i].Level = PlayerPrefs.GetInt("SKILLLVL"+i+key);
            }
            // The player and camera positions are restored directly. A vector that was never saved
            // puts the object at the origin.
            PL.me.transform.position = IO.PFx.GetVector3("PLLOCATION"+key);
            Camera.main.transform.position = IO.PFx.GetVector3("CAMERA"+key);
            PL.PlayerName = PlayerPrefs.GetString("PLNAME"+key);
            PL.me.bcs.Heath = PlayerPrefs.GetFloat("PLHP"+key);
            PL.me.bcs.Stamina = PlayerPrefs.GetFloat("PLST"+key);
            PL.me.bcs.sps = PlayerPrefs.GetFloat("PLSPS"+key);
            PL.me.bcs.spa = PlayerPrefs.GetFloat("PLSPA"+key);
            PL.me.bcs.spe = PlayerPrefs.GetFloat("PLSPE"+key);
            PL.me.bcs.spc = PlayerPrefs.GetFloat("PLSPC"+key);
            PL.me.bcs.spi = PlayerPrefs.GetFloat("PLSPI"+key);
            PL.me.bcs.spl = PlayerPrefs.GetFloat("PLSPL"+key);
            // The stored id selects the shared definition object from Data, which then becomes the
            // equipped item.
            PL.me.bcs.weapon = Data.weapon[PlayerPrefs.GetInt("PLWEAPONID"+key)];
            PL.me.bcs.Helmeted = IO.PFx.GetBoolean("PLHELMETABLE"+key);
            PL.me.bcs.helmet = Data.helmet[PlayerPrefs.GetInt("PLHELMETID"+key)];
            PL.me.bcs.Ammored = IO.PFx.GetBoolean("PLAMMORABLE"+key);
            PL.me.bcs.ammor = Data.ammor[PlayerPrefs.GetInt("PLAMMORID"+key)];
            // Replaces any existing shortcut arrays with fresh arrays of length 6 before filling
            // them.
            UI_MENU.ResID = new int[6];
            UI_MENU.ResType = new int[6];
            for (int i = 0; i < UI_MENU.ResID.Length; i++)
            {
                UI_MENU.ResType[i] = PlayerPrefs.GetInt("UISHORTCUTTYPE"+i+key);
                UI_MENU.ResID[i] = PlayerPrefs.GetInt("UISHORTCUTID"+i+key);
            }
            // Reads the one slot-independent control-tips key that Write stores.
            PL.CtrlTips = IO.PFx.GetBoolean("PLCTRLTIPS");
            PL.me.bcs.eat = PlayerPrefs.GetFloat("PLEAT"+key);
            PL.me.bcs.drink = PlayerPrefs.GetFloat("PLDRINK"+key);
            PL.me.bcs.sleep = PlayerPrefs.GetFloat("PLSLEEP"+key);

            int year = PlayerPrefs.GetInt("YEAR"+key);
            int month = PlayerPrefs.GetInt("MONTH"+key);
            int day = PlayerPrefs.GetInt("DAY"+key);
            int hour = PlayerPrefs.GetInt("HOUR"+key);
            int minute = PlayerPrefs.GetInt("MINUTE"+key);
            int second = PlayerPrefs.GetInt("SCENOND"+key);
            // Missing keys read as 0. The DateTime constructor throws ArgumentOutOfRangeException
            // for a month or day of 0, so a slot without saved time fails here.
            PL.time = new System.DateTime(year, month, day, hour, minute, second);

            PL.AlwaysLight = IO.PFx.GetBoolean("ALWAYSLIGHT"+key);
            PL.Dark = IO.PFx.GetBoolean("DARK"+key);
            PL.FireBar = IO.PFx.GetBoolean("FIREBAR"+key);
            PL.Exp = PlayerPrefs.GetFloat("EXP"+key);
            PL.Level = PlayerPrefs.GetInt("LEVEL"+key);
            PL.SkillPoint = PlayerPrefs.GetInt("SKILLPOINT"+key);
            PL.HardLevel = PlayerPrefs.GetInt("HARDLEVEL"+key);
            for (int i = 0; i < Data.food.Length; i++)
            {
                PL.me.bcs.IS.foods[i].empty = IO.PFx.GetBoolean("ITEMFOODABLE" + i +key);
                PL.me.bcs.IS.foods[i].number = PlayerPrefs.GetInt("ITEMFOODNUMBER"+i+key);
                // After BuildSystem, type refers to the shared Data.food entry, so this assignment
                // changes that definition's id as well.
                PL.me.bcs.IS.foods[i].type.id = PlayerPrefs.GetInt("ITEMFOODID"+i+key);
            }
            for (int i = 0; i < Data.material.Length; i++)
            {
                PL.me.bcs.IS.materials[i].empty = IO.PFx.GetBoolean("ITEMMATERIALABLE" + i +key);
                PL.me.bcs.IS.materials[i].number = PlayerPrefs.GetInt("ITEMMATERIALNUMBER" + i +key);
                PL.me.bcs.IS.materials[i].type.id = PlayerPrefs.GetInt("ITEMMATERIALID"+i+key);
            }
            for (int i = 0; i < Data.special.Length; i++)
            {
                PL.me.bcs.IS.specials[i].empty = IO.PFx.GetBoolean("ITEMSPECIALABLE" + i +key);
                // isHave lives on the Special definition that the slot refers to, so restoring it
                // also changes the flag seen through Data.special.
                PL.me.bcs.IS.specials[i].type.isHave = IO.PFx.GetBoolean("ITEMSPECIALNUMBER" + i +key);
                PL.me.bcs.IS.specials[i].type.id = PlayerPrefs.GetInt("ITEMSPECIALID" + i +key);
            }
            for (int i = 0; i < Data.weapon.Length; i++)
            {
                PL.me.bcs.IS.weapons[i].empty = IO.PFx.GetBoolean("ITEMWEAPONABLE" + i + key);
                PL.me.bcs.IS.weapons[i].number = 
                PlayerPrefs.GetInt("ITEMWEAPONNUMBER" + i + key);
                PL.me.bcs.IS.weapons[i].type.id = PlayerPrefs.GetInt("ITEMWEAPONID" 
                + i + key);
            }
            for (int i = 0; i < Data.helmet.Length; i++)
            {
                PL.me.bcs.IS.helmets[i].empty = IO.PFx.GetBoolean("ITEMHELMETABLE" + i + key);
                PL.me.bcs.IS.helmets[i].number = PlayerPrefs.GetInt("ITEMHELMETNUMBER" + i + key);
                PL.me.bcs.IS.helmets[i].type.id = PlayerPrefs.GetInt("ITEMHELMETID" + i + key);
            }

            for (int i = 0; i < Data.ammor.Length; i++)
            {
                PL.me.bcs.IS.ammors[i].empty = IO.PFx.GetBoolean("ITEMAMMORABLE" + i + key);
                PL.me.bcs.IS.ammors[i].number = PlayerPrefs.GetInt("ITEMAMMORNUMBER" + i + key);
                PL.me.bcs.IS.ammors[i].type.id = PlayerPrefs.GetInt("ITEMAMMORID" + i + key);
            }
            for (int i = 0; i < Data.Switches.Length; i++)
            {
                // Overwrites every global switch, including ones that were never saved; those read
                // as false through GetBoolean.
                Data.Switches[i] = IO.PFx.GetBoolean("SWITCHES"+i+key);
            }
        }
    }
}
