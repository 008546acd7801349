/*
 * Runs the refining panel for the NPC_FACTORY in the static now. Start builds one button per
 * Data.Factory recipe, and Update shows only those whose it value the player's spi reaches.
 * Updata_Lpp rebuilds the queue under Lpp from now.FactList. The last pick sets what the act
 * button does: queue the selected recipe after checking and taking its ingredients, collect a
 * finished material, or cancel an entry and refund it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class UI_Factory : MonoBehaviour {

	public static NPC_FACTORY now;
	public Text text;
	public GameObject panel;

	public Button orgbtn;
	public Transform Cpp;
	public Transform Lpp;
	GameObject[] btns;
	public Button act;
	public Color TextColor;
	
	int W;
	
	bool isget = false;
	int lid = 0;
	
	int cid = 0;
	bool isfact = true;

	
	// Use this for initialization
	void Start () {
		// btns shares its indexes with Data.Factory, which Update relies on when it toggles
		// visibility.
		btns = new GameObject[Data.Factory.Length];
		foreach (Transform c in Cpp) {
			Destroy (c.gameObject);
		}
		for (int i = 0; i < Data.Factory.Length; i++) {
			GameObject g = Instantiate (orgbtn.gameObject);
			g.transform.SetParent (Cpp);
			// The local copy gives each listener its own index, because a for-loop variable would
			// be shared by all the closures.
			int id = i;
			g.GetComponent<Button> ().onClick.AddListener (() => {
				Fact_Pick(id);
			});
			g.transform.FindChild ("Text").GetComponent<Text> ().text = string.Empty;
			g.GetComponent<Image>().sprite = PublicResources.ICON_MATERIAL[Data.Factory[i].Mid];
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
	
	public void Fact_Pick(int id)
	{
		isfact = true;
		cid = id;
		act.transform.FindChild ("Text").GetComponent<Text> ().text = "加入列队";
	}
	
	public void List_Pick(int id)
	{
		isfact = false;
		lid = id;
		// A finished entry switches the action to collecting the material, and any other state
		// switches it to cancelling the refining.
		if (now.FactList [id].State == Facting.Finish) {
			act.transform.FindChild ("Text").GetComponent<Text> ().text = "拿取材料";
			isget = true;
		} else {
			act.transform.FindChild ("Text").GetComponent<Text> ().text = "取消精炼";
			isget = false;
		}
	}
	
	public void Action()
	{
		if (isfact) {
			AddFact (cid);
		} else {
			DelFact(lid);
		}
	}
	
	private void DelFact(int factid){
		if (isget) {
			if (now.FactList [factid].State == Facting.Finish) {
				// Grants one unit of the entry's material and removes the entry from the queue.
				PL.me.bcs.IS.AddItem (ItemSystem.MATERIAL, now.FactList [factid].MtID (), 1);
				now.FactList.Remove (now.FactList [factid]);
			} else {
				MessageBox.Show("精炼仍在进行中。");
			}
		} else {
			// Cancelling refunds every ingredient of the entry's recipe, found through Fid.
			int rid = now.FactList [factid].Fid;
			for (int i = 0; i < Data.Factory [rid].ums.Length; i++) {
				int type = Data.Factory [rid].ums [i].type;
				int id = Data.Factory [rid].ums [i].id;
				int count = Data.Factory [rid].ums [i].number;
				PL.me.bcs.IS.AddItem (type, id, count);
			}
			now.FactList.Remove (now.FactList [factid]);
		}
		Updata_Lpp ();
		// Returns to queue mode, since lid may point at a different entry after the removal.
		Fact_Pick (cid);
	}
	
	private void AddFact(int factid)
	{
		bool isok = true;
		for (int i = 0; i < Data.Factory [cid].ums.Length; i++) {
			int type = Data.Factory [cid].ums [i].type;
			int id = Data.Factory [cid].ums [i].id;
			int count = Data.Factory [cid].ums [i].number;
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
			Facting c = new Facting ();
			c.Fact (factid);
			now.FactList.Add (c);
			// The ingredients are taken, as negative counts, only after every check has passed.
			for (int i = 0; i < Data.Factory [cid].ums.Length; i++) {
				int type = Data.Factory [cid].ums [i].type;
				int id = Data.Factory [cid].ums [i].id;
				int count = Data.Factory [cid].ums [i].number;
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
		Lpp.GetComponent<RectTransform> ().sizeDelta = new Vector2 (0, GetH(now.FactList.Count) * W);
		// Destroy runs at the end of the frame, so the old buttons are gone by the next frame.
		foreach (Transform c in Lpp) {
			Destroy (c.gameObject);
		}
		
		if (now.FactList.Count > 0) {
			for (int i = 0; i < now.FactList.Count; i++) {
				GameObject g = Instantiate (orgbtn.gameObject);
				g.transform.SetParent (Lpp);
				int id = i;
				g.GetComponent<Button> ().onClick.AddListener (() => {
					List_Pick(id);
				});
				g.transform.FindChild ("Text").GetComponent<Text> ().text = now.FactList [i].State;
				g.transform.FindChild ("Text").GetComponent<Text> ().color = TextColor;
				g.GetComponent<Image>().sprite = PublicResources.ICON_MATERIAL[now.FactList [i].MtID ()];
				g.GetComponent<Image>().color = Color.white;
			}
		}
	}


	// Update is called once per frame
	void Update () {
		if (panel.activeSelf) {
			int x = 0;
			for (int i = 0; i < btns.Length; i++) {
				if (PL.me.bcs.spi >= Data.Factory [i].it) {
					btns [i].SetActive (true);
					x++;
				} else {
					btns[i].SetActive(false);
				}
			}
			// The height grows by one W-high row per group of four visible recipes.
			Cpp.GetComponent<RectTransform> ().sizeDelta = new Vector2 (0, GetH(x) * W);
			string str = string.Empty;
			str += Data.Factory[cid].name ();
			str += "\n";
			str += "需求材料：";
			for(int i = 0; i < Data.Factory[cid].ums.Length; i++)
			{
				str += Data.Factory[cid].ums[i].name() + "x" + Data.Factory[cid].ums[i].number + " ";
			}
			str += "\n";
			str += "精炼耗时：" + Data.Factory[cid].time + "分钟";
			string[] ss = str.Split('\n');
			// ss is split before padding, so a three-line description gets 13 newlines and fills
			// 16 lines.
			for(int r = 0; r < 16 - ss.Length; r++)
			{
				str += "\n";
			}
			text.text = str;
		}
	}
}
