/*
 * Same as the plain barrel but with 100 health, volume 1 and a larger drop: the XP range is 40 to
 * 50, both raised by LevelCounter / 5.
 */
using UnityEngine;

public class RareBarrelAI : MonoBehaviour
{
    public float health = 100;
    public AudioClip BarrelDestroy;
    void Update()
    {
        if (health <= 0)
        {
            SoundFXManager.instance.PlaySoundFXClip(BarrelDestroy, transform, 1f);
            Movement.SpawnXP(Random.Range(40 + Movement.LevelCounter/5, 50 + Movement.LevelCounter / 5), gameObject.transform.position);
            Destroy(gameObject);
        }
    }
}
