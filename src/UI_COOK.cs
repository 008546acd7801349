/*
 * Runs the cooking panel for the NPC_COOK in the static now. Start builds one recipe button per
 * Data.Cooks entry. Update shows only the recipes whose it value the player's spi reaches, and
 * writes the selected recipe's details. Updata_Lpp rebuilds the queue grid under Lpp from
 * now.CookList. The last pick sets what the single act button does: queue the recipe after
 * checking and taking its ingredients, collect a finished dish, or cancel an entry and refund it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_COOK : MonoBehaviour {

	public static NPC_COOK now;
	public Text text;
	public GameObject panel;
	public Button orgbtn;
	public Transform Cpp;
	public Transform Lpp;
	GameObject[] btns;
	public Color TextColor;
	public Button act;

	int W;

	bool isget = false;
	int lid = 0;

	int cid = 0;
	bool iscook = true;

	// Use this for initialization
	void Start () {
		// btns shares its indexes with Data.Cooks, which Update relies on when it compares against
		// Data.Cooks[i].it.
		btns = new GameObject[Data.Cooks.Length];
		foreach (Transform c in Cpp) {
			Destroy (c.gameObject);
		}
		for (int i = 0; i < Data.Cooks.Length; i++) {
			GameObject g = Instantiate (orgbtn.gameObject);
			g.transform.SetParent (Cpp);
			// The local copy gives each listener its own index, because a for-loop variable would
			// be shared by all the closures.
			int id = i;
			g.GetComponent<Button> ().onClick.AddListener (() => {
				Cook_Pick(id);
			});
			g.transform.FindChild ("Text").GetComponent<Text> ().text = string.Empty;
			g.transform.FindChild ("Text").GetComponent<Text> ().color = TextColor;
			g.GetComponent<Image>().sprite = PublicResources.ICON_FOOD[Data.Cooks[i].Fid];
			g.GetComponent<Image>().color = Color.white;

			btns[i] = g;
		}

		// Integer division, so a 1920-pixel screen gives square cells of 120.
		W = Screen.width / 16;
		GridLayoutGroup glg = Cpp.GetComponent<GridLayoutGroup> ();
		glg.cellSize = new Vector2 (W, W);

		act.onClick.AddListener (Action);
	}

	/// <summary>
	/// Returns the smallest i with x &lt; 4i, which is one more than the number of full rows of
	/// four: 0–3 give 1, 4–7 give 2, 8 gives 3.
	/// </summary>
	int GetH(int x)
	{
		int y = 0;
		for (int i = 0; i < 99; i++) {
			if(x < 4 * i){
				y = i;
				break;
			}
		}
		return y;
	}

	public void Cook_Pick(int id)
	{
		iscook = true;
		cid = id;
		act.transform.FindChild ("Text").GetComponent<Text> ().text = "加入列队";
	}

	public void List_Pick(int id)
	{
		iscook = false;
		lid = id;
		// A finished entry switches the action to collecting the food, and any other state
		// switches it to cancelling.
		if (now.CookList [id].State == Cooking.Finish) {
			act.transform.FindChild ("Text").GetComponent<Text> ().text = "拿取食物";
			isget = true;
		} else {
			act.transform.FindChild ("Text").GetComponent<Text> ().text = "取消烹调";
			isget = false;
		}
	}

	public void Action()
	{
		if (iscook) {
			AddFood (cid);
		} else {
			DelFood(lid);
		}
	}

	private void DelFood(int cookid){
		if (isget) {
			if (now.CookList [cookid].State == Cooking.Finish) {
				// Grants one of the entry's food and removes the entry from the queue.
				PL.me.bcs.IS.AddItem (ItemSystem.FOOD, now.CookList [cookid].FoodID (), 1);
				now.CookList.Remove (now.CookList [cookid]);
			} else {
				MessageBox.Show("烹调仍在进行中。");
			}
		} else {
			// Cancelling refunds every ingredient of the entry's recipe, found through CDid.
			int rid = now.CookList [cookid].CDid;
			for (int i = 0; i < Data.Cooks [rid].ums.Length; i++) {
				int type = Data.Cooks [rid].ums [i].type;
				int id = Data.Cooks [rid].ums [i].id;
				int count = Data.Cooks [rid].ums [i].number;
				PL.me.bcs.IS.AddItem (type, id, count);
			}
			now.CookList.Remove (now.CookList [cookid]);
		}
		Updata_Lpp ();
		// Returns to queue mode, since lid may point at a different entry after the removal.
		Cook_Pick (cid);
	}

	private void AddFood(int cookid)
	{
		bool isok = true;
		for (int i = 0; i < Data.Cooks [cid].ums.Length; i++) {
			int type = Data.Cooks [cid].ums [i].type;
			int id = Data.Cooks [cid].ums [i].id;
			int count = Data.Cooks [cid].ums [i].number;
			// Only types 0 (foods) and 1 (materials) are checked; ingredients of any other type
			// pass.
			switch (type) {
			case 0:
				if (PL.me.bcs.IS.foods [id].number < count) {
					isok = false;
				}
			break;
			case 1:
				if (PL.me.bcs.IS.materials [id].number < count) {
					isok = false;
				}
			break;
			}
		}

		if (isok) {
			Cooking c = new Cooking ();
			c.Cook (cookid);
			now.CookList.Add (c);
			// The ingredients are taken, as negative counts, only after every check has passed.
			for (int i = 0; i < Data.Cooks [cid].ums.Length; i++) {
				int type = Data.Cooks [cid].ums [i].type;
				int id = Data.Cooks [cid].ums [i].id;
				int count = Data.Cooks [cid].ums [i].number;
				PL.me.bcs.IS.AddItem (type, id, -count);
			}
		} else {
			MessageBox.Show("材料不足。");
		}

		Updata_Lpp ();
	}

	public void Updata_Lpp()
	{
		GridLayoutGroup glg = Lpp.GetComponent<GridLayoutGroup> ();
		glg.cellSize = new Vector2 (W, W);
		Lpp.GetComponent<RectTransform> ().sizeDelta = new Vector2 (0, GetH(now.CookList.Count) * W);
		// Destroy runs at the end of the frame, so the old buttons are gone by the next frame.
		foreach (Transform c in Lpp) {
			Destroy (c.gameObject);
		}
		
		if (now.CookList.Count > 0) {
			for (int i = 0; i < now.CookList.Count; i++) {
				GameObject g = Instantiate (orgbtn.gameObject);
				g.transform.SetParent (Lpp);
				int id = i;
				g.GetComponent<Button> ().onClick.AddListener (() => {
					List_Pick(id);
				});
				g.transform.FindChild ("Text").GetComponent<Text> ().text = now.CookList [i].State;
				g.transform.FindChild ("Text").GetComponent<Text> ().color = TextColor;
				g.GetComponent<Image>().sprite = PublicResources.ICON_FOOD[now.CookList [i].FoodID ()];
				g.GetComponent<Image>().color = Color.white;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (panel.activeSelf) {
			int x = 0;
			for (int i = 0; i < btns.Length; i++) {
				if (PL.me.bcs.spi >= Data.Cooks [i].it) {
					btns [i].SetActive (true);
					x++;
				} else {
					btns[i].SetActive(false);
				}
			}
			// The height grows by one W-high row per group of four visible recipes.
			Cpp.GetComponent<RectTransform> ().sizeDelta = new Vector2 (0, GetH(x) * W);
			string str = string.Empty;
			str += Data.Cooks[cid].name ();
			str += "\n";
			str += "需求材料：";
			for(int i = 0; i < Data.Cooks[cid].ums.Length; i++)
			{
				str += Data.Cooks[cid].ums[i].name() + "x" + Data.Cooks[cid].ums[i].number + " ";
			}
			str += "\n";
			str += "烹调耗时：" + Data.Cooks[cid].time + "分钟";
			string[] ss = str.Split('\n');
			// ss is split before padding, so a three-line description gets 17 newlines and fills
			// 20 lines.
			for(int r = 0; r < 20 - ss.Length; r++)
			{
				str += "\n";
			}
			text.text = str;
		}
	}
}
