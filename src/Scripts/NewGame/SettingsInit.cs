/*
 * Static defaults for quality, difficulty and speed, separate from the same-named fields in
 * NewGameButtons.
 */
using UnityEngine;

public class SettingsInit : MonoBehaviour
{
    //Basic settings
    public static bool LowQuality = false;
    public static float difficulty = 2f;
    public static float speed = 3f;
}
