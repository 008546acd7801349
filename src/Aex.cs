/*
 * Trigger handler on a weapon child. When a collider enters, it pushes that collider's Rigidbody2D
 * away from the parent object, then uses the collider's layer to call that object's Hit or Cut
 * with the owner's bcs and picks a sound. bcs is never set here; AI_HUMAN.Start assigns it.
 */
using UnityEngine;

public class Aex : MonoBehaviour
{
    public BasicControlSystem bcs;
    private AudioSource audios;
    // Use this for initialization
    void Start()
    {
        audios = GetComponent<AudioSource>();
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision != null)
        {
            // The direction runs from the parent to the struck object, not from this trigger; it
            // is not normalised, so a body 1.5 units away gets a force of 150.
            Vector2 pos = collision.transform.position - transform.parent.transform.position;
            if (collision.gameObject.GetComponent<Rigidbody2D>() != null)
            {
                collision.gameObject.GetComponent<Rigidbody2D>().AddForce(pos*100);
            }
            // Layer map: 8 PL, 9 AI_HUMAN, 11 AI_Zombie, 12 TreeX, 13 Grass, 14 MAP_ROCK, 15
            // AI_AML; other layers only get the push. Each case expects its layer's object to
            // carry that component.
            switch (collision.gameObject.layer)
            {
                case 8:
                    collision.gameObject.GetComponent<PL>().Hit(bcs.atk(), bcs);
                    audios.clip=PublicResources.Aex_Hit;
                    // Play is skipped while a sound is already playing, so quick repeated hits do
                    // not restart it.
                    if(!audios.isPlaying)
                    {
                        audios.Play();
                    }
                    break;
                case 9:
                    collision.gameObject.GetComponent<AI_HUMAN>().Hit(bcs.atk(),bcs);
                    audios.clip = PublicResources.Aex_Hit;
                    if (!audios.isPlaying)
                    {
                        audios.Play();
                    }
                    break;
                case 11:
                    collision.gameObject.GetComponent<AI_Zombie>().Hit(bcs.atk(), bcs);
                    audios.clip = PublicResources.Aex_Hit;
                    if (!audios.isPlaying)
                    {
                        audios.Play();
                    }
                    break;
                case 12:
                    collision.gameObject.GetComponent<TreeX>().Cut(bcs);
                    audios.clip = PublicResources.CutTree;
                    if (!audios.isPlaying)
                    {
                        audios.Play();
                    }
                    break;
                case 13:
                    collision.gameObject.GetComponent<Grass>().Cut(bcs);
                    audios.clip = PublicResources.CutGrass;
                    if (!audios.isPlaying)
                    {
                        audios.Play();
                    }
                    break;
                case 14:
                    collision.gameObject.GetComponent<MAP_ROCK>().Cut(bcs);
                    audios.clip = PublicResources.Dig;
                    if (!audios.isPlaying)
                    {
                        audios.Play();
                    }
                    break;
                case 15:
                    collision.gameObject.GetComponent<AI_AML>().Cut(bcs);
                    audios.clip = PublicResources.Aex_Hit;
                    if (!audios.isPlaying)
                    {
                        audios.Play();
                    }
                    break;
            }
        }
    }
}
