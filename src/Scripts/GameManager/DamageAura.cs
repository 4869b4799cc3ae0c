/*
 * The coroutine lowers Movement.Damage_aura by 1 every 0.08 seconds, never below 0, so 100 fades
 * to 0 in about 8 seconds. Update maps the value to the aura sprite's alpha as value / 100. Apple
 * pickups also lower the same value.
 */
using System.Collections;
using UnityEngine;

public class DamageAura : MonoBehaviour
{
    public GameObject Aura;

    void Start()
    {
       StartCoroutine(Aura_decay());
    }

    IEnumerator Aura_decay()
    {
        while(true)
        {
            Movement.Damage_aura = Mathf.Max(0, Movement.Damage_aura - 1);
            // WaitForSeconds uses scaled time, so decay stops while the game is paused.
            yield return new WaitForSeconds(0.08f);
        }      
    }

    private void Update()
    {
        Color color = Aura.GetComponent<SpriteRenderer>().color;
        color.a = Movement.Damage_aura / 100f;
        Aura.GetComponent<SpriteRenderer>().color = color;
    }

}
