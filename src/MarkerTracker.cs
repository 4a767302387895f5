using UnityEngine;
using Vuforia;

public class MarkerTracker : MonoBehaviour, ITrackableEventHandler
{
    public Hole hole;

    // Use this for initialization
    void Start()
    {
        GetComponent<TrackableBehaviour>().RegisterTrackableEventHandler(this);
    }

    //Cuando se encuentra el marker se detecta su hole, y cuando se pierde deja de estar detectado
    public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus)
    {
        if (previousStatus == TrackableBehaviour.Status.NOT_FOUND && newStatus != TrackableBehaviour.Status.NOT_FOUND)
        {
            hole.OnDetected();
        }
        else if (previousStatus != TrackableBehaviour.Status.NOT_FOUND && newStatus == TrackableBehaviour.Status.NOT_FOUND)
        {
            hole.OnUnDetected();
        }
    }
}
