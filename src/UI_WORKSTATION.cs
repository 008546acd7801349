/*
 * Drives a workstation panel in one of two modes chosen by HC. Update_build fills the product grid
 * with one button per Data.Formula entry (ishc true) or per Data.Build entry (false). Update_Item
 * fills the item grid from the player's inventory. Clicking a product stores its index in pick_id
 * and writes its details to DTtext. BuildX then checks that entry's requirements, grants the
 * result, deducts the materials and redraws the item grid. Both grids use square cells W pixels
 * wide, and their heights come from GetH.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_WORKSTATION : MonoBehaviour
{
    /// <summary>
    /// These are the grid parents for item and product buttons. Start sets the cell size of each
    /// one's GridLayoutGroup.
    /// </summary>
    public Transform Itempp;//N*W
    public Transform Porductpp;//N*W
    public Button orgbtn;
    public Text DTtext;
    public Color TextColor;
    /// <summary>
    /// Selects the mode: true reads Data.Formula and false reads Data.Build. Update_build and the
    /// readers of pick_id each check it when they run, so Update_build should follow HC for button
    /// indices to match the array read later.
    /// </summary>
    private bool ishc = false;
    public void HC(bool hc)
    {
        this.ishc = hc;
    }
    void Start()
    {
        // Integer division: a 1920-pixel-wide screen gives W = 120.
        W = Screen.width / 16;
        GridLayoutGroup gridgroup = Itempp.GetComponent<GridLayoutGroup>();
        gridgroup.cellSize = new Vector2(W, W);
        gridgroup = Porductpp.GetComponent<GridLayoutGroup>();
        gridgroup.cellSize = new Vector2(W, W);
    }

    private int W;
    /// <summary>
    /// Returns the smallest i with x &lt; 4*i, which is x/4 + 1 rows for a four-column grid. So 0
    /// gives 1, 3 gives 1, 4 gives 2 and 9 gives 3. For x of 392 or more no i below 99 qualifies,
    /// and 0 is returned.
    /// </summary>
    private int GetH(int x)
    {
        int h = 0;
        for (int i = 0; i < 99; i++)
        {
            if (x < 4 * i)
            {
                h = i;
                break;
            }
        }
        return h;
    }

    /// <summary>
    /// 更新建造按钮面板
    /// </summary>
    public void Update_build()
    {
        // Clears the previous buttons before rebuilding. Destroy takes effect at the end of the
        // frame.
        foreach (Transform con in Porductpp)//4*n
        {
            Destroy(con.gameObject);
        }
        int h = 0;
        if (ishc)
        {
            for (int i = 0; i < Data.Formula.Length; i++)
            {
                FormulaData cd = Data.Formula[i];
                GameObject instcontrol = Instantiate(orgbtn.gameObject);
                instcontrol.transform.SetParent(Porductpp);
                // This is a copy of i for the delegate below. Capturing i itself would give every
                // listener the loop's final value.
                int _id = i;
                // Target types 0, 1 and 3 pick food, material and weapon icons. Any other type
                // keeps the sprite cloned from orgbtn.
                switch (cd.target.type)
                {
                    case 0:
                        instcontrol.GetComponent<Image>().sprite = PublicResources.ICON_FOOD[cd.target.id];
                        break;
                    case 1:
                        instcontrol.GetComponent<Image>().sprite = PublicResources.ICON_MATERIAL[cd.target.id];
                        break;
                    case 3:
                        instcontrol.GetComponent<Image>().sprite = PublicResources.ICON_WEAPON[cd.target.id];
                        break;
                }
                // The label is cleared because product buttons carry no count.
                instcontrol.transform.FindChild("Text").GetComponent<Text>().text = string.Empty;
                instcontrol.transform.FindChild("Text").GetComponent<Text>().color = TextColor;
                instcontrol.GetComponent<Image>().color = Color.white;
                // Entries above the skill level are still created and wired but hidden. Only
                // visible ones count toward h and the grid height.
                if (PL.me.bcs.SkillMakeLevel >= cd.it)
                {
                    instcontrol.SetActive(true);
                    h++;
                }
                else
                {
                    instcontrol.SetActive(false);
                }

                instcontrol.GetComponent<Button>().onClick.AddListener(delegate() { Action_Pick(_id); });
            }
        }
        else
        {
            // Building icons are indexed by position in Data.Build, so ICON_BUILDING needs an
            // entry for each.
            for (int i = 0; i < Data.Build.Length; i++)
            {
                GameObject instcontrol = Instantiate(orgbtn.gameObject);
                instcontrol.transform.SetParent(Porductpp);
                int _id = i;
                instcontrol.GetComponent<Image>().sprite = PublicResources.ICON_BUILDING[i];
                instcontrol.GetComponent<Image>().color = Color.white;
                instcontrol.transform.FindChild("Text").GetComponent<Text>().text = string.Empty;
                instcontrol.transform.FindChild("Text").GetComponent<Text>().color = TextColor;
                if (PL.me.bcs.SkillBuildLevel >= Data.Build[i].it)
                {
                    instcontrol.SetActive(true);
                    h++;
                }
                else
                {
                    instcontrol.SetActive(false);
                }
                instcontrol.GetComponent<Button>().onClick.AddListener(delegate() { Action_Pick(_id); });
            }
        }
        // The height is rows times W. For example, 6 visible buttons give GetH(6) = 2 rows, which
        // is 240 pixels at W = 120.
        Porductpp.GetComponent<RectTransform>().sizeDelta = new Vector2(0, GetH(h) * W);
    }

    /// <summary>
    /// 更新物品mapping编辑面板
    /// </summary>
    public void Update_Item()
    {

        // Rebuilds the item grid with one button per occupied slot, using the slot index as the
        // icon index. The six inventory arrays are scanned in a fixed order: foods, materials,
        // specials, weapons, helmets, ammors. These buttons get no click listener.
        foreach (Transform con in Itempp)
        {
            Destroy(con.gameObject);
        }
        int h = 0;
        for (int i = 0; i < PL.me.bcs.IS.foods.Length; i++)
        {
            if (!PL.me.bcs.IS.foods[i].empty && PL.me.bcs.IS.foods[i].number > 0)
            {
                h++;
                GameObject instcontrol = Instantiate(orgbtn.gameObject);
                instcontrol.transform.SetParent(Itempp);
                instcontrol.GetComponent<Image>().sprite = PublicResources.ICON_FOOD[i];
                instcontrol.GetComponent<Image>().color = Color.white;
                instcontrol.transform.FindChild("Text").GetComponent<Text>().text = "x" + PL.me.bcs.IS.foods[i].number;
                instcontrol.transform.FindChild("Text").GetComponent<Text>().color = TextColor;
                continue;
            }
        }
        for (int i = 0; i < PL.me.bcs.IS.materials.Length; i++)
        {
            if (!PL.me.bcs.IS.materials[i].empty && PL.me.bcs.IS.materials[i].number > 0)
            {
                h++;
                GameObject instcontrol = Instantiate(orgbtn.gameObject);
                instcontrol.transform.SetParent(Itempp);
                instcontrol.GetComponent<Image>().sprite = PublicResources.ICON_MATERIAL[i];
                instcontrol.GetComponent<Image>().color = Color.white;
                instcontrol.transform.FindChild("Text").GetComponent<Text>().text = "x" + PL.me.bcs.IS.materials[i].number;
                instcontrol.transform.FindChild("Text").GetComponent<Text>().color = TextColor;
                continue;
            }
        }
        for (int i = 0; i < PL.me.bcs.IS.specials.Length; i++)
        {
            // Specials carry no count. A slot is shown when its type's isHave flag is set, and its
            // label is always x1.
            if (!PL.me.bcs.IS.specials[i].empty && PL.me.bcs.IS.specials[i].type.isHave)
            {
                h++;
                GameObject instcontrol = Instantiate(orgbtn.gameObject);
                instcontrol.transform.SetParent(Itempp);
                instcontrol.GetComponent<Image>().sprite = PublicResources.ICON_SPECIAL[i];
                instcontrol.GetComponent<Image>().color = Color.white;
                instcontrol.transform.FindChild("Text").GetComponent<Text>().text = "x" + 1;
                instcontrol.transform.FindChild("Text").GetComponent<Text>().color = TextColor;
                continue;
            }
        }
        for (int i = 0; i < PL.me.bcs.IS.weapons.Length; i++)
        {
            if (!PL.me.bcs.IS.weapons[i].empty && PL.me.bcs.IS.weapons[i].number > 0)
            {
                h++;
                GameObject instcontrol = Instantiate(orgbtn.gameObject);
                instcontrol.transform.SetParent(Itempp);
                instcontrol.GetComponent<Image>().sprite = PublicResources.ICON_WEAPON[i];
                instcontrol.GetComponent<Image>().color = Color.white;
                instcontrol.transform.FindChild("Text").GetComponent<Text>().text = "x" + PL.me.bcs.IS.weapons[i].number;
                instcontrol.transform.FindChild("Text").GetComponent<Text>().color = TextColor;
                continue;
            }
        }
        for (int i = 0; i < PL.me.bcs.IS.helmets.Length; i++)
        {
            if (!PL.me.bcs.IS.helmets[i].empty && PL.me.bcs.IS.helmets[i].number > 0)
            {
                h++;
                GameObject instcontrol = Instantiate(orgbtn.gameObject);
                instcontrol.transform.SetParent(Itempp);
                instcontrol.transform.FindChild("Text").GetComponent<Text>().text = "x" + PL.me.bcs.IS.helmets[i].number;
                instcontrol.transform.FindChild("Text").GetComponent<Text>().color = TextColor;
                instcontrol.GetComponent<Image>().sprite = PublicResources.ICON_HELMET[i];
                instcontrol.GetComponent<Image>().color = Color.white;
                continue;
            }
        }
        for (int i = 0; i < PL.me.bcs.IS.ammors.Length; i++)
        {
            if (!PL.me.bcs.IS.ammors[i].empty && PL.me.bcs.IS.ammors[i].number > 0)
            {
                h++;
                GameObject instcontrol = Instantiate(orgbtn.gameObject);
                instcontrol.transform.SetParent(Itempp);
                instcontrol.transform.FindChild("Text").GetComponent<Text>().text = "x" + PL.me.bcs.IS.ammors[i].number;
                instcontrol.transform.FindChild("Text").GetComponent<Text>().color = TextColor;
                instcontrol.GetComponent<Image>().sprite = PublicResources.ICON_AMMOR[i];
                instcontrol.GetComponent<Image>().color = Color.white;
                continue;
            }
        }
        Itempp.GetComponent<RectTransform>().sizeDelta = new Vector2(0, GetH(h) * W);
    }

    /// <summary>
    /// This indexes Data.Formula or Data.Build depending on ishc when it is read. It stays 0 until
    /// a button is clicked, so calling BuildX before any pick acts on the first entry.
    /// </summary>
    private int pick_id;
    void Action_Pick(int id)
    {
        pick_id = id;
        Update_text();
    }

    /// <summary>
    /// Works in two passes. First every requirement is checked, so nothing is deducted on failure.
    /// Then the result is granted and each requirement is removed by calling AddItem with a
    /// negative count.
    /// </summary>
    public void BuildX()
    {
        if (ishc)
        {
            FormulaData fd = Data.Formula[pick_id];
            bool hasAll = true;
            for (int i = 0; i < fd.ums.Length; i++)
            {
                int type = fd.ums[i].type;
                int tid = fd.ums[i].id;
                int n = fd.ums[i].number;
                // Only types 0 (foods) and 1 (materials) are compared with stock, and requirements
                // of other types still pass through to the deduction below. For example, {type 1,
                // id 2, number 3} with materials[2].number = 2 sets hasAll to false.
                switch (type)
                {
                    case 0:
                        if (PL.me.bcs.IS.foods[tid].number < n)
                        {
                            hasAll = false;
                        }
                        break;

                    case 1:
                        if (PL.me.bcs.IS.materials[tid].number < n)
                        {
                            hasAll = false;
                        }
                        break;
                }
            }

            if (hasAll)
            {
                MessageBox.Show("合成成功。");
                // The target is granted before the ingredients are removed. Its type, id and
                // number go straight to AddItem.
                PL.me.bcs.IS.AddItem(fd.target.type, fd.target.id, fd.target.number);
                for (int i = 0; i < fd.ums.Length; i++)
                {
                    int type = fd.ums[i].type;
                    int tid = fd.ums[i].id;
                    int n = fd.ums[i].number;
                    PL.me.bcs.IS.AddItem(type, tid, -n);
                }
            }
            else
            {
                MessageBox.Show("材料不足。");
            }
        }
        else
        {
            BuildData fd = Data.Build[pick_id];
            bool hasAll = true;
            for (int i = 0; i < fd.ums.Length; i++)
            {
                int type = fd.ums[i].type;
                int tid = fd.ums[i].id;
                int n = fd.ums[i].number;
                switch (type)
                {
                    case 0:
                        if (PL.me.bcs.IS.foods[tid].number < n)
                        {
                            hasAll = false;
                        }
                        break;

                    case 1:
                        if (PL.me.bcs.IS.materials[tid].number < n)
                        {
                            hasAll = false;
                        }
                        break;
                }
            }

            if (hasAll)
            {
                MessageBox.Show("建造成功。");
                // A building is not added as an item; success sets its switch in Data.Switches.
                Data.Switches[fd.switchid] = true;
                for (int i = 0; i < fd.ums.Length; i++)
                {
                    int type = fd.ums[i].type;
                    int tid = fd.ums[i].id;
                    int n = fd.ums[i].number;
                    PL.me.bcs.IS.AddItem(type, tid, -n);
                }
            }
            else
            {
                MessageBox.Show("材料不足。");
            }
        }
        // Runs whether or not the action succeeded, so the counts shown match the inventory.
        Update_Item();
    }

    void Update_text()
    {
        string dt = string.Empty;
        // Building mode lists the name and requirements. Formula mode also shows how many of the
        // target are produced.
        if (!ishc)
        {
            dt = Data.Build[pick_id].name;
            dt += "\n";
            dt += "需求材料：";
            for (int i = 0; i < Data.Build[pick_id].ums.Length; i++)
            {
                dt += Data.Build[pick_id].ums[i].name() + "x" + Data.Build[pick_id].ums[i].number + " ";
            }
            dt += "\n";
        }
        else
        {
            dt = Data.Formula[pick_id].target.name();
            dt += "\n";
            dt += "合成后可获得：" + Data.Formula[pick_id].target.number + "个";
            dt += "\n";
            dt += "需求材料：";
            for (int i = 0; i < Data.Formula[pick_id].ums.Length; i++)
            {
                dt += Data.Formula[pick_id].ums[i].name() + "x" + Data.Formula[pick_id].ums[i].number + " ";
            }
            dt += "\n";
        }
        // Pads the text to 20 lines. For example, a string with 3 newlines splits into 4 parts, so
        // 16 more are appended.
        string[] l = dt.Split('\n');
        for (int i = 0; i < 20 - l.Length; i++)
            dt += "\n";
        DTtext.text = dt;
    }
}
