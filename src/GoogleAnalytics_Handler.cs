/*
 * Sends Google Analytics hits for the game: a session starts once per app run and each scene logs
 * its screen name. Other components request events by setting the public static flags. Update
 * polls those flags each frame, runs the matching logging method and clears the flag, so each
 * request is logged once. AnalyticsOnGameQuit is called directly, logs the game-over count and
 * then quits the application.
 */
using System;
using UnityEngine;

public class GoogleAnalytics_Handler : MonoBehaviour
{
    
    public GoogleAnalyticsV3 googleAnalytics;
    /// <summary>
    /// Static, so it stays true when scene 0 is loaded again. That stops a second StartSession in
    /// the same run.
    /// </summary>
    public static bool isSessionStarted = false;

    public static bool isUserQuitsGame;

    public static bool isCallAnalyticsOnGameOver;

    public static bool isCallContinueAnalytics;
    public static bool isLifeChosed;
    public static bool isVideoChosed;

   
    void Awake()
    {
        // Clears requests left over from the previous scene so they are not logged on the first
        // Update.
        isCallAnalyticsOnGameOver = false;

        isCallContinueAnalytics = false;
        isLifeChosed = false;
        isVideoChosed = false;

        // Build index 0 is the start scene and 1 the first level, matching the screen names logged
        // below.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 0 && isSessionStarted == false)
        {
            googleAnalytics.StartSession();
            googleAnalytics.DispatchHits();
            isSessionStarted = true;
        }
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 1)
            {
                googleAnalytics.LogScreen("First Level Screen");
            }

        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 0)
        {
            googleAnalytics.LogScreen("Start Screen");
        }

      
    }

    void Start ()
    {
        

    }
	
	void Update ()
    {
        // Each flag is cleared after its method runs, so a request made once produces one set of
        // hits.
        if (isCallAnalyticsOnGameOver== true)
        {
            AnalyticsOnGameOver();
            isCallAnalyticsOnGameOver = false;
        }

        if (isCallContinueAnalytics == true)
        {
            ContinueAnalytics();
            isCallContinueAnalytics = false;
        }


    }

    void AnalyticsOnGameOver()
    {
        // Convert.ToInt64 rounds the float seconds to the nearest whole number, with ties going to
        // the even value. For example, 12.7 becomes 13 and 12.5 becomes 12.
        long GameTimeUp = Convert.ToInt64(Time.timeSinceLevelLoad);                 //Convert float value to long for analytics.

        googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Game Stats").SetEventAction("Game Over").SetEventLabel("Game Points").SetEventValue(FirstLevelController.GamePoints));

        // Both events share the "Game Over" action and differ only by label, so points and time
        // show up side by side in the reports.
        googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Game Stats").SetEventAction("Game Over").SetEventLabel("Total Time Until Game Over").SetEventValue(GameTimeUp));
    }

    public void AnalyticsOnGameQuit()
    {
        Debug.Log("AnalyticsOnGameQuit called!");
        googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Game Stats").SetEventAction("Game Over").SetEventLabel("Game Over Count Before Quit").SetEventValue(GameOverOps.GameOverCount));

        // The quit hit is logged first. Application.Quit has no effect in the editor.
        Application.Quit();
    }

    void ContinueAnalytics()
    {
        // Video is checked first. If both choice flags are set, only the video is logged and
        // isLifeChosed stays set until the next continue request.
        if (isVideoChosed== true)
        {
            googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Game Stats").SetEventAction("Continue Preference").SetEventLabel("Showing Ad").SetEventValue(1));
            isVideoChosed = false;
        }    
        else if (isLifeChosed==true)
        {
            googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Game Stats").SetEventAction("Continue Preference").SetEventLabel("Using 1 Life").SetEventValue(1));
            isLifeChosed = false;
        }
    }




}
