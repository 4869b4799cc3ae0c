/*
 * Holds the handlers for menu buttons: scene loads, quitting, opening external pages and wiping
 * saved settings. The two loads that lead toward a new run first call Upgrading.Reset_Abilities.
 * ResetALL clears every PlayerPrefs key and then writes back only the default "Classic" red
 * colour.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BaseButtons : MonoBehaviour
{
    public void LoadMainScreen()
    {
        // Abilities are reset before leaving, so the next run does not inherit upgrades from this
        // one.
        Upgrading.Reset_Abilities();
        SceneManager.LoadScene("Main Screen");
    }
    public void LoadCustomizer()
    {
        SceneManager.LoadScene("Customize");
    }
    public void LoadGameSettings()
    {
        Upgrading.Reset_Abilities();
        SceneManager.LoadScene("NewGame");
    }
    public void LoadCredits()
    {
        SceneManager.LoadScene("Credits");
    }
    public void ExitGame()
    {
        // Application.Quit has no effect inside the editor; it only closes a built player.
        Application.Quit();
    }
    public void OpenWell()
    {
        Application.OpenURL("https://studio.example/");
    }
    public void OpenInsta()
    {
        Application.OpenURL("https://www.instagram.com/examplestudio/");
    }
    public void OpenItch()
    {
        Application.OpenURL("https://developer.example/pixel-bandit");
    }
    public void OpenDiscord()
    {
        Application.OpenURL("https://discord.com/invite/example");
    }
    public void OpenGitHubProject()
    {
        Application.OpenURL("https://github.com/example-developer/pixel-bandit");
    }
    public void OpenGitHubProfile()
    {
        Application.OpenURL("https://github.com/example-developer");
    }

    public void ResetALL()
    {
        // After this the face keys are gone, so MallowFace reads 0 and keeps its current sprite
        // until FaceChanger.Start writes face 1 and "Neutral" back.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetFloat("MallowColorR", 1.0f); //255
        PlayerPrefs.SetFloat("MallowColorG", 0f);   //0
        PlayerPrefs.SetFloat("MallowColorB", 0f);   //0
        PlayerPrefs.SetString("MallowColor", "Classic");
    }
}
