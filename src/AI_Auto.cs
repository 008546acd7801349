/*
 * Every 10 seconds counts the direct children and instantiates enough AI_OBJ copies at its own
 * position to reach Full. Each copy gets level through its AI_HUMAN or AI_Zombie component, chosen
 * by layer 9 or 11, and is parented here so the next count includes it.
 */
using UnityEngine;

public class AI_Auto : MonoBehaviour {
    public GameObject AI_OBJ;
    public int Full;
    public int level;
    // Use this for initialization
    void Start () {
        InvokeRepeating("Flash",0f,10f);
    }
    void Flash()
    {
        int n = 0;
        foreach(Transform tra in transform)
        {
            n++;
        }
        // Full 5 with 3 children spawns 2; destroyed children leave the hierarchy and free slots.
        n = Full - n;
        if(n>0)
        {
            for(int x=0;x<n;x++)
            {
                GameObject ai = Instantiate(AI_OBJ);
                ai.transform.position=transform.position;
                switch (ai.layer)
                {
                    case 9:
                        ai.GetComponent<AI_HUMAN>().AILEVEL=level;
                        break;
                    case 11:
                        ai.GetComponent<AI_Zombie>().AILEVEL=level;
                        break;
                }
                ai.transform.SetParent(transform);

            }
        }
    }
    // Update is called once per frame
    void Update () {
		
	}
}
