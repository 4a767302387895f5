/*
 * Shows and cycles a three-state audio mode stored as a string under "AudioState" in PlayerPrefs.
 * OnEnable reads the mode to pick the icon. ToggleAudio advances it and mutes or unmutes
 * AudioManager channels to match. The language button is passed straight to LocalizationManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsScreen : MonoBehaviour 
{
	public Image audioIcon;

	public Sprite allSoundsSpr;
	public Sprite noMusicSpr;
	public Sprite noneSpr;

	void OnEnable()
	{
		string state = PlayerPrefs.GetString ("AudioState");

		switch (state) 
		{
		case "ALL SOUNDS":
			audioIcon.sprite = allSoundsSpr;
			break;
		case "NO MUSIC":
			audioIcon.sprite = noMusicSpr;
			break;
		case "NONE":
			audioIcon.sprite = noneSpr;
			break;
		default:
			break;
		}
	}

	// Use this for initialization
	void Start () 
	{
		
	}
	
	public void ToggleAudio()
	{
		string state = PlayerPrefs.GetString ("AudioState");

		// ALL SOUNDS mutes channel 1 and becomes NO MUSIC, NO MUSIC mutes channel 2 and becomes
		// NONE, and NONE unmutes both and returns to ALL SOUNDS. Any other stored value, including
		// empty when the key is unset, changes nothing.
		switch (state) 
		{
		case "ALL SOUNDS":
			AudioManager.SharedInstance.MuteChannel (1);
			PlayerPrefs.SetString("AudioState","NO MUSIC");
			audioIcon.sprite = noMusicSpr;
			break;
		case "NO MUSIC":
			AudioManager.SharedInstance.MuteChannel (2);
			PlayerPrefs.SetString("AudioState","NONE");
			audioIcon.sprite = noneSpr;
			break;
		case "NONE":
			AudioManager.SharedInstance.UnMuteChannel (1, 1f);
			AudioManager.SharedInstance.UnMuteChannel (2, 1f);
			PlayerPrefs.SetString("AudioState","ALL SOUNDS");
			audioIcon.sprite = allSoundsSpr;
			break;
		default:
			break;
		}
	}

	public void ToggleLanguage()
	{
        LocalizationManager.SharedInstance.ChangeLanguage();
	}

	// Update is called once per frame
	void Update () 
	{
	
	}
}
