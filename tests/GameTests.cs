/*
 * Plays the non-AR mode from start to finish through the Host driver: the 3-2-1 countdown, taps
 * that score and count each character type, the 60-second round ending on the score screen, the
 * one-time tutorial, the score count-up with its record rule and sharing, pause, screenshots, and
 * the camera's fit to the screen. Every test starts from a reset host through HostTest. The
 * PlayerPrefs values set at the top of a test are the only state that carries in. PlayNoARGame
 * returns the GameManager once the countdown has finished.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameManager.ENEMY_TYPES;

public class GameTests : HostTest
{
    /// <summary>
    /// Compared with the first four bytes of each picture the game writes.
    /// </summary>
    static readonly byte[] Png = { 0x89, (byte)'P', (byte)'N', (byte)'G' };

    [Fact]
    public void NoARGameCountsDownScoresTapsByTypeAndEndsOnTheScoreScreen()
    {
        SkipTutorials();
        StartGame();
        Click("MenuScreen", "GoToNormalGame");
        // After the one-second scene change the counter shows "3", and it changes sprite once per
        // second. Its width of 80 is checked while it shows "1".
        Host.Run(1);
        var game = GameManager.SharedInstance;
        var counter = Host.Find("NoARCounter").GetComponent<Image>();
        var sprites = new List<string> { counter.sprite.name };
        Host.Run(1);
        sprites.Add(counter.sprite.name);
        Host.Run(1);
        sprites.Add(counter.sprite.name);
        Assert.Equal(new[] { "3", "2", "1" }, sprites);
        Assert.Equal(80, counter.rectTransform.sizeDelta.x);
        Host.Run(1);
        Assert.False(Shown("NoARCounter"));
        // Without markers, every hole is marked detected and allowed to spawn as soon as the
        // counter goes.
        Assert.All(game.gameHoles, h => Assert.True(h.detected && h.canSpawn));
        Assert.True(game.timer.IsRunning());

        // Points per type. Tapping one PIC and one GRIB adds 300 - 100 = 200, which the score text
        // shows as "0200".
        var points = new Dictionary<GameManager.ENEMY_TYPES, int> { [PIC] = 300, [ABO] = 200, [CAT] = 100, [GRIB] = -100 };
        var counts = points.Keys.ToDictionary(t => t, t => 0);
        int score = 0;
        // The loop taps every visible character each half second, for at most 40 steps (20 s),
        // until every type has been hit. ToList takes a snapshot, because each tap deactivates a
        // character while the loop is still walking them.
        for (int i = 0; i < 40 && counts.Values.Contains(0); i++)
        {
            Host.Run(0.5f);
            foreach (var character in game.gameHoles.SelectMany(h => h.characters).Where(c => c.activeSelf).Select(c => c.GetComponent<CharacterObject>()).ToList())
            {
                Assert.True(Host.Tap(Host.PathOf(character.gameObject)));
                Assert.False(character.gameObject.activeSelf);
                // A tapped character hides, but its particle system keeps playing.
                Assert.True(character.part.isPlaying);
                score += points[character.myType];
                counts[character.myType]++;
                Assert.Equal(score.ToString("0000"), game.scoreText.text);
            }
        }
        Assert.DoesNotContain(0, counts.Values);
        // Each per-type counter uses two digits, so a count of 3 shows as "03".
        Assert.Equal(new[] { counts[PIC], counts[ABO], counts[CAT], counts[GRIB] }.Select(n => n.ToString("00")),
            new[] { game.picQtyText, game.aboQtyText, game.catQtyText, game.gribQtyText }.Select(t => t.text));
        // The round is partly used up and not finished when the loop ends.
        Assert.InRange(game.timer.myRend.fillAmount, 0.01f, 0.99f);

        // Sixty more seconds ends the round, however long the tapping loop took.
        Host.Run(60);
        Assert.All(game.gameHoles, h => Assert.False(h.canSpawn));
        Assert.False(game.timer.IsRunning());
        Assert.True(Shown("ScoreScreen"));
        // The CAT enum value is also the index into each hole's characters. Equal numbers of
        // Appear and Disappear triggers mean that no cat is left out.
        var cats = game.gameHoles.Select(h => h.characters[(int)CAT].GetComponent<Animator>().triggers);
        Assert.All(cats, t => Assert.Equal(t.Count(n => n == "Appear"), t.Count(n => n == "Disappear")));
    }

    [Fact]
    public void FirstGameOfAModeGoesThroughItsTutorialOnce()
    {
        StartGame();
        Click("MenuScreen", "GoToNormalGame");
        // Without the tutorial flags, the first normal game opens Intro1, and leaving the tutorial
        // stores FirstTutorialNoAR as 1.
        Host.Run(1);
        Click("Intro1", "GoNext");
        Click("Intro2", "GameTransitionAudio");
        Click("Intro2", "GoBack");
        Assert.True(Shown("GameManager") && Shown("IntroBack"));
        Assert.Equal(1, PlayerPrefs.GetInt("FirstTutorialNoAR"));
        // The countdown appears between 0.7 s and 0.8 s after GoBack.
        Host.Run(0.7f);
        Assert.False(Shown("NoARCounter"));
        Host.Run(0.1f);
        Assert.True(Shown("NoARCounter"));

        Click("GameManager", "OpenPause");
        Click("PauseScreen", "ReturnToMenu");
        // The flag is now set, so the second start of the mode goes straight to the game with no
        // IntroBack.
        Click("MenuScreen", "GoToNormalGame");
        Host.Run(1);
        Assert.True(Shown("GameManager"));
        Assert.False(Shown("IntroBack"));
    }

    [Fact]
    public void ScoreCountsUpKeepsOnlyAStrictlyHigherRecordAndShares()
    {
        // Against a stored record of 500, the first game scores 300 + 300 - 100 = 500. That only
        // equals the record, so the record stays and there is no badge. The second game scores 300
        // + 300 + 100 = 700, which is strictly higher, so it is saved and the NewRecord badge
        // shows.
        PlayerPrefs.SetInt("RecordScore", 500);
        for (int game = 0; game < 2; game++)
        {
            PlayNoARGame().GainScore(PIC);
            GameManager.SharedInstance.GainScore(PIC);
            GameManager.SharedInstance.GainScore(game == 0 ? GRIB : CAT);
            // The time runs out the round and brings up the score screen.
            Host.Run(62.5f);
            var text = Host.Find("FinalScore").GetComponent<Text>();
            // The final score counts up. Halfway through it shows a value between 1 and 500, and
            // after 1.1 s it shows the full total.
            Host.Run(0.5f);
            Assert.InRange(int.Parse(text.text), 1, 500);
            Host.Run(0.6f);
            Assert.Equal(game == 0 ? "500" : "700", text.text);
            Assert.Equal(game == 0 ? 500 : 700, PlayerPrefs.GetInt("RecordScore"));
            Assert.Equal(game == 1, Shown("NewRecord"));
            if (game == 0) Click("ScoreScreen", "BackToMenu");
        }
        // The badge punches its scale: it is near its peak of 1.2 to 1.25 after 0.5 s and back to
        // 1 after 1 s.
        var badge = Host.Find("NewRecord").transform;
        Host.Run(0.5f);
        Assert.InRange(badge.localScale.x, 1.2f, 1.25f);
        Host.Run(0.5f);
        Assert.Equal(1, badge.localScale.x, 0.001f);

        // Sharing first hides the Buttons group. Within 0.2 s it writes SharedPicture.png to the
        // persistent data folder and opens it through a file URL printed by the host. The buttons
        // come back 0.5 s later.
        string output = Output(() => Click("ScoreScreen", "ShareScore"));
        Assert.False(Shown("Buttons"));
        output += Output(() => Host.Run(0.2f));
        string picture = Path.Combine(dir, "SharedPicture.png");
        Assert.Contains("OpenURL file://" + picture, output);
        Assert.Equal(Png, File.ReadAllBytes(picture).Take(4));
        Host.Run(0.5f);
        Assert.True(Shown("Buttons"));
    }

    [Fact]
    public void PauseHoldsTheTimerAndTimeTogglesSoundResumesAndReturns()
    {
        var game = PlayNoARGame();
        Click("GameManager", "OpenPause");
        // The pause sets timeScale to 0, so 2 s of frames leaves the timer's fill unchanged.
        float fill = game.timer.myRend.fillAmount;
        Host.Run(2);
        Assert.Equal(fill, game.timer.myRend.fillAmount);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("PauseScreen"));
        // The first press of ToggleAudio from the pause screen mutes channel 1 and shows the
        // NoMusic icon.
        Click("PauseScreen", "ToggleAudio");
        Assert.True(AudioManager.SharedInstance.mutedChannel1);
        Assert.Equal("NoMusic", Host.Find("PauseScreen/AudioIcon").GetComponent<Image>().sprite.name);

        Click("GameManager", "ClosePause");
        Host.Run(1);
        // A lower fill after closing the pause shows that the timer is running again.
        Assert.True(game.timer.myRend.fillAmount < fill);
        Assert.False(Shown("PauseScreen"));
        Click("GameManager", "OpenPause");
        Click("PauseScreen", "ReturnToMenu");
        // Going back to the menu from the pause restores timeScale to 1.
        Assert.Equal(1, Time.timeScale);
        Assert.True(Shown("MenuScreen"));
    }

    [Fact]
    public void ScreenshotIsTakenWithoutTheUiPreviewedSavedOrSharedAndTheGameResumes()
    {
        (Screen.width, Screen.height) = (1024, 768);
        // The capture follows the 1024x768 screen: the preview texture is 1024 wide, while the
        // preview is drawn 720 wide.
        var game = PlayNoARGame();
        // The UI is hidden while the capture is taken. It comes back within 0.05 s with the
        // screenshot screen, and the game stays paused.
        Click("GameManager", "OpenScreenshotScreen");
        Assert.False(Shown("UI"));
        Host.Run(0.05f);
        Assert.True(Shown("UI") && Shown("ScreenshotScreen"));
        Assert.False(game.timer.IsRunning());
        Assert.Equal(0, Time.timeScale);
        var preview = Host.Find("Preview").GetComponent<Image>();
        Assert.Equal((720, 1024), (preview.rectTransform.sizeDelta.x, preview.sprite.texture.width));

        Click("ScreenshotScreen", "DownloadScreenshot");
        // Downloading writes exactly one file, whose name ends in an underscore and 14 digits
        // before .png. The game then resumes.
        string saved = Directory.GetFiles(Path.Combine(dir, "DownloadedScreenshots")).Single();
        Assert.Matches(@"_\d{14}\.png$", saved);
        Assert.Equal(Png, File.ReadAllBytes(saved).Take(4));
        Assert.True(game.timer.IsRunning() && Time.timeScale == 1 && !Shown("ScreenshotScreen"));

        Click("GameManager", "OpenScreenshotScreen");
        Host.Run(0.05f);
        // Sharing a screenshot also resumes the timer and time.
        string output = Output(() => Click("ScreenshotScreen", "ShareScreenshot"));
        Assert.Contains("OpenURL file://" + Path.Combine(dir, "SharedPicture.png"), output);
        Assert.True(game.timer.IsRunning() && Time.timeScale == 1);
    }

    [Fact]
    public void CameraFitsTheScreensAspect()
    {
        (Screen.width, Screen.height) = (1024, 768);
        StartGame();
        // At 4:3 the size is 5 scaled by (16/9)/(4/3), which gives 6.67, and the camera is raised
        // to y 1.5. Either way the visible width is about 17.78 units, which matches the 16:9 case
        // of size 5 at y 0.
        Host.LoadScene("NoARGame");
        Assert.Equal((6.67f, 1.5f), (Camera.main.orthographicSize, Camera.main.transform.position.y));
        (Screen.width, Screen.height) = (1920, 1080);
        Host.LoadScene("NoARGame");
        Assert.Equal((5f, 0f), (Camera.main.orthographicSize, Camera.main.transform.position.y));
    }
}
