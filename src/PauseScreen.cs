/*
 * Pause panel with the same three-state audio toggle as the options panel. It reads and writes the
 * same "AudioState" key, so both panels share one mode. It also has a way back to the menu scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PauseScreen : MonoBehaviour 
{
	public Image audioIcon;
	
	public Sprite allSoundsSpr;
	public Sprite noMusicSpr;
	public Sprite noneSpr;
	
	// Use this for initialization
	void Start () 
	{
		
	}

	void OnEnable()
	{
		string state = PlayerPrefs.GetString ("AudioState");
		
		// An unknown or empty state leaves the icon as it was set up in the scene.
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
	
	public void ToggleAudio()
	{
		string state = PlayerPrefs.GetString ("AudioState");
		
		// Each press goes one step along ALL SOUNDS, NO MUSIC, NONE; an unset key never enters the
		// cycle.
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

	public void ReturnToMenu()
	{
        // Time.timeScale is global and survives LoadScene, so the menu would otherwise run at
        // whatever scale it was left at.
        Time.timeScale = 1f;
		SceneManager.LoadScene ("Menu");
	}

	// Update is called once per frame
	void Update () 
	{
	
	}
}
