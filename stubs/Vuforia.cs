// Stand-in for the Vuforia AR engine, not Vuforia itself: only what src/ calls, with host-side calls
// (Found, Lost, Press) for a marker seen or lost and a virtual button pressed. There is no camera.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    public class VuforiaBehaviour : MonoBehaviour
    {
        public static VuforiaBehaviour Instance;
        public event Action StartEvent;
        public event Action<bool> OnApplicationPauseEvent;
        bool _started;

        void Awake()
        {
            Instance = this;
        }

        // La cámara AR arranca en el primer frame, después de todos los Start
        void Update()
        {
            if (_started) return;
            _started = true;
            StartEvent?.Invoke();
        }

        void OnApplicationPause(bool paused) => OnApplicationPauseEvent?.Invoke(paused);
    }

    public class CameraDevice
    {
        public enum FocusMode { FOCUS_MODE_NORMAL, FOCUS_MODE_CONTINUOUSAUTO }
        public static readonly CameraDevice Instance = new CameraDevice();
        public readonly List<FocusMode> modes = new List<FocusMode>();

        public bool SetFocusMode(FocusMode mode)
        {
            // The stub records each requested focus mode and always returns true, while Vuforia
            // returns false for a focus mode the device does not support.
            modes.Add(mode);
            Debug.Log("Focus mode " + mode);
            return true;
        }
    }

    public interface IVirtualButtonEventHandler
    {
        void OnButtonPressed(VirtualButtonAbstractBehaviour vb);
        void OnButtonReleased(VirtualButtonAbstractBehaviour vb);
    }

    public class VirtualButtonAbstractBehaviour : MonoBehaviour
    {
        readonly List<IVirtualButtonEventHandler> _handlers = new List<IVirtualButtonEventHandler>();

        public void RegisterEventHandler(IVirtualButtonEventHandler handler) => _handlers.Add(handler);

        public void Press()
        {
            _handlers.ForEach(h => h.OnButtonPressed(this));
            _handlers.ForEach(h => h.OnButtonReleased(this));
        }
    }

    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public class TrackableBehaviour : MonoBehaviour
    {
        public enum Status { NOT_FOUND, DETECTED, TRACKED }
        readonly List<ITrackableEventHandler> _handlers = new List<ITrackableEventHandler>();
        Status _status;

        public void RegisterTrackableEventHandler(ITrackableEventHandler handler) => _handlers.Add(handler);

        public void Found() => SetStatus(Status.TRACKED);
        public void Lost() => SetStatus(Status.NOT_FOUND);

        void SetStatus(Status status)
        {
            var previous = _status;
            _status = status;
            _handlers.ForEach(h => h.OnTrackableStateChanged(previous, status));
        }
    }
}
