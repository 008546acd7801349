/*
 * Opens a UI panel when MUBTN.E is true while another collider touches this object. Trigger and
 * collision callbacks set inside, Update polls it, and showx shows showUI, sets timeScale to 0 and
 * invokes es.
 */
using UnityEngine;
using UnityEngine.Events;

public class UI_Show : MonoBehaviour {
    public GameObject showUI;
    public UnityEvent es;
    protected bool inside = false;
    void OnTriggerEnter2D(Collider2D collision) {
        inside = true;
    }

    void OnTriggerExit2D(Collider2D collision) {
        inside = false;
    }

    protected void OnCollisionEnter2D(Collision2D collision) {
        inside = true;
    }

    protected void OnCollisionExit2D(Collision2D collision) {
        inside = false;
    }
    public virtual void showx() {
        showUI.SetActive(true);
        Time.timeScale = 0;
        es.Invoke();
    }
    private void Update() {
        if (inside && MUBTN.E) {
            // Clears inside before opening, so one contact opens the panel only once. A new enter
            // callback is needed to reopen it.
            inside = false;
            showx();
        }
    }
}
