/*
 * Cut hides the sprite, the Shadow child and the box collider. It gives 1 or 2 of material 8 when
 * the cutter's sprite object is on layer 8, and ReBuild restores all three 60 seconds later.
 */
using UnityEngine;

public class Grass : MonoBehaviour {
    SpriteRenderer sr;
    Collider2D c2d;
    SpriteRenderer srs;
    // Use this for initialization
    void Start () {
        sr = gameObject.GetComponent<SpriteRenderer>();
        c2d = gameObject.GetComponent<BoxCollider2D>();
        srs = transform.FindChild("Shadow").gameObject.GetComponent<SpriteRenderer>();
    }
    public void Cut(BasicControlSystem bcs)
    {
        int count = Random.Range(1, 3);
        if (bcs.sr.gameObject.layer == 8)
        {
            bcs.IS.AddItem(ItemSystem.MATERIAL, 8, count);
        }
        sr.enabled=false;
        c2d.enabled = false;
        srs.enabled = false;
        Invoke("ReBuild",60f);
    }
    void ReBuild()
    {
        sr.enabled = true;
        c2d.enabled = true;
        srs.enabled = true;
        CancelInvoke("ReBuild");
    }
}
