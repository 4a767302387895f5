using UnityEngine;

public class IntroNext : MonoBehaviour
{
    public GameObject nextScreen;
    public float timeToDisappear;
    // Use this for initialization
    void Start()
    {

    }

    public void GoNext()
    {
        nextScreen.SetActive(true);
        // The next screen appears at once. This one turns off after timeToDisappear seconds of
        // scaled time.
        Invoke("TurnOff", timeToDisappear);
    }

    void TurnOff()
    {
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
