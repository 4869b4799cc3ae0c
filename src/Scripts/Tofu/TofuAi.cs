/*
 * Starts with 20 health, or 30 when DayNightCycleManager.time is false. When health reaches 0 or
 * below it drops 1 XP and is destroyed.
 */
using UnityEngine;

public class TofuAI : MonoBehaviour
{
    public float health = 20;

    void Start()
    {
        if (DayNightCycleManager.time == false) health += health / 2f;
    }

    void Update()
    {
        if (health <= 0)
        {
            Movement.SpawnXP(1, gameObject.transform.position);
            Destroy(gameObject);
        }
    }
}
