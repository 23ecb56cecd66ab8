/*
 * Signs the player in to Google Play Games on the start screen and, during gameplay, reports
 * achievements and the leaderboard score through Unity's Social API. GooglePlayConstants holds the
 * achievement and leaderboard IDs. Each unlock is guarded by a string slot in
 * _PLAYER_PREFS.GetAchievement. A successful report flips that slot to "Achieved" and sets
 * _PLAYER_PREFS.isUpdatePrefs. Other scripts drive it through static fields such as
 * isSendHighScore, FlashingBG_Count and FirstLevelController.GamePoints, which Update reads each
 * frame in scene 1.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi.SavedGame;


public static class GooglePlayConstants
{
    public const string achievement_mighty_fruit_runner = "<ACHIEVEMENT_ID_MIGHTY_FRUIT_RUNNER>";
    public const string achievement_senior_fruit_runner = "<ACHIEVEMENT_ID_SENIOR_FRUIT_RUNNER>";
    public const string leaderboard_fruit_runners = "<LEADERBOARD_ID_FRUIT_RUNNERS>";
    public const string achievement_fruit_splasher = "<ACHIEVEMENT_ID_FRUIT_SPLASHER>";
    public const string achievement_junior_fruit_runner = "<ACHIEVEMENT_ID_JUNIOR_FRUIT_RUNNER>";
    public const string achievement_concentration = "<ACHIEVEMENT_ID_CONCENTRATION>";
    public const string achievement_my_first_game = "<ACHIEVEMENT_ID_MY_FIRST_GAME>";
    public const string achievement_concentration_master = "<ACHIEVEMENT_ID_CONCENTRATION_MASTER>";
    public const string achievement_eagle_eye = "<ACHIEVEMENT_ID_EAGLE_EYE>";
    public const string achievement_a_good_start = "<ACHIEVEMENT_ID_A_GOOD_START>";
}


public class GPS_Handler : MonoBehaviour
{
    /// <summary>
    /// These static flags and counters persist across scene loads. Update only sets
    /// isAchievementsControlled and clears isSendHighScore, and in this class isGamePointsChecked
    /// is only written.
    /// </summary>
    public static bool isAchievementsControlled;
    public static bool isGamePointsChecked;
    public static bool isGooglePlaySignIn = false;
    public static bool isFirstFlashingBG;
    public static int FlashingBG_Count;
    public static bool isSendHighScore;

    void Awake()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 0)          //Only Start Screen need to Google Play Login Screen Opertions.
        {
            // isGooglePlaySignIn becomes true only on a successful authentication, so a failed
            // sign-in is tried again the next time scene 0 loads.
            if(isGooglePlaySignIn==false)
            {
                GooglePlaySignIn();
            }
            
        }
    }
    
    void Start()
    {
       

    }

    void Update()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 1)          
        {
            if (isAchievementsControlled == false)
            {
                OtherAchievements();
                // Because the flag is static and set here, OtherAchievements runs only on the
                // first scene-1 frame unless the flag is cleared elsewhere.
                isAchievementsControlled = true;
            }

            // This is checked every frame while the score exceeds 4999, so further point
            // achievements can unlock later in the same run.
            if (FirstLevelController.GamePoints > 4999)
            {
                PointAchievments(FirstLevelController.GamePoints);
                isGamePointsChecked = true;
            }

            if (isSendHighScore == true)
            {
                SendHighScore();
                isSendHighScore = false;
            }

            
        }
    }

    void GooglePlaySignIn()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        // The platform must be initialized with its configuration before Activate, which makes
        // Play Games the provider behind Social calls such as Authenticate and ReportProgress.
        PlayGamesPlatform.InitializeInstance(config);
        // recommended for debugging:
        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate the Google Play Games platform
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                isGooglePlaySignIn = true;
            }
        });
    }

    void OtherAchievements()
    {
        // Slot 0 is first-game, 5 is eagle-eye and 8 is mighty-fruit-runner. The eagle-eye check
        // needs FlashingBG_Count to equal exactly 50 when this runs.
        if (isFirstFlashingBG == true && _PLAYER_PREFS.GetAchievement[0] == "NotAchieved")
        {
            Social.ReportProgress(GooglePlayConstants.achievement_my_first_game, 100, (bool success) =>
            {
                if (!success) return;
                _PLAYER_PREFS.GetAchievement[0] = "Achieved";
                _PLAYER_PREFS.isUpdatePrefs = true;
            });
        }

        if(FlashingBG_Count==50 && _PLAYER_PREFS.GetAchievement[5] == "NotAchieved")
        {
            Social.ReportProgress(GooglePlayConstants.achievement_eagle_eye, 100, (bool success) =>
            {
                if (!success) return;
                _PLAYER_PREFS.GetAchievement[5] = "Achieved";
                _PLAYER_PREFS.isUpdatePrefs = true;
            });
        }

        if (_PLAYER_PREFS.TotalGamePoints > 999999 && _PLAYER_PREFS.GetAchievement[8] == "NotAchieved")
        {
            Social.ReportProgress(GooglePlayConstants.achievement_mighty_fruit_runner, 100, (bool success) =>
            {
                if (!success) return;
                _PLAYER_PREFS.GetAchievement[8] = "Achieved";
                _PLAYER_PREFS.isUpdatePrefs = true;
            });
        }




    }

    void PointAchievments(int Points)
    {
        // The else-if chain reports at most one achievement per call: the lowest threshold passed
        // whose slot is still "NotAchieved". For example, 20000 points with slot 1 already
        // achieved skips the first branch and reports a_good_start (slot 2). The slot changes only
        // inside the success callback, so the same branch is chosen again on later calls until a
        // report succeeds.
        if (Points > 4999 && _PLAYER_PREFS.GetAchievement[1] == "NotAchieved")
        {
            Social.ReportProgress(GooglePlayConstants.achievement_fruit_splasher, 100, (bool success) =>
            {
                if (!success) return;
                _PLAYER_PREFS.GetAchievement[1] = "Achieved";
                _PLAYER_PREFS.isUpdatePrefs = true;
            });
        }

        else if (Points > 14999 && _PLAYER_PREFS.GetAchievement[2] == "NotAchieved")
        {
            Social.ReportProgress(GooglePlayConstants.achievement_a_good_start, 100, (bool success) =>
            {
                if (!success) return;
                _PLAYER_PREFS.GetAchievement[2] = "Achieved";
                _PLAYER_PREFS.isUpdatePrefs = true;
            });
        }
        else if (Points > 29999 && _PLAYER_PREFS.GetAchievement[3] == "NotAchieved")
        {
            Social.ReportProgress(GooglePlayConstants.achievement_concentration, 100, (bool success) =>
            {
                if (!success) return;
                _PLAYER_PREFS.GetAchievement[3] = "Achieved";
                _PLAYER_PREFS.isUpdatePrefs = true;
            });
        }
        else if (Points > 49999 && _PLAYER_PREFS.GetAchievement[4] == "NotAchieved")
        {
            Social.ReportProgress(GooglePlayConstants.achievement_concentration_master, 100, (bool success) =>
            {
                if (!success) return;
                _PLAYER_PREFS.GetAchievement[4] = "Achieved";
                _PLAYER_PREFS.isUpdatePrefs = true;
            });
        }
        else if (Points > 99999 && _PLAYER_PREFS.GetAchievement[6] == "NotAchieved")
        {
            Social.ReportProgress(GooglePlayConstants.achievement_junior_fruit_runner, 100, (bool success) =>
            {
                if (!success) return;
                _PLAYER_PREFS.GetAchievement[6] = "Achieved";
                _PLAYER_PREFS.isUpdatePrefs = true;
            });
        }
        else if (Points > 199999 && _PLAYER_PREFS.GetAchievement[7] == "NotAchieved")
        {
            Social.ReportProgress(GooglePlayConstants.achievement_senior_fruit_runner, 100, (bool success) =>
            {
                if (!success) return;
                _PLAYER_PREFS.GetAchievement[7] = "Achieved";
                _PLAYER_PREFS.isUpdatePrefs = true;
            });
        }
    }//PointAchievments

    void SendHighScore()
    {
        // The report's result is ignored, and Update clears isSendHighScore after this call either
        // way.
        Social.ReportScore(FirstLevelController.GamePoints, GooglePlayConstants.leaderboard_fruit_runners, success => { });
    }

}
