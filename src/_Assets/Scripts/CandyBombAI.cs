using UnityEngine;

/// <summary>
/// Damages everything entering the explosion, dealing CandyBombDamage (default 20) × crit once per
/// entry. No sound is played here, because AttackController plays the explosion sound on landing.
/// </summary>
public class CandyBombAI : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D collision)
    {
        // Checks what it is hitting

        if (collision.CompareTag("LootBox"))
        {
            // Do damage to dumb box

            // Damage
            BarrelAI health = collision.gameObject.GetComponent<BarrelAI>();
            // Objects tagged LootBox must carry BarrelAI. The same tag-to-component rule holds for
            // every branch below.
            health.health -= AttackController.CandyBombDamage * Movement.crit();
            Debug.Log(health.health);

            // Scale
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if (collision.CompareTag("BigLootBox"))
        {
            // Do damage to dumb box

            // Damage
            RareBarrelAI health = collision.gameObject.GetComponent<RareBarrelAI>();
            health.health -= AttackController.CandyBombDamage * Movement.crit();
            Debug.Log(health.health);

            // Scale
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if (collision.CompareTag("Enemy"))
        {
            // Do damage to boss 1
            BroccoliAI health = collision.gameObject.GetComponent<BroccoliAI>();
            health.health -= AttackController.CandyBombDamage * Movement.crit();
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if (collision.CompareTag("SmallEnemy"))
        {
            // Do damage to small boss (common red)

            // Damage
            TofuAI health = collision.gameObject.GetComponent<TofuAI>();
            health.health -= AttackController.CandyBombDamage * Movement.crit();

            // Health bar animation
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if (collision.CompareTag("BigEnemy"))
        {
            // Do damage to large boss (common violet)

            // Damage
            CarrotAI health = collision.gameObject.GetComponent<CarrotAI>();
            health.health -= AttackController.CandyBombDamage * Movement.crit();

            // Health bar animation
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
    }
}
