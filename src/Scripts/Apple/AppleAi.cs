/*
 * Heals the player when they touch the apple, but only if they are below max health. It lowers
 * Movement.Damage_aura by 10, never below 0, and restores a tenth of max health. It then hides the
 * apple and lets Heal_particles destroy it after 2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AppleAI : MonoBehaviour
{
    public GameObject HealthGainParticles;
    public AudioClip ApplePickup;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && Movement.health != Movement.maxhealth)
        {
            Movement.Damage_aura = Mathf.Max(0, Movement.Damage_aura - 10);
            StartCoroutine(Heal_particles());
            SoundFXManager.instance.PlaySoundFXClip(ApplePickup, transform, 1f);
            // Capped at maxhealth: with maxhealth 100 and health 95, 95 + 10 >= 100, so health
            // becomes exactly 100.
            if (Movement.health + Mathf.Round(Movement.maxhealth / 10) >= Movement.maxhealth)
            {
                Movement.health = Movement.maxhealth;
            }
            else
            {
                Movement.health += Mathf.Round(Movement.maxhealth / 10);
            }
            // The apple is hidden rather than destroyed, because destroying it now would stop the
            // Heal_particles coroutine that runs on this object.
            gameObject.transform.localScale = new Vector3(0, 0, 0);
        }   

    }

    IEnumerator Heal_particles()
    {
        HealthGainParticles.SetActive(true);
        yield return new WaitForSeconds(2);
        HealthGainParticles.SetActive(false);
        Destroy(gameObject);
    }

}
