/*
 * A settings panel with five toggle buttons: music, sound effects, notifications, snow and
 * vibrations. Each click flips the flag in DataManager's OptionsData, saves the options and
 * refreshes that button. Music and sound effects also ask Options to apply the change. OnEnable
 * refreshes every button from the stored data each time the panel is enabled.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SettingsPanel : MonoBehaviour
{
	public Button music_btn;
	public Button sfx_btn;
	public Button notif_btn;
	public Button snow_btn;
	
	public Button vibrations_btn;

	void Start()
	{
		// Buttons are wired once in Start, while their look is refreshed in OnEnable and after
		// each toggle.
		music_btn.GetComponent<Button>().onClick.AddListener(ChangeMusic);
		sfx_btn.GetComponent<Button>().onClick.AddListener(ChangeSFX);
		notif_btn.GetComponent<Button>().onClick.AddListener(ChangeNotif);
		snow_btn.GetComponent<Button>().onClick.AddListener(ChangeSnow);
		
		vibrations_btn.GetComponent<Button>().onClick.AddListener(ChangeVibrations);
	}

	private void OnEnable()
	{
		SetMusicButton();
		SetSFXButton();
		SetNotifButton();
		SetSnowButton();
		
		SetVibrationsButton();
	}

	void ChangeMusic()
	{
		// Each toggle negates the stored flag, then saves it, so repeated clicks alternate between
		// on and off.
		DataManager.Instance.OptionsData.SetMusic(!DataManager.Instance.OptionsData.IsMusicActive());
		DataManager.Instance.SaveOptionsData();
		FindObjectOfType<Options>().SetMusic();

		SetMusicButton();
	}

	void ChangeSFX()
	{
		DataManager.Instance.OptionsData.SetSFX(!DataManager.Instance.OptionsData.IsSFXActive());
		DataManager.Instance.SaveOptionsData();
		FindObjectOfType<Options>().SetSFX();

		SetSFXButton();
	}

	void ChangeNotif()
	{
		DataManager.Instance.OptionsData.SetNotif(!DataManager.Instance.OptionsData.IsNotifActive());
		DataManager.Instance.SaveOptionsData();

		SetNotifButton();
	}

	void ChangeSnow()
	{
		DataManager.Instance.OptionsData.SetSnow(!DataManager.Instance.OptionsData.IsSnowActive());
		DataManager.Instance.SaveOptionsData();

		SetSnowButton();
	}

    void ChangeVibrations()
    {
	    DataManager.Instance.OptionsData.SetVibrations(!DataManager.Instance.OptionsData.IsVibrationActive());
	    DataManager.Instance.SaveOptionsData();

	    SetVibrationsButton();
    }

    void SetMusicButton()
	{
		// The button's first child acts as an off marker: it is hidden while the option is on and
		// shown while it is off.
		if(DataManager.Instance.OptionsData.IsMusicActive())
			music_btn.transform.GetChild(0).gameObject.SetActive(false);
		else
			music_btn.transform.GetChild(0).gameObject.SetActive(true);
	}

	void SetSFXButton()
	{
		if(DataManager.Instance.OptionsData.IsSFXActive())
			sfx_btn.transform.GetChild(0).gameObject.SetActive(false);
		else
			sfx_btn.transform.GetChild(0).gameObject.SetActive(true);
	}

	void SetNotifButton()
	{
		if(DataManager.Instance.OptionsData.IsNotifActive())
			notif_btn.transform.GetChild(0).gameObject.SetActive(false);
		else
			notif_btn.transform.GetChild(0).gameObject.SetActive(true);
	}

	void SetSnowButton()
	{
		if(DataManager.Instance.OptionsData.IsSnowActive())
			snow_btn.transform.GetChild(0).gameObject.SetActive(false);
		else
			snow_btn.transform.GetChild(0).gameObject.SetActive(true);
	}


	void SetVibrationsButton()
    {
	    if(DataManager.Instance.OptionsData.IsVibrationActive())
	    {
		    vibrations_btn.transform.GetChild(0).gameObject.SetActive(false);
	    }
	    else
	    {
		    vibrations_btn.transform.GetChild(0).gameObject.SetActive(true);
	    }
	    
	    // Besides updating the marker, vibrations also copy the stored flag into the static
	    // Vibrations.active. This happens on each toggle and each time the panel is enabled.
	    Vibrations.active = DataManager.Instance.OptionsData.IsVibrationActive();
    }
}
