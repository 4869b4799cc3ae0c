/*
 * Gets 50% more health when DayNightCycleManager.time is false, so 40 becomes 60. When health
 * reaches 0 or below it drops 2 XP and is destroyed.
 */
using UnityEngine;

public class BroccoliAI : MonoBehaviour
{
    public float health = 40;

    void Start()
    {
        if (DayNightCycleManager.time == false) health += health / 2f;
    }

    void Update()
    {
        if (health <= 0)
        {
            Movement.SpawnXP(2, gameObject.transform.position);
            Destroy(gameObject);
        }
    }
}
