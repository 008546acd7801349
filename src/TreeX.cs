/*
 * A tree that the player cuts down. Each Cut lowers its health and shows a health bar for five
 * seconds. At zero health it grants 3 or 4 units of material 0, hides itself and schedules ReBuild
 * to restore it after 60 seconds. canbecut, cleared on each cut and reset by resetcut after 0.5
 * seconds, limits how often cuts register.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TreeX : MonoBehaviour
{
	private Transform blood;

	SpriteRenderer sr;
	SpriteRenderer srs;

	Collider2D c2d;

	float health = 100f;

	GameObject back;

	bool canbecut = true;

	// Use this for initialization
	void Start () {
		back = transform.FindChild ("back").gameObject;
		back.SetActive (false);

		blood = transform.FindChild ("BLOOD");
		blood.gameObject.SetActive(false);

		sr = gameObject.GetComponent<SpriteRenderer>();
		srs = transform.FindChild ("Shadow").GetComponent<SpriteRenderer> ();
		c2d = gameObject.GetComponent<PolygonCollider2D> ();
	}
	
	
	public void Cut(BasicControlSystem bcs)
	{
		if (canbecut) {
			canbecut = false;
			// Cancelling the pending hide restarts the five-second display window on every cut.
			CancelInvoke("disp");
			blood.gameObject.SetActive(true);
			back.SetActive(true);
			if (bcs.weapon.id == 1) {
				// With weapon id 1 and SkillCollectRate 3 this takes 15; with other weapons it
				// takes 5.
				health -= bcs.SkillCollectRate * 1 + 2 + 10;
			} else {
				health -= bcs.SkillCollectRate * 1 + 2;
			}
			float scale = 0;
			// The bar is three units wide at full health, so health 85 gives 2.55.
			scale = health * 3 / 100;
			blood.localScale = new Vector3 (scale, 1, 1);
			if (health <= 0) {
				// The integer Range excludes its maximum, so the drop is 3 or 4.
				int numbers = UnityEngine.Random.Range(3,5);
				bcs.IS.AddItem(ItemSystem.MATERIAL,0,numbers);
				sr.enabled = false;
				c2d.enabled = false;
				srs.enabled = false;
				Invoke ("ReBuild", 60);
				blood.localScale = new Vector3 (0, 1, 1);
				disp ();
			}
			Invoke ("disp", 5);
			Invoke ("resetcut", 0.5f);
		}
	}

	void disp()
	{
		blood.gameObject.SetActive(false);
		back.SetActive(false);
	}

	void resetcut()
	{
		canbecut = true;
		CancelInvoke ("resetcut");
	}

	void ReBuild()
	{
		sr.enabled = true;
		c2d.enabled = true;
		srs.enabled = true;
		health = 100;
		CancelInvoke ("ReBuild");
	}
}
