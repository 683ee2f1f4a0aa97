/*
 * Static access to one AudioSource, so any code can play a clip through PlayOneShot.
 */
using UnityEngine;

public class SFX : MonoBehaviour
{
    public static SFX Instance;
    public AudioSource audioSource;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    public void PlayOneShot(AudioClip clip)
    {
        this.audioSource.PlayOneShot(clip);
    }
}
