using UnityEngine;

// Lava rain

public class LavaRainAttackAI : MonoBehaviour
{
    // Attack object to underground drops
    void OnTriggerEnter2D(Collider2D Attacker)
    {
        // Checks what it is hitting

        if (Attacker.CompareTag("LootBox"))
        {
            // Do damage to dumb box

            // Damage
            BarrelAI health = Attacker.gameObject.GetComponent<BarrelAI>();
            health.health -= AttackController.RainDamage;

            // Health bar animation
            StartCoroutine(Movement.DamageTaken(Attacker.gameObject));
        }

        // Do damage to big dumb box
        else if (Attacker.CompareTag("BigLootBox"))
        {
            // Damage
            RareBarrelAI health = Attacker.gameObject.GetComponent<RareBarrelAI>();
            health.health -= AttackController.RainDamage;

            // Health bar animation
            StartCoroutine(Movement.DamageTaken(Attacker.gameObject));
        }

        // Do damage to boss 1
        else if(Attacker.CompareTag("Enemy"))
        {
            // Damage
            BroccoliAI health = Attacker.gameObject.GetComponent<BroccoliAI>();
            health.health -= AttackController.RainDamage;

            // Health bar animation
            StartCoroutine(Movement.DamageTaken(Attacker.gameObject));
        }
        else if(Attacker.CompareTag("SmallEnemy"))
        {
            // Do damage to small boss (common red)

            // Damage
            TofuAI health = Attacker.gameObject.GetComponent<TofuAI>();
            health.health -= AttackController.RainDamage * Movement.crit();

            // Health bar animation
            StartCoroutine(Movement.DamageTaken(Attacker.gameObject));
        }
        else if(Attacker.CompareTag("BigEnemy"))
        {
            // Do damage to large boss (common violet)

            // Damage
            CarrotAI health = Attacker.gameObject.GetComponent<CarrotAI>();
            health.health -= AttackController.RainDamage * Movement.crit();

            // Health bar animation
            StartCoroutine(Movement.DamageTaken(Attacker.gameObject));
        }
    }
}
