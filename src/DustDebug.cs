/*
 * Shows a debug overlay with a frame counter and buttons that change player stats and inventory.
 * Holding F2 turns it on and F3 turns it off. Update counts frames, and RenderOn, run once a
 * second from Start, copies the count to m_FPS and resets it, so the shown number is the frames in
 * the last second.
 */
using UnityEngine;

public class DustDebug : MonoBehaviour {
	private float m_FPS = 0.0f;
	private float m_FPSt = 0.0f;
	public bool debugONOFF = false;
	GUIStyle gskin = new GUIStyle();
	void Update(){
		m_FPSt += 1.0f;
        if (Input.GetKey(KeyCode.F2))
        {
            debugONOFF = true;
        }
        if (Input.GetKey(KeyCode.F3))
        {
            debugONOFF = false;
        }
    }

	void Start() {
		Application.targetFrameRate = 60;
		InvokeRepeating("RenderOn", 0.0f, 1.0f);
		gskin.fontSize = 80;
		gskin.normal.textColor = new Color(0, 1, 1);
	}
	void RenderOn(){
		m_FPS = m_FPSt;
		m_FPSt = 0.0f;
	}
	void OnGUI() {
        if (debugONOFF)
        {
            // The "00" format pads to two digits, so 7 shows as 07.
            GUILayout.Label("fps：" + m_FPS.ToString("00") + "\n", gskin);

            GUILayout.Label(PL.me.bcs.face.ToString(), gskin);
            if(GUILayout.Button("EXP"))
            {
                PL.Exp += 100000;
            }
            if(GUILayout.Button("SUPERMAN"))
            {
                PL.me.bcs.sps = 100;
                PL.me.bcs.spe = 100;
                PL.me.bcs.Heath = PL.me.bcs.MaxHeath();
            }
            if (GUILayout.Button("Add"))
            {
                // Walks the first 999 slots of each of six item lists and adds one more to every
                // slot that is not empty.
                for(int i = 0; i < 999; i++)
                {
                    if (!PL.me.bcs.IS.foods[i].empty)
                    {
                        PL.me.bcs.IS.AddItem(ItemSystem.FOOD,i,1);
                    }
                    if (!PL.me.bcs.IS.materials[i].empty)
                    {
                        PL.me.bcs.IS.AddItem(ItemSystem.MATERIAL, i, 1);
                    }
                    if (!PL.me.bcs.IS.specials[i].empty)
                    {
                        PL.me.bcs.IS.AddItem(ItemSystem.SPECIAL, i, 1);
                    }
                    if (!PL.me.bcs.IS.weapons[i].empty)
                    {
                        PL.me.bcs.IS.AddItem(ItemSystem.WEAPON, i, 1);
                    }
                    if (!PL.me.bcs.IS.helmets[i].empty)
                    {
                        PL.me.bcs.IS.AddItem(ItemSystem.HELMET, i, 1);
                    }
                    if (!PL.me.bcs.IS.ammors[i].empty)
                    {
                        PL.me.bcs.IS.AddItem(ItemSystem.AMMOR, i, 1);
                    }
                }
            }
        }

		
	}
}
