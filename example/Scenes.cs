// The host's part: the scenes that the scripts load by name, built with their objects and field
// values as a scene file would hold them. Art is blank placeholders and the clips are silent.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

public static class Scenes
{
    /// <summary>
    /// Each name maps to a builder that Host.LoadScene runs while loading is set, so components
    /// added here get Awake and OnEnable only after the whole scene exists. Intro and IntroNoAR
    /// differ only in screen count, and Game and NoARGame only in the ar flag.
    /// </summary>
    public static void Register()
    {
        Host.scenes["Menu"] = Menu;
        Host.scenes["Intro"] = () => Intro(3);
        Host.scenes["IntroNoAR"] = () => Intro(2);
        Host.scenes["Game"] = () => Game(true);
        Host.scenes["NoARGame"] = () => Game(false);
    }

    static void Menu()
    {
        MainCamera();
        var audio = Add<AudioManager>("AudioManager");
        // Clip 0 is the menu music started on channel 1 below. Names starting with BGM get a
        // length of 90, the rest 0.5.
        audio.clips = new[] { "BGM_Menu", "BGM_Game", "golpe", "aplastado", "PIC_appear", "ABO_appear", "CAT_appear", "GRIB_appear" }
            .Select(n => new AudioClip { name = n, length = n.StartsWith("BGM") ? 90 : 0.5f }).ToArray();
        audio.loopSource1 = Add<AudioSource>("Channel1", audio.gameObject);
        audio.loopSource2 = Add<AudioSource>("Channel2", audio.gameObject);
        audio.loopSource1.clip = audio.clips[0];
        audio.loopSource1.loop = true;
        audio.loopSource1.Play();

        var texts = Add<LocalizationManager>("LocalizationManager");
        // Both languages hold the same three keys, so a key found in one is found in the other.
        texts.textosEspañol = new MyDictionary { ["Play"] = "Jugar", ["Options"] = "Opciones", ["PDFUrl"] = "http://www.dorvilin.example/instructivo_es.pdf" };
        texts.textosEnglish = new MyDictionary { ["Play"] = "Play", ["Options"] = "Options", ["PDFUrl"] = "http://www.dorvilin.example/instructions_en.pdf" };

        var menu = Add<MenuScreen>("MenuScreen");
        // Overlays start inactive with an Animator; introBack is the only one built active.
        menu.gameModeScreen = Overlay("GameModeScreen", menu.gameObject);
        menu.helpIntroScreen = Overlay("HelpIntroScreen", menu.gameObject);
        menu.helpIntroNoARScreen = Overlay("HelpIntroNoARScreen", menu.gameObject);
        menu.introBack = Overlay("IntroBack", menu.gameObject, true);
        menu.infoScreen = Overlay("InfoScreen", menu.gameObject);
        menu.optionsScreen = Overlay("OptionsScreen", menu.gameObject);
        menu.exitScreen = Overlay("ExitScreen", menu.gameObject);
        // The options screen is inactive, so Host.Enable skips this component, and its Awake and
        // Start wait until the screen is shown.
        var options = menu.optionsScreen.AddComponent<OptionsScreen>();
        options.audioIcon = Add<Image>("AudioIcon", menu.optionsScreen);
        (options.allSoundsSpr, options.noMusicSpr, options.noneSpr) = (Blank("AllSounds"), Blank("NoMusic"), Blank("None"));
        Localized("OptionsLabel", menu.optionsScreen, "Options");

        var layouts = Add<RandomMenu>("RandomMenu");
        // Both layouts start inactive and each holds a label named PlayLabel. Host.Find by that
        // name reaches whichever layout is active, or the one made first if both are.
        layouts.menu1 = Obj("Menu1", layouts.gameObject, false);
        layouts.menu2 = Obj("Menu2", layouts.gameObject, false);
        Localized("PlayLabel", layouts.menu1, "Play");
        Localized("PlayLabel", layouts.menu2, "Play");
    }

    // Pantallas del tutorial encadenadas; la última vuelve con BackToMenu
    static void Intro(int screens)
    {
        // Builds the screens from last to first so each IntroNext can point at a screen already
        // made. With 3, Intro3 gets BackToMenu, Intro2 leads to Intro3 and Intro1 leads to Intro2,
        // and only Intro1 starts active.
        GameObject next = null;
        for (int i = screens; i >= 1; i--)
        {
            var screen = Obj("Intro" + i, null, i == 1);
            if (next == null)
            {
                screen.AddComponent<BackToMenu>();
            }
            else
            {
                var step = screen.AddComponent<IntroNext>();
                step.nextScreen = next;
                step.timeToDisappear = 0.5f;
            }
            next = screen;
        }
    }

    static void Game(bool ar)
    {
        var camera = MainCamera();
        // The AR camera gets AutoFocus and VuforiaBehaviour. Without AR it gets NoARCameraFix
        // instead, with pos43 at (0, 1.5, -10) and otherPos at (0, 0, -10).
        if (ar)
        {
            camera.AddComponent<AutoFocus>();
            camera.AddComponent<VuforiaBehaviour>();
        }
        else
        {
            var fix = camera.AddComponent<NoARCameraFix>();
            (fix.pos43, fix.otherPos) = (new Vector3(0, 1.5f, -10), new Vector3(0, 0, -10));
        }

        var game = Add<GameManager>("GameManager");
        game.noARGame = !ar;
        game.uiContainer = Obj("UI", game.gameObject);
        // The Text objects are made in this name order and unpacked by index on the next line, so
        // the two lists must stay aligned.
        var texts = new[] { "Score", "PicQty", "AboQty", "CatQty", "GribQty" }.Select(n => Add<Text>(n, game.uiContainer)).ToArray();
        (game.scoreText, game.picQtyText, game.aboQtyText, game.catQtyText, game.gribQtyText) = (texts[0], texts[1], texts[2], texts[3], texts[4]);
        game.timer = Add<MaskedTimer>("Timer", game.uiContainer);
        game.timer.myRend = game.timer.gameObject.AddComponent<Image>();
        game.introBack = Overlay("IntroBack", game.gameObject, true);
        game.detectPanel = Obj("DetectPanel", game.gameObject, false);
        // Makes three holes numbered 1 to 3. With AR each sits under Marker1 to Marker3 beside its
        // virtual button; without AR each is a root object Hole1 to Hole3.
        game.gameHoles = Enumerable.Range(1, 3).Select(i => ar ? Marker(i) : Hole("Hole" + i, null)).ToArray();
        if (!ar)
        {
            var counter = Add<NoARCounter>("NoARCounter", game.gameObject, false);
            counter.myImg = counter.gameObject.AddComponent<Image>();
            counter.numberSprites = new[] { Blank("3", 120, 200), Blank("2", 110, 200), Blank("1", 80, 200) };
            // The sprites are 120, 110 and 80 wide, all 200 high. The 3-second animation calls
            // GoThree, GoTwo and GoOne at 0, 1 and 2 seconds, counted from when the inactive
            // counter is activated, because the Animation stub restarts on OnEnable.
            Animate(counter.gameObject, 3, (0, "GoThree"), (1, "GoTwo"), (2, "GoOne"));
            game.noARNumberImg = counter.gameObject;
        }

        var pause = Add<PauseScreen>("PauseScreen", game.gameObject, false);
        pause.audioIcon = Add<Image>("AudioIcon", pause.gameObject);
        (pause.allSoundsSpr, pause.noMusicSpr, pause.noneSpr) = (Blank("AllSounds"), Blank("NoMusic"), Blank("None"));
        game.pauseScreen = pause.gameObject;

        var shot = Add<ScreenshotScreen>("ScreenshotScreen", game.gameObject, false);
        shot.shareManager = shot.gameObject.AddComponent<Share>();
        shot.back = Add<Image>("Back", shot.gameObject);
        shot.screenshotPreview = Add<Image>("Preview", shot.gameObject);
        (shot.previewWidth4_3, shot.previewWidthOther, shot.backWidth4_3, shot.backWidthOther) = (720, 960, 760, 1000);
        game.screenshotScreen = shot.gameObject;

        var score = Add<ScoreScreen>("ScoreScreen", game.gameObject, false);
        score.shareManager = score.gameObject.AddComponent<Share>();
        score.scoreText = Add<Text>("FinalScore", score.gameObject);
        score.buttonContainer = Obj("Buttons", score.gameObject);
        score.newRecord = Obj("NewRecord", score.gameObject, false);
        // AnimateScore fires half a second after the score screen is activated.
        Animate(score.gameObject, 1, (0.5f, "AnimateScore"));
        game.scoreScreen = score.gameObject;
    }

    // Un marker con su hoyo y su botón virtual
    static Hole Marker(int i)
    {
        // MarkerTracker.Start looks up the TrackableBehaviour on its own object, so both must
        // share the marker object. The button's MarkerButton gets the same hole.
        var marker = Obj("Marker" + i);
        marker.AddComponent<TrackableBehaviour>();
        var hole = marker.AddComponent<MarkerTracker>().hole = Hole("Hole" + i, marker);
        Add<VirtualButtonAbstractBehaviour>("Button" + i, marker).gameObject.AddComponent<MarkerButton>().hole = hole;
        return hole;
    }

    // Un hoyo con sus cuatro personajes; la duración de su animación es el tiempo que quedan afuera
    static Hole Hole(string name, GameObject parent)
    {
        // Makes one inactive child per ENEMY_TYPES value, in enum order. appearSound is the type
        // name plus _appear, so CAT gets CAT_appear, one of the clip names listed in Menu.
        var hole = Add<Hole>(name, parent);
        hole.characters = Enum.GetValues<GameManager.ENEMY_TYPES>().Select(type =>
        {
            var character = Add<CharacterObject>(type.ToString(), hole.gameObject, false);
            (character.myType, character.appearSound, character.hole) = (type, type + "_appear", hole);
            character.part = character.gameObject.AddComponent<ParticleSystem>();
            // CAT's animation runs 2.5 seconds and the others 1.5, with no events; CAT also gets
            // an Animator and a CatObject.
            Animate(character.gameObject, type == GameManager.ENEMY_TYPES.CAT ? 2.5f : 1.5f);
            if (type == GameManager.ENEMY_TYPES.CAT)
            {
                character.gameObject.AddComponent<Animator>();
                character.gameObject.AddComponent<CatObject>();
            }
            return character.gameObject;
        }).ToArray();
        return hole;
    }

    /// <summary>
    /// Events may be given in any order, because the Animation stub sorts them by time when it is
    /// enabled.
    /// </summary>
    static void Animate(GameObject go, float length, params (float time, string function)[] events)
    {
        go.AddComponent<Animation>().clip = new AnimationClip
        {
            length = length,
            events = events.Select(e => new AnimationEvent { time = e.time, functionName = e.function }).ToArray()
        };
    }

    static GameObject MainCamera()
    {
        // Host.LoadScene destroys every root object that isn't kept, so each scene builds its own
        // camera. AspectRatioFix gets one orthographic size per listed ratio.
        var camera = Add<Camera>("MainCamera").gameObject;
        var fix = camera.AddComponent<AspectRatioFix>();
        (fix.size16_9, fix.size16_10, fix.size5_4, fix.size4_3, fix.size3_2) = (5f, 5.56f, 7.11f, 6.67f, 5.93f);
        return camera;
    }

    /// <summary>
    /// The parent is set before SetActive, so activeInHierarchy already counts an inactive parent.
    /// An object made active under an inactive parent still gets no Awake until that parent is
    /// shown.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.parent = parent?.transform;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Each call makes a new object for the one component; where more components belong on that
    /// object, the code calls AddComponent on its gameObject.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() => Obj(name, parent, active).AddComponent<T>();

    static GameObject Overlay(string name, GameObject parent, bool active = false)
    {
        var go = Obj(name, parent, active);
        go.AddComponent<Animator>();
        return go;
    }

    static void Localized(string name, GameObject parent, string key)
    {
        Add<Text>(name, parent).gameObject.AddComponent<LocalizedText>().localizeKey = key;
    }

    static Sprite Blank(string name, int width = 64, int height = 64)
    {
        // The rect covers the whole texture and the pivot is centred. Size is 64 by 64 unless
        // given, and the pixels stay zero because nothing reads into them.
        var sprite = Sprite.Create(new Texture2D(width, height, TextureFormat.RGB24, false), new Rect(0, 0, width, height), Vector2.one * 0.5f);
        sprite.name = name;
        return sprite;
    }
}
