using UnityEngine;

/// <summary>
/// Hit script for the orbit orbs. Each tag maps to one health component, which the tagged object
/// must carry. Damage is OrbitDamage × Movement.crit() once per trigger entry, so a target is hit
/// again only after leaving and re-entering.
/// </summary>
public class BaseAttackAI : MonoBehaviour
{
    // Hit mobs and barrels
    public AudioClip LootBoxDamage;
    public AudioClip BigLootBoxDamage;
    public AudioClip EnemyHurt;
    
    void OnTriggerEnter2D(Collider2D collision)
    {
        // Checks what it is hitting

        if (collision.CompareTag("LootBox"))
        {
            // Do damage to dumb box

            // Damage
            SoundFXManager.instance.PlaySoundFXClip(LootBoxDamage, transform, 3);
            BarrelAI health = collision.gameObject.GetComponent<BarrelAI>();
            // With the default OrbitDamage of 10, a hit does 10 × the crit factor.
            health.health -= AttackController.OrbitDamage * Movement.crit();
            Debug.Log(health.health);

            // Scale
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if (collision.CompareTag("BigLootBox"))
        {
            // Do damage to dumb box
            
            // Damage
            SoundFXManager.instance.PlaySoundFXClip(BigLootBoxDamage, transform, 1);
            RareBarrelAI health = collision.gameObject.GetComponent<RareBarrelAI>();
            health.health -= AttackController.OrbitDamage * Movement.crit();
            Debug.Log(health.health);

            // Scale
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if(collision.CompareTag("Enemy"))
        {
            // Do damage to boss 1
            SoundFXManager.instance.PlaySoundFXClip(EnemyHurt, transform, 0.3f);
            // Objects tagged Enemy must carry BroccoliAI, or this line throws on a null component.
            BroccoliAI health = collision.gameObject.GetComponent<BroccoliAI>();
            health.health -= AttackController.OrbitDamage * Movement.crit();
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if(collision.CompareTag("SmallEnemy"))
        {
            // Do damage to small boss (common red)

            // Play sound
            SoundFXManager.instance.PlaySoundFXClip(EnemyHurt, transform, 0.3f);

            // Damage
            TofuAI health = collision.gameObject.GetComponent<TofuAI>();
            health.health -= AttackController.OrbitDamage * Movement.crit();

            // Health bar animation
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
        else if(collision.CompareTag("BigEnemy"))
        {
            // Do damage to large boss (common violet)

            // Play sound
            SoundFXManager.instance.PlaySoundFXClip(EnemyHurt, transform, 0.3f);

            // Damage
            CarrotAI health = collision.gameObject.GetComponent<CarrotAI>();
            health.health -= (AttackController.OrbitDamage) * Movement.crit();

            // Health bar animation
            StartCoroutine(Movement.DamageTaken(collision.gameObject));
        }
    }
}
