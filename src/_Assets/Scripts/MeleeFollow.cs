using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class MeleeFollow : MonoBehaviour
{
    // Player
    public GameObject player;

    // Fixed settings 
    private float speed = 6f;
    private float dmg = 10f;
    private float range = 1f;
    private float atk_cooldown = 1.0f;

    // Set while an attack is in progress; stops the enemy from moving
    public bool IsAttacking;

    // Counter; makes first hit more unpredictible
    public int DidDamage;
    
    void Update()
    {
        // Sets stats; makes enemies stronger with time
        speed = 6f + 0.5f*(EnemyManager.waves / 10);
        dmg = 10f + 3*(EnemyManager.waves / 5);
        range = 1f + 0.02f*(EnemyManager.waves / 5);
        atk_cooldown = 1f - 0.05f*(EnemyManager.waves / 10);

        // Checks distance from player
        if(Vector3.Distance(player.transform.position, this.gameObject.transform.position) > range 
            && IsAttacking == false && Movement.Is_dead == false)
        {
            // Resets single (first) attack counter
            DidDamage = 0;

            // Moves towards player
            Vector3 targetDirection = new Vector3(player.transform.position.x,
                player.transform.position.y, this.gameObject.transform.position.z);
            // Moves only while outside range, not attacking and the player is alive. z is kept so
            // the enemy stays on its own layer.
            transform.position = Vector3.MoveTowards(transform.position,
                targetDirection, speed * Time.deltaTime);
        }
    }

    private IEnumerator Start()
    {
        while (true)
        {
            // Delay to improve FPS
            yield return new WaitForSeconds(Time.deltaTime);

            // Do damage
            if (IsAttacking == false)
            {
                // Checked about once per frame, because the wait is one frame's delta time.
                if (Vector3.Distance(player.transform.position, gameObject.transform.position) < range)
                {
                    // Declares attacking sequence
                    IsAttacking = true;

                    // Checks if enemy attacked before 
                    if (DidDamage == 0)
                    {
                        // The first hit after closing in lands after a quarter of the cooldown
                        // (0.25 s at wave 0). Later hits wait the full cooldown.
                        StartCoroutine(DoDamage(atk_cooldown/4));
                    }
                    else
                    {
                        StartCoroutine(DoDamage(atk_cooldown));
                    }

                    // Reset to 0 in Update whenever the enemy has to move, so every new approach
                    // gets the quick first hit again.
                    DidDamage++;
                }
            }
        }
    }

    // Damage function
    public IEnumerator DoDamage(float atkmultiplier)
    {
        // Cooldown 
        yield return new WaitForSeconds(atkmultiplier);

        // Damage
        if(Vector3.Distance(player.transform.position, this.gameObject.transform.position) <= range)
        {
            // Enemy damage to player
            Movement.TakeDamage(dmg);
        }

        // Allows to do attack again after atk_cooldown specified
        IsAttacking = false;
    }   
}
