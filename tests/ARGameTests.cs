/*
 * Runs the AR mode through the stub's host-side calls: continuous autofocus once the camera
 * starts, a detect panel that stays while only Marker1 is tracked and goes once Marker2 is tracked
 * too, a timer that stops when a marker is lost, a virtual button that brings a character out of a
 * hole, and a new focus request after a pause and resume.
 */
using UnityEngine;
using Vuforia;
using Xunit;

public class ARGameTests : HostTest
{
    [Fact]
    public void MarkersDriveTheHolesButtonsBringCharactersOutAndAutofocusFollowsTheCamera()
    {
        SkipTutorials();
        StartGame();
        Click("MenuScreen", "GoToARGame");
        // Running a little over a second lets the scene change happen and its first frame raise
        // the stub's StartEvent, so the focus mode is already set here.
        Host.Run(1.1f);
        var game = GameManager.SharedInstance;
        Assert.Equal(new[] { CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO }, CameraDevice.Instance.modes);
        Assert.True(Shown("DetectPanel"));

        Host.Find("Marker1").GetComponent<TrackableBehaviour>().Found();
        Host.Frame();
        Assert.True(Shown("DetectPanel"));
        Host.Find("Marker2").GetComponent<TrackableBehaviour>().Found();
        Host.Frame();
        Assert.False(Shown("DetectPanel"));
        Assert.True(game.timer.IsRunning());
        Host.Find("Marker2").GetComponent<TrackableBehaviour>().Lost();
        Host.Frame();
        Assert.True(Shown("DetectPanel"));
        // Losing Marker2 stops the timer and also clears the detected flag of hole index 1.
        Assert.False(game.timer.IsRunning() || game.gameHoles[1].detected);

        // Button3 acts on gameHoles[2]. Press sends pressed and then released at once, and the
        // character is still out after the release.
        Host.Find("Button3").GetComponent<VirtualButtonAbstractBehaviour>().Press();
        Assert.Contains(game.gameHoles[2].characters, c => c.activeSelf);

        Host.Pause(true);
        Host.Pause(false);
        // The count goes from one to two, so the pause and resume pair adds exactly one focus
        // request.
        Assert.Equal(2, CameraDevice.Instance.modes.Count);
    }
}
