/*
 * Loads sprites, sounds, a physics material, tip texts and the comma-separated data tables from
 * Resources into static fields and Data arrays, once per run. LoadResources calls each table
 * loader, then sets loaded and clears the switch flags. Each loader reads one TextAsset, splits it
 * on newlines and commas, usually skips the header row, and builds one entry per remaining row. An
 * entry's index is therefore its row number minus one, whatever its id column says. Several tables
 * share a layout where one column gives a count n, followed by n triples of type, id and number.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class PublicResources
{


    public static Sprite[] HEADS;
    public static Sprite BODY=null;
    public static AudioClip Bite;
   
    public static AudioClip ZBJiao;
    public static AudioClip CutTree;
    public static AudioClip CutGrass;
    public static AudioClip Hit;
    public static AudioClip Walk;

    public static AudioClip Atk_Roit;
    public static AudioClip Aex_Hit;
    public static AudioClip Aex_Atk;
    public static AudioClip Dig;

    public static Sprite[] RoundWeapon;

    /// <summary>
    /// Set only after every loader has returned, so an exception part-way leaves it false and the
    /// next call starts the whole load again.
    /// </summary>
    public static bool loaded = false;
    public static PhysicsMaterial2D ph;

    public static Sprite[] ICON_FOOD;
    public static Sprite[] ICON_MATERIAL;
    public static Sprite[] ICON_WEAPON;
    public static Sprite[] ICON_SPECIAL;
    public static Sprite[] ICON_BUILDING;
    public static Sprite[] ICON_HELMET;
    public static Sprite[] ICON_AMMOR;
    public static Sprite EMPTY;

    public static string[] TIPS;

    public static void LoadResources()
    {
        if (!loaded)
        {
            // Resources.Load returns null for a missing asset and LoadAll returns an empty array,
            // so absent sprites or sounds only surface later, where they are used.
            EMPTY = Resources.Load<Sprite>("EMPTY");

            ICON_FOOD= Resources.LoadAll<Sprite>("ICON/foods");
            ICON_MATERIAL = Resources.LoadAll<Sprite>("ICON/material");
            ICON_WEAPON = Resources.LoadAll<Sprite>("ICON/Weapon");
            ICON_SPECIAL = Resources.LoadAll<Sprite>("ICON/special");
            ICON_BUILDING = Resources.LoadAll<Sprite>("ICON/buildings");
            ICON_HELMET = Resources.LoadAll<Sprite>("ICON/Helmet");
            ICON_AMMOR = Resources.LoadAll<Sprite>("ICON/Ammor");

            BODY = Resources.Load<Sprite>("HM/basicbody");
            HEADS = Resources.LoadAll<Sprite>("HM/HEADS");
            RoundWeapon = Resources.LoadAll<Sprite>("WEAPON/RoundWeapon");

            Hit = Resources.Load<AudioClip>("SOUND/Hit");
            ZBJiao = Resources.Load<AudioClip>("SOUND/zbjiao");
            Bite = Resources.Load<AudioClip>("SOUND/bite");
            CutTree = Resources.Load<AudioClip>("SOUND/CutTree");
            CutGrass = Resources.Load<AudioClip>("SOUND/CutGrass");
            Walk = Resources.Load<AudioClip>("SOUND/Walk");

            Atk_Roit = Resources.Load<AudioClip>("SOUND/Roit_Atk");
            Aex_Atk = Resources.Load<AudioClip>("SOUND/Aex_Atk");
            Aex_Hit = Resources.Load<AudioClip>("SOUND/Aex_Hit");
            Dig = Resources.Load<AudioClip>("SOUND/dig");

            ph = Resources.Load<PhysicsMaterial2D>("Ph");
            List<string> ts = new List<string>();
            // Each text asset in the folder becomes one tip, its whole text kept as a single
            // string.
            TextAsset[] tss = Resources.LoadAll<TextAsset>("DATA/TIPS");
            for(int i = 0; i < tss.Length; i++)
            {
                ts.Add(tss[i].text);
            }
            TIPS = ts.ToArray();

            // LoadLanguage runs first; each loader after it reads only its own file and fills its
            // own Data array.
            LoadLanguage();
            LoadCook();
            LoadWeapon();
            LoadHelmet();
            LoadAmmor();
            LoadFood();
            LoadMateria();
            LoadSpecial();
            LoadFact();
            LoadBuild();
            LoadFormula();
            LoadSkill();
            loaded = true;
            // Clears the first 999 switches, which happens only on the first completed load
            // because of the loaded guard.
            for (int i = 0; i < 999; i++)
            {
                Data.Switches[i] = false;
            }

        }
      
    }
    /// <summary>
    /// Each file in DATA/LANG becomes one language. Column 1 of the first row is its name, and
    /// column 1 of row j becomes ch[j], so a text id is its line number counted from zero. A
    /// 10-line file fills ch[1] to ch[9].
    /// </summary>
    static void LoadLanguage()
    {
        TextAsset[] lt = Resources.LoadAll<TextAsset>("DATA/LANG");
        Data.languages = new Language[lt.Length];
        for(int i = 0; i < lt.Length; i++)
        {
            string text = lt[i].text;
            string[] lines = text.Split('\n');
            Data.languages[i] = new Language();
            Data.languages[i].ch = new string[lines.Length];
            for (int j = 0; j < lines.Length; j++)
            {
                // Every row needs at least two columns, or ls[1] throws IndexOutOfRangeException.
                string[] ls = lines[j].Split(',');
                if (j == 0)
                {
                    Data.languages[i].name = ls[1];
                }
                else
                {
                    Data.languages[i].ch[j] = ls[1];
                }
            }
        }
    }
    /// <summary>
    /// Unlike the other tables, this parses every line from the first, so the first line must
    /// already be a data row; its columns 4 to 6 are parsed as numbers and each row needs seven
    /// columns.
    /// </summary>
    static void LoadSkill()
    {
        List<Skill> sk = new List<Skill>();
        TextAsset datafile = Resources.Load<TextAsset>("DATA/Skill");
        // A missing table makes Load return null and this line throw, which leaves loaded false.
        string text = datafile.text;
        string[] lines = text.Split('\n');

        for (int i = 0; i < lines.Length; i++)
        {
            string[] ls = lines[i].Split(',');
            Skill skk = new Skill();
            skk.Type = ls[0];
           
            skk.Dtype = ls[1];
            skk.Name = ls[2];
            skk.INF= ls[3];
            // The tables write decimals with '.', so they are read the same under every locale.
            skk.L1=float.Parse(ls[4], CultureInfo.InvariantCulture);
            skk.L2 = float.Parse(ls[5], CultureInfo.InvariantCulture);
            skk.L3 = float.Parse(ls[6], CultureInfo.InvariantCulture);

            sk.Add(skk);
        }

        Data.Skill = sk.ToArray();
    }
    /// <summary>
    /// Formula rows hold id and it, a target triple in columns 2 to 4, an ingredient count in
    /// column 5 and that many triples after it, so a row with count n needs 6 + 3n columns.
    /// </summary>
    static void LoadFormula()
    {
        List<FormulaData> fm = new List<FormulaData>();
        TextAsset datafile = Resources.Load<TextAsset>("DATA/FORMULA");
        string text = datafile.text;
        string[] lines = text.Split('\n');

        for (int i = 1; i < lines.Length; i++)
        {
            string[] ls = lines[i].Split(',');
            FormulaData cd = new FormulaData();
            cd.id = int.Parse(ls[0]);
            cd.it = int.Parse(ls[1]);
            cd.target = new Um();
            cd.target.type = int.Parse(ls[2]);
            cd.target.id = int.Parse(ls[3]);
            cd.target.number = int.Parse(ls[4]);
            cd.ums = new Um[int.Parse(ls[5])];

            // For columns 3,0,1,5,2,2,1,4,6,1,7,1 the target is type 1, id 5, number 2. The two
            // ingredients are (1,4,6) from columns 6 to 8 and (1,7,1) from columns 9 to 11.
            for (int j = 0; j < cd.ums.Length; j++)
            {
                cd.ums[j] = new Um();
                cd.ums[j].type = int.Parse(ls[6 + 3 * j]);
                cd.ums[j].id = int.Parse(ls[7 + 3 * j]);
                cd.ums[j].number = int.Parse(ls[8 + 3 * j]);

            }
            fm.Add(cd);
        }
        Data.Formula = fm.ToArray();
    }
    /// <summary>
    /// Build rows hold id, name, switch id and it, then a count in column 4 with its triples from
    /// column 5, for 5 + 3n columns.
    /// </summary>
    static void LoadBuild()
    {
        List<BuildData> bls = new List<BuildData>();
        TextAsset datafile = Resources.Load<TextAsset>("DATA/Build");
        string text = datafile.text;
        string[] lines = text.Split('\n');

        for (int i = 1; i < lines.Length; i++)
        {
            string[] ls = lines[i].Split(',');
            BuildData cd = new BuildData();
            cd.id = int.Parse(ls[0]);
            cd.name = ls[1];
            cd.switchid = int.Parse(ls[2]);
            cd.it = int.Parse(ls[3]);
            
            // A count of 0 gives an empty array, and the loop below does nothing.
            cd.ums = new Um[int.Parse(ls[4])];

            for (int j = 0; j < cd.ums.Length; j++)
            {
                cd.ums[j] = new Um();
                cd.ums[j].type = int.Parse(ls[5 + 3 * j]);
                cd.ums[j].id = int.Parse(ls[6 + 3 * j]);
                cd.ums[j].number = int.Parse(ls[7 + 3 * j]);

            }
            bls.Add(cd);
        }
        Data.Build = bls.ToArray();
    }
    /// <summary>
    /// Cook rows follow the Build layout, except that columns 1 to 3 are Fid, it and time, all
    /// integers.
    /// </summary>
    static void LoadCook()
    {
        List<CookData> cdls = new List<CookData>();
        TextAsset datafile = Resources.Load<TextAsset>("DATA/COOK");
        string text = datafile.text;
        string[] lines = text.Split('\n');

        for (int i = 1; i < lines.Length; i++)
        {
            string[] ls = lines[i].Split(',');
            CookData cd = new CookData();
            cd.id = int.Parse(ls[0]);
            cd.Fid = int.Parse(ls[1]);
            cd.it = int.Parse(ls[2]);
            cd.time = int.Parse(ls[3]);

            cd.ums = new Um[int.Parse(ls[4])];

            for (int j = 0; j < cd.ums.Length; j++)
            {
                cd.ums[j] = new Um();
                cd.ums[j].type = int.Parse(ls[5 + 3 * j]);
                cd.ums[j].id = int.Parse(ls[6 + 3 * j]);
                cd.ums[j].number = int.Parse(ls[7 + 3 * j]);
              
            }
            cdls.Add(cd);
        }
        Data.Cooks = cdls.ToArray();
    }
    /// <summary>
    /// Same layout as the cook table, with Mid in column 1 in place of Fid.
    /// </summary>
    static void LoadFact()
    {
        List<FactData> cdls = new List<FactData>();
        TextAsset datafile = Resources.Load<TextAsset>("DATA/FACTORY");
        string text = datafile.text;
        string[] lines = text.Split('\n');

        for (int i = 1; i < lines.Length; i++)
        {
            string[] ls = lines[i].Split(',');
            FactData cd = new FactData();
            cd.id = int.Parse(ls[0]);
            cd.Mid = int.Parse(ls[1]);
            cd.it = int.Parse(ls[2]);
            cd.time = int.Parse(ls[3]);
            cd.ums = new Um[int.Parse(ls[4])];

            for (int j = 0; j < cd.ums.Length; j++)
            {
                cd.ums[j] = new Um();
                cd.ums[j].type = int.Parse(ls[5 + 3 * j]);
                cd.ums[j].id = int.Parse(ls[6 + 3 * j]);
                cd.ums[j].number = int.Parse(ls[7 + 3 * j]);

            }
            cdls.Add(cd);
        }
        Data.Factory = cdls.ToArray();
    }
    /// <summary>
    /// Rows need three columns; isHave is not read from the file and starts false for every entry.
    /// </summary>
    static void LoadSpecial()
    {
        List<Special> sls = new List<Special>();
        TextAsset datafile = Resources.Load<TextAsset>("DATA/SPECIAL");
        string text = datafile.text;
        string[] lines = text.Split('\n');

        for (int i = 1; i < lines.Length; i++)
        {
            string[] ls = lines[i].Split(',');
            Special cd = new Special();
            cd.id = int.Parse(ls[0]);
            cd.name = ls[1];
            cd.detail = ls[2];
            cd.isHave = false;
            sls.Add(cd);
        }
        Data.special = sls.ToArray();
    }
    /// <summary>
    /// Weapon rows need 9 columns; weight and atktime are decimals.
    /// </summary>
    static void LoadWeapon()
    {
        List<Weapon> cwls = new List<Weapon>();
        TextAsset datafile = Resources.Load<TextAsset>("DATA/WEAPON");
        string text = datafile.text;
        string[] lines = text.Split('\n');

        for (int i = 1; i < lines.Length; i++)
        {
            string[] ls = lines[i].Split(',');
            Weapon cw = new Weapon();
            cw.id = int.Parse(ls[0]);
            cw.name = ls[1];
            cw.weight = float.Parse(ls[2], CultureInfo.InvariantCulture);
            cw.atk = int.Parse(ls[3]);
            cw.sta = int.Parse(ls[4]);
            cw.type = ls[5];
            cw.TextureIndex = int.Parse(ls[6]);
            cw.atktime = float.Parse(ls[7], CultureInfo.InvariantCulture);
            cw.Price = int.Parse(ls[8]);
            cwls.Add(cw);

        }
        Data.weapon = cwls.ToArray();

    }

    /// <summary>
    /// Helmet rows need 11 columns: id, name, decimal weight, NeedLevel, six integer stat columns
    /// and Price.
    /// </summary>
    static void LoadHelmet()
    {
        List<Helmet> cwls = new List<Helmet>();
        TextAsset datafile = Resources.Load<TextAsset>("DATA/HEAD");
        string text = datafile.text;
        string[] lines = text.Split('\n');

        for (int i = 1; i < lines.Length; i++)
        {
            string[] ls = lines[i].Split(',');
            Helmet cw = new Helmet();
            cw.id = int.Parse(ls[0]);
            cw.name = ls[1];
            cw.weight = float.Parse(ls[2], CultureInfo.InvariantCulture);
            cw.NeedLevel= int.Parse(ls[3]);
            cw.sps = int.Parse(ls[4]);
            cw.spa = int.Parse(ls[5]);
            cw.spe = int.Parse(ls[6]);
            cw.spc = int.Parse(ls[7]);
            cw.spi = int.Parse(ls[8]);
            cw.spl = int.Parse(ls[9]);
            cw.Price = int.Parse(ls[10]);
            cwls.Add(cw);

        }
        Data.helmet = cwls.ToArray();
    }

    /// <summary>
    /// Rows in DATA/BODY use the same 11-column layout as DATA/HEAD.
    /// </summary>
    static void LoadAmmor()
    {
        List<Ammor> cwls = new List<Ammor>();
        TextAsset datafile = Resources.Load<TextAsset>("DATA/BODY");
        string text = datafile.text;
        string[] lines = text.Split('\n');

        for (int i = 1; i < lines.Length; i++)
        {
            string[] ls = lines[i].Split(',');
            Ammor cw = new Ammor();
            cw.id = int.Parse(ls[0]);
            cw.name = ls[1];
            cw.weight = float.Parse(ls[2], CultureInfo.InvariantCulture);
            cw.NeedLevel = int.Parse(ls[3]);
            cw.sps = int.Parse(ls[4]);
            cw.spa = int.Parse(ls[5]);
            cw.spe = int.Parse(ls[6]);
            cw.spc = int.Parse(ls[7]);
            cw.spi = int.Parse(ls[8]);
            cw.spl = int.Parse(ls[9]);
            cw.Price = int.Parse(ls[10]);
            cwls.Add(cw);

        }
        Data.ammor = cwls.ToArray();
    }
    /// <summary>
    /// Food rows need 16 columns: id, name, decimal weight, four integers from heath to tired, six
    /// t-prefixed stat columns, then time, sta and Price.
    /// </summary>
    static void LoadFood()
    {
        List<Food> cwls = new List<Food>();
        TextAsset datafile = Resources.Load<TextAsset>("DATA/FOOD");
        string text = datafile.text;
        string[] lines = text.Split('\n');

        for (int i = 1; i < lines.Length; i++)
        {
            string[] ls = lines[i].Split(',');
            Food cw = new Food();
            cw.id = int.Parse(ls[0]);
            cw.name = ls[1];
            cw.weight = float.Parse(ls[2], CultureInfo.InvariantCulture);
            cw.heath = int.Parse(ls[3]);
            cw.hungry = int.Parse(ls[4]);
            cw.disty = int.Parse(ls[5]);
            cw.tired = int.Parse(ls[6]);

            cw.tsps = int.Parse(ls[7]);
            cw.tspa = int.Parse(ls[8]);
            cw.tspe = int.Parse(ls[9]);
            cw.tspc = int.Parse(ls[10]);
            cw.tspi = int.Parse(ls[11]);
            cw.tspl = int.Parse(ls[12]);
            cw.time = int.Parse(ls[13]);
            cw.sta = int.Parse(ls[14]);
            cw.Price = int.Parse(ls[15]);
            cwls.Add(cw);

        }
        Data.food = cwls.ToArray();
    }

    /// <summary>
    /// Material rows need only four columns: id, name, decimal weight and Price.
    /// </summary>
    static void LoadMateria()
    {
        List<Material> cwls = new List<Material>();
        TextAsset datafile = Resources.Load<TextAsset>("DATA/MATERIAL");
        string text = datafile.text;
        string[] lines = text.Split('\n');

        for (int i = 1; i < lines.Length; i++)
        {
            string[] ls = lines[i].Split(',');
           
            Material cw = new Material();
            cw.id = int.Parse(ls[0]);
            cw.name = ls[1];
            cw.weight = float.Parse(ls[2], CultureInfo.InvariantCulture);
            cw.Price = int.Parse(ls[3]);
            cwls.Add(cw);
        }
        Data.material = cwls.ToArray();
    }


}
