/*
 * Plays one-shot sound effects by cloning a prefab AudioSource at a given position. Each clone is
 * destroyed once its clip has had time to finish.
 */
using UnityEngine;

public class SoundFXManager : MonoBehaviour
{
    public static SoundFXManager instance;
    [SerializeField] private AudioSource soundFXObject;

    private void Awake()
    {
        // Only the first instance becomes the shared one; later instances leave it in place.
        if(instance == null)
        {
            instance = this;
        }
    }

    public void PlaySoundFXClip(AudioClip audioclip, Transform spawn, float volume)
    {
        AudioSource audioSource = Instantiate(soundFXObject, spawn.position, Quaternion.identity);

        audioSource.clip = audioclip;
        audioSource.volume = volume;
        audioSource.Play();
        float length = audioSource.clip.length;
        Destroy(audioSource.gameObject, length);
    }
}
