/*
 * Drives the in-game menu: an inventory grid with a details pane, six quick-use slots, a status
 * page and a settings page. Start builds the slot buttons and wires the menu buttons. Update then
 * redraws the slots each frame from the static ResID/ResType pair, which Start keeps as it is when
 * a save is loaded. Opening a category or I_ALL fills the grid through ItemShow or I_ALL. A cell
 * click sets SelectItemID, and in all mode showtype as well, and Update_Item renders that
 * selection. Using, discarding or binding then acts on showtype and SelectItemID, after which the
 * grid is rebuilt in whichever mode allitem records.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UI_MENU : MonoBehaviour
{
	/// <summary>
	/// Item index bound to each of the six quick-use slots, read together with ResType at the same
	/// position. It is static, so the bindings outlive this component; Start only reallocates it
	/// when PL.loadfile is false.
	/// </summary>
	public static int[] ResID;
	/// <summary>
	/// Category of each slot's item, in the same codes as showtype, with 99 marking an empty slot.
	/// Update_cut and cutuse dispatch on it, and Update_cut writes 99 back once the bound item is
	/// gone.
	/// </summary>
	public static int[] ResType;
	public Transform scut;
	/// <summary>
	/// Panel holding the six numbered picker buttons; ZC shows it and rescut hides it again after a
	/// slot is chosen.
	/// </summary>
	public Transform scut_res;
	public Button ScutORG;
	public Button BState;
	public Button BItem;
	public Button BSkill;
	public Button BSystem;
	public Text TSystem;
	public Text TState;
	public Text TState_LVL;
	public Transform TIexp;
	public Transform TIhp;
	public Button OrgBTN;
	public Transform itempp;
	public Button Item_sy;
	public Button Item_xh;
	public Button Item_zc;
	public Button Item_food;
	public Button Item_material;
	public Button Item_special;
	public Button Item_Weapon;
	public Button Item_Ammor;
	public Button Item_Head;
	public Text Item_Text;
	public Image Item_Icon;
	public Text sy_text;
	/// <summary>
	/// Label and image of each quick-use button, kept from Start so Update_cut can redraw slot i
	/// without searching the hierarchy every frame.
	/// </summary>
	private Text[] Cut_Text;
	private Image[] Cut_Image;
	/// <summary>
	/// Category that is listed and whose rules Update_Item, I_SY and I_XH apply. Going by the
	/// arrays each switch branch reads, 0 is foods, 1 materials, 2 specials, 3 weapons, 4 helmets
	/// and 5 armour.
	/// </summary>
	private int showtype;
	/// <summary>
	/// Index of the selected item within the showtype category's arrays. Nothing here range-checks
	/// it, so it must stay a valid index into that category's Data, bag and icon arrays.
	/// </summary>
	private int SelectItemID;
	public Color TextColor;
	/// <summary>
	/// True while the grid shows every category through I_ALL and false after ItemShow. I_SY, I_XH
	/// and UI_upitem read it to rebuild in the same mode.
	/// </summary>
	private bool allitem = true;
	/// <summary>
	/// Grid cell edge in pixels, a sixteenth of the screen width: 1920 gives 120. It is also the
	/// row height used to size the grid container.
	/// </summary>
	private int W;

	private void Start()
	{
		// A fresh game gets new slot arrays with every slot marked empty; when loading, the static
		// arrays are left untouched.
		if (!PL.loadfile)
		{
			UI_MENU.ResID = new int[6];
			UI_MENU.ResType = new int[6];
		}
		this.Cut_Text = new Text[6];
		this.Cut_Image = new Image[6];
		// Quick-use buttons are square and 10 pixels shorter than their bar: a bar 90 high gives
		// 80 by 80 buttons.
		float size = this.scut.GetComponent<RectTransform>().rect.height - 10f;
		for (int i = 0; i < 6; i++)
		{
			if (!PL.loadfile)
			{
				UI_MENU.ResType[i] = 99;
			}
			// Each pass builds two buttons. The first is a numbered picker under scut_res that
			// binds the selection to this slot. The second is a blank quick-use button under scut
			// that fires the slot.
			GameObject button = UnityEngine.Object.Instantiate<GameObject>(this.OrgBTN.gameObject);
			button.transform.SetParent(this.scut_res);
			button.transform.FindChild("Text").GetComponent<Text>().text = (i + 1).ToString();
			// The for variable is a single variable shared by all iterations, so each listener
			// captures its own copy. Capturing i directly would make every button use 6, its value
			// after the loop.
			int id = i;
			button.GetComponent<Button>().onClick.AddListener(delegate
			{
				this.rescut(id);
			});
			button = UnityEngine.Object.Instantiate<GameObject>(this.ScutORG.gameObject);
			button.transform.SetParent(this.scut);
			button.GetComponent<RectTransform>().sizeDelta = new Vector2(size, size);
			button.transform.FindChild("Text").GetComponent<Text>().text = string.Empty;
			button.GetComponent<Button>().onClick.AddListener(delegate
			{
				this.cutuse(id);
			});
			this.Cut_Text[i] = button.transform.FindChild("Text").GetComponent<Text>();
			this.Cut_Image[i] = button.GetComponent<Image>();
		}
		this.BSystem.onClick.AddListener(this.SystemShow);
		this.BState.onClick.AddListener(this.StateShow);
		this.Item_sy.onClick.AddListener(this.I_SY);
		this.Item_xh.onClick.AddListener(this.I_XH);
		this.Item_zc.onClick.AddListener(this.ZC);
		this.Item_food.onClick.AddListener(this.I_FOOD);
		this.Item_material.onClick.AddListener(this.I_MATERIAL);
		this.Item_special.onClick.AddListener(this.I_SPECIAL);
		this.Item_Weapon.onClick.AddListener(this.I_WEAPON);
		this.Item_Head.onClick.AddListener(this.I_HEAD);
		this.Item_Ammor.onClick.AddListener(this.I_AMMOR);
		// This is integer division. The grid's cells are W by W, and ItemShow and I_ALL size the
		// container in multiples of W.
		this.W = Screen.width / 16;
		GridLayoutGroup component = this.itempp.GetComponent<GridLayoutGroup>();
		component.cellSize = new Vector2((float)this.W, (float)this.W);
	}

	/// <summary>
	/// Binds the current selection and category to slot cutid and closes the picker. Nothing checks
	/// that the item is held; Update_cut unbinds the slot on its next pass if the count is 0.
	/// Categories 4 and 5 match no case in Update_cut or cutuse, so such a slot keeps its previous
	/// image and does nothing when pressed.
	/// </summary>
	private void rescut(int cutid)
	{
		UI_MENU.ResID[cutid] = this.SelectItemID;
		UI_MENU.ResType[cutid] = this.showtype;
		this.scut_res.gameObject.SetActive(false);
	}

	/// <summary>
	/// Fires quick-use slot cutid according to its category; 99 and other codes fall through and do
	/// nothing. Unlike I_SY, it neither refreshes the status page nor rebuilds the grid, and leaves
	/// the slot's redraw to Update_cut on the next frame.
	/// </summary>
	private void cutuse(int cutid)
	{
		switch (UI_MENU.ResType[cutid])
		{
		case 0:
			PL.me.bcs.Eat(UI_MENU.ResID[cutid]);
			break;
		case 1:
			MessageBox.Show("该物品无法使用！");
			break;
		case 2:
			// Update_cut unbinds any slot whose special is not held, so a special slot reaching
			// here refers to one the player has.
			if (UI_MENU.ResID[cutid] == 0)
			{
				UI_DataRead.show(PublicResources.TIPS);
			}
			if (UI_MENU.ResID[cutid] == 1)
			{
				PL.FireBar = !PL.FireBar;
			}
			break;
		case 3:
			// Pressing a slot whose weapon is already held puts it away by swapping in
			// Data.weapon[0]; otherwise that slot's weapon is taken up.
			if (PL.me.bcs.weapon == PL.me.bcs.IS.weapons[UI_MENU.ResID[cutid]].type)
			{
				PL.me.bcs.weapon = Data.weapon[0];
			}
			else
			{
				PL.me.bcs.weapon = PL.me.bcs.IS.weapons[UI_MENU.ResID[cutid]].type;
			}
			break;
		}
	}

	/// <summary>
	/// Uses or toggles the selected item by category, then rebuilds the grid in the current mode so
	/// counts and labels update. Food is eaten and the status page refreshed, and materials only
	/// show a message. Special 0 opens the tips when held and special 1 toggles the torch. Weapons,
	/// helmets and armour switch between worn and removed.
	/// </summary>
	public void I_SY()
	{
		switch (this.showtype)
		{
		case 0:
			PL.me.bcs.Eat(this.SelectItemID);
			this.StateShow();
			break;
		case 1:
			MessageBox.Show("该物品无法使用！");
			break;
		case 2:
			if (this.SelectItemID == 0 && Data.special[0].isHave)
			{
				UI_DataRead.show(PublicResources.TIPS);
			}
			if (this.SelectItemID == 1)
			{
				PL.FireBar = !PL.FireBar;
				if (PL.FireBar)
				{
					MessageBox.Show("已装备火把。");
				}
				else
				{
					MessageBox.Show("已卸下火把。");
				}
			}
			break;
		case 3:
			// Selecting the held weapon puts it away. Another weapon is taken up only if it is
			// weapon 0 or at least one is in the bag, so selecting one the player lacks does
			// nothing.
			if (this.SelectItemID == PL.me.bcs.weapon.id)
			{
				PL.me.bcs.weapon = Data.weapon[0];
			}
			else if (this.SelectItemID == 0 || PL.me.bcs.IS.weapons[this.SelectItemID].number > 0)
			{
				PL.me.bcs.weapon = Data.weapon[this.SelectItemID];
			}
			break;
		case 4:
			// Only a helmet in the bag is put on or taken off: opening the category resets the
			// selection to 0, which may be a helmet the player lacks. The same holds for armour.
			if (PL.me.bcs.IS.helmets[this.SelectItemID].number <= 0)
			{
				break;
			}
			// If the worn helmet is the selected one, it is taken off and its sprite made fully
			// transparent. Otherwise the sprite is made opaque and switched to the selected
			// helmet, whether or not another one was worn.
			if (PL.me.bcs.Helmeted)
			{
				if (this.SelectItemID == PL.me.bcs.helmet.id)
				{
					PL.me.bcs.Helmeted = false;
					PL.me.bcs.sr_hammer.color = new Color(0f, 0f, 0f, 0f);
				}
				else
				{
					PL.me.bcs.sr_hammer.color = Color.white;
					PL.me.bcs.Helmeted = true;
					PL.me.bcs.helmet = Data.helmet[this.SelectItemID];
					PL.me.bcs.sr_hammer.sprite = PublicResources.ICON_HELMET[this.SelectItemID];
				}
			}
			else
			{
				PL.me.bcs.sr_hammer.color = Color.white;
				PL.me.bcs.Helmeted = true;
				PL.me.bcs.helmet = Data.helmet[this.SelectItemID];
				PL.me.bcs.sr_hammer.sprite = PublicResources.ICON_HELMET[this.SelectItemID];
			}
			break;
		case 5:
			// Armour follows the helmet rules: a piece not in the bag is ignored, wearing the
			// selected piece removes it, and otherwise it is put on.
			if (PL.me.bcs.IS.ammors[this.SelectItemID].number <= 0)
			{
				break;
			}
			if (PL.me.bcs.Ammored)
			{
				if (this.SelectItemID == PL.me.bcs.ammor.id)
				{
					PL.me.bcs.Ammored = false;
					PL.me.bcs.sr_ammor.color = new Color(0f, 0f, 0f, 0f);
				}
				else
				{
					PL.me.bcs.sr_ammor.color = Color.white;
					PL.me.bcs.Ammored = true;
					PL.me.bcs.ammor = Data.ammor[this.SelectItemID];
					PL.me.bcs.sr_ammor.sprite = PublicResources.ICON_AMMOR[this.SelectItemID];
				}
			}
			else
			{
				PL.me.bcs.sr_ammor.color = Color.white;
				PL.me.bcs.Ammored = true;
				PL.me.bcs.ammor = Data.ammor[this.SelectItemID];
				PL.me.bcs.sr_ammor.sprite = PublicResources.ICON_AMMOR[this.SelectItemID];
			}
			break;
		}
		// Rebuilding in the current mode matters in all mode, where showtype was set by the last
		// cell click and I_ALL keeps it.
		if (this.allitem)
		{
			this.I_ALL();
		}
		else
		{
			this.ItemShow();
		}
	}

	/// <summary>
	/// Redraws each quick-use slot from the bindings and the bag, and unbinds any slot whose item
	/// has run out or is no longer held by setting it to 99. An unbound slot is blanked on the
	/// following frame, because the 99 case is only reached the next time the loop meets that slot.
	/// Slots bound to categories 4 or 5 are left untouched.
	/// </summary>
	private void Update_cut()
	{
		for (int i = 0; i < this.Cut_Image.Length; i++)
		{
			switch (UI_MENU.ResType[i])
			{
			case 0:
				if (PL.me.bcs.IS.foods[UI_MENU.ResID[i]].number > 0)
				{
					this.Cut_Image[i].sprite = PublicResources.ICON_FOOD[UI_MENU.ResID[i]];
					this.Cut_Text[i].text = "x" + PL.me.bcs.IS.foods[UI_MENU.ResID[i]].number;
				}
				else
				{
					// Setting 99 here leaves the image and count on screen until the next frame's
					// pass takes the 99 branch.
					UI_MENU.ResType[i] = 99;
				}
				break;
			case 1:
				if (PL.me.bcs.IS.materials[UI_MENU.ResID[i]].number > 0)
				{
					this.Cut_Image[i].sprite = PublicResources.ICON_MATERIAL[UI_MENU.ResID[i]];
					this.Cut_Text[i].text = "x" + PL.me.bcs.IS.materials[UI_MENU.ResID[i]].number;
				}
				else
				{
					UI_MENU.ResType[i] = 99;
				}
				break;
			case 2:
				if (Data.special[UI_MENU.ResID[i]].isHave)
				{
					this.Cut_Image[i].sprite = PublicResources.ICON_SPECIAL[UI_MENU.ResID[i]];
					this.Cut_Text[i].text = string.Empty;
					// Special 1 is the torch item toggled through PL.FireBar; its slot shows the
					// equipped label while that flag is on.
					if (UI_MENU.ResID[i] == 1)
					{
						if (PL.FireBar)
						{
							this.Cut_Text[i].text = "已装备";
						}
						else
						{
							this.Cut_Text[i].text = string.Empty;
						}
					}
				}
				else
				{
					UI_MENU.ResType[i] = 99;
				}
				break;
			case 3:
				if (PL.me.bcs.IS.weapons[UI_MENU.ResID[i]].number > 0)
				{
					this.Cut_Image[i].sprite = PublicResources.ICON_WEAPON[UI_MENU.ResID[i]];
					// The slot shows the equipped label when the held weapon's id matches the id
					// of that slot's weapon type.
					if (PL.me.bcs.weapon.id == PL.me.bcs.IS.weapons[UI_MENU.ResID[i]].type.id)
					{
						this.Cut_Text[i].text = "已装备";
					}
					else
					{
						this.Cut_Text[i].text = string.Empty;
					}
				}
				else
				{
					UI_MENU.ResType[i] = 99;
				}
				break;
			case 99:
				this.Cut_Image[i].sprite = PublicResources.EMPTY;
				this.Cut_Text[i].text = string.Empty;
				break;
			}
		}
	}

	/// <summary>
	/// Slots are redrawn every frame, so counts stay current after eating, discarding or loading
	/// without any explicit refresh call.
	/// </summary>
	private void Update()
	{
		this.Update_cut();
	}

	/// <summary>
	/// Returns the number of rows for x cells at four per row, plus one spare row: the smallest i
	/// with x &lt; 4i, which is x/4 + 1. Thus 0 cells give 1, 4 and 5 give 2, and 8 gives 3. The
	/// search ends at 98, so 392 or more cells fall through and return 0.
	/// </summary>
	private int GetH(int x)
	{
		int result = 0;
		for (int i = 0; i < 99; i++)
		{
			if (x < 4 * i)
			{
				result = i;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Rebuilds the grid with one category's items, in bag order. Each bag slot not marked empty
	/// gets a cell whose click selects it by index. Cells with a count of 0 are still created but
	/// kept inactive and left out of shownCount. The container is then sized to GetH(shownCount)
	/// rows of W pixels, and the details pane is redrawn.
	/// </summary>
	public void ItemShow()
	{
		this.allitem = false;
		bool noneShown = true;
		int cellHeight = Screen.height / 16;
		// Unity's Destroy takes effect at the end of the frame, so the loop can remove children
		// while enumerating them, and the old cells are gone before the next frame is drawn.
		foreach (Transform child in this.itempp)
		{
			UnityEngine.Object.Destroy(child.gameObject);
		}
		int shownCount = 0;
		switch (this.showtype)
		{
		case 0:
			for (int i = 0; i < PL.me.bcs.IS.foods.Length; i++)
			{
				if (!PL.me.bcs.IS.foods[i].empty)
				{
					GameObject cell = UnityEngine.Object.Instantiate<GameObject>(this.OrgBTN.gameObject);
					// This sets the cell's own size, but the GridLayoutGroup on itempp lays its
					// children out at its W by W cell size.
					cell.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, cellHeight);
					cell.transform.SetParent(this.itempp);
					cell.GetComponent<Image>().sprite = PublicResources.ICON_FOOD[i];
					cell.GetComponent<Image>().color = Color.white;
					cell.transform.FindChild("Text").GetComponent<Text>().text = "x" + PL.me.bcs.IS.foods[i].number;
					cell.transform.FindChild("Text").GetComponent<Text>().color = this.TextColor;
					int id = i;
					cell.GetComponent<Button>().onClick.AddListener(delegate
					{
						this.Item_Select(id);
					});
					if (PL.me.bcs.IS.foods[i].number > 0)
					{
						shownCount++;
						cell.SetActive(true);
						noneShown = false;
					}
					else
					{
						cell.SetActive(false);
					}
				}
			}
			// With 6 visible foods, GetH(6) is 2, so the container is 2W high; at W = 120 that is
			// 240 pixels.
			this.itempp.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, this.GetH(shownCount) * this.W);
			break;
		case 1:
			for (int i = 0; i < PL.me.bcs.IS.materials.Length; i++)
			{
				if (!PL.me.bcs.IS.materials[i].empty)
				{
					GameObject cell = UnityEngine.Object.Instantiate<GameObject>(this.OrgBTN.gameObject);
					cell.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, cellHeight);
					cell.transform.SetParent(this.itempp);
					cell.transform.FindChild("Text").GetComponent<Text>().text = "x" + PL.me.bcs.IS.materials[i].number;
					cell.transform.FindChild("Text").GetComponent<Text>().color = this.TextColor;
					int id = i;
					cell.GetComponent<Image>().sprite = PublicResources.ICON_MATERIAL[i];
					cell.GetComponent<Image>().color = Color.white;
					cell.GetComponent<Button>().onClick.AddListener(delegate
					{
						this.Item_Select(id);
					});
					if (PL.me.bcs.IS.materials[i].number > 0)
					{
						shownCount++;
						cell.SetActive(true);
						noneShown = false;
					}
					else
					{
						cell.SetActive(false);
					}
				}
			}
			this.itempp.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, this.GetH(shownCount) * this.W);
			break;
		case 2:
			for (int i = 0; i < PL.me.bcs.IS.specials.Length; i++)
			{
				if (!PL.me.bcs.IS.specials[i].empty)
				{
					GameObject cell = UnityEngine.Object.Instantiate<GameObject>(this.OrgBTN.gameObject);
					cell.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, cellHeight);
					cell.transform.SetParent(this.itempp);
					int id = i;
					cell.GetComponent<Button>().onClick.AddListener(delegate
					{
						this.Item_Select(id);
					});
					cell.GetComponent<Image>().sprite = PublicResources.ICON_SPECIAL[i];
					cell.GetComponent<Image>().color = Color.white;
					// Specials always read x1 and are visible only while Data.special[i].isHave is
					// set; they have no bag count.
					cell.transform.FindChild("Text").GetComponent<Text>().text = "x1";
					cell.transform.FindChild("Text").GetComponent<Text>().color = this.TextColor;
					if (Data.special[i].isHave)
					{
						shownCount++;
						cell.SetActive(true);
						noneShown = false;
					}
					else
					{
						cell.SetActive(false);
					}
				}
			}
			this.itempp.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, this.GetH(shownCount) * this.W);
			break;
		case 3:
			for (int i = 0; i < PL.me.bcs.IS.weapons.Length; i++)
			{
				if (!PL.me.bcs.IS.weapons[i].empty)
				{
					GameObject cell = UnityEngine.Object.Instantiate<GameObject>(this.OrgBTN.gameObject);
					cell.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, cellHeight);
					cell.transform.SetParent(this.itempp);
					cell.transform.FindChild("Text").GetComponent<Text>().text = "x" + PL.me.bcs.IS.weapons[i].number;
					cell.transform.FindChild("Text").GetComponent<Text>().color = this.TextColor;
					int id = i;
					cell.GetComponent<Image>().sprite = PublicResources.ICON_WEAPON[i];
					cell.GetComponent<Image>().color = Color.white;
					cell.GetComponent<Button>().onClick.AddListener(delegate
					{
						this.Item_Select(id);
					});
					if (PL.me.bcs.IS.weapons[i].number > 0)
					{
						shownCount++;
						cell.SetActive(true);
						noneShown = false;
					}
					else
					{
						cell.SetActive(false);
					}
				}
			}
			this.itempp.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, this.GetH(shownCount) * this.W);
			break;
		case 4:
			for (int i = 0; i < PL.me.bcs.IS.helmets.Length; i++)
			{
				if (!PL.me.bcs.IS.helmets[i].empty)
				{
					GameObject cell = UnityEngine.Object.Instantiate<GameObject>(this.OrgBTN.gameObject);
					cell.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, cellHeight);
					cell.transform.SetParent(this.itempp);
					cell.transform.FindChild("Text").GetComponent<Text>().text = "x" + PL.me.bcs.IS.helmets[i].number;
					cell.transform.FindChild("Text").GetComponent<Text>().color = this.TextColor;
					int id = i;
					cell.GetComponent<Image>().sprite = PublicResources.ICON_HELMET[i];
					cell.GetComponent<Image>().color = Color.white;
					cell.GetComponent<Button>().onClick.AddListener(delegate
					{
						this.Item_Select(id);
					});
					if (PL.me.bcs.IS.helmets[i].number > 0)
					{
						shownCount++;
						cell.SetActive(true);
						noneShown = false;
					}
					else
					{
						cell.SetActive(false);
					}
				}
			}
			this.itempp.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, this.GetH(shownCount) * this.W);
			break;
		case 5:
			for (int i = 0; i < PL.me.bcs.IS.ammors.Length; i++)
			{
				if (!PL.me.bcs.IS.ammors[i].empty)
				{
					GameObject cell = UnityEngine.Object.Instantiate<GameObject>(this.OrgBTN.gameObject);
					cell.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, cellHeight);
					cell.transform.SetParent(this.itempp);
					cell.transform.FindChild("Text").GetComponent<Text>().text = "x" + PL.me.bcs.IS.ammors[i].number;
					cell.transform.FindChild("Text").GetComponent<Text>().color = this.TextColor;
					int id = i;
					cell.GetComponent<Image>().sprite = PublicResources.ICON_AMMOR[i];
					cell.GetComponent<Image>().color = Color.white;
					cell.GetComponent<Button>().onClick.AddListener(delegate
					{
						this.Item_Select(id);
					});
					if (PL.me.bcs.IS.ammors[i].number > 0)
					{
						shownCount++;
						cell.SetActive(true);
						noneShown = false;
					}
					else
					{
						cell.SetActive(false);
					}
				}
			}
			this.itempp.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, this.GetH(shownCount) * this.W);
			break;
		}
		// Update_Item runs first, so when no cell is visible the reset below overwrites its output
		// with an empty pane and selection 0.
		this.Update_Item();
		if (noneShown)
		{
			this.SelectItemID = 0;
			this.Item_Text.text = string.Empty;
			this.Item_Icon.sprite = PublicResources.EMPTY;
		}
	}

	/// <summary>
	/// Click handler for ItemShow cells. Only the index changes, because the grid shows a single
	/// category there and showtype already matches it.
	/// </summary>
	public void Item_Select(int id)
	{
		this.SelectItemID = id;
		this.Update_Item();
	}

	/// <summary>
	/// Writes the selected item's details and the action button label, either use or equip/take
	/// off, from showtype and SelectItemID. Each text is padded with blank lines toward a fixed
	/// height. An unheld food or material gives empty text and an empty icon, while an unheld
	/// special gives empty text and keeps the old icon. Weapon 0 also gives no text and keeps the
	/// old icon. Helmets and armour always show details for the index.
	/// </summary>
	public void Update_Item()
	{
		string text = string.Empty;
		switch (this.showtype)
		{
		case 0:
			this.sy_text.text = "使用";
			if (PL.me.bcs.IS.foods[this.SelectItemID].number > 0)
			{
				text = "名称：" + Data.food[this.SelectItemID].name;
				text += "\n";
				text = text + "重量：" + Data.food[this.SelectItemID].weight;
				text += "\n";
				// Only nonzero effects get a line, so the number of lines differs from food to
				// food; the padding below evens this out.
				if (Data.food[this.SelectItemID].heath != 0)
				{
					text = text + "生命值恢复：" + Data.food[this.SelectItemID].heath;
					text += "\n";
				}
				if (Data.food[this.SelectItemID].sta != 0)
				{
					text = text + "体力增加：" + Data.food[this.SelectItemID].sta;
					text += "\n";
				}
				if (Data.food[this.SelectItemID].hungry != 0)
				{
					text = text + "饥饿恢复：" + Data.food[this.SelectItemID].hungry;
					text += "\n";
				}
				if (Data.food[this.SelectItemID].disty != 0)
				{
					text = text + "口渴恢复：" + Data.food[this.SelectItemID].disty;
					text += "\n";
				}
				if (Data.food[this.SelectItemID].tired != 0)
				{
					text = text + "劳累恢复：" + Data.food[this.SelectItemID].tired;
					text += "\n";
				}
				if (Data.food[this.SelectItemID].tsps != 0)
				{
					text = text + "力量提升：" + Data.food[this.SelectItemID].tsps;
					text += "\n";
				}
				if (Data.food[this.SelectItemID].tspa != 0)
				{
					text = text + "敏捷提升：" + Data.food[this.SelectItemID].tspa;
					text += "\n";
				}
				if (Data.food[this.SelectItemID].tspe != 0)
				{
					text = text + "耐力提升：" + Data.food[this.SelectItemID].tspe;
					text += "\n";
				}
				if (Data.food[this.SelectItemID].tspc != 0)
				{
					text = text + "魅力提升：" + Data.food[this.SelectItemID].tspc;
					text += "\n";
				}
				if (Data.food[this.SelectItemID].tspi != 0)
				{
					text = text + "智力提升：" + Data.food[this.SelectItemID].tspi;
					text += "\n";
				}
				if (Data.food[this.SelectItemID].tspl != 0)
				{
					text = text + "运气提升：" + Data.food[this.SelectItemID].tspl;
					text += "\n";
				}
				if (Data.food[this.SelectItemID].time != 0)
				{
					text = text + "提升时间：" + Data.food[this.SelectItemID].time + "秒";
				}
				// Pads the text to 16 lines. Name, weight and one effect each end in a newline and
				// split into 4 pieces, so 12 newlines are added. A text already at 16 or more
				// pieces gives a count of zero or less, and the loop adds nothing.
				int padLines = 16 - text.Split('\n').Length;
				for (int i = 0; i < padLines; i++)
				{
					text += "\n";
				}
				this.Item_Icon.sprite = PublicResources.ICON_FOOD[this.SelectItemID];
			}
			else
			{
				this.Item_Icon.sprite = PublicResources.EMPTY;
			}
			break;
		case 1:
			this.sy_text.text = "使用";
			if (PL.me.bcs.IS.materials[this.SelectItemID].number > 0)
			{
				text = "名称：" + Data.material[this.SelectItemID].name;
				text += "\n";
				text = text + "重量：" + Data.material[this.SelectItemID].weight;
				text += "\n";
				text += "\n";
				text += "\n";
				text += "\n";
				text += "\n";
				text += "\n";
				text += "\n";
				text += "\n";
				text += "\n";
				text += "\n";
				text += "\n";
				text += "\n";
				text += "\n";
				text += "\n";
				this.Item_Icon.sprite = PublicResources.ICON_MATERIAL[this.SelectItemID];
			}
			else
			{
				this.Item_Icon.sprite = PublicResources.EMPTY;
			}
			break;
		case 2:
			this.sy_text.text = "使用";
			if (Data.special[this.SelectItemID].isHave)
			{
				text = "名称：" + Data.special[this.SelectItemID].name;
				text += "\n";
				text += Data.special[this.SelectItemID].detail;
				text += "\n";
				text += "\n";
				text += "\n";
				text += "\n";
				text += "\n";
				text += "\n";
				text += "\n";
				text += "\n";
				text += "\n";
				text += "\n";
				text += "\n";
				text += "\n";
				text += "\n";
				this.Item_Icon.sprite = PublicResources.ICON_SPECIAL[this.SelectItemID];
			}
			break;
		case 3:
			// The button reads take off when the selected weapon is the one held and equip
			// otherwise.
			if (PL.me.bcs.weapon.id == this.SelectItemID)
			{
				this.sy_text.text = "卸下";
			}
			else
			{
				this.sy_text.text = "装备";
			}
			// Weapon 0 is the one swapped in whenever a weapon is put away; it gets no details,
			// and the icon stays as it was.
			if (this.SelectItemID != 0)
			{
				text = "武器名称：" + Data.weapon[this.SelectItemID].name;
				text += "\n";
				text = text + "武器攻击力：" + Data.weapon[this.SelectItemID].atk;
				text += "\n";
				text = text + "重量：" + Data.weapon[this.SelectItemID].weight;
				text += "\n";
				text = text + "体力消耗：" + Data.weapon[this.SelectItemID].sta;
				text += "\n";
				text = text + "攻击速度：" + Data.weapon[this.SelectItemID].atktime + "秒";
				text += "\n";
				if (PL.me.bcs.weapon.id == this.SelectItemID)
				{
					text += "已装备";
				}
				text += "\n";
				text += "\n";
				text += "\n";
				text += "\n";
				text += "\n";
				text += "\n";
				text += "\n";
				text += "\n";
				text += "\n";
				text += "\n";
				text += "\n";
				this.Item_Icon.sprite = PublicResources.ICON_WEAPON[this.SelectItemID];
			}
			break;
		case 4:
			if (PL.me.bcs.Helmeted)
			{
				if (PL.me.bcs.helmet.id == this.SelectItemID)
				{
					this.sy_text.text = "卸下";
				}
				else
				{
					this.sy_text.text = "装备";
				}
			}
			else
			{
				this.sy_text.text = "装备";
			}
			// Helmet details are built for any index, held or not, so right after a category
			// switch the pane can describe helmet 0 even if none is owned.
			text = "装备名称：" + Data.helmet[this.SelectItemID].name;
			text += "\n";
			text = text + "重量：" + Data.helmet[this.SelectItemID].weight;
			text += "\n";
			text = text + "装备要求等级：" + Data.helmet[this.SelectItemID].NeedLevel;
			text += "\n";
			if (Data.helmet[this.SelectItemID].sps != 0)
			{
				text = text + "力量加成：" + Data.helmet[this.SelectItemID].sps;
				text += "\n";
			}
			if (Data.helmet[this.SelectItemID].spa != 0)
			{
				text = text + "敏捷加成：" + Data.helmet[this.SelectItemID].spa;
				text += "\n";
			}
			if (Data.helmet[this.SelectItemID].spe != 0)
			{
				text = text + "耐力加成：" + Data.helmet[this.SelectItemID].spe;
				text += "\n";
			}
			if (Data.helmet[this.SelectItemID].spc != 0)
			{
				text = text + "魅力加成：" + Data.helmet[this.SelectItemID].spc;
				text += "\n";
			}
			if (Data.helmet[this.SelectItemID].spi != 0)
			{
				text = text + "智力加成：" + Data.helmet[this.SelectItemID].spi;
				text += "\n";
			}
			if (Data.helmet[this.SelectItemID].spl != 0)
			{
				text = text + "幸运加成：" + Data.helmet[this.SelectItemID].spl;
				text += "\n";
			}
			// The equipped marker needs both Helmeted and a matching id, because taking a helmet
			// off in I_SY clears Helmeted but leaves the helmet field at its last value.
			if (PL.me.bcs.Helmeted && PL.me.bcs.helmet.id == this.SelectItemID)
			{
				text += "已装备";
			}
			text += "\n";
			text += "\n";
			text += "\n";
			text += "\n";
			text += "\n";
			text += "\n";
			text += "\n";
			this.Item_Icon.sprite = PublicResources.ICON_HELMET[this.SelectItemID];
			break;
		case 5:
			if (PL.me.bcs.Ammored)
			{
				if (PL.me.bcs.ammor.id == this.SelectItemID)
				{
					this.sy_text.text = "卸下";
				}
				else
				{
					this.sy_text.text = "装备";
				}
			}
			else
			{
				this.sy_text.text = "装备";
			}
			text = "装备名称：" + Data.ammor[this.SelectItemID].name;
			text += "\n";
			text = text + "重量：" + Data.ammor[this.SelectItemID].weight;
			text += "\n";
			text = text + "装备要求等级：" + Data.ammor[this.SelectItemID].NeedLevel;
			text += "\n";
			if (Data.ammor[this.SelectItemID].sps != 0)
			{
				text = text + "力量加成：" + Data.ammor[this.SelectItemID].sps;
				text += "\n";
			}
			if (Data.ammor[this.SelectItemID].spa != 0)
			{
				text = text + "敏捷加成：" + Data.ammor[this.SelectItemID].spa;
				text += "\n";
			}
			if (Data.ammor[this.SelectItemID].spe != 0)
			{
				text = text + "耐力加成：" + Data.ammor[this.SelectItemID].spe;
				text += "\n";
			}
			if (Data.ammor[this.SelectItemID].spc != 0)
			{
				text = text + "魅力加成：" + Data.ammor[this.SelectItemID].spc;
				text += "\n";
			}
			if (Data.ammor[this.SelectItemID].spi != 0)
			{
				text = text + "智力加成：" + Data.ammor[this.SelectItemID].spi;
				text += "\n";
			}
			if (Data.ammor[this.SelectItemID].spl != 0)
			{
				text = text + "幸运加成：" + Data.ammor[this.SelectItemID].spl;
				text += "\n";
			}
			// As with helmets, the ammor field keeps its last value after Ammored is cleared, so
			// both conditions are checked.
			if (PL.me.bcs.Ammored && PL.me.bcs.ammor.id == this.SelectItemID)
			{
				text += "已装备";
			}
			text += "\n";
			text += "\n";
			text += "\n";
			text += "\n";
			text += "\n";
			text += "\n";
			text += "\n";
			this.Item_Icon.sprite = PublicResources.ICON_AMMOR[this.SelectItemID];
			break;
		}
		this.Item_Text.text = text;
	}

	/// <summary>
	/// Discards one of the selected item by adding -1. Special items cannot be discarded, and
	/// helmets and armour have no branch here. Discarding the last copy of the held weapon puts
	/// it away.
	/// </summary>
	public void I_XH()
	{
		switch (this.showtype)
		{
		case 0:
			PL.me.bcs.IS.AddItem(ItemSystem.FOOD, this.SelectItemID, -1);
			break;
		case 1:
			PL.me.bcs.IS.AddItem(ItemSystem.MATERIAL, this.SelectItemID, -1);
			break;
		case 2:
			MessageBox.Show("该物品无法销毁！");
			break;
		case 3:
			PL.me.bcs.IS.AddItem(ItemSystem.WEAPON, this.SelectItemID, -1);
			// The check runs after the decrement, so it sees the new count: when the only copy of
			// the held weapon is discarded, its count goes from 1 to 0 and weapon 0 is taken up.
			if (PL.me.bcs.weapon.id == this.SelectItemID && PL.me.bcs.IS.weapons[this.SelectItemID].number <= 0)
			{
				PL.me.bcs.weapon = Data.weapon[0];
			}
			break;
		}
		if (this.allitem)
		{
			this.I_ALL();
		}
		else
		{
			this.ItemShow();
		}
	}

	/// <summary>
	/// Opens the slot picker; the binding itself happens in rescut when one of the numbered buttons
	/// is pressed.
	/// </summary>
	public void ZC()
	{
		this.scut_res.gameObject.SetActive(true);
	}

	/// <summary>
	/// Each category button sets showtype, resets the selection to index 0 and rebuilds the grid.
	/// Index 0 may be an item the player lacks, which Update_Item shows as an empty pane for foods
	/// and materials.
	/// </summary>
	public void I_FOOD()
	{
		this.showtype = ItemSystem.FOOD;
		this.SelectItemID = 0;
		this.ItemShow();
	}

	public void I_MATERIAL()
	{
		this.showtype = ItemSystem.MATERIAL;
		this.SelectItemID = 0;
		this.ItemShow();
	}

	public void I_SPECIAL()
	{
		this.showtype = ItemSystem.SPECIAL;
		this.SelectItemID = 0;
		this.ItemShow();
	}

	public void I_WEAPON()
	{
		this.showtype = ItemSystem.WEAPON;
		this.SelectItemID = 0;
		this.ItemShow();
	}

	public void I_HEAD()
	{
		this.showtype = ItemSystem.HELMET;
		this.SelectItemID = 0;
		this.ItemShow();
	}

	public void I_AMMOR()
	{
		this.showtype = ItemSystem.AMMOR;
		this.SelectItemID = 0;
		this.ItemShow();
	}

	/// <summary>
	/// Rebuilds the grid with every category in one list: foods, materials, specials, weapons,
	/// helmets, then armour. Cells pass both their index and their category to Item_Select_ALL,
	/// because here showtype must follow the clicked cell. Unlike ItemShow, nothing is reset when
	/// no cell is visible: the previous selection and category stay and Update_Item redraws them.
	/// </summary>
	public void I_ALL()
	{
		this.allitem = true;
		int cellHeight = Screen.height / 16;
		foreach (Transform child in this.itempp)
		{
			UnityEngine.Object.Destroy(child.gameObject);
		}
		int shownCount = 0;
		for (int i = 0; i < PL.me.bcs.IS.foods.Length; i++)
		{
			if (!PL.me.bcs.IS.foods[i].empty)
			{
				GameObject cell = UnityEngine.Object.Instantiate<GameObject>(this.OrgBTN.gameObject);
				cell.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, cellHeight);
				cell.transform.SetParent(this.itempp);
				cell.GetComponent<Image>().sprite = PublicResources.ICON_FOOD[i];
				cell.GetComponent<Image>().color = Color.white;
				cell.transform.FindChild("Text").GetComponent<Text>().text = "x" + PL.me.bcs.IS.foods[i].number;
				cell.transform.FindChild("Text").GetComponent<Text>().color = this.TextColor;
				int id = i;
				cell.GetComponent<Button>().onClick.AddListener(delegate
				{
					this.Item_Select_ALL(id, ItemSystem.FOOD);
				});
				if (PL.me.bcs.IS.foods[i].number > 0)
				{
					shownCount++;
					cell.SetActive(true);
				}
				else
				{
					cell.SetActive(false);
				}
			}
		}
		for (int i = 0; i < PL.me.bcs.IS.materials.Length; i++)
		{
			if (!PL.me.bcs.IS.materials[i].empty)
			{
				GameObject cell = UnityEngine.Object.Instantiate<GameObject>(this.OrgBTN.gameObject);
				cell.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, cellHeight);
				cell.transform.SetParent(this.itempp);
				cell.transform.FindChild("Text").GetComponent<Text>().text = "x" + PL.me.bcs.IS.materials[i].number;
				cell.transform.FindChild("Text").GetComponent<Text>().color = this.TextColor;
				int id = i;
				cell.GetComponent<Image>().sprite = PublicResources.ICON_MATERIAL[i];
				cell.GetComponent<Image>().color = Color.white;
				cell.GetComponent<Button>().onClick.AddListener(delegate
				{
					this.Item_Select_ALL(id, ItemSystem.MATERIAL);
				});
				if (PL.me.bcs.IS.materials[i].number > 0)
				{
					shownCount++;
					cell.SetActive(true);
				}
				else
				{
					cell.SetActive(false);
				}
			}
		}
		for (int i = 0; i < PL.me.bcs.IS.specials.Length; i++)
		{
			if (!PL.me.bcs.IS.specials[i].empty)
			{
				GameObject cell = UnityEngine.Object.Instantiate<GameObject>(this.OrgBTN.gameObject);
				cell.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, cellHeight);
				cell.transform.SetParent(this.itempp);
				int id = i;
				cell.GetComponent<Button>().onClick.AddListener(delegate
				{
					this.Item_Select_ALL(id, ItemSystem.SPECIAL);
				});
				cell.GetComponent<Image>().sprite = PublicResources.ICON_SPECIAL[i];
				cell.GetComponent<Image>().color = Color.white;
				cell.transform.FindChild("Text").GetComponent<Text>().text = "x1";
				cell.transform.FindChild("Text").GetComponent<Text>().color = this.TextColor;
				if (Data.special[i].isHave)
				{
					shownCount++;
					cell.SetActive(true);
				}
				else
				{
					cell.SetActive(false);
				}
			}
		}
		for (int i = 0; i < PL.me.bcs.IS.weapons.Length; i++)
		{
			if (!PL.me.bcs.IS.weapons[i].empty)
			{
				GameObject cell = UnityEngine.Object.Instantiate<GameObject>(this.OrgBTN.gameObject);
				cell.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, cellHeight);
				cell.transform.SetParent(this.itempp);
				cell.transform.FindChild("Text").GetComponent<Text>().text = "x" + PL.me.bcs.IS.weapons[i].number;
				cell.transform.FindChild("Text").GetComponent<Text>().color = this.TextColor;
				int id = i;
				cell.GetComponent<Image>().sprite = PublicResources.ICON_WEAPON[i];
				cell.GetComponent<Image>().color = Color.white;
				cell.GetComponent<Button>().onClick.AddListener(delegate
				{
					this.Item_Select_ALL(id, ItemSystem.WEAPON);
				});
				if (PL.me.bcs.IS.weapons[i].number > 0)
				{
					shownCount++;
					cell.SetActive(true);
				}
				else
				{
					cell.SetActive(false);
				}
			}
		}
		for (int i = 0; i < PL.me.bcs.IS.helmets.Length; i++)
		{
			if (!PL.me.bcs.IS.helmets[i].empty)
			{
				GameObject cell = UnityEngine.Object.Instantiate<GameObject>(this.OrgBTN.gameObject);
				cell.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, cellHeight);
				cell.transform.SetParent(this.itempp);
				cell.transform.FindChild("Text").GetComponent<Text>().text = "x" + PL.me.bcs.IS.helmets[i].number;
				cell.transform.FindChild("Text").GetComponent<Text>().color = this.TextColor;
				int id = i;
				cell.GetComponent<Image>().sprite = PublicResources.ICON_HELMET[i];
				cell.GetComponent<Image>().color = Color.white;
				cell.GetComponent<Button>().onClick.AddListener(delegate
				{
					this.Item_Select_ALL(id, ItemSystem.HELMET);
				});
				if (PL.me.bcs.IS.helmets[i].number > 0)
				{
					shownCount++;
					cell.SetActive(true);
				}
				else
				{
					cell.SetActive(false);
				}
			}
		}
		for (int i = 0; i < PL.me.bcs.IS.ammors.Length; i++)
		{
			if (!PL.me.bcs.IS.ammors[i].empty)
			{
				GameObject cell = UnityEngine.Object.Instantiate<GameObject>(this.OrgBTN.gameObject);
				cell.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, cellHeight);
				cell.transform.SetParent(this.itempp);
				cell.transform.FindChild("Text").GetComponent<Text>().text = "x" + PL.me.bcs.IS.ammors[i].number;
				cell.transform.FindChild("Text").GetComponent<Text>().color = this.TextColor;
				int id = i;
				cell.GetComponent<Image>().sprite = PublicResources.ICON_AMMOR[i];
				cell.GetComponent<Image>().color = Color.white;
				cell.GetComponent<Button>().onClick.AddListener(delegate
				{
					this.Item_Select_ALL(id, ItemSystem.AMMOR);
				});
				if (PL.me.bcs.IS.ammors[i].number > 0)
				{
					shownCount++;
					cell.SetActive(true);
				}
				else
				{
					cell.SetActive(false);
				}
			}
		}
		// The height covers the visible cells of all categories together: 3 foods and 2 weapons
		// give GetH(5) = 2 rows.
		this.itempp.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, this.GetH(shownCount) * this.W);
		this.Update_Item();
	}

	/// <summary>
	/// Both values change together, so Update_Item and a later I_SY or I_XH read the index as
	/// belonging to the clicked cell's category.
	/// </summary>
	private void Item_Select_ALL(int id, int type)
	{
		this.SelectItemID = id;
		this.showtype = type;
		this.Update_Item();
	}

	/// <summary>
	/// Fills the status page: a level label, the experience and health bars, and a text block of
	/// time, name, vitals, needs, the six attributes and attack.
	/// </summary>
	public void StateShow()
	{
		string text = "LV:" + PL.Level;
		this.TState_LVL.text = text;
		// The bar scales on x by progress within the current level. If LVL2EXP gives 100 for the
		// current level and 250 for the next, Exp 175 gives (175 - 100) / (250 - 100) = 0.5.
		float expRate = (PL.Exp - PL.me.LVL2EXP(PL.Level)) / (PL.me.LVL2EXP(PL.Level + 1) - PL.me.LVL2EXP(PL.Level));
		// At level 0, progress is instead Exp divided by the next level's threshold alone.
		if (PL.Level == 0)
		{
			expRate = PL.Exp / PL.me.LVL2EXP(PL.Level + 1);
		}
		// The health bar is current health over maximum health, so 30 of 120 scales the bar to
		// 0.25.
		float hpRate = PL.me.bcs.Heath / PL.me.bcs.MaxHeath();
		this.TIexp.localScale = new Vector3(expRate, 1f, 1f);
		this.TIhp.localScale = new Vector3(hpRate, 1f, 1f);
		text = "时间：" + PL.time.Hour + ":" + PL.time.Minute + "\n";
		text = text + "名称：" + PL.PlayerName + "\n";
		text += "生命值：" + PL.me.bcs.Heath.ToString("00") + "/" + PL.me.bcs.MaxHeath() + "\n";
		text += "体力：" + PL.me.bcs.Stamina.ToString("00") + "/" + PL.me.bcs.MaxStamina() + "\n";
		text += "负重：" + PL.me.bcs.Carry().ToString("00") + "/" + PL.me.bcs.MaxCarry() + "\n";
		// Hunger, thirst and fatigue values are coloured by ColorPoc and followed by a percent
		// sign.
		text = text + "饥饿：" + this.ColorPoc(PL.me.bcs.eat) + "%\n";
		text = text + "口渴：" + this.ColorPoc(PL.me.bcs.drink) + "%\n";
		text = text + "劳累：" + this.ColorPoc(PL.me.bcs.sleep) + "%\n";
		// Each attribute shows its total from the f method. A bracket follows with the nonzero
		// parts out of the temporary t field and the equipment e method, and it is left out when
		// both are zero.
		text = text + "力量：" + PL.me.bcs.fsps();
		if (PL.me.bcs.tsps != 0f || PL.me.bcs.esps() != 0)
		{
			text += "(";
			if (PL.me.bcs.tsps != 0f)
			{
				text += "药物提供：" + PL.me.bcs.tsps + " ";
			}
			if (PL.me.bcs.esps() != 0)
			{
				text += "装备提供：" + PL.me.bcs.esps() + " ";
			}
			text += ")";
		}
		text += "\n";
		text = text + "敏捷：" + PL.me.bcs.fspa();
		if (PL.me.bcs.tspa != 0f || PL.me.bcs.espa() != 0)
		{
			text += "(";
			if (PL.me.bcs.tspa != 0f)
			{
				text += "药物提供：" + PL.me.bcs.tspa + " ";
			}
			if (PL.me.bcs.espa() != 0)
			{
				text += "装备提供：" + PL.me.bcs.espa() + " ";
			}
			text += ")";
		}
		text += "\n";
		text = text + "耐力：" + PL.me.bcs.fspe();
		if (PL.me.bcs.tspe != 0f || PL.me.bcs.espe() != 0)
		{
			text += "(";
			if (PL.me.bcs.tspe != 0f)
			{
				text += "药物提供：" + PL.me.bcs.tspe + " ";
			}
			if (PL.me.bcs.espe() != 0)
			{
				text += "装备提供：" + PL.me.bcs.espe() + " ";
			}
			text += ")";
		}
		text += "\n";
		text = text + "魅力：" + PL.me.bcs.fspc();
		if (PL.me.bcs.tspc != 0f || PL.me.bcs.espc() != 0)
		{
			text += "(";
			if (PL.me.bcs.tspc != 0f)
			{
				text += "药物提供：" + PL.me.bcs.tspc + " ";
			}
			if (PL.me.bcs.espc() != 0)
			{
				text += "装备提供：" + PL.me.bcs.espc() + " ";
			}
			text += ")";
		}
		text += "\n";
		text = text + "智力：" + PL.me.bcs.fspi();
		if (PL.me.bcs.tspi != 0f || PL.me.bcs.espi() != 0)
		{
			text += "(";
			if (PL.me.bcs.tspi != 0f)
			{
				text += "药物提供：" + PL.me.bcs.tspi + " ";
			}
			if (PL.me.bcs.espi() != 0)
			{
				text += "装备提供：" + PL.me.bcs.espi() + " ";
			}
			text += ")";
		}
		text += "\n";
		text = text + "幸运：" + PL.me.bcs.fspl();
		if (PL.me.bcs.tspl != 0f || PL.me.bcs.espl() != 0)
		{
			text += "(";
			if (PL.me.bcs.tspl != 0f)
			{
				text += "药物提供：" + PL.me.bcs.tspl + " ";
			}
			if (PL.me.bcs.espl() != 0)
			{
				text += "装备提供：" + PL.me.bcs.espl() + " ";
			}
			text += ")";
		}
		text += "\n";
		// Attack shows base plus temporary strength; the weapon's attack is appended only when it
		// is positive.
		if (PL.me.bcs.weapon.atk > 0)
		{
			text += "攻击力：" + (PL.me.bcs.sps + PL.me.bcs.tsps) + "(武器：" + PL.me.bcs.weapon.atk + ")\n";
		}
		else
		{
			text += "攻击力：" + (PL.me.bcs.sps + PL.me.bcs.tsps) + "\n";
		}
		text += "\n";
		this.TState.text = text;
	}

	/// <summary>
	/// Spends one skill point to raise one attribute, with spid 0 to 5 mapping to sps, spa, spe,
	/// spc, spi and spl in that order. With no points left nothing changes, and the status page is
	/// redrawn either way.
	/// </summary>
	public void UI_ADDSP(int spid)
	{
		if (PL.SkillPoint > 0)
		{
			PL.SkillPoint--;
			switch (spid)
			{
			case 0:
				PL.me.bcs.sps++;
				break;
			case 1:
				PL.me.bcs.spa++;
				break;
			case 2:
				PL.me.bcs.spe++;
				break;
			case 3:
				PL.me.bcs.spc++;
				break;
			case 4:
				PL.me.bcs.spi++;
				break;
			case 5:
				PL.me.bcs.spl++;
				break;
			}
		}
		this.StateShow();
	}

	/// <summary>
	/// Wraps a need value in one of three rich-text colour tags: one above 60, one above 20, and
	/// one for the rest. The bounds are exclusive, so 60 takes the middle tag and 20 the last. The
	/// format rounds and pads to at least two digits: 5.4 gives 05, 75 gives 75 and 100 gives 100.
	/// </summary>
	private string ColorPoc(float data)
	{
		string result = string.Empty;
		if (data > 60f)
		{
			result = "<color=#4BB829FF>" + data.ToString("00") + "</color>";
		}
		else if (data > 20f)
		{
			result = "<color=#FFFF00FF>" + data.ToString("00") + "</color>";
		}
		else
		{
			result = "<color=#FF0000FF>" + data.ToString("00") + "</color>";
		}
		return result;
	}

	/// <summary>
	/// Writes the settings page from live state: the app version, the screen resolution, sound
	/// shown as on whenever volume is above 0, the controls-tips flag, and the credits.
	/// </summary>
	private void SystemShow()
	{
		// Credits use three quarters of the label's font size, truncated to an integer: size 20
		// gives 15.
		int creditsSize = (int)(this.TSystem.fontSize * 0.75f);
		string text = "游戏版本：" + Application.version + "\n";
		text += "屏幕分辨率：" + Screen.width + "x" + Screen.height + "\n";
		if (AudioListener.volume > 0f)
		{
			text += "声音：开\n";
		}
		else
		{
			text += "声音：关\n";
		}
		if (PL.CtrlTips)
		{
			text += "操作提示：开\n";
		}
		else
		{
			text += "操作提示：关\n";
		}
		text += "\n开发组成员：\n<size=" + creditsSize + "> 策划：Shanlan\n 美术：Qingmu \n 程序：Shanlan\n 音效：Shanlan\n</size>";
		this.TSystem.text = text;
	}

	/// <summary>
	/// Rebuilds the grid in its current mode, the same step that I_SY and I_XH end with.
	/// </summary>
	public void UI_upitem()
	{
		if (this.allitem)
		{
			this.I_ALL();
		}
		else
		{
			this.ItemShow();
		}
	}

	/// <summary>
	/// Toggles the sound between fully muted and full volume, redraws the settings page, and stores
	/// the new level in PlayerPrefs under the AVolume key.
	/// </summary>
	public void UI_VolumeCtrl()
	{
		if (AudioListener.volume > 0f)
		{
			AudioListener.volume = 0f;
		}
		else
		{
			AudioListener.volume = 1f;
		}
		this.SystemShow();
		PlayerPrefs.SetFloat("AVolume", AudioListener.volume);
	}

	public void UI_KillGame()
	{
		Application.Quit();
	}

	/// <summary>
	/// Flips the controls-tips flag and redraws the settings page so the shown state matches.
	/// </summary>
	public void UI_TipsSwitch()
	{
		PL.CtrlTips = !PL.CtrlTips;
		this.SystemShow();
	}

	/// <summary>
	/// Save and load pass the same argument to IO.
	/// </summary>
	public void UI_Save()
	{
		IO.UI_Write("000");
	}

	public void UI_Load()
	{
		IO.UI_Read("000");
	}
}
