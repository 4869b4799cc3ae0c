/*
 * At Start, sets the text to "V" followed by the application version and " Alpha".
 */
using TMPro;
using UnityEngine;

public class VersionInfo : MonoBehaviour
{
    public TMP_Text Version;

    private void Start()
    {
        Version.SetText("V" + Application.version + " Alpha");
    }

}
