/*
 * Forwards UI levels to three exposed AudioMixer parameters by name. The names must match those
 * exposed in the mixer asset, and each level is passed on unchanged.
 */
using UnityEngine.Audio;

using UnityEngine;

public class SoundMixerManager : MonoBehaviour
{
    [SerializeField] private AudioMixer audioMixer;

    public void SetMasterVolume(float level)
    {
        audioMixer.SetFloat("MasterVolume", level);
    }

    public void SetSoundFXVolume(float level)
    {
        audioMixer.SetFloat("SoundFxVolume", level);
    }

    public void SetMusicVolume(float level)
    {
        audioMixer.SetFloat("MusicVolume", level);
    }
}
