/*
 * Each frame shows the saved best time and wave count from PlayerPrefs, with singular or plural
 * units. The text is only written once a game has been started this session.
 */
using TMPro;
using UnityEngine;

public class highscore : MonoBehaviour
{
    public TMP_Text hiscore;

    void Update()
    {
        // GetInt returns 0 for a missing key, so with no saved record both values are 0 and read
        // as "0 seconds and 0 waves".
        int waves = PlayerPrefs.GetInt("highscore");
        int seconds = PlayerPrefs.GetInt("hightime");

        // plays is a static counter raised by NewGameButtons.StartGame, so it starts at 0 on every
        // launch even if a record is saved.
        if (NewGameButtons.plays > 0) //The player must play at least one silver mallow to see its stats
        {
            string wavestring = string.Empty;
            string timestring = string.Empty;


            // Only exactly 1 takes the singular form; 0 and every other value use "waves".
            if (waves != 1)
            {
                wavestring = "waves";
            }
            else
            {
                wavestring = "wave";
            }

            if (seconds != 1)
            {
                timestring = "seconds";
            }
            else
            {
                timestring = "second";
            }

            hiscore.SetText("High Score:  " + 
                seconds.ToString() + " " + timestring + " and " + Mathf.Max(0, waves).ToString() + " " + wavestring);
        }
        
    }
}
