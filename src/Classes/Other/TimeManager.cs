/*
 * Counts elapsed play time while the player is alive and shows its whole seconds. ActualTime is
 * the value EnemyManager polls to start waves.
 */
using UnityEngine;
using TMPro;

public class TimeManager : MonoBehaviour
{

    /// <summary>
    /// Starting at 0.5 makes the truncated ActualTime turn to 1 after half a second, so it shows
    /// elapsed time rounded to the nearest second.
    /// </summary>
    public static float time = 0.5f;
    public static int ActualTime;
    public TMP_Text TimeDisplay;
    bool IsAlive = true;

    public void Start()
    {
        StartTimer();
      
    }

    public void Update()
    {
        DisplayTime();
        if (IsAlive == true)
        {
            StartTimer();
        }
        // Once health reaches 0 the clock stops for good.
        if (Movement.health <= 0)
        {
            IsAlive = false;
           
        }



    }

    public void DisplayTime()
    {
        ActualTime = (int)time;


        TimeDisplay.SetText(ActualTime.ToString());
    }


    public void StartTimer()
    {
        time += Time.deltaTime;
    }
}
