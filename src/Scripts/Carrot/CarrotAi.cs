/*
 * The carrot has a shield that soaks the first 20 damage. When health falls to 40 or below, it is
 * reset to 60 and the shield object is destroyed, so the carrot then needs 60 more damage to die.
 * Death drops 4 XP.
 */
using UnityEngine;

public class CarrotAI : MonoBehaviour
{
    public float health = 60;
    public float shield = 20;
    public GameObject carrot_shield;
    private bool has_shield = true;

    void Start()
    {
        if (DayNightCycleManager.time == false) health += health / 2f;
    }

    void Update()
    {
        // The threshold is fixed at 60 - shield rather than the starting health. When
        // DayNightCycleManager.time is false, the 90 health must fall to 40 before the shield
        // breaks, and then resets to 60.
        if (has_shield && health <= 60 - shield) 
        {
            health = 60;
            has_shield = false;
            Destroy(carrot_shield);
        }

        if (health <= 0)
        {
            Movement.SpawnXP(4, gameObject.transform.position);
            Destroy(gameObject);
        }
    }
}
