/*
 * Tests the menu scene. It covers the looping menu music and overlays that open one at a time and
 * close on Escape. It checks that Escape opens the exit screen when no overlay is up and that the
 * PDF link and quit go through the host. It also covers the layout kept in PlayerPrefs across a
 * restart, the three-step sound cycle, the language toggle, and the help tutorial's one-time
 * IntroBack overlay.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : HostTest
{
    [Fact]
    public void OverlaysOpenOneAtATimeEscapeClosesOrOpensExitAndExitQuits()
    {
        StartGame();
        var music = AudioManager.SharedInstance.loopSource1;
        Assert.True(music.clip.name == "BGM_Menu" && music.loop && music.isPlaying);

        // While GameModeScreen is open, the GoInfo request is ignored.
        Click("MenuScreen", "GoPlay");
        Click("MenuScreen", "GoInfo");
        Assert.True(Shown("GameModeScreen"));
        Assert.False(Shown("InfoScreen"));
        // Escape sets the CloseGameMode trigger, and the overlay is gone a second later.
        Host.PressKey(KeyCode.Escape);
        Host.Frame();
        Assert.Contains("CloseGameMode", Host.Find("GameModeScreen").GetComponent<Animator>().triggers);
        Host.Run(1);
        Assert.False(Shown("GameModeScreen"));

        Click("MenuScreen", "GoInfo");
        Host.PressKey(KeyCode.Escape);
        Host.Frame();
        Host.Run(1);
        Assert.False(Shown("InfoScreen"));
        // With no overlay left, Escape opens the exit screen instead of closing something.
        Host.PressKey(KeyCode.Escape);
        Host.Frame();
        Assert.True(Shown("ExitScreen"));

        string output = Output(() =>
        {
            Click("MenuScreen", "GoPdfDownload");
            Click("MenuScreen", "ExitApp");
        });
        // Opening the PDF and quitting are seen only as a console line and the host's quit flag.
        Assert.Contains("OpenURL http://www.dorvilin.example/instructivo_es.pdf", output);
        Assert.True(Host.quit);
    }

    [Fact]
    public void LayoutIsKeptAcrossRestartsAndToggled()
    {
        StartGame();
        // MenuNumber is 1 or 2, so 3 - layout is the other layout: 1 gives 2. Resetting the host
        // while keeping the same folder acts as a restart that keeps PlayerPrefs.
        int layout = PlayerPrefs.GetInt("MenuNumber");
        Host.Reset();
        Application.persistentDataPath = dir;
        StartGame();
        Assert.True(Shown("Menu" + layout));
        Assert.False(Shown("Menu" + (3 - layout)));

        Click("RandomMenu", "ToggleMenus");
        Assert.Equal(3 - layout, PlayerPrefs.GetInt("MenuNumber"));
        Assert.True(Shown("Menu" + (3 - layout)));
        Assert.False(Shown("Menu" + layout));
    }

    [Fact]
    public void SoundCyclesMutingTheChannelsAndLanguageToggles()
    {
        StartGame();
        Click("MenuScreen", "OpenOptionsScreen");
        var audio = AudioManager.SharedInstance;
        var icon = Host.Find("AudioIcon").GetComponent<Image>();
        Assert.Equal("AllSounds", icon.sprite.name);

        // Each press moves the sound state one step: from ALL SOUNDS to NO MUSIC (channel 1
        // muted), then to NONE (both channels muted), then back to ALL SOUNDS at full volume. Each
        // state is stored as AudioState and shown by the icon.
        Click("OptionsScreen", "ToggleAudio");
        Assert.True(audio.loopSource1.volume == 0 && audio.mutedChannel1 && !audio.mutedChannel2);
        Assert.Equal(("NO MUSIC", "NoMusic"), (PlayerPrefs.GetString("AudioState"), icon.sprite.name));
        Click("OptionsScreen", "ToggleAudio");
        Assert.True(audio.loopSource2.volume == 0 && audio.mutedChannel2);
        Assert.Equal(("NONE", "None"), (PlayerPrefs.GetString("AudioState"), icon.sprite.name));
        Click("OptionsScreen", "ToggleAudio");
        Assert.True(audio.loopSource1.volume == 1 && audio.loopSource2.volume == 1 && !audio.mutedChannel1 && !audio.mutedChannel2);
        Assert.Equal(("ALL SOUNDS", "AllSounds"), (PlayerPrefs.GetString("AudioState"), icon.sprite.name));

        var label = Host.Find("OptionsLabel").GetComponent<Text>();
        Assert.Equal("Opciones", label.text);
        // Spanish is the starting language. The label is read after one more frame, when it shows
        // the English text.
        Click("OptionsScreen", "ToggleLanguage");
        Host.Frame();
        Assert.Equal("Options", label.text);
        Assert.Equal("English", PlayerPrefs.GetString("GameLanguage"));
    }

    [Fact]
    public void HelpStepsThroughIntroAndBackShowsTheBackOverlayOnce()
    {
        StartGame();
        Click("MenuScreen", "GoHelp");
        Host.Run(1);
        Assert.True(Shown("Intro1"));
        // GoNext shows Intro2 at once, and Intro1 is gone within 0.5 s.
        Click("Intro1", "GoNext");
        Assert.True(Shown("Intro2"));
        Host.Run(0.5f);
        Assert.False(Shown("Intro1"));
        Click("Intro2", "GoNext");
        // GoBack from Intro3 returns to the menu and shows IntroBack.
        Click("Intro3", "GoBack");
        Assert.True(Shown("MenuScreen"));
        Assert.True(Shown("IntroBack"));

        // Reloading the menu does not show IntroBack again.
        Host.LoadScene("Menu");
        Assert.False(Shown("IntroBack"));
    }
}
