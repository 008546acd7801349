/*
 * Refreshes the player's status display at each fixed step while PL.me exists. The attack, stamina
 * and health bars are scaled along x to each value's current/maximum ratio. The tips panel follows
 * PL.CtrlTips, and a status text lists overload, hunger, thirst and tiredness warnings.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_State : MonoBehaviour
{
    public Button me;
    public Transform hp;//生命值bar
    public Transform st;//体力值bar
    public Text indi;

    public Text Tips;

    public GameObject AtkIndi;
    public Transform atk;

    void FixedUpdate()
    {
        if (PL.me != null)
        {
            if (PL.me.bcs.AtkCountTime > 0)
                AtkIndi.SetActive(true);
            else
                AtkIndi.SetActive(false);
            // This is the fraction of AtkSitckTime still counting. For example, 0.3 of 0.6 gives a
            // bar at half width.
            float M_atk = PL.me.bcs.AtkCountTime / PL.me.bcs.AtkSitckTime;
            atk.localScale = new Vector3(M_atk, 1, 1);

            float M_stamina = PL.me.bcs.Stamina / PL.me.bcs.MaxStamina();
            float M_heath = PL.me.bcs.Heath / PL.me.bcs.MaxHeath();
            st.localScale = new Vector3(M_stamina, 1, 1);
            hp.localScale = new Vector3(M_heath, 1, 1);

            if (PL.CtrlTips)
            {
                // The parent of the Tips text is shown or hidden, so the whole tips panel goes
                // with it.
                Tips.gameObject.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                Tips.gameObject.transform.parent.gameObject.SetActive(false);
            }
            string textstr = string.Empty;

            if (PL.me.bcs.Carry() > PL.me.bcs.MaxCarry())
            {
                textstr += "人物负重超载";
                textstr += "\n";
            }
            // Each need adds at most one line: exactly 0 gives the severe message and below 20
            // gives the mild one. lg in UI_Sleep clamps eat and drink to 0, so the exact
            // comparison can match.
            if (PL.me.bcs.eat == 0)
            {
                textstr += "角色极度饥饿";
                textstr += "\n";
            }
            else if (PL.me.bcs.eat < 20)
            {
                textstr += "饥饿";
                textstr += "\n";
            }
            if (PL.me.bcs.drink == 0)
            {
                textstr += "角色严重脱水";
                textstr += "\n";
            }
            else if (PL.me.bcs.drink < 20)
            {
                textstr += "口渴";
                textstr += "\n";
            }
            if (PL.me.bcs.sleep == 0)
            {
                textstr += "角色十分劳累";
                textstr += "\n";
            }
            else if (PL.me.bcs.sleep < 20)
            {
                textstr += "困了";
                textstr += "\n";
            }
            indi.text = textstr;
        }
    }
}
