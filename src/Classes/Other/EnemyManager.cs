/*
 * Spawns waves of enemies on a timer. Start hides the broccoli, tofu and carrot template objects,
 * which are later cloned and activated, and fades in the preparation message. Update polls
 * TimeManager.ActualTime and, each time it reaches addtime, starts Wave1, which clones templates
 * chosen by EnemyType at points from EnemyPos. The static waves and wavetimes are shared with
 * other classes; DayNightCycleManager times its whole cycle from wavetimes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System;

public class EnemyManager : MonoBehaviour
{
    public GameObject player;
    public GameObject broccoli;
    public GameObject tofu;
    public GameObject carrot;
    public TMP_Text wavedisplay;
    public static int waves = 0;
    /// <summary>
    /// Seconds between waves, and also the time at which the first wave starts.
    /// </summary>
    public static int wavetimes = 30;
    bool DidTutorialEnd = false;
    public int enemies;
    /// <summary>
    /// The next ActualTime at which a wave starts; it begins at wavetimes and rises by wavetimes
    /// each wave.
    /// </summary>
    private int addtime;
    /// <summary>
    /// Rebuilt on every EnemyType call; holds (chance, template) pairs.
    /// </summary>
    public List<Tuple<float, GameObject>> EnemyChances = new List<Tuple<float, GameObject>>();
    
    GameObject ist;

    
    public void Start()
    {
        addtime = wavetimes;

        broccoli.SetActive(false);
        tofu.SetActive(false);
        carrot.SetActive(false);
        wavedisplay.SetText(String.Empty);
        
        enemies = 5;

        StartCoroutine(DisplayWave());
    }

    public IEnumerator DisplayWave()
    {
        yield return new WaitForSeconds(2);
        Color TextColor = wavedisplay.faceColor;

        TextColor.a = 0;

        wavedisplay.faceColor = TextColor;
        
        wavedisplay.SetText("You have " + wavetimes + " seconds to prepare!");

        // Eleven pulses between 0.25 and full alpha in 0.01 steps, then a fade to 0. The first
        // pulse starts from 0 because alpha was just cleared.
        for (int i = 0; i < 11; i++)
        {
            while (TextColor.a < 1f)
            {
                TextColor.a += 0.01f;
                wavedisplay.faceColor = TextColor;
                yield return new WaitForSeconds(0.008f);
            }
            while (TextColor.a > 0.25f)
            {
                TextColor.a -= 0.01f;
                wavedisplay.faceColor = TextColor;
                yield return new WaitForSeconds(0.008f);
            }
            
        }
        while (TextColor.a > 0)
        {
            TextColor.a -= 0.01f;            
            wavedisplay.faceColor = TextColor;
            yield return new WaitForSeconds(0.008f);
        }

        TextColor.a = 0;
        wavedisplay.faceColor = TextColor;
    }

    public IEnumerator FlickWaves()
    {
        Color TextColor = wavedisplay.faceColor;
        // The same pulse as DisplayWave, but six times, starting from whatever alpha the text has
        // now.
        for (int i = 0; i < 6; i++)
        {
            while (TextColor.a < 1f)
            {
                TextColor.a += 0.01f;
                wavedisplay.faceColor = TextColor;
                yield return new WaitForSeconds(0.008f);
            }
            while (TextColor.a > 0.25f)
            {
                TextColor.a -= 0.01f;
                wavedisplay.faceColor = TextColor;
                yield return new WaitForSeconds(0.008f);
            }

        }
        while (TextColor.a > 0)
        {
            TextColor.a -= 0.01f;
            wavedisplay.faceColor = TextColor;
            yield return new WaitForSeconds(0.008f);
        }
    }

    public void Update()
    {
        
        if (DidTutorialEnd && Movement.Is_dead == false)
        {
            wavedisplay.SetText("Wave " + waves);
        }
        // On death the wave text is held fully visible every frame, overriding any fade that is
        // running.
        if (Movement.Is_dead == true)
        {
            Color TextColor = wavedisplay.faceColor;
            TextColor.a = 1;
            wavedisplay.faceColor = TextColor;
            
        }
        if (TimeManager.ActualTime == addtime)
        {
            StartCoroutine(FlickWaves());
            DidTutorialEnd = true;
            // Raising addtime at once makes the equality hold for a single frame. So only one wave
            // starts per threshold, even though ActualTime stays on that second for many frames.
            addtime += wavetimes;
            StartCoroutine(Wave1());

        }

        

    }

    private IEnumerator Wave1()
    {
        
        // First day wave, worked through: enemies becomes 10, and eight rounds (times 7 down to 0)
        // of 10/10 = 1 spawn leave 2. final_enemies is then 4, which spawns 3 because k starts at
        // 1 and stops below it. Add (1+20)/20 = 1 carrot for 12 in all, or 15 at night.
        waves++;
        enemies += 5;
        // The cap limits each round to at most 15 spawns.
        if (enemies > 150)
        {
            enemies = 150;
        }
        int enemies_left = enemies;
        float times = 7f;
        while (times >= 0)
        {
            times--;
            // enemies / 10 per round over eight rounds takes about 80% of the wave; the remainder
            // plus two goes into the final burst.
            int enemy_tick = enemies / 10;
            enemies_left -= enemy_tick;
            for (int k = 1; k <= enemy_tick; k++)
            {
                ist = Instantiate(EnemyType(), EnemyPos(), player.transform.rotation);
                ist.SetActive(true);
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForSeconds(2f);
        }
        yield return new WaitForSeconds(3f);
        int final_enemies = enemies_left+2;
        if (!DayNightCycleManager.time)
        {
            final_enemies += 3;
        }
        for (int k = 1; k < final_enemies; k++)
        {
            ist = Instantiate(EnemyType(), EnemyPos(), player.transform.rotation);
            ist.SetActive(true);
            yield return new WaitForSeconds(0.005f);
        }
        yield return new WaitForSeconds(0.5f);
        // One carrot per wave until wave 20, two from wave 20, and three from wave 40.
        for (int k = 1; k <= (waves+20)/20; k++)
        {
            ist = Instantiate(carrot, EnemyPos(), player.transform.rotation);
            ist.SetActive(true);
            yield return new WaitForSeconds(0.005f);

        }
    }

    private Vector3 EnemyPos()
    {
        // Starting at the player's own position forces at least one roll. Rolls repeat within ±52
        // by ±36 of the player until the point is at least 25 units away.
        Vector3 pos = new Vector3(player.transform.position.x, player.transform.position.y, 0);
        while(Vector3.Distance(player.transform.position, pos) < 25)
        {
            float x_k = UnityEngine.Random.Range(-52f, 52f);
            float y_k = UnityEngine.Random.Range(-36f, 36f);

            pos.x = x_k + player.transform.position.x;
            pos.y = y_k + player.transform.position.y;
        }
        return pos;
    }


    private GameObject EnemyType()
    {
        // The two chances total 100 at every wave (10 + 90 once waves passes 45), and the integer
        // roll runs from 1 to 100, so the cumulative loop always returns a template. At wave 10,
        // for example, broccoli's 20 sorts first: rolls 1–20 give broccoli and 21–100 give tofu.
        float TofuCh = Mathf.Max(100-(waves*2), 10);
        float BroochCh = Mathf.Min(waves*2, 90);

        if (EnemyChances.Count > 0)
        {
            EnemyChances.Clear();
        }
        EnemyChances.Add(Tuple.Create(TofuCh, tofu));
        EnemyChances.Add(Tuple.Create(BroochCh, broccoli));
        EnemyChances.Sort((p, q) => p.Item1.CompareTo(q.Item1));


        float randomizer = UnityEngine.Random.Range(1, 101);
        float lastele = 0;

        for (int i=0; i<EnemyChances.Count; i++)
        {
            lastele += EnemyChances[i].Item1;
            if (randomizer <= lastele)
            {
                return EnemyChances[i].Item2;

            }
        }
        Debug.Log((randomizer + 10) + lastele);
        return null;
    }
    
}
