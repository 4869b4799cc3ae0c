/*
 * Loading screen: waits a random 1.2 to 1.8 s, 0.6 s less in low quality mode, then loads the
 * Battle1 scene. Meanwhile a second coroutine cycles the dots on the loading text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using TMPro;

public class LoadManager : MonoBehaviour
{
    public TMP_Text Loading;
    private void Start()
    {
        StartCoroutine(LoadGame());
        StartCoroutine(ModifyText());

    }

    public IEnumerator LoadGame()
    {
        float WaitTime = Random.Range(1.2f, 1.8f);
        if (NewGameButtons.LowQuality)
        {
            WaitTime -= 0.6f;
        }

        yield return new WaitForSeconds(WaitTime);

        SceneManager.LoadScene("Battle1");
    }

    public IEnumerator ModifyText()
    {
        float waitTime = 0.18f;
        // Ten rounds of three 0.18 s steps would take 5.4 s, longer than the longest load wait.
        int i = 0;
        while (i < 10)
        {
            yield return new WaitForSeconds(waitTime);
            Loading.SetText("Loading..");
            yield return new WaitForSeconds(waitTime);
            Loading.SetText("Loading...");
            yield return new WaitForSeconds(waitTime);
            Loading.SetText("Loading.");

            i++;
        }
    }
}
