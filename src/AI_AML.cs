/*
 * Wandering creature that moves its Rigidbody2D along a random heading and speeds up when PL.me
 * comes within 1 unit or a layer 8 collider lies ahead. Start caches the BLOOD bar and back child
 * and starts the heading timer, and FixedUpdate steers each physics step unless OutCtrl is set.
 * Cut is called from outside with the hitter's BasicControlSystem; it applies damage, shows the
 * bar and freezes steering. The flags danger, OutCtrl and canbecut are cleared later by delayed
 * Invokes of ddanger, dctrl and resetcut.
 */
using UnityEngine;

public class AI_AML : MonoBehaviour {
    private float health = 20f;
    public int MaxHealth=20;
    public float DangerSpeed=2f;
    public int Exp=10;
    private Transform blood;
    private GameObject back;
    private Rigidbody2D rig;
    private Vector2 way;
    private bool OutCtrl;
    private bool danger;
    private bool canbecut = true;
    // Use this for initialization
    void Start () {
        health = MaxHealth;
        rig = GetComponent<Rigidbody2D>();
        blood = transform.FindChild("BLOOD");
        back= transform.FindChild("back").gameObject;
        back.SetActive(false);
        blood.gameObject.SetActive(false);
        // Rmove runs at once and then every 0.5 s, replacing way; FixedUpdate may reverse or turn
        // way between draws.
        InvokeRepeating("Rmove", 0f, 0.5f);
    }
    void Rmove()
    {
        // Each axis is drawn from -0.6 to 0.6; the vector is added to the velocity every step
        // rather than used as the speed itself.
        float x=Random.Range(-0.6f,0.6f);
        float y = Random.Range(-0.6f, 0.6f);
        way = new Vector2(x,y);
    }
    //碰撞检测
    public void FixedUpdate()
    {
        if(!OutCtrl)
        {
            // Each close step restarts the 5 s timer, so danger lasts until 5 s after the last
            // step within 1 unit.
            float d = DustMath.Dis(transform.position, PL.me.transform.position);
            if(d<1f)
            {
                danger = true;
                CancelInvoke("ddanger");
                Invoke("ddanger", 5f);
            }
            // A way.x of exactly 0 keeps the previous facing.
            if(way.x>0)
            {
                transform.localScale = new Vector3(1, 1, 1);
            }
            if (way.x <0)
            {
                transform.localScale = new Vector3(-1, 1, 1);
            }
            // The mask leaves out this object's own layer so the ray skips its own collider;
            // DangerSpeed is the look-ahead distance.
            RaycastHit2D ray2d = Physics2D.Raycast(transform.position,way, DangerSpeed, ~(1 << gameObject.layer));
            if (ray2d.collider != null)
            {
                if (ray2d.collider.gameObject.layer == 8)
                {
                    way = -way;
                    danger = true;
                    CancelInvoke("ddanger");
                    Invoke("ddanger", 5f);
                }
            }
            // A shorter 0.5 ray on the current heading turns it 90 degrees on any hit: (0.5, 0.2)
            // becomes (-0.2, 0.5).
            ray2d = Physics2D.Raycast(transform.position, way,0.5f, ~(1 << gameObject.layer));
            if (ray2d.collider != null)
            {
                way = new Vector2(-way.y,way.x);
            }
            rig.velocity += way;
            if(danger)
            {
                // In danger DustMath.ClampVector gets 6 (0.5 × 12) instead of 0.5.
                rig.velocity = DustMath.ClampVector(rig.velocity,0.5f*12);
            }else
            {
                rig.velocity = DustMath.ClampVector(rig.velocity, 0.5f);
            }

        }
    }
    public void Cut(BasicControlSystem bcs)
    {
        if(canbecut)
        {
            danger = true;
            OutCtrl = true;
            CancelInvoke("ddanger");
            CancelInvoke("dctrl");
            CancelInvoke("disp");
            blood.gameObject.SetActive(true);
            back.SetActive(true);
            canbecut = false;
            health -= bcs.atk();
            // Float over int gives a float ratio for the bar's x scale: 14 of 20 gives 0.7.
            float temp = health / MaxHealth;
            blood.localScale = new Vector3(temp,1,1);
            if(health <=0)
            {
                Destroy(gameObject);
                // The int overload of Random.Range excludes its maximum, so count is 1.
                int count = UnityEngine.Random.Range(1, 2);
                bcs.IS.AddItem(ItemSystem.FOOD, 16, count);
                blood.localScale = new Vector3(0, 1, 1);
                PL.Exp += Exp;
                disp();
            }
            // canbecut returns after 0.5 s, steering after 1 s, and the bar hides and danger ends
            // after 5 s; the CancelInvoke calls above restart these timers on every accepted hit.
            Invoke("resetcut", 0.5f);
            Invoke("disp", 5f);
            Invoke("dctrl",1f);
            Invoke("ddanger",5f);
        }
    }
    void ddanger()
    {
        danger = false;
    }
    void resetcut()
    {
        canbecut = true;
        CancelInvoke("resetcut");
    }
    void dctrl()
    {
        OutCtrl = false;
    }
    void disp()
    {
        blood.gameObject.SetActive(false);
        back.SetActive(false);
    }
}
