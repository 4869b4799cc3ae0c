/*
 * Runs a day/night cycle paced by EnemyManager.wavetimes. Start copies the sun light's green,
 * blue, alpha and intensity, and the map light's intensity, into public fields. It then starts
 * three coroutines that tween those fields with DOTween and move the sun object, and Update writes
 * the fields back onto both lights every frame. The static time flag is true by day: ChangeSun
 * flips it, ChangeLight reads it, and EnemyManager reads it to add enemies at night.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Rendering.Universal;
using DG.Tweening;
using UnityEngine;

public class DayNightCycleManager : MonoBehaviour
{
    /// <summary>
    /// True during the day; it is static so other classes can check it.
    /// </summary>
    public static bool time = true;
    public Light2D Sun;
    public Light2D map;
    public GameObject sun;
    public GameObject player;
    public float cg;
    public float cb;
    public float ca;
    public float ci;
    public float truei;


    void Update()
    {
        // Red is pinned to 1, so when the night tween drives green and blue to 0 the sun turns
        // red.
        Color lc = Sun.color;
        lc.g = cg;
        lc.b = cb;
        lc.a = ca;
        lc.r = 1;
        Sun.intensity = ci;
        Sun.color = lc;
        map.intensity = truei;
    }

    void Start()
    {
        cg = Sun.color.g;
        cb = Sun.color.b;
        ca = Sun.color.a;
        ci = Sun.intensity;
        truei = map.intensity;
        StartCoroutine(MoveSun());
        StartCoroutine(ChangeSun());
        StartCoroutine(ChangeLight());
    }

    public IEnumerator MoveSun()
    {

        // With wavetimes 30 each leg lasts 150 s. The sun rises toward y 300, then sinks toward y
        // 0 and x -2000, waits, jumps to x 2000 and waits again, making a 600 s loop that restarts
        // itself.
        sun.transform.DOMoveY(300, EnemyManager.wavetimes * 5f);
        sun.transform.DOMoveX(0, EnemyManager.wavetimes * 5f);

        yield return new WaitForSeconds(EnemyManager.wavetimes * 5f);
        sun.transform.DOMoveY(0, EnemyManager.wavetimes * 5f);
        sun.transform.DOMoveX(-2000, EnemyManager.wavetimes * 5f);
        yield return new WaitForSeconds(EnemyManager.wavetimes * 5f);
        yield return new WaitForSeconds(EnemyManager.wavetimes * 5f);
        Vector3 pos = sun.transform.position;
        pos.x = 2000;
        sun.transform.position = pos;
        yield return new WaitForSeconds(EnemyManager.wavetimes * 5f);
        StartCoroutine(MoveSun());

    }

    public IEnumerator ChangeSun()
    {
        while(true)
        {
            // The coroutine waits 8 × wavetimes, flips the flag, then waits 2 × wavetimes more, so
            // it flips once every 10 × wavetimes (300 s at 30). That gives two flips per 600 s sun
            // loop.
            yield return new WaitForSeconds(EnemyManager.wavetimes * 8f);
            if (time == true)
            {
                time = false;
                DOTween.To(() => cg, x => cg = x, 0, EnemyManager.wavetimes * 2);
                DOTween.To(() => cb, x => cb = x, 0, EnemyManager.wavetimes * 2);
                DOTween.To(() => ca, x => ca = x, 0, EnemyManager.wavetimes * 3.2f);
                DOTween.To(() => ci, x => ci = x, 3, EnemyManager.wavetimes * 1.5f);


            }
            else if (time == false)
            {
                time = true;
                DOTween.To(() => cg, x => cg = x, 1, EnemyManager.wavetimes * 2);
                DOTween.To(() => cb, x => cb = x, 1, EnemyManager.wavetimes * 2);
                DOTween.To(() => ca, x => ca = x, 1, EnemyManager.wavetimes * 3.2f);
                DOTween.To(() => ci, x => ci = x, 0.5f, EnemyManager.wavetimes * 1.5f);

            }
            yield return new WaitForSeconds(EnemyManager.wavetimes * 2);

        }
    }

    public IEnumerator ChangeLight()
    {
        while(true)
        {
            // This uses the same 10 × wavetimes period, but one wavetimes after ChangeSun's flip.
            // It therefore reads the already flipped flag and dims the map light to 0.1 at night
            // or raises it to 0.6 by day.
            yield return new WaitForSeconds(EnemyManager.wavetimes * 9);
            if (time == false)
            {
                DOTween.To(() => truei, x => truei = x, 0.1f, EnemyManager.wavetimes * 2);
            }
            else
            {
                DOTween.To(() => truei, x => truei = x, 0.6f, EnemyManager.wavetimes * 2);
            }

            yield return new WaitForSeconds(EnemyManager.wavetimes);
        }
    }
}
