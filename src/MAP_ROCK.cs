/*
 * Breakable rock that loses health on each Cut from an attack hitbox and shows a health bar for a
 * short time. When its health runs out it drops material into the attacker's inventory, hides
 * itself and comes back after 60 seconds. Cut, resetcut, disp and ReBuild are chained through
 * Invoke timers, so the hit cooldown, the bar hiding and the respawn each run on their own timer.
 */
using UnityEngine;

public class MAP_ROCK : MonoBehaviour {
    private SpriteRenderer sr;
    private SpriteRenderer srs;
    private Collider2D c2d;
    private Transform blood;
    public int itemid;
    private GameObject back;
    /// <summary>
    /// Starts at 500 and is reset to 500, the same divisor used for the bar scale.
    /// </summary>
    private float health = 500;
    /// <summary>
    /// Cleared for 0.5 s after each accepted hit, so one swing that touches the collider several
    /// times counts once.
    /// </summary>
    private bool canbecut = true;

    private void Start()
    {
        //显示条
        back = transform.FindChild("back").gameObject;
        back.SetActive(false);
        blood = transform.FindChild("BLOOD");
        blood.gameObject.SetActive(false);

        sr = gameObject.GetComponent<SpriteRenderer>();
        srs = transform.FindChild("Shadow").GetComponent<SpriteRenderer>();
        c2d = gameObject.GetComponent<PolygonCollider2D>();

    }

    public void Cut(BasicControlSystem bcs)
    {
        if (canbecut == true)
        {
            canbecut = false;
            // Restarts the 5 s bar-hide timer, so the bar stays up while hits keep landing.
            CancelInvoke("disp");

            blood.gameObject.SetActive(true);
            back.SetActive(true);

            if (bcs.weapon.id == 2)
            {
                // Example: SkillCollectRate 4 with weapon id 2 gives 4+1+10 = 15 damage; health
                // goes from 500 to 485 and the bar scale to 0.97.
                health -= bcs.SkillCollectRate * 1 + 1 + 10;
            }
            else
            {
                health -= bcs.SkillCollectRate * 1 + 1;
            }

            float rate = 0;

            rate = health / 500;
            blood.localScale = new Vector3(rate, 1, 1);

            if (health <= 0)
            {
                blood.localScale = new Vector3(0, 1, 1);

                // The integer Random.Range excludes its upper bound, so 1 to 4 items drop.
                int dropCount = Random.Range(1, 5);
                bcs.IS.AddItem(ItemSystem.MATERIAL, itemid, dropCount);
                sr.enabled = false;
                c2d.enabled = false;//解决多次碰撞而导致碰撞器时间错位
                srs.enabled = false;
                Invoke("ReBuild", 60);

                disp();
            }

            Invoke("disp", 5);
            Invoke("resetcut", 0.5f);
        }
    }
    private void resetcut()
    {
        canbecut = true;
        CancelInvoke("resetcut");
    }
    private void disp()
    {
        blood.gameObject.SetActive(false);
        back.SetActive(false);
    }

    private void ReBuild()
    {
        health = 500;
        sr.enabled = true;
        c2d.enabled = true;
        srs.enabled = true;

        CancelInvoke("ReBuild");
    }
}
