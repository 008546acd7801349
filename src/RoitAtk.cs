/*
 * Attack hitbox for a character. On each trigger or collision contact it plays a hit or bite
 * sound, pushes the other body away from the owner, and hands out damage or harvesting according
 * to the other object's layer. The owner's BasicControlSystem is assigned to bcs from outside, as
 * PL does in Start, and supplies both the attack value and the attacker passed to the target.
 * iszombie selects bite sounds over weapon sounds, and Update restores the resting clip while the
 * AudioSource is disabled and silent.
 */
using UnityEngine;

public class RoitAtk : MonoBehaviour {
    /// <summary>
    /// Must be assigned before the first contact, since every branch of the layer switch reads it.
    /// </summary>
    public BasicControlSystem bcs;
    public bool iszombie = false;
    private AudioSource audios;
    private void Start()
    {
        audios = GetComponent<AudioSource>();
    }

    private void Update()
    {
        if (audios.enabled == false&&audios.isPlaying==false)
        {
            if (iszombie == false)
            {
                if (audios.clip != PublicResources.Atk_Roit)
                {
                    audios.clip = PublicResources.Atk_Roit;
                }
            }
            else
            {
                if (audios.clip != PublicResources.ZBJiao)
                {
                    audios.clip = PublicResources.ZBJiao;
                }
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision != null)
        {
            if (iszombie == false)
            {
                audios.clip = PublicResources.Hit;
                // Play is only started when the source is idle, so a burst of contacts doesn't
                // restart a sound already playing.
                if (audios.isPlaying == false)
                {
                    audios.Play();
                }
            }
            else
            {
                audios.clip = PublicResources.Bite;
                if (audios.isPlaying == false)
                {
                    audios.Play();
                }
            }
            // Points from the owner, the hitbox's parent, to the target. Example: owner at (0,0)
            // and target at (1,2) give a force of (20,40). Only bodies with a Rigidbody2D are
            // pushed.
            Vector2 push = collision.transform.position - transform.parent.transform.position;

            if (collision.gameObject.GetComponent<Rigidbody2D>() != null)
            {
                collision.gameObject.GetComponent<Rigidbody2D>().AddForce(push * 20f);
            }

            // Layer numbers pick the handler: 8 PL, 9 AI_HUMAN, 11 AI_Zombie, 12 TreeX, 13 Grass,
            // 14 MAP_ROCK, 15 AI_AML. Other layers get only the sound and the push. PL and
            // MAP_ROCK each ignore repeats for 0.5 s, which limits repeated damage from one swing.
            switch (collision.gameObject.layer)
            {
                case 8:
                    // Damage is the owner's atk() at the moment of contact, and the owner is
                    // passed along as the attacker.
                    collision.gameObject.GetComponent<PL>().Hit(bcs.atk(), bcs);
                    break;
                case 9:
                    collision.gameObject.GetComponent<AI_HUMAN>().Hit(bcs.atk(), bcs);
                    break;
                case 11:
                    collision.gameObject.GetComponent<AI_Zombie>().Hit(bcs.atk(), bcs);
                    break;
                case 12:
                    collision.gameObject.GetComponent<TreeX>().Cut(bcs);
                    break;
                case 13:
                    collision.gameObject.GetComponent<Grass>().Cut(bcs);
                    break;
                case 14:
                    collision.gameObject.GetComponent<MAP_ROCK>().Cut(bcs);
                    break;
                case 15:
                    collision.gameObject.GetComponent<AI_AML>().Cut(bcs);
                    break;
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision != null)
        {
            // Handles solid collisions the same way as the trigger path; iszombie chooses the bite
            // or hit clip.
            audios.clip = iszombie ? PublicResources.Bite : PublicResources.Hit;
            if (audios.isPlaying == false)
            {
                audios.Play();
            }
            // Collision2D.transform is the other object's transform, so the push direction matches
            // the trigger path.
            Vector2 push = collision.transform.position - transform.parent.transform.position;

            if (collision.gameObject.GetComponent<Rigidbody2D>() != null)
            {
                collision.gameObject.GetComponent<Rigidbody2D>().AddForce(push * 20f);
            }

            switch (collision.gameObject.layer)
            {
                case 8:
                    collision.gameObject.GetComponent<PL>().Hit(bcs.atk(), bcs);
                    break;
                case 9:
                    collision.gameObject.GetComponent<AI_HUMAN>().Hit(bcs.atk(), bcs);
                    break;
                case 11:
                    collision.gameObject.GetComponent<AI_Zombie>().Hit(bcs.atk(), bcs);
                    break;
                case 12:
                    collision.gameObject.GetComponent<TreeX>().Cut(bcs);
                    break;
                case 13:
                    collision.gameObject.GetComponent<Grass>().Cut(bcs);
                    break;
                case 14:
                    collision.gameObject.GetComponent<MAP_ROCK>().Cut(bcs);
                    break;
                case 15:
                    collision.gameObject.GetComponent<AI_AML>().Cut(bcs);
                    break;
            }
        }
    }
}
