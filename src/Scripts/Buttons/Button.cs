using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Button : MonoBehaviour
{
    public GameObject FullStats;
    public GameObject PauseAura;
    public GameObject BackroundBlack;
    public TMP_Text survived;
    public AudioClip Select;
    public AudioClip Unpause;
    bool IsPaused;

    public void Start()
    {
        FullStats.SetActive(false);
        PauseAura.SetActive(false);
    }

    /// <summary>
    /// The text is rebuilt every frame, so it always matches the live counters.
    /// </summary>
    public void Update()
    {

        
        //Get the time seconds and wave variables

        string seconds = string.Empty;
        string waves = string.Empty;

        // The shown count is waves minus one, so the singular applies when waves is 2, which
        // displays "1 wave".
        if(EnemyManager.waves != 2)
        {
            waves = "waves";
        }
        else
        {
            waves = "wave";
        }

        // Singular only at exactly 1 second.
        if(TimeManager.ActualTime != 1)
        {
            seconds = "seconds";
        }
        else
        {
            seconds = "second";
        }

        //This part is for the showing stats when leaving the game
        survived.SetText("High Score: " + 
            TimeManager.ActualTime.ToString() + " " + seconds +" and " 
            + Mathf.Max(0 , EnemyManager.waves - 1).ToString() + " " + waves);
        //Ending of showing stats part

    }

    /// <summary>
    /// Each click flips the stats panel between shown and hidden.
    /// </summary>
    public void ToggleInfo()
    {
        //Enable or disable tha stats logic in orther to be showed
        if (FullStats.activeSelf == false)
        {
            FullStats.SetActive(true);
        }
        else
        {
            FullStats.SetActive(false);
        }
    }

    public void CloseGame()
    {
        Time.timeScale = 1; //Return to normal time scale in order to load the scene faster
        SceneManager.LoadScene("Main Screen");
    }

    /// <summary>
    /// IsPaused must stay in step with timeScale, or the next click toggles the wrong way.
    /// </summary>
    public void PauseGame() //Play and Pause the game
    {
        if (IsPaused == false)
        {

            SoundFXManager.instance.PlaySoundFXClip(Select, transform, 0.5f);
            // This also stalls WaitForSeconds coroutines, which run on scaled time.
            Time.timeScale = 0; //Set time scale 0 to freeze the game
            IsPaused = true;
            PauseAura.SetActive(true); //Make the pause menu logic active
            BackroundBlack.SetActive(true); //Make the background black active
        }
        else
        {
            SoundFXManager.instance.PlaySoundFXClip(Unpause, transform, 0.5f);
            Time.timeScale = 1; //Restore the time scale back to normal
            IsPaused = false;
            PauseAura.SetActive(false);
            BackroundBlack.SetActive(false);
        }
    }

}
