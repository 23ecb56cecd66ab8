/*
 * Xunit tests, each starting a fresh run with Game.Start and driving it only through clicks, key
 * presses, touches and frames, then checking what the game shows, saves in PlayerPrefs or writes
 * to the log. Without a page passed to Start, the internet check fails, so offline is the default
 * case. Some tests set the game's statics (GameLifes, isInternetActive, FlashingBG_Count) to reach
 * a case without long play.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game;

// One test for each job of the game.
public class JobTests
{
    [Fact]
    public void J1_StartScreen_LoadsArt_WarnsOffline_ShowsHighScore()
    {
        Start();
        Assert.Equal(new[] { 4, 4, 2 }, new[] { StartController.Fruit_Sprites.Length, StartController.Splash_Sprites.Length, StartController.Congrat_Texts.Length });
        // The warning is still up at 2.9 seconds and gone by 3.1, so it shows for about three
        // seconds after Open returns.
        Host.Run(2.9f);
        Assert.NotNull(Find("InternetConnectionWarningText"));
        Host.Run(0.2f);
        Assert.Null(Find("InternetConnectionWarningText"));
        Assert.Null(Find("LoadingScreen"));

        // A high score saved while away appears once Play, Pause and Menu have built the start
        // screen again.
        PlayerPrefs.SetInt("HighScore", 1200);
        Scenes.Click("Play");
        Scenes.Click("Pause");
        Scenes.Click("Menu");
        Assert.Equal("1200", Text("HighScoreText"));
        // Returning to the start screen must not load the fruit images a second time.
        Assert.Equal(1, Logged("Resources loaded: Fruit_Images"));
    }

    [Fact]
    public void J2_Options_ToggleAndLastToTheNextStart()
    {
        Start();
        Scenes.Click("Options");
        // One click each turns all three options off, and each button's image follows with the Off
        // sprite.
        Scenes.Click("SoundFx");
        Scenes.Click("Tutorial");
        Scenes.Click("GameMusic");
        Assert.All(new[] { "SoundFx", "Tutorial", "GameMusic" }, b => Assert.Equal("Off", Find(b).GetComponent<Image>().sprite.name));
        Assert.True(Find("GameMusicPlayer").GetComponent<AudioSource>().mute);

        // A second start that keeps the prefs file brings the settings back: with the tutorial off
        // the level starts at once, and with sound effects muted nothing is logged as played.
        Start(keepPrefs: true);
        Scenes.Click("Options");
        Assert.Equal("Off", Find("Tutorial").GetComponent<Image>().sprite.name);
        Scenes.Click("Play");
        Host.Run(1);
        Assert.True(Find("SoundFX_Manager").GetComponent<AudioSource>().mute);
        Assert.Equal(1, FirstLevelController.RandomReferenceFruit_Count);
        Assert.Equal(0, Logged("Sound:"));
    }

    [Fact]
    public void J3_Menus()
    {
        Start();
        Scenes.Click("Rate");
        Scenes.Click("Achievements");
        Scenes.Click("Leaderboard");
        Assert.Equal(1, Logged("Open URL: https://play.google.com/store/apps/details?id=com.AltaVan.FruitRun"));
        Assert.Equal(1, Logged("Social: achievements"));
        Assert.Equal(1, Logged("Social: leaderboard"));
        Scenes.Click("Options");
        Scenes.Click("Close");
        Assert.Null(Find("OptionsCanvas"));

        Scenes.Click("Play");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Scenes.Click("Pause");
        // Pause stops game time by setting timeScale to 0, and Resume sets it back to 1.
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Find("PauseCanvas"));
        Scenes.Click("Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Find("PauseCanvas"));
        Scenes.Click("Pause");
        Scenes.Click("Restart");
        // Restart loads the level again, so its screen is logged a second time, and time runs
        // again even though the game was paused.
        Assert.Equal(2, Logged("Analytics: screen First Level Screen"));
        Assert.Equal(1, Time.timeScale);
        Scenes.Click("Pause");
        Scenes.Click("Menu");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void J4_PlayARound_KeySplashesTheReferenceFruit_LastRowBringsTheNext()
    {
        Start();
        Level();
        var reference = Find("ReferenceFruit").GetComponent<Image>().sprite;
        // FlashingBG shows while the level starts and is gone once the first reference fruit has
        // appeared.
        Assert.NotNull(Find("FlashingBG"));
        while (GameObject.FindGameObjectWithTag("ReferenceFruit") == null)
        {
            Host.Frame();
        }
        Assert.Null(Find("FlashingBG"));
        var fruit = GameObject.FindGameObjectWithTag("ReferenceFruit");
        Assert.Same(reference, fruit.GetComponent<SpriteRenderer>().sprite);
        // The lanes at x -3, 0 and 3 map to Z, X and C: x / 3 + 1 gives the index, so x = 3 gives
        // 2, which is C.
        Input.Press(new[] { KeyCode.Z, KeyCode.X, KeyCode.C }[(int)fruit.transform.position.x / 3 + 1]);
        Host.Run(4);
        // One splash is worth 100 points, plays the splash sound once and takes the reference
        // fruit's sprite name.
        Assert.Equal("100", Text("Score"));
        Assert.Equal(1, Logged("Sound: SplashSound"));
        Assert.Equal(reference.name, Find("Splash").GetComponent<SpriteRenderer>().sprite.name);

        Assert.Equal(1, FirstLevelController.RandomReferenceFruit_Count);
        // Four more seconds let the row reach the last-row detector, which starts the next
        // reference fruit, and by then no Rigidbody2D is left in the lower half of the view.
        Host.Run(4);
        Assert.Equal(2, FirstLevelController.RandomReferenceFruit_Count);
        Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<Rigidbody2D>(), r => r.transform.position.y < 0);
    }

    [Fact]
    public void J5_Tutorial_ShowsTheLevelsSlidesThenGoesOn()
    {
        // The tutorial is on by default, so Play pauses time and shows the first level's slides
        // one at a time.
        Start();
        Scenes.Click("Play");
        Host.Frame();
        Assert.Equal(0, Time.timeScale);
        foreach (var slide in new[] { "Level1_1", "Level1_2", "Level1_3" })
        {
            // Passing false lists only active objects, so exactly one slide and its Next button
            // are active at each step.
            Assert.Equal(new[] { "TutorialCanvas", "Level1", slide, "Next" }, Find("TutorialCanvas").GetComponentsInChildren<Transform>(false).Select(t => t.name));
            Scenes.Click("Next");
        }
        Assert.Null(Find("TutorialCanvas"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, FirstLevelController.RandomReferenceFruit_Count);
        // After the third slide the canvas hides, time runs, the first reference fruit starts and
        // the tutorial is saved as Off.
        Assert.Equal("Off", PlayerPrefs.GetString("isTutorialOn"));
    }

    [Fact]
    public void J6_LevelSuccess_CountsMissedFruit_ContinueIsFasterAndScoresMore()
    {
        Start();
        Level();
        Touch("ReferenceFruit");
        Host.Run(40);
        // One splash followed by 40 idle seconds ends the level after five reference fruits, with
        // time paused on the success canvas.
        Assert.NotNull(Find("LevelSuccessCanvas"));
        Assert.Equal(5, FirstLevelController.RandomReferenceFruit_Count);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("100", Text("ScoreText"));
        Assert.Equal("% 6", Text("PercentText"));

        Scenes.Click("Continue");
        // Level 2 runs at Fruit_Speed 5, and one splash there takes the score from 100 to 300, so
        // it is worth 200.
        Assert.Equal(2, FirstLevelController.LevelNo);
        Assert.Equal(5, FirstLevelController.Fruit_Speed);
        Touch("ReferenceFruit");
        Assert.Equal("300", Text("Score"));
    }

    [Fact]
    public void J7_WrongTouch_ContinueWithLives_ThenGameOver()
    {
        Start();
        Level();
        Touch("ReferenceFruit");
        // A touch on a wrong fruit plays the wrong-touch sound once.
        Touch("NOTReferenceFruit");
        Assert.Equal(1, Logged("Sound: WrongTouchSound"));
        Host.Run(1.5f);
        // 1.5 seconds later the continue panel shows 2 of 2 lives, and offline the ad button is
        // disabled.
        Assert.Equal("(2/2)", Text("LivesLeft"));
        Assert.Equal("NO INTERNET", Text("AdsLeft"));
        Assert.False(Find("Ad").GetComponent<Button>().interactable);
        // Spending a life closes the game-over canvas, leaves 1 life shown and does not move on to
        // another reference fruit.
        Scenes.Click("Lifes");
        Assert.Null(Find("GameOverCanvas"));
        Assert.Equal("1", Text("Lives"));
        Assert.Equal(1, FirstLevelController.RandomReferenceFruit_Count);

        // The first wrong touch here spends the last life, and the second, with none left, brings
        // up the game-over panel instead of the continue panel.
        for (int lives = 1; lives >= 0; lives--)
        {
            Touch("NOTReferenceFruit");
            Host.Run(1.5f);
            Scenes.Click("Lifes");
        }
        Assert.NotNull(Find("GameOverPanel"));
        Assert.Null(Find("ContinuePanel"));
        // The 100 points from the single splash become both the high score and the saved total.
        Assert.Equal(100, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal(100, PlayerPrefs.GetInt("TotalGamePoints"));
    }

    [Fact]
    public void J8_Achievements_AndHighScoreToTheLeaderboard()
    {
        Start();
        Level();
        Host.Run(1);
        // The first-game achievement is reported within a second of the level starting, and it is
        // still reported only once after eight more seconds.
        Assert.Equal(1, Logged("<ACHIEVEMENT_ID_MY_FIRST_GAME>"));
        // Starting the count at 49 lets the flashing in the next 8 seconds report EAGLE_EYE once.
        GPS_Handler.FlashingBG_Count = 49;
        Host.Run(8);
        Assert.Equal(1, Logged("<ACHIEVEMENT_ID_EAGLE_EYE>"));
        Assert.Equal(1, Logged("<ACHIEVEMENT_ID_MY_FIRST_GAME>"));

        // With no lives left, one splash and then a wrong touch end the game and send the 100
        // points to the leaderboard.
        FirstLevelController.GameLifes = 0;
        Touch("ReferenceFruit");
        Touch("NOTReferenceFruit");
        Host.Run(1.6f);
        Assert.Equal(1, Logged("Social: score <LEADERBOARD_ID_FRUIT_RUNNERS> 100"));
    }

    [Fact]
    public void J9_Ads_Banner_ContinueVideo_GameOverInterstitial()
    {
        Start();
        Host.Run(0.1f);
        // The banner loads at once even offline, and the loading screen is gone while the warning
        // shows.
        Assert.Equal(1, Logged("Ad: banner <ADMOB_START_SCREEN_BANNER_UNIT_ID> loaded"));
        Assert.Null(Find("LoadingScreen"));
        Assert.NotNull(Find("InternetConnectionWarningText"));
        // Ads need the internet flag, so it is set by hand here after the failed check.
        StartController.isInternetActive = true;
        Level();
        FirstLevelController.GameLifes = 0;
        // With no lives, each continue must use a video: ads left count down 2 then 1, and the
        // life button stays disabled with its disabled sprite.
        for (int video = 1; video <= 2; video++)
        {
            Touch("NOTReferenceFruit");
            Host.Run(1.5f);
            Assert.Equal("(" + (3 - video) + "/2)", Text("AdsLeft"));
            Assert.Equal("LifeDisabled", Find("Lifes").GetComponent<Image>().sprite.name);
            Assert.False(Find("Lifes").GetComponent<Button>().interactable);
            Scenes.Click("Ad");
            Assert.Equal(video, Logged("Ad: showing <ADMOB_CONTINUE_VIDEO_INTERSTITIAL_UNIT_ID>"));
            Host.Frame();
            // Each video is followed by a reference fruit change, which plays its sound again on
            // top of the first play at the level's start.
            Assert.Equal(video + 1, Logged("Sound: RefFruitChangeSound"));
        }

        // A third wrong touch with no videos left goes to game over, shows the game-over
        // interstitial, stops changing the reference fruit and reports no score.
        Touch("NOTReferenceFruit");
        Host.Run(2.6f);
        Assert.NotNull(Find("GameOverPanel"));
        Assert.Equal(1, Logged("Ad: showing <ADMOB_GAME_OVER_INTERSTITIAL_UNIT_ID>"));
        Assert.False(FirstLevelController.ChangeRefFruit);
        Assert.Equal(0, Logged("Social: score"));                  // 0 points is no new high score
    }

    [Fact]
    public void J10_Analytics()
    {
        Start();
        // The start screen logs exactly these three analytics hits, in this order.
        Assert.Equal(new[] { "Analytics: session start", "Analytics: dispatch", "Analytics: screen Start Screen" }, Debug.log.Where(l => l.StartsWith("Analytics")));
        Level();
        Assert.Equal(1, Logged("Analytics: screen First Level Screen"));
        FirstLevelController.GameLifes = 1;
        Touch("NOTReferenceFruit");
        Host.Run(1.5f);
        Scenes.Click("Lifes");
        // Event hits read as category/action/label/value, the order in which the builder's setters
        // were called.
        Assert.Equal(1, Logged("Analytics: event Game Stats/Continue Preference/Using 1 Life/1"));
        Touch("NOTReferenceFruit");
        Host.Run(1.6f);
        Assert.Equal(1, Logged("Analytics: event Game Stats/Game Over/Game Points/0"));
        // The total-time hit is matched only up to its label, because its value depends on how
        // long the run took.
        Assert.Equal(1, Logged("Analytics: event Game Stats/Game Over/Total Time Until Game Over/"));
    }

    [Fact]
    public void J11_EscapeQuitsFromTheStartScreen()
    {
        Start();
        Input.Press(KeyCode.Escape);
        Host.Frame();
        // Escape on the start screen logs the game-over count and sets Host.quit.
        Assert.Equal(1, Logged("Analytics: event Game Stats/Game Over/Game Over Count Before Quit/1"));
        Assert.True(Host.quit);
    }

    [Fact]
    public void J12_OneMusicPlayerKeptAcrossScenes()
    {
        Start();
        Host.Frame();
        // After going to the level and back, the one music player found is the same object, so no
        // second player is kept.
        var music = UnityEngine.Object.FindObjectsOfType<GameMusicPlayer>().Single();
        Scenes.Click("Play");
        Scenes.Click("Pause");
        Scenes.Click("Menu");
        Host.Frame();
        Assert.Same(music, UnityEngine.Object.FindObjectsOfType<GameMusicPlayer>().Single());
    }

    [Fact]
    public void J13_Effects_LightFades_CongratsFalls_KeyClearsSplashes()
    {
        Start();
        Level();
        Touch("ReferenceFruit");
        var light = UnityEngine.Object.FindObjectsOfType<Light>().Single();
        // The splash light starts at intensity 1 and has faded to about half a second later.
        Assert.Equal(1, light.intensity);
        Host.Run(1);
        Assert.InRange(light.intensity, 0.4f, 0.6f);

        // Four more splashes, five in all, bring up the congrats text.
        for (int splash = 2; splash <= 5; splash++)
        {
            Touch("ReferenceFruit");
        }
        var congrats = Find("CongratsText");
        float y = congrats.transform.position.y;
        Host.Run(0.5f);
        // The text falls about 2 units in half a second, checked to one decimal place.
        Assert.Equal(y - 2, congrats.transform.position.y, 1);

        Input.Press(KeyCode.Z);
        Host.Frame();
        // A key press clears the splash objects still on screen.
        Assert.Null(Find("Splash"));
    }
}
