/*
 * While a collider is inside its trigger and MUBTN.E is true, adds ItemNumber of (Itemtype,
 * ItemID) to PL.me's item system, plays the AudioSource and hides the sprite. Update destroys the
 * object once the sound stops. Start removes a SPECIAL item that Data.special already marks as
 * owned.
 */
using UnityEngine;

public class GetItem : MonoBehaviour {
    public int ItemNumber = 1;
    public int Itemtype;
    public int ItemID;
    private bool taken=false;
    private bool inside=false;
    // Use this for initialization
    void Start () {
        if(Itemtype==ItemSystem.SPECIAL)
        {
            if(Data.special[ItemID].isHave)
            {
                Destroy(gameObject);
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Any collider sets this, not only PL.me's, and any collider leaving clears it.
        inside = true;

    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        inside = false;

    }
    // Update is called once per frame
    void Update () {
        if(taken)
        {
            if(!GetComponent<AudioSource>().isPlaying)
            {
                Destroy(gameObject);
            }
        }
        if(inside)
        {
            // taken guards against picking up twice while the sound plays.
            if(MUBTN.E&&!taken)
            {
                PL.me.bcs.IS.AddItem(Itemtype,ItemID,ItemNumber);
                GetComponent<AudioSource>().Play();
                taken = true;
                GetComponent<SpriteRenderer>().enabled = false;
                inside = false;
            }


        }
    }
}
