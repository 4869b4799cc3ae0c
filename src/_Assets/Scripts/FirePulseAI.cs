using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Fire pulse

public class FirePulseAI : MonoBehaviour
{
    // Player object, used to follow location
    public GameObject player;

    // Attack speed cycle
    private bool CanDamage = true;
    // A list to store all enemied inside collider
    public List<GameObject> enemies = new List<GameObject>();

    /// <summary>
    /// CanDamage lets only one DoDamage run at a time. The defaults give a tick every 0.2 s, which
    /// is 5 ticks × 1.5 = 7.5 damage per second before crits.
    /// </summary>
    void Update()
    {
        // Starts a new damage cycle once the previous one is over
        if (CanDamage == true)
        {
            CanDamage = false;

            // Damages targets, interacting with collider
            StartCoroutine(DoDamage());
        }

        // Keeps collider on the player, offset along y axis
        Vector3 ringcircle = player.transform.position;
        // The ring follows the player each frame, lowered by Upgrading.ringoffset.
        ringcircle.y -= Upgrading.ringoffset;
        ringcircle.x += 0.05f; // magic num
        // Fixed z keeps the ring at a constant depth whatever the player's z is.
        ringcircle.z = 0.01f;
        transform.position = ringcircle;
    }

    // Add mobs to a list 
    void OnTriggerEnter2D(Collider2D collider)
    {

        // Checks what it is hitting
        if (collider.CompareTag("LootBox") || collider.CompareTag("BigLootBox")
            || collider.CompareTag("Enemy")
            || collider.CompareTag("SmallEnemy") || collider.CompareTag("BigEnemy"))
        {
            // Add mob to list
            enemies.Add(collider.gameObject);
        }
    }


    // Remove mobs to a list
    void OnTriggerExit2D(Collider2D collider)
    {
        // Checks what it is hitting
        if (collider.gameObject.tag == "LootBox" || collider.gameObject.tag == "BigLootBox"
           || collider.gameObject.tag == "Enemy"
           || collider.gameObject.tag == "SmallEnemy" || collider.gameObject.tag == "BigEnemy")
        {
            // Remove mob to list
            enemies.Remove(collider.gameObject);
        }
    }

    // Damage function
    private IEnumerator DoDamage()
    {
        // The whole loop runs before the first yield, so trigger callbacks cannot change the list
        // mid-iteration. An object added twice is damaged twice per tick.
        foreach (GameObject gameobj in enemies)
        {
            // Damages every target inside the ring
            if (gameobj.CompareTag("LootBox"))
            {
                // Damage barrel
                BarrelAI health = gameobj.gameObject.GetComponent<BarrelAI>();
                health.health -= AttackController.FirePulseDamage;

                // Health bar animation
                StartCoroutine(Movement.DamageTaken(gameobj.gameObject));
            }
            else if (gameobj.CompareTag("BigLootBox"))
            {
                // Damage box
                RareBarrelAI health = gameobj.gameObject.GetComponent<RareBarrelAI>();
                health.health -= AttackController.FirePulseDamage;

                // Health bar animation
                StartCoroutine(Movement.DamageTaken(gameobj.gameObject));
            }
            else if (gameobj.CompareTag("Enemy"))
            {
                // Damage boss 1
                BroccoliAI health = gameobj.gameObject.GetComponent<BroccoliAI>();
                health.health -= AttackController.FirePulseDamage;

                // Health bar animation
                StartCoroutine(Movement.DamageTaken(gameobj.gameObject));
            }
            else if(gameobj.CompareTag("SmallEnemy"))
            {
                // Do damage to small boss (common red)

                // Damage
                TofuAI health = gameobj.gameObject.GetComponent<TofuAI>();
                // Only SmallEnemy and BigEnemy targets roll Movement.crit() in the pulse. Boxes
                // and Enemy take flat damage.
                health.health -= AttackController.FirePulseDamage * Movement.crit();

                // Health bar animation
                StartCoroutine(Movement.DamageTaken(gameobj.gameObject));
            }
            else if(gameobj.CompareTag("BigEnemy"))
            {
                // Do damage to large boss (common violet)

                // Damage
                CarrotAI health = gameobj.gameObject.GetComponent<CarrotAI>();
                health.health -= AttackController.FirePulseDamage * Movement.crit();

                // Health bar animation
                StartCoroutine(Movement.DamageTaken(gameobj.gameObject));
            }
        }

        // Cooldown
        yield return new WaitForSeconds(AttackController.FirePulsePower);
        // The next Update starts a new tick.
        CanDamage = true;
    }
}
