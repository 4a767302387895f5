using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public enum ENEMY_TYPES
    {
        PIC,
        ABO,
        CAT,
        GRIB
    }

    public Text scoreText;
    public Text picQtyText;
    public Text aboQtyText;
    public Text catQtyText;
    public Text gribQtyText;
    public GameObject uiContainer;
    public GameObject noARNumberImg;
    public MaskedTimer timer;
    public Hole[] gameHoles;
    public GameObject introBack;
    public GameObject detectPanel;
    public GameObject pauseScreen;
    public GameObject screenshotScreen;
    public GameObject scoreScreen;
    public bool gameRunning;
    public bool noARGame;
    public float timeLimit = 60;
    [HideInInspector]
    public Sprite tempScreenshot;

    int score;
    int picQty;
    int aboQty;
    int catQty;
    int gribQty;

    public static GameManager SharedInstance; //Sirve para acceder a todos los miembros y métodos de la clase sin necesidad de instanciar (.SharedInstance)

    bool _hasStarted;

    void Awake()
    {
        // Only the first instance is stored. Unlike AudioManager, it is not kept across scenes and
        // duplicates are not destroyed.
        if (SharedInstance == null) //INICIALUIZACIÓN DEL SINGLETON
        {
            SharedInstance = this;
        }
        // Unset keys read as 0. The first visit to each mode keeps introBack visible and marks
        // that tutorial as seen, so it shows once per mode. Every other visit hides it at once.
        int firstTutAR = PlayerPrefs.GetInt("FirstTutorialAR");
        int firstTutNoAR = PlayerPrefs.GetInt("FirstTutorialNoAR");
        string backScene = PlayerPrefs.GetString("IntroBackScene");

        if (firstTutAR == 0 && backScene == "Game")
        {
            //ACTIVAR TUTORIAL DE AR
            PlayerPrefs.SetInt("FirstTutorialAR", 1);
        }
        else if (firstTutNoAR == 0 && backScene == "NoARGame")
        {
            //ACTIVAR TUTORIAL DE NOAR
            PlayerPrefs.SetInt("FirstTutorialNoAR", 1);
        }
        else
        {
            //SETEAR EL TEMPORIZADOR, MUSICA DE FONDO Y ACTIVAR EL JUEGO
            introBack.SetActive(false);
        }
        // This shows the zeroed counters before play starts.
        SetupTexts();
    }

    // Use this for initialization
    void Start()
    {
        // The finish callback is registered through the timer's single OnTimerFinish event. The
        // music fades in to 0.5 on channel 1.
        timer.SetUp(OnTimerFinish, timeLimit);
        if (AudioManager.SharedInstance != null)
    	{
            AudioManager.SharedInstance.PlayLoopedClip("BGM_Game", 1, 0.5f, true);  
        }
        if (noARGame) {
            StartCoroutine("NoARGameThreeSteps");
        }
    }

    IEnumerator NoARGameThreeSteps(){
        // While this is true and the timer is stopped, Update skips its marker check, so the
        // countdown isn't overridden.
        _hasStarted = true;
        if (introBack.activeSelf) {
            // When the intro is showing, the countdown waits an extra 0.75 s.
            yield return new WaitForSeconds(0.75f);
        }
        noARNumberImg.SetActive(true);
        yield return new WaitForSeconds(3);
        noARNumberImg.SetActive(false);
        _hasStarted = false;
        for (int i = 0; i < gameHoles.Length; i++)
        {
            // Without markers every hole is marked detected, so the two-hole check in Update
            // passes on the next frame.
            gameHoles[i].OnDetected();
        }
    }

    public void GainScore(ENEMY_TYPES enemyType) //Suma o resta puntajes según el tipo de personaje que sea
    {
        switch (enemyType)
        {
            case ENEMY_TYPES.PIC:
                score += 300;
                picQty++;
                break;
            case ENEMY_TYPES.ABO:
                score += 200;
                aboQty++;
                break;
            case ENEMY_TYPES.CAT:
                score += 100;
                catQty++;
                break;
            case ENEMY_TYPES.GRIB:
                // GRIB subtracts points, so the score can go negative. For example, -100 is shown
                // as "-0100".
                score -= 100;
                gribQty++;
                break;
            default:
                break;
        }
        SetupTexts();
    }

    void SetupTexts() //Rapidamente instanciamos los textos del juego con las propiedades del juego
    {    //De 4 digitos
        // The format pads but never cuts digits, so 12345 shows as "12345".
        scoreText.text = score.ToString("0000");
        picQtyText.text = picQty.ToString("00"); //De 2 digitos
        catQtyText.text = catQty.ToString("00"); //De 2 digitos
        aboQtyText.text = aboQty.ToString("00"); //De 2 digitos
        gribQtyText.text = gribQty.ToString("00"); //De 2 digitos
    }

    public void OpenPause() //Despliega la pantalla de Pausa
    {
        // With the timer stopped and _hasStarted true, Update leaves gameRunning alone while
        // paused.
        timer.StopTimer();
        Time.timeScale = 0; //Basicamente el tiempo pasa a 0 a nivel global, nada se Mueve o genera, solo interacciones (Vuforia tracking esta trabado)
        gameRunning = false;
        pauseScreen.SetActive(true);
    }

    public void ClosePause() //Cierra la pantalla de pausa y reanuda el juego
    {
        timer.ResumeTimer();
        gameRunning = true;
        Time.timeScale = 1f;
        pauseScreen.SetActive(false);
    }

    public void OpenScreenshotScreen()
    {
        StartCoroutine("TakeScreenshotAndOpenScreen");
    }

    //Captura la cámara del juego, desactiva la UI de juego (Score, Score Texts, Timer y Pause button), deteiene el juego Y le muestro la imagen de la cámara capturada (congelada) al jugador
    public IEnumerator TakeScreenshotAndOpenScreen()
    {
        timer.StopTimer();
        gameRunning = false;
        uiContainer.SetActive(false);
        // Waiting one frame lets the hidden UI disappear. Waiting for end of frame makes
        // ReadPixels read the finished frame without it.
        yield return 0;
        yield return new WaitForEndOfFrame();
        Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        Debug.Log("SCREENTEXTURE " + screenTexture);
        screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenTexture.Apply();

        // The previous capture is released, or each screenshot would keep its texture and sprite.
        if (tempScreenshot != null)
        {
            Destroy(tempScreenshot.texture);
            Destroy(tempScreenshot);
        }
        tempScreenshot = Sprite.Create(screenTexture, new Rect(0, 0, screenTexture.width, screenTexture.height), Vector2.one * 0.5f);

        yield return 0;
        uiContainer.SetActive(true);
        // Time is stopped only after the capture, so the captured frame is rendered normally.
        Time.timeScale = 0;
        screenshotScreen.SetActive(true);//Muestro la screenshot
    }

    public void CloseScreenshotScreen()//Cierro la screenshot de la pantalla y reanudo el juego
    {
        timer.ResumeTimer();
        gameRunning = true;
        Time.timeScale = 1f;
        screenshotScreen.SetActive(false);
    }

    void OnTimerFinish(object o = null) //Cuando se finaliza el timer
    {
        // Holes stop spawning and the score screen appears 2 s later. Update no longer runs its
        // check after this, because the timer is stopped and _hasStarted is true.
        gameRunning = false;
        for (int i = 0; i < gameHoles.Length; i++)
        {
            gameHoles[i].canSpawn = gameRunning; //El personaje no saldrá más
        }
        Invoke("ShowScoreScreen", 2);
    }

    void ShowScoreScreen()
    {
        scoreScreen.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        // The check runs while the timer runs or before play starts. It is skipped during pause,
        // during the countdown without markers, and after time is up.
        if (timer.IsRunning() || !_hasStarted)
        {
            gameRunning = true;
            int detectedQty = 0;

            for (int i = 0; i < gameHoles.Length; i++)
            {
                if (gameHoles[i].detected)
                {
                    detectedQty++;
                }
            }

            // At least two detected holes are needed. Losing one stops the timer and spawning and
            // shows the detect panel. _hasStarted is then cleared so the check keeps running.
            gameRunning = detectedQty >= 2;

            if (gameRunning)
            { //Cuando estan detectados los dos Markers necesarios
                timer.ResumeTimer();
                _hasStarted = true;
            }
            else 
            { //Cuando no estan detectados los dos Markers necesarios
                timer.StopTimer();
                _hasStarted = false;
            }
            detectPanel.SetActive(!gameRunning); //Si el juego no esta corriendo (false)=> el panel de deteccion se despliega, si el juego está corriendo (true) => el panel se esconde

            for (int i = 0; i < gameHoles.Length; i++)
            {
                gameHoles[i].canSpawn = gameRunning;
            }
        }
    }
}
