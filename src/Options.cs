/*
 * Applies the saved music and sound-effect switches to the audio mixer at start, and again
 * whenever these methods are called after a change.
 */
using UnityEngine;
using UnityEngine.Audio;

public class Options : MonoBehaviour
{
    public AudioMixer audioMixer;

	void Start ()
    {
        this.SetMusic();
        this.SetSFX();
	}

    public void SetMusic()
    {
        if (DataManager.Instance.OptionsData.IsMusicActive())
        {
           // The exposed mixer parameters are in decibels: -15 when music is on, -10 when effects
           // are on, and -80, the mixer's floor, when either is off.
           audioMixer.SetFloat("musicVolume", -15);
        }else
        {
           audioMixer.SetFloat("musicVolume", -80);
        }
    }

    public void SetSFX()
    {
        if (DataManager.Instance.OptionsData.IsSFXActive())
        {
           audioMixer.SetFloat("sfxVolume", -10);
        }else
        {
            audioMixer.SetFloat("sfxVolume", -80);
        }
    }
}
