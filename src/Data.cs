/// <summary>
/// Holds the game's static lookup tables: language strings, helmet, armour, weapon, food, material
/// and special item definitions, cooking, factory, building and formula recipes, skills, and 999
/// global switch flags. Recipes list their inputs as Um entries, each a type code, an index into a
/// Data table and a count. CookData and FactData find their display name by indexing Data.food or
/// Data.material with their own Fid or Mid, so those tables must be filled before any name() call.
/// </summary>
public class Data {
    public static Language[] languages;
    public static Helmet[] helmet;
    public static Ammor[] ammor;
    public static Weapon[] weapon;
    public static Food[] food;
    public static Material[] material;
    public static Special[] special;
    public static CookData[] Cooks;
    public static FactData[] Factory;
    public static BuildData[] Build;
    public static FormulaData[] Formula;
    public static Skill[] Skill;
	public static bool[] Switches=new bool[999];

}

public class Skill {
    public string Type;
    public string INF;
    public string Name;
    public string Dtype;
    public float L1;
    public float L2;
    public float L3;
    public int Level;
}
public class FormulaData {
    
    public int id;
   public Um target;
    public int it;
    public Um[] ums;
   
}
public class BuildData {
    public string name;
    public int switchid;
    public int id;
    public int it;
    public Um[] ums;
}
public class Language {
    public string name = string.Empty;
    public string[] ch;
    public static int LanguageID = 0;
}
public class CookData {
    public int id;
    public int Fid;
    public int it;
    public int time;
    public Um[] ums;
    public string name() {
        return Data.food[Fid].name;
    }
}
public class FactData {
    public int id;
    public int Mid;
    public int it;
    public int time;
    public Um[] ums;
    public string name() {
        return Data.material[Mid].name;
    }
}
public class Um {
    public int type;
    public int id;
    public int number;
    /// <summary>
    /// Type 0 reads Data.food, 1 Data.material and 3 Data.weapon; any other code, such as 2, 4 or
    /// 5, returns the empty string.
    /// </summary>
    public string name()
    {
        string itemName = string.Empty;
        switch (type)
        {
            case 0:
                itemName = Data.food[id].name;
                break;
            case 1:
                itemName = Data.material[id].name;
                break;
            case 3:
                itemName = Data.weapon[id].name;
                break;
        }
        return itemName;
    }
}
