/*
 * Xunit cases for branches the job tests do not take: the internet check against a served page,
 * first and later PlayerPrefs runs, the single waiting touch collider, the star bands and the
 * reporting of point achievements. Each starts a fresh run with Game.Start and then drives the
 * game or sets its statics directly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

// The rules and branches that the jobs rest on, where no job test takes their path.
public class RuleTests
{
    [Theory]
    [InlineData("<!doctype html><html itemscope=\"\" itemtype=\"http://schema.org/WebPage\" lang=\"en\">", true, false)]
    [InlineData("<!doctype html><html itemscope=\"\" itemtype=\"http://schema.org/WebPage\" lang=\"en\">", true, true)]
    [InlineData("<html><head><title>Sign in to the network</title></head></html>", false, false)]
    public void StartController_InternetMeansGooglesPage_FramesRunWhileItAnswers(string page, bool online, bool slow)
    {
        // Game.Start serves page through a local proxy, and only the first page counts as online;
        // slow delays the answer by a real second, during which frames must keep running, so game
        // time passes 0.5.
        Start(page: page, slow: slow);
        Assert.Equal(online, StartController.isInternetActive);
        Assert.Equal(!online, Find("InternetConnectionWarningText") != null);
        Assert.True(Time.time > (slow ? 0.5f : 0));
    }

    [Fact]
    public void PlayerPrefs_FirstRunWritesDefaults_LaterRunReadsSaved()
    {
        Start();
        // A first run writes these six defaults, and all of them, the counts included, read back
        // through GetString.
        Assert.Equal(new[] { "On", "On", "On", "0", "0", "NotAchieved" }, new[] { "isTutorialOn", "isSoundFXOn", "isGameMusicOn", "FlashingBGCount", "TotalGamePoints", "MightyFruitRunner" }.Select(PlayerPrefs.GetString));
        PlayerPrefs.SetString("isGameMusicOn", "Off");
        PlayerPrefs.SetInt("TotalGamePoints", 5000);
        // A second start that keeps the file reads the saved values into _PLAYER_PREFS instead of
        // the defaults.
        Start(keepPrefs: true);
        Assert.Equal("Off", _PLAYER_PREFS.isGameMusicOn);
        Assert.Equal(5000, _PLAYER_PREFS.TotalGamePoints);
    }

    [Fact]
    public void FirstLevelController_ANewTouchReplacesTheWaitingOne_NoneWhilePaused()
    {
        Start();
        Level();
        Input.Press(KeyCode.Z);
        Host.Frame();
        Input.Press(KeyCode.C);
        Host.Frame();
        // Z and then C leave a single TouchCollider, at C's lane x 3.
        Assert.Equal(3, Object.FindObjectsOfType<TouchCollider>().Single().transform.position.x);
        Scenes.Click("Pause");
        Input.Press(KeyCode.X);
        Host.Frame();
        // While paused, X makes no new collider, and the one already there stays.
        Assert.Equal(3, Object.FindObjectsOfType<TouchCollider>().Single().transform.position.x);
    }

    /// <summary>
    /// 49 gives no star sprite, 50 and 60 one star, 61 and 80 two, and 81 three; each band is
    /// tested at both of its edges.
    /// </summary>
    [Theory]
    [InlineData(49, null)]
    [InlineData(50, "OneStar")]
    [InlineData(60, "OneStar")]
    [InlineData(61, "TwoStars")]
    [InlineData(80, "TwoStars")]
    [InlineData(81, "ThreeStars")]
    public void LevelSuccessCanvas_StarBands(float percent, string stars)
    {
        Start();
        Level();
        FirstLevelController.splash_percentage = percent;
        // Turning the hidden canvas on is enough to set the stars sprite from the forced
        // splash_percentage.
        Object.FindObjectsOfType<FirstLevelController>().Single().LevelSuccess_Canvas.SetActive(true);
        Assert.Equal(stars, Find("LevelStars").GetComponent<Image>().sprite?.name);
    }

    [Fact]
    public void GPS_EachPointAchievementOnce_AfterAFailedReport_TotalPointsReportMightyFruitRunner()
    {
        Start();
        Level();
        FirstLevelController.GamePoints = 200000;
        // While reports fail, the first point achievement stays NotAchieved in prefs.
        Social.online = false;
        Host.Frame();
        Assert.Equal("NotAchieved", _PLAYER_PREFS.GetAchievement[1]);
        Social.online = true;
        Host.Run(1);
        // Once online again, each of the six point achievements is reported exactly once within
        // the next second.
        Assert.All(new[] { "FRUIT_SPLASHER", "A_GOOD_START", "CONCENTRATION", "CONCENTRATION_MASTER", "JUNIOR_FRUIT_RUNNER", "SENIOR_FRUIT_RUNNER" }, id => Assert.Equal(1, Logged("<ACHIEVEMENT_ID_" + id + ">")));
        _PLAYER_PREFS.TotalGamePoints = 1000000;
        GPS_Handler.isAchievementsControlled = false;
        Host.Frame();
        // Clearing isAchievementsControlled lets the check run again, and a total of 1000000
        // points reports MIGHTY_FRUIT_RUNNER, while EAGLE_EYE is never earned here.
        Assert.Equal(1, Logged("<ACHIEVEMENT_ID_MIGHTY_FRUIT_RUNNER>"));
        Assert.Equal(0, Logged("<ACHIEVEMENT_ID_EAGLE_EYE>"));
    }
}
