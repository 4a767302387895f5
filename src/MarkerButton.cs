using UnityEngine;
using Vuforia;

public class MarkerButton : MonoBehaviour, IVirtualButtonEventHandler
{
    public Hole hole;

    // Use this for initialization
    void Start()
    {
        GetComponent<VirtualButtonAbstractBehaviour>().RegisterEventHandler(this);
    }

    public void OnButtonPressed(VirtualButtonAbstractBehaviour vb)
    {
        // A virtual button press spawns a character at once, without the detected or canSpawn
        // checks.
        hole.OnHoleFinish();
    }

    public void OnButtonReleased(VirtualButtonAbstractBehaviour vb)
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
