// Unity's part for Fruit Run: builds the two scenes from the game's classes, wired as the editor would.
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The scene builders are registered with Host.Scenes in build order, and every object, component
/// and field reference the game's scripts read is set up here in code.
/// </summary>
public static class Scenes
{
    // loads the start screen, then runs frames in real time until its internet check answers, as a device would
    public static void Open()
    {
        // The array index is the build index, so LoadScene(0) builds StartScreen and a LoadLevel
        // argument of 1 builds Level.
        Host.Scenes = new Action[] { StartScreen, Level };
        SceneManager.LoadScene(0);
        Host.Frame();
        // The warning text is made hidden, so FindObjectsOfType finds it only once it has been
        // shown; the loop therefore ends either when the check succeeds or when its failure shows
        // the warning.
        while (!StartController.isInternetActive && !UnityEngine.Object.FindObjectsOfType<GameObject>().Any(g => g.name == "InternetConnectionWarningText"))
        {
            // The sleep lets wall-clock time pass for the check to answer, while each pass still
            // runs a frame.
            Thread.Sleep(20);
            Host.Frame();
        }
    }

    /// <summary>
    /// A null parent gives a null transform through parent?.transform, which leaves the new object
    /// at the root.
    /// </summary>
    static GameObject Make(string name, GameObject parent, params Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.parent = parent?.transform;
        return go;
    }

    static T Add<T>(string name, GameObject parent, params Type[] components) where T : Component
    {
        // T is put in front of the extra components and then fetched, so the caller gets the
        // component itself rather than its object.
        return Make(name, parent, components.Prepend(typeof(T)).ToArray()).GetComponent<T>();
    }

    static GameObject Hidden(GameObject go)
    {
        // Returns the same object so calls can nest, and anything made under it afterwards is
        // inactive in the hierarchy too, as the options canvas under Prefabs is.
        go.SetActive(false);
        return go;
    }

    static GameObject Box(GameObject go, float x, float y, float width, float height)
    {
        go.transform.position = new Vector3(x, y, 0);
        go.GetComponent<BoxCollider2D>().size = new Vector3(width, height, 0);
        return go;
    }

    static GameObject Button(string name, GameObject parent, MonoBehaviour target, string method, params object[] args)
    {
        // The Image is where the option and continue code swap On/Off or enabled/disabled sprites;
        // Click later sends method with args to target, as an On Click entry would.
        var button = Add<Button>(name, parent, typeof(Image));
        button.target = target;
        button.method = method;
        button.args = args;
        return button.gameObject;
    }

    static Sprite Sprite(string name)
    {
        // A sprite carries only its name, which is what the tests and Show read back.
        return new Sprite { name = name };
    }

    static void CameraAndPrefs()
    {
        var camera = Add<Camera>("Main Camera", null);
        // The tag lets Camera.main return this camera, and orthographicSize 8 makes the view 16
        // units high, which the bottom detectors in Level rely on.
        camera.gameObject.tag = "MainCamera";
        camera.orthographicSize = 8;
        camera.transform.position = new Vector3(0, 0, -10);
        Make("_PLAYER_PREFS", null, typeof(_PLAYER_PREFS));
    }

    static GoogleAnalytics_Handler Analytics()
    {
        var analytics = Add<GoogleAnalytics_Handler>("GoogleAnalytics", null, typeof(GoogleAnalyticsV3));
        // The handler's field is pointed at the GoogleAnalyticsV3 made on the same object.
        analytics.googleAnalytics = analytics.GetComponent<GoogleAnalyticsV3>();
        return analytics;
    }

    // GeneralMenuHandler with its PauseCanvas, the options canvas prefab and the Options button
    static GeneralMenuHandler Menu(GameObject canvas)
    {
        var menu = Add<GeneralMenuHandler>("GeneralMenuHandler", null);
        menu.PauseCanvas = Hidden(Make("PauseCanvas", canvas));
        // Parented under a hidden Prefabs object, the options canvas never shows on its own; the
        // menu reaches it only through its OptionsCanvas field.
        var options = Add<OptionsMenuHandler>("OptionsCanvas", Hidden(Make("Prefabs", null)), typeof(Canvas), typeof(_GET_SceneMainCameraForCanvas));
        options.SoundFx_Button = Button("SoundFx", options.gameObject, options, "ToggleSoundFX");
        options.Tutorial_Button = Button("Tutorial", options.gameObject, options, "ToggleTutorial");
        options.GameMusic_Button = Button("GameMusic", options.gameObject, options, "ToggleGameMusic");
        // Index 0 is Off and 1 is On; the tests compare these names with the buttons' image
        // sprites.
        options.OnOffButtons = new[] { Sprite("Off"), Sprite("On") };
        Button("Close", options.gameObject, options, "CloseOptions");
        menu.OptionsCanvas = options.gameObject;
        Button("Options", canvas, menu, "OpenOptionsMenu");
        return menu;
    }

    static void StartScreen()
    {
        CameraAndPrefs();
        var canvas = Make("Canvas", null, typeof(Canvas), typeof(_GET_SceneMainCameraForCanvas));
        var start = Add<StartController>("StartController", null);
        start.HighScoreText = Make("HighScoreText", canvas, typeof(Text));
        start.LoadingScreen = Make("LoadingScreen", canvas);
        // Hidden at first: it shows only when the internet check fails, and that is one of the two
        // ways Open's wait loop ends.
        start.InternetConnectionWarningText = Hidden(Make("InternetConnectionWarningText", canvas, typeof(Text)));
        start.Google_Analytics = Analytics();
        // The ad handler shares the same LoadingScreen object as the start controller.
        Add<AdMob_Handler>("AdMob_Handler", null).LoadingScreen = start.LoadingScreen;
        Make("GPS_Handler", null, typeof(GPS_Handler));
        Make("GameMusicPlayer", null, typeof(GameMusicPlayer), typeof(AudioSource));
        var menu = Menu(canvas);
        // The argument is a build index: 1 opens Level, and Menu in the level passes 0 to come
        // back here.
        Button("Play", canvas, menu, "LoadLevel", 1);
        Button("Rate", canvas, menu, "RateButton");
        Button("Achievements", canvas, menu, "Show_GPSAchievmentsUI");
        Button("Leaderboard", canvas, menu, "Show_GPSLeaderBoardUI");
    }

    static void Level()
    {
        CameraAndPrefs();
        Make("GPS_Handler", null, typeof(GPS_Handler));
        // Unlike the start screen, the level's ad handler gets no LoadingScreen, and its analytics
        // handler is not handed to any controller.
        Make("AdMob_Handler", null, typeof(AdMob_Handler));
        Analytics();
        var canvas = Make("Canvas", null, typeof(Canvas), typeof(_GET_SceneMainCameraForCanvas));
        var menu = Menu(canvas);
        Button("Pause", canvas, menu, "PauseGame");
        // Resume, Restart and Menu sit under PauseCanvas, which starts hidden, so Click can find
        // them only after Pause.
        Button("Resume", menu.PauseCanvas, menu, "ResumeGame");
        Button("Restart", menu.PauseCanvas, menu, "RestartLevel", 1);
        Button("Menu", menu.PauseCanvas, menu, "LoadLevel", 0);

        var sound = Add<SoundFX_Manager>("SoundFX_Manager", null, typeof(AudioSource));
        sound.RefFruitChangeSound = new AudioClip { name = "RefFruitChangeSound" };
        sound.WrongTouchSound = new AudioClip { name = "WrongTouchSound" };
        sound.SplashSound = new AudioClip { name = "SplashSound" };

        var over = Add<GameOverOps>("GameOverOps", null);
        over.SoundEffects = sound;
        // Hiding the game-over canvas hides both of its panels with it.
        over.GameOverCanvas = Hidden(Make("GameOverCanvas", null, typeof(Canvas)));
        over.GameOverPanel = Make("GameOverPanel", over.GameOverCanvas);
        over.ContinuePanel = Make("ContinuePanel", over.GameOverCanvas);
        over.ContinuePanel_Lifes_Button = Button("Lifes", over.ContinuePanel, over, "Continue_LifeClick");
        over.ContinuePanel_Ad_Button = Button("Ad", over.ContinuePanel, over, "Continue_AdClick");
        over.ContinuePanel_LivesLeft_Text = Make("LivesLeft", over.ContinuePanel, typeof(Text));
        over.ContinuePanel_AdsLeft_Text = Make("AdsLeft", over.ContinuePanel, typeof(Text));
        over.BackGroundCanvas = Make("BackGroundCanvas", null, typeof(Canvas), typeof(Animator));
        // The level controller is given this same object as FlashingBG further down, so both
        // scripts share one flashing background.
        over.FlashingBGMusic = Hidden(Make("FlashingBG", canvas));
        over.LifeButton_Sprites = new[] { Sprite("LifeDisabled"), Sprite("LifeEnabled") };

        var tutorial = Add<TutorialCanvas>("TutorialCanvas", null, typeof(Canvas));
        // Levels[0] holds the Level1 slides and Levels[1] the Level2 slides.
        tutorial.Levels = new[] { Make("Level1", tutorial.gameObject, typeof(RectTransform)), Make("Level2", tutorial.gameObject, typeof(RectTransform)) };
        foreach (var slide in new[] { "Level1_1", "Level1_2", "Level1_3", "Level2_1", "Level2_2" })
        {
            // Character 5 of each slide name is its level digit, so slide[5] - '1' picks the
            // parent: "Level2_1" has '2' there, giving index 1, Level2.
            Make(slide, tutorial.Levels[slide[5] - '1'], typeof(RectTransform));
        }
        tutorial.NextSlideButton = Button("Next", tutorial.gameObject, tutorial, "ShowNextSlide");

        var success = Add<LevelSuccessCanvas>("LevelSuccessCanvas", null, typeof(Canvas));
        success.ScoreText = Make("ScoreText", success.gameObject, typeof(Text));
        success.PercentText = Make("PercentText", success.gameObject, typeof(Text));
        success.LevelStars = Make("LevelStars", success.gameObject, typeof(Image));
        // The array is ordered one, two, three stars, so index 0 is one star.
        success.Stars_Count = new[] { Sprite("OneStar"), Sprite("TwoStars"), Sprite("ThreeStars") };
        Button("Continue", success.gameObject, success, "ContinueGame");

        // the camera sees 16 units: the bottom edge is at -8
        Box(Make("LastRowDetector", null, typeof(BoxCollider2D)), 0, -8, 20, 0.2f).tag = "LastRowDetector";
        // At y -10 with a height of 2, the shredder spans -11 to -9, just below the view's bottom
        // edge at -8.
        Box(Make("BottomShredder", null, typeof(BottomShredder), typeof(BoxCollider2D)), 0, -10, 20, 2);

        // A second hidden Prefabs object holds the level's templates, so they stay inactive
        // themselves.
        var prefabs = Hidden(Make("Prefabs", null));
        var level = Add<FirstLevelController>("FirstLevelController", null);
        level.Fruit_Prefab = Make("Fruit", prefabs, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D));
        level.TouchCollider_Prefab = Make("TouchCollider", prefabs, typeof(TouchCollider), typeof(BoxCollider2D));
        level.LastRowCollider_Prefab = Make("LastRowCollider", prefabs, typeof(LastRowCollider), typeof(Rigidbody2D), typeof(BoxCollider2D));
        // Tagged on the template, just as LastRowDetector is tagged above.
        level.LastRowCollider_Prefab.tag = "LastRowCollider";
        var splash = Add<csLightControl>("Splash", prefabs, typeof(SpriteRenderer), typeof(Light), typeof(DestroyEffect));
        // _lihgt is pointed at the Light on the same splash object.
        splash._lihgt = splash.GetComponent<Light>();
        level.Splash_Prefab = splash.gameObject;
        level.CongratsText_Prefab = Make("CongratsText", prefabs, typeof(CongratsText), typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D));
        level.ReferenceFruit_Image = Make("ReferenceFruit", canvas, typeof(Image));
        level.Score_Text = Make("Score", canvas, typeof(Text));
        level.Lifes_Text = Make("Lives", canvas, typeof(Text));
        level.Tutorial_Canvas = Hidden(tutorial.gameObject);
        level.LevelSuccess_Canvas = Hidden(success.gameObject);
        // This is the same object that GameOverOps holds as FlashingBGMusic.
        level.FlashingBG = over.FlashingBGMusic;
        level.SoundEffects = sound;
    }

    // a click on the active button of that name, then a frame
    public static void Click(string name)
    {
        // Hidden buttons are not found, so a name with no active match does nothing, but the frame
        // still runs; if two buttons share a name, the first one found wins.
        UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == name)?.Click();
        Host.Frame();
    }

    // each object active in the hierarchy: path, tag, position, and its text or sprite
    public static void Show()
    {
        foreach (var go in UnityEngine.Object.FindObjectsOfType<GameObject>())
        {
            string path = go.name;
            // Walks up to the root, building paths such as Canvas/PauseCanvas/Resume.
            for (var t = go.transform.parent; t != null; t = t.parent)
            {
                path = t.gameObject.name + "/" + path;
            }
            // Prints the Text's text if there is one, otherwise the Image's sprite name, otherwise
            // the SpriteRenderer's sprite name, and nothing when none of these exist.
            Console.WriteLine($"{path} [{go.tag}] {go.transform.position} {go.GetComponent<Text>()?.text ?? go.GetComponent<Image>()?.sprite?.name ?? go.GetComponent<SpriteRenderer>()?.sprite?.name}");
        }
    }
}
