using UnityEngine;

public class XpAI : MonoBehaviour
{
    /// <summary>
    /// Static, so one speed is shared by every orb.
    /// </summary>
    public static float xpspeed = 10;
    public AudioClip XpPickup;
    public GameObject player;

    public void Start()
    {
        //To not break the 3d effect of having the xp closer 
        //than the spawner on the same level
        if (gameObject.transform.position.x + gameObject.transform.position.y <= 500)
        {
            gameObject.SetActive(true);
        }
    }

    void Update()
    {
        Vector3 playerpos = player.transform.position;

        //Make the xp follow the player at all times if it is in push range
        if (Vector2.Distance(playerpos, gameObject.transform.position) < Movement.xprange)
        {
            transform.position = Vector3.MoveTowards(transform.position, playerpos, xpspeed * Time.deltaTime);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        int multiply = 1;
        //if the xp is a big xp then it will match gain 5 times more
        if (gameObject.name == "bigxp(Clone)")
        {
            multiply = 5;
        }

        if (collision.CompareTag("Player"))
        {
            SoundFXManager.instance.PlaySoundFXClip(XpPickup, transform, 0.2f);
            // A small orb gives 2 XP and a big orb gives 10.
            Movement.xpcount += 2 * multiply;
            Destroy(gameObject);
        }
    }

}
