using UnityEngine;

// Lava rain

public class LavaRainAttackAI : MonoBehaviour
{
    // Attack object to underground drops
    void OnTriggerEnter2D(Collider2D collision)
    {
        // Checks what it is hitting

        if (collision.CompareTag("LootBox"))
        {
            // Do damage to dumb box

            // Damage
            BarrelAI health = collision.gameObject.GetComponent<BarrelAI>();
            // Each drop damages once per entry, dealing RainDamage (default 0.6). Crits apply only
            // to SmallEnemy and BigEnemy below.
            health.health -= AttackController.RainDamage;

            // Health bar animation
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }

        // Do damage to big dumb box
        else if (collision.CompareTag("BigLootBox"))
        {
            // Damage
            RareBarrelAI health = collision.gameObject.GetComponent<RareBarrelAI>();
            health.health -= AttackController.RainDamage;

            // Health bar animation
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }

        // Do damage to boss 1
        else if(collision.CompareTag("Enemy"))
        {
            // Damage
            BroccoliAI health = collision.gameObject.GetComponent<BroccoliAI>();
            health.health -= AttackController.RainDamage;

            // Health bar animation
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if(collision.CompareTag("SmallEnemy"))
        {
            // Do damage to small boss (common red)

            // Damage
            TofuAI health = collision.gameObject.GetComponent<TofuAI>();
            health.health -= AttackController.RainDamage * Movement.crit();

            // Health bar animation
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if(collision.CompareTag("BigEnemy"))
        {
            // Do damage to large boss (common violet)

            // Damage
            CarrotAI health = collision.gameObject.GetComponent<CarrotAI>();
            health.health -= AttackController.RainDamage * Movement.crit();

            // Health bar animation
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
    }
}
