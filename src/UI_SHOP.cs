/*
 * Runs a shop screen with two grids of cloned buttons. Update_Shop fills one grid with the
 * player's owned items of six kinds and the other with the entries of the static goods list. Each
 * button's click records a selection through Goods_Pick or Sell_Pick into the shared state fields
 * (ispick, isbuy, Gtype, Gid, Gprised). Update_Text reads that state to fill the detail panel and
 * icon, and Buy reads it to either spend currency for one item or remove one item and pay half its
 * price. goods must be filled before Update_Shop runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_SHOP : MonoBehaviour {
    public Text btntext;
    /// <summary>
    /// Each entry is comma-separated. Field 1 is the item kind code 0–5 and field 2 is the index in
    /// that kind's table; field 0 isn't read here.
    /// </summary>
    public static string[] goods;
    public Transform goodspp;
    public Transform sellpp;
    /// <summary>
    /// Template cloned for every grid cell. It needs a Button, an Image and a child named "Text",
    /// since every clone is configured through those.
    /// </summary>
    public Button orgbtn;
    public Text Detail;
    public Text money;
    /// <summary>
    /// Side of a square grid cell in pixels, set to screen width / 16 (1920 → 120). It is also the
    /// row height when sizing the scroll content.
    /// </summary>
    private int W;
    public Image Item_Icon;

    public Color TextColor;
    /// <summary>
    /// Returns the smallest i with x &lt; 4·i, which is x/4 + 1 for x below 392. For example, 0 →
    /// 1, 3 → 1, 5 → 2 and 8 → 3. For x of 392 or more no i below 99 qualifies, so it returns 0.
    /// </summary>
    int GetH(int x) {
        int re = 0;
        for (int i = 0; i < 99; i++) {
            if (x < (i * 4)) {
                re = i;
                break;
            }
        }
        return re;
    }
    /// <summary>
    /// Makes the cells of both grids W×W squares, so cell size follows screen width.
    /// </summary>
    void Start() {
        W = Screen.width / 16;
        GridLayoutGroup GLG = goodspp.GetComponent<GridLayoutGroup>();
        GLG.cellSize = new Vector2(W, W);
        GLG = sellpp.GetComponent<GridLayoutGroup>();
        GLG.cellSize = new Vector2(W, W);
    }
    public void Update_Shop() {
        // Clears the previous sell buttons before rebuilding. Unity's Destroy takes effect at the
        // end of the frame.
        foreach (Transform item in sellpp) {
            Destroy(item.gameObject);
        }
        // Counts created sell buttons so the content height can be set once all six kinds are
        // listed.
        int SellCount = 0;
        #region Food
        for (int i = 0; i < PL.me.bcs.IS.foods.Length; i++) {
            // A slot is listed only if it isn't empty and holds at least one. Its index i is both
            // the inventory slot and the icon index.
            if (!PL.me.bcs.IS.foods[i].empty && PL.me.bcs.IS.foods[i].number > 0) {
                SellCount += 1;
                GameObject G = Instantiate(orgbtn.gameObject);
                G.transform.SetParent(sellpp);
                // Per-iteration copy so each click handler passes its own slot index, not the
                // final loop value.
                int id = i;
                G.GetComponent<Button>().onClick.AddListener(() => { Sell_Pick(id, ItemSystem.FOOD); });
                G.GetComponent<Image>().sprite = PublicResources.ICON_FOOD[id];
                G.GetComponent<Image>().color = Color.white;
                G.transform.FindChild("Text").GetComponent<Text>().text = "x" + PL.me.bcs.IS.foods[id].number;
                G.transform.FindChild("Text").GetComponent<Text>().color = TextColor;
            }
        }
        #endregion
        #region Material
        for (int i = 0; i < PL.me.bcs.IS.materials.Length; i++) {
            if (!PL.me.bcs.IS.materials[i].empty && PL.me.bcs.IS.materials[i].number > 0) {
                SellCount += 1;
                GameObject G = Instantiate(orgbtn.gameObject);
                G.transform.SetParent(sellpp);
                int id = i;
                G.GetComponent<Button>().onClick.AddListener(() => { Sell_Pick(id, ItemSystem.MATERIAL); });
                G.GetComponent<Image>().sprite = PublicResources.ICON_MATERIAL[id];
                G.GetComponent<Image>().color = Color.white;
                G.transform.FindChild("Text").GetComponent<Text>().text = "x" + PL.me.bcs.IS.materials[id].number;
                G.transform.FindChild("Text").GetComponent<Text>().color = TextColor;
            }
        }
        #endregion
        #region Special
        for (int i = 0; i < PL.me.bcs.IS.specials.Length; i++) {
            // Specials are listed by type.isHave instead of a count, and their label is always
            // fixed at x1.
            if (!PL.me.bcs.IS.specials[i].empty && PL.me.bcs.IS.specials[i].type.isHave) {
                SellCount += 1;
                GameObject G = Instantiate(orgbtn.gameObject);
                G.transform.SetParent(sellpp);
                int id = i;
                G.GetComponent<Button>().onClick.AddListener(() => { Sell_Pick(id, ItemSystem.SPECIAL); });
                G.GetComponent<Image>().sprite = PublicResources.ICON_SPECIAL[id];
                G.GetComponent<Image>().color = Color.white;
                G.transform.FindChild("Text").GetComponent<Text>().text = "x" + "1";
                G.transform.FindChild("Text").GetComponent<Text>().color = TextColor;
            }
        }
        #endregion
        #region Weapon
        for (int i = 0; i < PL.me.bcs.IS.weapons.Length; i++) {
            if (!PL.me.bcs.IS.weapons[i].empty && PL.me.bcs.IS.weapons[i].number > 0) {
                SellCount += 1;
                GameObject G = Instantiate(orgbtn.gameObject);
                G.transform.SetParent(sellpp);
                int id = i;
                G.GetComponent<Button>().onClick.AddListener(() => { Sell_Pick(id, ItemSystem.WEAPON); });
                G.GetComponent<Image>().sprite = PublicResources.ICON_WEAPON[id];
                G.GetComponent<Image>().color = Color.white;
                G.transform.FindChild("Text").GetComponent<Text>().text = "x" + PL.me.bcs.IS.weapons[id].number;
                G.transform.FindChild("Text").GetComponent<Text>().color = TextColor;
            }
        }
        #endregion
        #region Helmet
        for (int i = 0; i < PL.me.bcs.IS.helmets.Length; i++) {
            if (!PL.me.bcs.IS.helmets[i].empty && PL.me.bcs.IS.helmets[i].number > 0) {
                SellCount += 1;
                GameObject G = Instantiate(orgbtn.gameObject);
                G.transform.SetParent(sellpp);
                // Helmets and armor set the count label before the click handler. The resulting
                // cell is the same as in the other kinds.
                G.transform.FindChild("Text").GetComponent<Text>().text = "x" + PL.me.bcs.IS.helmets[i].number;
                G.transform.FindChild("Text").GetComponent<Text>().color = TextColor;
                int id = i;
                G.GetComponent<Button>().onClick.AddListener(() => { Sell_Pick(id, ItemSystem.HELMET); });
                G.GetComponent<Image>().sprite = PublicResources.ICON_HELMET[id];
                G.GetComponent<Image>().color = Color.white;
            }
        }
        #endregion
        #region Ammor
        for (int i = 0; i < PL.me.bcs.IS.ammors.Length; i++) {
            if (!PL.me.bcs.IS.ammors[i].empty && PL.me.bcs.IS.ammors[i].number > 0) {
                SellCount += 1;
                GameObject G = Instantiate(orgbtn.gameObject);
                G.transform.SetParent(sellpp);
                G.transform.FindChild("Text").GetComponent<Text>().text = "x" + PL.me.bcs.IS.ammors[i].number;
                G.transform.FindChild("Text").GetComponent<Text>().color = TextColor;
                int id = i;
                G.GetComponent<Button>().onClick.AddListener(() => { Sell_Pick(id, ItemSystem.AMMOR); });
                G.GetComponent<Image>().sprite = PublicResources.ICON_AMMOR[id];
                G.GetComponent<Image>().color = Color.white;
            }
        }
        #endregion
        // Content height is GetH rows times W. For example, 5 sell buttons → GetH 2 → height 2·W.
        // A width delta of 0 leaves the width to the anchors.
        sellpp.GetComponent<RectTransform>().sizeDelta = new Vector2(0, GetH(SellCount) * W);
        #region GoodsShow
        foreach (Transform item in goodspp) {
            Destroy(item.gameObject);
        }
        // One button per goods entry, in list order. The click passes the list index, and
        // Goods_Pick parses that entry again.
        for (int i = 0; i < goods.Length; i++) {
            GameObject G = Instantiate(orgbtn.gameObject);
            G.transform.SetParent(goodspp);
            int id = i;
            G.GetComponent<Button>().onClick.AddListener(() => { Goods_Pick(id); });
            string[] temp = goods[i].Split(',');
            int Type = int.Parse(temp[1]);
            int TypeId = int.Parse(temp[2]);
            // Kind codes 0–5 choose the icon table. Any other code leaves the template's sprite on
            // the clone.
            switch (Type)
            {
                case 0:
                    G.GetComponent<Image>().sprite = PublicResources.ICON_FOOD[TypeId];
                    break;
                case 1:
                    G.GetComponent<Image>().sprite = PublicResources.ICON_MATERIAL[TypeId];
                    break;
                case 2:
                    G.GetComponent<Image>().sprite = PublicResources.ICON_SPECIAL[TypeId];
                    break;
                case 3:
                    G.GetComponent<Image>().sprite = PublicResources.ICON_WEAPON[TypeId];
                    break;
                case 4:
                    G.GetComponent<Image>().sprite = PublicResources.ICON_HELMET[TypeId];
                    break;
                case 5:
                    G.GetComponent<Image>().sprite = PublicResources.ICON_AMMOR[TypeId];
                    break;
            }
            // Goods cells show no count, because stock isn't tracked here.
            G.transform.FindChild("Text").GetComponent<Text>().text = string.Empty;
            G.GetComponent<Image>().color = Color.white;
        }
        goodspp.GetComponent<RectTransform>().sizeDelta = new Vector2(0, GetH(goods.Length) * W);
        #endregion
    }
    #region State Data
    /// <summary>
    /// Current selection shared by the pick handlers, Update_Text and Buy. ispick stays false until
    /// the first pick, and until then Buy only shows a prompt.
    /// </summary>
    bool ispick = false;
    bool isbuy = true;
    int Gtype = 0;
    int Gid = 0;
    /// <summary>
    /// In buy mode this is the price after SkillBuyRate. In sell mode it is the raw table price,
    /// which Update_Text and Buy halve.
    /// </summary>
    int Gprised = 0;
    #endregion
    /// <summary>
    /// Enters buy mode for goods entry id. It parses kind and index, looks up the table price,
    /// scales it and refreshes the panel.
    /// </summary>
    public void Goods_Pick(int id) {
        ispick = true;
        isbuy = true;
        btntext.text = "购买";
        string[] temp = goods[id].Split(',');
        Gtype = int.Parse(temp[1]);
        Gid = int.Parse(temp[2]);
        switch (Gtype) {
            case 0:
                Gprised = Data.food[Gid].Price;
                break;
            case 1:
                Gprised = Data.material[Gid].Price;
                break;
            case 3:
                Gprised = Data.weapon[Gid].Price;
                break;
            case 4:
                Gprised = Data.helmet[Gid].Price;
                break;
            case 5:
                Gprised = Data.ammor[Gid].Price;
                break;
        }
        // Scaled price truncated toward zero. For example, price 25 at rate 0.9 gives 22.5 → 22.
        Gprised = (int)(Gprised * PL.me.bcs.SkillBuyRate);
        Update_Text();
    }
    /// <summary>
    /// Enters sell mode for an owned slot. type comes from the ItemSystem constant passed by
    /// Update_Shop, and the price is stored unscaled.
    /// </summary>
    public void Sell_Pick(int id, int type) {
        btntext.text = "出售";
        ispick = true;
        isbuy = false;
        Gtype = type;
        Gid = id;
        switch (Gtype) {
            case 0:
                Gprised = Data.food[Gid].Price;
                break;
            case 1:
                Gprised = Data.material[Gid].Price;
                break;
            case 3:
                Gprised = Data.weapon[Gid].Price;
                break;
            case 4:
                Gprised = Data.helmet[Gid].Price;
                break;
            case 5:
                Gprised = Data.ammor[Gid].Price;
                break;
        }
        Update_Text();
    }
    /// <summary>
    /// Builds the detail panel text for the current selection and swaps the icon. Each case pads
    /// with blank lines so the panel keeps a fixed line count. It then refreshes the currency
    /// label.
    /// </summary>
    public void Update_Text() {
        string str = string.Empty;
        switch (Gtype) {
            case 0:
                str = "名称：" + Data.food[Gid].name;
                str += "\n";
                str += "重量：" + Data.food[Gid].weight;
                str += "\n";
                // Only non-zero food effects get a line, so the number of lines varies between
                // foods.
                if (Data.food[Gid].heath != 0) {
                    str += "生命值恢复：" + Data.food[Gid].heath;
                    str += "\n";
                }
                if (Data.food[Gid].sta != 0) {
                    str += "体力增加：" + Data.food[Gid].sta;
                    str += "\n";
                }
                if (Data.food[Gid].hungry != 0) {
                    str += "饥饿恢复：" + Data.food[Gid].hungry;
                    str += "\n";
                }
                if (Data.food[Gid].disty != 0) {
                    str += "口渴恢复：" + Data.food[Gid].disty;
                    str += "\n";
                }
                if (Data.food[Gid].tired != 0) {
                    str += "劳累恢复：" + Data.food[Gid].tired;
                    str += "\n";
                }
                if (Data.food[Gid].tsps != 0) {
                    str += "力量提升：" + Data.food[Gid].tsps;
                    str += "\n";
                }
                if (Data.food[Gid].tspa != 0) {
                    str += "敏捷提升：" + Data.food[Gid].tspa;
                    str += "\n";
                }
                if (Data.food[Gid].tspe != 0) {
                    str += "耐力提升：" + Data.food[Gid].tspe;
                    str += "\n";
                }
                if (Data.food[Gid].tspc != 0) {
                    str += "魅力提升：" + Data.food[Gid].tspc;
                    str += "\n";
                }
                if (Data.food[Gid].tspi != 0) {
                    str += "智力提升：" + Data.food[Gid].tspi;
                    str += "\n";
                }
                if (Data.food[Gid].tspl != 0) {
                    str += "运气提升：" + Data.food[Gid].tspl;
                    str += "\n";
                }
                if (Data.food[Gid].time != 0) {
                    str += "提升时间：" + Data.food[Gid].time;
                    str += "\n";
                }
                // The price line depends on mode. Selling shows Price / 2 with integer division,
                // so 7 → 3, matching what Buy pays.
                if (isbuy)
                    str += "价格：" + Gprised + "变异晶体";
                else
                    str += "出售价格：" + Data.food[Gid].Price / 2 + "变异晶体";
                str += "\n";
                // Pads food text to 16 lines. For example, text with 5 newlines splits into 6
                // parts, so 10 more newlines are added, giving 16 parts.
                int s = 16 - str.Split('\n').Length;
                for (int i = 0; i < s; i++)
                    str += "\n";
                Item_Icon.sprite = PublicResources.ICON_FOOD[Gid];
                break;
            case 1:
                str = "名称：" + Data.material[Gid].name;
                str += "\n";
                str += "重量：" + Data.material[Gid].weight;
                str += "\n";
                if (isbuy)
                    str += "价格：" + Gprised + "变异晶体";
                else
                    str += "出售价格：" + Data.material[Gid].Price / 2 + "变异晶体";
                // The other kinds pad with a fixed number of newlines instead of counting lines.
                str += "\n";
                str += "\n";
                str += "\n";
                str += "\n";
                str += "\n";
                str += "\n";
                str += "\n";
                str += "\n";
                str += "\n";
                str += "\n";
                str += "\n";
                str += "\n";
                Item_Icon.sprite = PublicResources.ICON_MATERIAL[Gid];
                break;
            case 2:
                str = "名称：" + Data.special[Gid].name;
                str += "\n";
                str += Data.special[Gid].detail;
                str += "\n";
                // Specials have no sell price. Buy also refuses to sell them.
                if (isbuy)
                    str += "价格：" + Gprised + "变异晶体";
                else str += "出售价格：该物品无法出售";
                str += "\n";
                str += "\n";
                str += "\n";
                str += "\n";
                str += "\n";
                str += "\n";
                str += "\n";
                str += "\n";
                str += "\n";
                str += "\n";
                str += "\n";
                Item_Icon.sprite = PublicResources.ICON_SPECIAL[Gid];
                break;
            case 3:
                str = "武器名称：" + Data.weapon[Gid].name;
                str += "\n";
                str += "武器攻击力：" + Data.weapon[Gid].atk;
                str += "\n";
                str += "重量：" + Data.weapon[Gid].weight;
                str += "\n";
                str += "体力消耗" + Data.weapon[Gid].sta;
                str += "\n";
                if (isbuy)
                    str += "价格：" + Gprised + "变异晶体";
                else
                    str += "出售价格：" + Data.weapon[Gid].Price / 2 + "变异晶体";
                str += "\n";
                str += "\n";
                str += "\n";
                str += "\n";
                str += "\n";
                str += "\n";
                str += "\n";
                str += "\n";
                str += "\n";
                str += "\n";
                str += "\n";
                Item_Icon.sprite = PublicResources.ICON_WEAPON[Gid];
                break;
            case 4:
                str = "装备名称：" + Data.helmet[Gid].name;
                str += "\n";
                str += "重量：" + Data.helmet[Gid].weight;
                str += "\n";
                str += "装备要求等级：" + Data.helmet[Gid].NeedLevel;
                str += "\n";
                // Only non-zero stat bonuses are listed for helmets and armor.
                if (Data.helmet[Gid].sps!=0) {
                    str += "力量加成：" + Data.helmet[Gid].sps;
                    str += "\n";
                }
                if (Data.helmet[Gid].spa != 0) {
                    str += "敏捷加成：" + Data.helmet[Gid].spa;
                    str += "\n";
                }
                if (Data.helmet[Gid].spe != 0) {
                    str += "耐力加成：" + Data.helmet[Gid].spe;
                    str += "\n";
                }
                if (Data.helmet[Gid].spc != 0) {
                    str += "魅力加成：" + Data.helmet[Gid].spc;
                    str += "\n";
                }
                if (Data.helmet[Gid].spi != 0) {
                    str += "智力加成：" + Data.helmet[Gid].spi;
                    str += "\n";
                }
                if (Data.helmet[Gid].spl != 0) {
                    str += "幸运加成：" + Data.helmet[Gid].spl;
                    str += "\n";
                }
                if (isbuy)
                    str += "价格：" + Gprised + "变异晶体";
                else
                    str += "出售价格：" + Data.helmet[Gid].Price / 2 + "变异晶体";
                str += "\n";
                str += "\n";
                str += "\n";
                str += "\n";
                str += "\n";
                str += "\n";
                str += "\n";
                Item_Icon.sprite = PublicResources.ICON_HELMET[Gid];
                break;
            case 5:
                str = "装备名称：" + Data.ammor[Gid].name;
                str += "\n";
                str += "重量：" + Data.ammor[Gid].weight;
                str += "\n";
                str += "装备要求等级：" + Data.ammor[Gid].NeedLevel;
                str += "\n";
                if (Data.ammor[Gid].sps != 0) {
                    str += "力量加成：" + Data.ammor[Gid].sps;
                    str += "\n";
                }
                if (Data.ammor[Gid].spa != 0) {
                    str += "敏捷加成：" + Data.ammor[Gid].spa;
                    str += "\n";
                }
                if (Data.ammor[Gid].spe != 0) {
                    str += "耐力加成：" + Data.ammor[Gid].spe;
                    str += "\n";
                }
                if (Data.ammor[Gid].spc != 0) {
                    str += "魅力加成：" + Data.ammor[Gid].spc;
                    str += "\n";
                }
                if (Data.ammor[Gid].spi != 0) {
                    str += "智力加成：" + Data.ammor[Gid].spi;
                    str += "\n";
                }
                if (Data.ammor[Gid].spl != 0) {
                    str += "幸运加成：" + Data.ammor[Gid].spl;
                    str += "\n";
                }
                if (isbuy)
                    str += "价格：" + Gprised + "变异晶体";
                else
                    str += "出售价格：" + Data.ammor[Gid].Price / 2 + "变异晶体";
                str += "\n";
                str += "\n";
                str += "\n";
                str += "\n";
                str += "\n";
                str += "\n";
                str += "\n";
                Item_Icon.sprite = PublicResources.ICON_AMMOR[Gid];
                break;
        }
        // The currency label always shows the count in materials slot 11, the same slot Buy
        // deducts from and pays into.
        Detail.text = str;
        money.text = "变异晶体：" + PL.me.bcs.IS.materials[11].number;
    }
    /// <summary>
    /// Handles both modes. With isbuy set it purchases the selected goods, otherwise it sells one
    /// unit of the selected owned slot.
    /// </summary>
    public void Buy() {
        if (ispick) {
            if (isbuy) {
                // Requires a balance of at least the price, so an equal balance is enough. The
                // price is deducted before one unit is added.
                if (PL.me.bcs.IS.materials[11].number >= Gprised) {
                    PL.me.bcs.IS.materials[11].number -= Gprised;
                    PL.me.bcs.IS.AddItem(Gtype, Gid, 1);
                    MessageBox.Show("物品购买成功");
                }
                else
                    MessageBox.Show("变异晶体不足");
            } else {
                // Selling is refused for specials. Other kinds need an owned count above 0, read
                // from the matching inventory array.
                if (Gtype != ItemSystem.SPECIAL) {
                    int owned = 0;
                    switch (Gtype) {
                        case 0:
                            owned = PL.me.bcs.IS.foods[Gid].number;
                            break;
                        case 1:
                            owned = PL.me.bcs.IS.materials[Gid].number;
                            break;
                        case 3:
                            owned = PL.me.bcs.IS.weapons[Gid].number;
                            break;
                        case 4:
                            owned = PL.me.bcs.IS.helmets[Gid].number;
                            break;
                        case 5:
                            owned = PL.me.bcs.IS.ammors[Gid].number;
                            break;
                    }
                    if (owned > 0) {
                        // Gprised here is the raw price from Sell_Pick, so an item priced 0 or 1
                        // pays 0 and is refused. An item priced 7 pays 3.
                        if (Gprised / 2 <= 0)
                            MessageBox.Show("嗨，月球人！\n我们不是收破烂的！");
                        else {
                            // Removes one unit first, then credits half the price to materials
                            // slot 11.
                            PL.me.bcs.IS.AddItem(Gtype, Gid, -1);
                            PL.me.bcs.IS.AddItem(ItemSystem.MATERIAL, 11, Gprised / 2);
                            MessageBox.Show("物品出售成功");
                            // Selling the last copy of the equipped weapon falls back to
                            // Data.weapon[0].
                            if (PL.me.bcs.weapon.id == Gid && Gtype == ItemSystem.WEAPON && PL.me.bcs.IS.weapons[Gid].number <= 0)
                                PL.me.bcs.weapon = Data.weapon[0];
                        }
                    }
                    else
                        MessageBox.Show("没有该物品了。");
                }
                else
                    MessageBox.Show("特殊物品无法出售。");
            }
            // Rebuilds the panel and both grids after any attempt, so counts and the currency
            // label reflect the result.
            Update_Text();
            Update_Shop();
        }
        else
            MessageBox.Show("请选择物品。");
    }
    /// <summary>
    /// Only refreshes the panel and grids. Actual selling happens in Buy when isbuy is false.
    /// </summary>
    public void Sell() {
        Update_Text();
        Update_Shop();
    }
}
