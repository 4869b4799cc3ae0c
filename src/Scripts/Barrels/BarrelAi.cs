/*
 * Each frame, once health reaches 0 or below, plays the break sound, drops a random amount of XP
 * and removes the barrel; the range is 5 to 9, both raised by LevelCounter / 5.
 */
using UnityEngine;

public class BarrelAI : MonoBehaviour
{
    public float health = 50;
    public AudioClip BarrelDestroy;
    void Update()
    {
        if (health <= 0)
        {
            SoundFXManager.instance.PlaySoundFXClip(BarrelDestroy, transform, 2f);
            Movement.SpawnXP(Random.Range(5 + Movement.LevelCounter/5, 9 + Movement.LevelCounter / 5), gameObject.transform.position);
            Destroy(gameObject);
        }
    }
}
