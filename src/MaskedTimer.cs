/*
 * Counts elapsed time up to timeLimit while started, shrinks an Image fill from 1 to 0, and on
 * reaching the limit dispatches the "OnTimerFinish" event through EvHandler and stops itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class MaskedTimer : MonoBehaviour
{
    public Image myRend;
    public float timeLimit;
    private float _time;
    private bool _started;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    public void SetUp(EventDel callBack)
    {
        // CreateEvent replaces any earlier callback under this name, so only the latest SetUp
        // caller is notified; SetUp also resets elapsed time.
        EvHandler.CreateEvent("OnTimerFinish", callBack);
        _time = 0;
    }

    public void SetUp(EventDel callBack, float limit)
    {
        SetUp(callBack);
        this.timeLimit = limit;
    }

    public bool IsRunning()
    {
        return _started;
    }

    public void StartTimer()
    {
        _started = true;
        _time = 0;
    }

    public void ResumeTimer()
    {
        _started = true;
    }

    public void StopTimer()
    {
        _started = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (_started)
        {
            if (_time >= timeLimit)
            {
                _time = timeLimit;
                EvHandler.DispatchEvent("OnTimerFinish");
                StopTimer();
            }
            else
            {
                _time += Time.deltaTime; //Dividido por segundos
            }

            // For example, a limit of 60 with 15 seconds elapsed gives a fill of 0.75.
            myRend.fillAmount = 1 - (_time / timeLimit); //Modifico el fillAmount de la imagen
        }
    }
}
