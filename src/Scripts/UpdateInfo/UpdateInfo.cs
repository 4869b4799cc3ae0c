/*
 * Each call flips the UpIn panel between shown and hidden, so a single button both opens and
 * closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateInfo : MonoBehaviour
{
    public GameObject UpIn;

    public void ShowUpdateInfo()
    {
        if (UpIn.activeSelf == false)
        {
            UpIn.SetActive(true);
        }
        else
        {
            UpIn.SetActive(false);
        }
    }
}
