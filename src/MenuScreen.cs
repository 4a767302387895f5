/*
 * Runs the main menu, where buttons open overlay panels and the shared _canChoose flag blocks any
 * other button until a panel's close animation ends and its Deactivate callback clears the lock.
 * Starting a game either fades the music and loads the game scene, or, while that mode's tutorial
 * flag is not 1, shows a help intro and loads the intro scene. In that case it records the calling
 * scene under "IntroBackScene". Awake reads that key on the next menu load: "Menu" keeps introBack
 * visible once and resets the key to "None". Escape closes the open panel or asks to exit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Vuforia;

public class MenuScreen : MonoBehaviour
{
    public GameObject gameModeScreen;
    public GameObject helpIntroScreen;
    public GameObject helpIntroNoARScreen;
    public GameObject introBack;
    public GameObject infoScreen;
    public GameObject optionsScreen;
    public GameObject exitScreen;

    /// <summary>
    /// Cleared when a panel opens and set again only by the Deactivate callbacks, so the guarded
    /// buttons do nothing while a panel is up.
    /// </summary>
    private bool _canChoose = true;
    /// <summary>
    /// Set by GoToARGame or GoToNormalGame before the delayed DelayAndGoGame call reads it.
    /// </summary>
    private string _sceneName = string.Empty;
	
    void Awake()
    {
        // A missing key gives an empty string, which hides introBack like any value other than
        // "Menu".
        string from = PlayerPrefs.GetString("IntroBackScene");

        if( from == "Menu" )
            PlayerPrefs.SetString("IntroBackScene","None");
        else
            introBack.SetActive(false);
    }

	void Start ()
    {
		_canChoose = true;

        // Reloading the menu does not restart the track if it is already the clip on loop channel
        // 1.
        if (AudioManager.SharedInstance.loopSource1.clip.name != "BGM_Menu")
            AudioManager.SharedInstance.PlayLoopedClip("BGM_Menu", 1, 1f, true);

        // Only the AR key is checked, but both flags are seeded at 0; the game buttons treat
        // anything but 1 as tutorial not yet seen.
        if( !PlayerPrefs.HasKey("FirstTutorialAR") )
        {
            PlayerPrefs.SetInt("FirstTutorialAR",0);
            PlayerPrefs.SetInt("FirstTutorialNoAR",0);
        }
	}

	public void GoPlay()
	{
		if (!_canChoose) return;

		_canChoose = false;
		gameModeScreen.SetActive (true);
	}

	public void GoHelp()
	{
		if (!_canChoose) return;

		_canChoose = false;
        helpIntroScreen.SetActive(true);
        PlayerPrefs.SetString("IntroBackScene", "Menu");
        
        // The 1 second delay lets helpIntroScreen show before the scene switch.
        Invoke("JumpToHelp", 1f);
	}

    private void JumpToHelp()
    {
        SceneManager.LoadScene("Intro");
    }

    private void JumpToHelpNoAR()
    {
        SceneManager.LoadScene("IntroNoAR");
    }

	public void GoInfo()
	{
		if (!_canChoose) return;
		
		_canChoose = false;
		infoScreen.SetActive (true);
	}

	public void CloseInfo()
	{
		// DeactivateInfo runs 1 second later to hide the panel and unlock the menu, so the close
		// clip must finish within that delay.
		infoScreen.GetComponent<Animator>().SetTrigger ("CloseScreen");
		Invoke ("DeactivateInfo",1f);
	}

	private void DeactivateInfo()
	{
		infoScreen.SetActive (false);
		_canChoose = true;
	}

	public void CloseGameMode()
	{
		gameModeScreen.GetComponent<Animator>().SetTrigger ("CloseGameMode");
		Invoke ("DeactivateGameMode",1f);
	}

	private void DeactivateGameMode()
	{
		gameModeScreen.SetActive (false);
		_canChoose = true;
	}

	public void OpenOptionsScreen()
	{
		if (!_canChoose) return;
		
		_canChoose = false;
		optionsScreen.SetActive (true);
	}

	public void CloseOptionsScreen()
	{
		optionsScreen.GetComponent<Animator>().SetTrigger ("CloseScreen");
		Invoke ("DeactivateOptions",1f);
	}
	
	private void DeactivateOptions()
	{
		optionsScreen.SetActive (false);
		_canChoose = true;
	}

	public void OpenExitScreen()
	{
		if (!_canChoose) return;
		
		_canChoose = false;
		exitScreen.SetActive (true);
	}

	public void ExitApp()
	{
		Application.Quit ();
	}

	public void CloseExitScreen()
	{
		exitScreen.GetComponent<Animator>().SetTrigger ("CloseScreen");
		Invoke ("DeactivateExit",1f);
	}
	
	private void DeactivateExit()
	{
		exitScreen.SetActive (false);
		_canChoose = true;
	}

	public void Go5SEISWeb()
	{
		Application.OpenURL ("http://www.dorvilin.example/");
	}

    public void GoPdfDownload()
    {
        Application.OpenURL(LocalizationManager.SharedInstance.GetLocalizedString("PDFUrl"));
    }

	public void GoToARGame()
	{
		_sceneName = "Game";

        int firstTutorial = PlayerPrefs.GetInt("FirstTutorialAR");

        // 1 means the AR tutorial was seen: fade channel 1 and load "Game" after 1 second;
        // otherwise show the help intro, store "Game" under IntroBackScene and load "Intro".
        if (firstTutorial == 1)
        {
            AudioManager.SharedInstance.FadeOutChannel(1);
            Invoke("DelayAndGoGame", 1f);
        }
        else
        {
            helpIntroScreen.SetActive(true);
            PlayerPrefs.SetString("IntroBackScene", _sceneName);
            Invoke("JumpToHelp", 1f);
        }   
	}

	public void GoToNormalGame()
	{
		_sceneName = "NoARGame";

        int firstTutorial = PlayerPrefs.GetInt("FirstTutorialNoAR");

        // Same flow as GoToARGame, using the NoAR flag, panel and intro scene.
        if (firstTutorial == 1)
        {
            AudioManager.SharedInstance.FadeOutChannel(1);
            Invoke("DelayAndGoGame", 1f);
        }
        else
        {
            helpIntroNoARScreen.SetActive(true);
            PlayerPrefs.SetString("IntroBackScene", _sceneName);
            Invoke("JumpToHelpNoAR", 1f);
        }   
	}

    private void DelayAndGoGame()
    {
        SceneManager.LoadScene(_sceneName);
    }

	void Update () {
		// Checks info, then game mode, then exit. With none of them open it calls OpenExitScreen,
		// whose lock check makes the key do nothing while the options panel is up.
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			if (infoScreen.activeSelf) {
				CloseInfo();
			}
			else if (gameModeScreen.activeSelf)
			{
				CloseGameMode();
			}
			else if (exitScreen.activeSelf)
			{
				CloseExitScreen();
			}
			else
			{
				OpenExitScreen();
			}
		}
	}
}
