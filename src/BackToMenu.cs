using UnityEngine;
using UnityEngine.SceneManagement;

public class BackToMenu : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    public void GameTransitionAudio()
    {
        string scene = PlayerPrefs.GetString("IntroBackScene");
        // Channel 1, which holds the game music, fades out only when the scene to return to is one
        // of the two game scenes.
        if (scene == "NoARGame" || scene == "Game")
        {
            if (AudioManager.SharedInstance != null)
            {
                AudioManager.SharedInstance.FadeOutChannel(1);
            }
        }
    }

    public void GoBack()
    {
        SceneManager.LoadScene(PlayerPrefs.GetString("IntroBackScene")); //USADO PARA VOLVER DEL TUTORIAL CON AR Y SIN AR
    }

    // Update is called once per frame
    void Update()
    {

    }
}
