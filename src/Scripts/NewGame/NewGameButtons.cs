/*
 * Holds the new-game choices in static fields so they survive scene loads: map, quality, speed and
 * the play counter. The UI buttons call the Select methods to set them, and Update moves each
 * selector highlight to the chosen option every frame. A speed choice also sets
 * EnemyManager.wavetimes: fast is 2 with 20, medium is 3 with 30 and slow is 4 with 40. StartGame
 * is static, so it can also be called without an instance.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NewGameButtons : MonoBehaviour
{
    /// <summary>
    /// Read by highscore to decide whether to show the saved record. Static, so it resets to 0 on
    /// each launch.
    /// </summary>
    public static int plays = 0;
    /// <summary>
    /// Read by OnLowQuality, which deactivates its objects at Start when this is true.
    /// </summary>
    public static bool LowQuality = false;
    public static int map_type = 0; //0 = Green ; 1 = White

    //Difficult and speed
    public static float speed = 3f;
    public RectTransform Select_Speed;

    public RectTransform Select_Quality;
    public RectTransform Select_Map;

    //Speed update on selection
    void Update()
    {
        // Exact float comparison is reliable here because speed is only ever assigned the literals
        // 2, 3 or 4. Any value other than 2 or 3 places the highlight on the slow option.
        if (speed == 2f)
        {
            Select_Speed.anchoredPosition = new Vector3(160, -50, 0);
            Select_Speed.localScale = new Vector3(1, 1, 1);
        }
        else if (speed == 3f)
        {
            Select_Speed.anchoredPosition = new Vector3(60, -50, 0);
            // The medium highlight is also stretched to 1.4 in x, while the other two use a scale
            // of 1.
            Select_Speed.localScale = new Vector3(1.4f, 1, 1);
        }
        else
        {
            Select_Speed.anchoredPosition = new Vector3(-40, -50, 0);
            Select_Speed.localScale = new Vector3(1, 1, 1);
        }


        //Graphics update on selection
        if (LowQuality == false)
        {
            Select_Quality.anchoredPosition = new Vector3(60, -50, 0);
        }
        else
        {
            Select_Quality.anchoredPosition = new Vector3(-40, -50, 0);
        }

        //MapUpdate
        if(map_type == 1)
        {
            Select_Map.anchoredPosition = new Vector3(60, -50, 0);
        }
        else
        {
            Select_Map.anchoredPosition = new Vector3(-40, -50, 0);
        }

    }

    void Start()
    {

    }

    //Used to: restart everything to 0, load the next scene
    public static void StartGame() 
    {
        // Increased before the scene load, so the counter already includes the run that is
        // starting.
        plays++;
        Upgrading.Reset_Abilities();
        // Abilities are reset before loading, so the run starts without earlier upgrades.
        SceneManager.LoadScene("Loading");
    }
    //Change the map
    public void SelectMap_Grass()
    {
        map_type = 0;
    }

    public void SelectMap_Snow()
    {
        map_type = 1;
    }

    //Graphiccs
    public void SelectQuality_high()
    {
        LowQuality = false;
    }

    public void SelectQuality_low()
    {
        LowQuality = true;
    }

    //Settings

    public void SelectSpeed_fast()
    {
        EnemyManager.wavetimes = 20;
        speed = 2f;
    }

    public void SelectSpeed_medium()
    {
        EnemyManager.wavetimes = 30;
        speed = 3f;
    }

    public void SelectSpeed_slow()
    {
        EnemyManager.wavetimes = 40;
        speed = 4f;
    }


}
