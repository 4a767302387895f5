using UnityEngine;
using Vuforia;


public class AutoFocus : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Both handlers are added in Start and never removed. Continuous autofocus is set on
        // Vuforia start and applied again on every resume.
        VuforiaBehaviour.Instance.StartEvent += OnVuforiaStarted;
        VuforiaBehaviour.Instance.OnApplicationPauseEvent += OnPaused;
    }

    private void OnVuforiaStarted()
    {
        CameraDevice.Instance.SetFocusMode(
       CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
    }

    private void OnPaused(bool paused)
    {
        if (!paused) // resumed
        {
            // Set again autofocus mode when app is resumed
            CameraDevice.Instance.SetFocusMode(
            CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
        }
    }
}
