/*
 * Holds the player's inventory as six parallel 999-slot arrays, one per item category. Each slot
 * wraps a definition from Data together with a count and an empty flag. BuildSystem must run after
 * Data's tables are loaded: it fills every slot with a fresh wrapper and links slot i to
 * definition i. AddItem then changes counts by category code, clamping at zero. Specials carry
 * only an owned flag, which is stored on the definition itself.
 */
using UnityEngine;

public class ItemSystem
{

	/// <summary>
	/// These category codes match the literal cases in AddItem and the Um.type codes that Um.name
	/// resolves.
	/// </summary>
	public static int WEAPON=3;
    public static int FOOD=0;
    public static int MATERIAL=1;
    public static int SPECIAL=2;
    public static int HELMET=4;
    public static int AMMOR=5;
    public WeaponX[] weapons = new WeaponX[999];
    public FoodX[] foods = new FoodX[999];
    public MaterialX[] materials = new MaterialX[999];
    public SpecialX[] specials = new SpecialX[999];
    public HelmetX[] helmets=new HelmetX[999];
    public AmmorX[] ammors=new AmmorX[999];
    public ItemSystem()
    {

    }
    /// <summary>
    /// Replaces every wrapper, so all counts go back to 0. Slots past a table's length keep a blank
    /// definition and stay empty, and definitions past index 998 get no slot.
    /// </summary>
    public void BuildSystem()
    {
      for (int i = 0; i < 999; i++)
      {
          foods[i]= new FoodX();
          materials[i]= new MaterialX();
          specials[i]= new SpecialX();
          weapons[i]= new WeaponX();
          helmets[i] = new HelmetX();
          ammors[i] = new AmmorX();
          if (i < Data.food.Length)
          {
              foods[i].type = Data.food[i];
              foods[i].empty = false;
          }
          if (i < Data.material.Length)
          {
              materials[i].type = Data.material[i];
              materials[i].empty = false;
          }
          if (i < Data.special.Length)
          {
              specials[i].type = Data.special[i];
              specials[i].empty = false;
          }
          if (i < Data.weapon.Length)
          {
              weapons[i].type = Data.weapon[i];
              weapons[i].empty = false;
          }
          if(i<Data.helmet.Length)
          {
            helmets[i].type=Data.helmet[i];
            helmets[i].empty=false;
          }
          if(i<Data.ammor.Length)
          {
            ammors[i].type=Data.ammor[i];
            ammors[i].empty=false;
          }
      }
    }
    /// <summary>
    /// A negative number removes items, and the count is clamped at zero; for example, 2 plus -5
    /// gives -3, which becomes 0. Unknown type codes change nothing.
    /// </summary>
    public void AddItem(int type,int id,int number)
    {
        switch (type)
        {
            case 3: weapons[id].number += number;
                if (weapons[id].number < 0)
                {
                    weapons[id].number = 0;
                }
                break;
            case 0: foods[id].number += number;
                if (foods[id].number < 0)
                {
                    foods[id].number = 0;
                }
                break;
            case 1: materials[id].number += number;
                if (materials[id].number < 0)
                {
                    materials[id].number = 0;
                }
                break;
            // A number of 0 clears the owned flag, and any other value, including a negative one,
            // sets it. The flag is stored on the shared Special definition.
            case 2:
                 if (number == 0)
                 {
                     specials[id].type.isHave = false;
                 }
                 else
                 {
                     specials[id].type.isHave = true;
                 }
                 break;
            case 4:helmets[id].number+=number;
                if (helmets[id].number < 0)
                {
                    helmets[id].number = 0;
                }
                break;
            case 5:ammors[id].number+=number;
            if(ammors[id].number<0)
            {
              ammors[id].number=0;
            }
            break;
        }
    }
}
public class FoodX
{
    public int number;
    public Food type = new Food();
    /// <summary>
    /// Stays true only for slots that BuildSystem leaves without a Data definition.
    /// </summary>
    public bool empty = true;
    public FoodX()
    {

    }
}
public class MaterialX
{
    public int number;
    public Material type = new Material();
    public bool empty = true;
    public MaterialX()
    {

    }
}

public class WeaponX
{
    public int number;
    public Weapon type = new Weapon();
    public bool empty = true;
    public WeaponX()
    {

    }
}
public class SpecialX
{

    public Special type = new Special();
    public bool empty = true;
    public SpecialX()
    {

    }
}
public class HelmetX
{
    public int number;
    public Helmet type=new Helmet();
    public bool empty=true;
    public HelmetX()
    {

    }
}
public class AmmorX
{

    public int number;
    public Ammor type=new Ammor();
    public bool empty=true;
    public AmmorX()
    {

    }
}
public class Helmet
{
    public int id;
    public string name;
    public float weight;
    public int Price;
    public int NeedLevel;
    public int sps, spa, spc, spe, spi, spl;
}
public class Ammor
{
    public int id;
    public string name;
    public float weight;
    public int Price;
    public int NeedLevel;
    public int sps, spa, spc, spe, spi, spl;

}
public class Food
{
    public int id;
    public string name;
    public float weight;
    public int heath;
    public int hungry;
    public int disty;
    public int tired;
    public int tsps, tspa, tspe, tspc, tspi, tspl;
    public int time;
    public int sta;
    public int Price;
}
public class Weapon
{
  public int id;
  public string name;
  public float weight;
  public int atk;
  public string type;
  public int TextureIndex;
  public int sta;
  public float atktime;
  public int Price;
}
public class Material
{
   public int id;
   public string name;
   public float weight;
   public int Price;
}
public class Special
{
   public int id;
   public string name;
   public string detail;
   public bool isHave;
}
