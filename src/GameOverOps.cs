/*
 * Runs the end-of-run sequence once another component sets the static StartGameOverOps flag, which
 * Update polls and clears so that each request starts one coroutine. The coroutine removes the
 * last-row collider, plays the background game-over animation and waits. It then either offers a
 * continue panel (spend a life or watch a video) or finishes the game over by saving the high
 * score and point totals and raising analytics and ad flags. Continue_LifeClick and
 * Continue_AdClick are button handlers that clear the falling fruit and hide the canvas. Other
 * components talk to this class through public static flags and counters, which keep their values
 * across scene reloads.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GameOverOps : MonoBehaviour
{

    /// <summary>
    /// True from the start of the game-over coroutine until one of the continue handlers clears it.
    /// </summary>
    public static bool isGameOver;
    public SoundFX_Manager SoundEffects = new SoundFX_Manager();
    public static bool isGameOverPanelShow;
    public static bool isVideoAskPanelShow;
    public static bool StartGameOverOps;
    public static bool isWrongTouch;
    public static bool isVideoPanelOn;
    /// <summary>
    /// Counts videos watched for a continue in this scene. Awake resets it, and the continue offer
    /// allows at most two.
    /// </summary>
    public static int VideoWatchCount;
    public static bool isContinueClicked;
    /// <summary>
    /// Not reset in Awake, so it keeps counting final game overs across scene reloads.
    /// GoogleAnalytics_Handler reports it when the game quits.
    /// </summary>
    public static int GameOverCount = 1;

    public GameObject GameOverCanvas;
    public GameObject GameOverPanel;
    public GameObject ContinuePanel;
    public GameObject ContinuePanel_Lifes_Button;
    public GameObject ContinuePanel_Ad_Button;
    public GameObject ContinuePanel_AdsLeft_Text;
    public GameObject ContinuePanel_LivesLeft_Text;
    public GameObject BackGroundCanvas;                                                 //AnimationTriggered! 
    public GameObject FlashingBGMusic;
    public Sprite[] LifeButton_Sprites;
    int RecordedHighScore;
    /// <summary>
    /// Black for active "lives left" and "ads left" labels. The grey below marks the ads label when
    /// no videos remain.
    /// </summary>
    Color Enabled_Text_Color = new Color(0, 0, 0);                                      //Ads Remaining Text Irregularities
    Color Disabled_Text_Color = new Color(0.3f, 0.3f, 0.3f);                            //Ads Remaining Text Irregularities
    /// <summary>
    /// The trigger name is hashed once so each game over can call SetTrigger with the int instead
    /// of the string.
    /// </summary>
    int BG_GameOVer_Hash = Animator.StringToHash("BG_GameOver");                        //AnimationTriggered! 

    /// <summary>
    /// Static fields outlive a scene reload, so the flags this class drives are cleared here before
    /// any Update runs.
    /// </summary>
    void Awake()
    {
        isGameOver = false;
        isGameOverPanelShow = false;
        StartGameOverOps = false;
        VideoWatchCount = 0;
        isVideoPanelOn = false;
        isContinueClicked = false;
        // Read once per scene load, and later compared with the final points. PlayerPrefs.GetInt
        // returns 0 when the key was never saved, so any positive score counts as a new record.
        RecordedHighScore = PlayerPrefs.GetInt("HighScore");
    }
    void Start()
    {
    }

    void Update()
    {
        // The flag is cleared right after the coroutine starts, so one request runs the sequence
        // only once.
        if (StartGameOverOps == true)
        {
            StartCoroutine(GameOverOperations());
            StartGameOverOps = false;
        }
    }

    IEnumerator GameOverOperations()
    {
        isGameOver = true;

        // FindGameObjectWithTag returns null when nothing has that tag, which is why Destroy is
        // guarded.
        var LastRowCollider = GameObject.FindGameObjectWithTag("LastRowCollider");

        if (LastRowCollider != null)
        {
            Destroy(LastRowCollider);
        }

        BackGroundCanvas.GetComponent<Animator>().SetTrigger(BG_GameOVer_Hash);                     //Animation Trigger for the background.

        // WaitForSeconds counts scaled time, so this pause lasts as long as Time.timeScale is 0.
        yield return new WaitForSeconds(1.5f);

        GameOverCanvas.SetActive(true);


        // While the flashing background music object is active, this asks FirstLevelController to
        // stop the flashing.
        if (FlashingBGMusic.activeSelf == true)
        {
            FirstLevelController.isStopFlashingBg = true;
        }



        // A continue is offered if a video can still be watched online or a life remains. For
        // example, offline with 1 life this branch runs with the ad button disabled, while online
        // with 2 videos watched and 0 lives the game ends.
        if (((StartController.isInternetActive == true) && (VideoWatchCount < 2)) || (FirstLevelController.GameLifes > 0))        //Ads remaining or Game Lifes greater than 0
        {
            GameOverPanel.SetActive(false);
            ContinuePanel.SetActive(true);

            // Zero lives is reached here only when a video is still available. LifeButton_Sprites
            // needs at least two entries: index 0 is the disabled sprite and index 1 the enabled
            // one.
            if (FirstLevelController.GameLifes == 0)
            {
                ContinuePanel_Lifes_Button.GetComponent<Button>().GetComponent<Image>().sprite = LifeButton_Sprites[0];      //Disabled Life Button Sprite.
                ContinuePanel_Lifes_Button.GetComponent<Button>().interactable = false;             //Disabled Life Button.
                ContinuePanel_LivesLeft_Text.SetActive(false);
            }
            else
            {
                ContinuePanel_LivesLeft_Text.SetActive(true);
                ContinuePanel_Lifes_Button.GetComponent<Button>().GetComponent<Image>().sprite = LifeButton_Sprites[1];      //Enabled Life Button Sprite.

                ContinuePanel_Lifes_Button.GetComponent<Button>().interactable = true;              //Enabled Life Button.
                ContinuePanel_LivesLeft_Text.GetComponent<Text>().color = Enabled_Text_Color;       //Life Left Text Color Settings.
            }

            // Shows lives out of a fixed 2, e.g. "(1/2)" when one life is left.
            ContinuePanel_LivesLeft_Text.GetComponent<Text>().text = "(" + FirstLevelController.GameLifes.ToString() + "/2)";         //Explanations about Lifes.    

            if (StartController.isInternetActive == true)                                           //If Internet Connection Exist
            {

                // For example, after one video AdsLeft is 1 and the label reads "(1/2)".
                int AdsLeft = 2 - VideoWatchCount;                                                  //Calculate Ads Watch Left  

                if (VideoWatchCount < 2)
                {
                    ContinuePanel_Ad_Button.GetComponent<Button>().interactable = true;
                    ContinuePanel_AdsLeft_Text.GetComponent<Text>().color = Enabled_Text_Color;     //Ads Remaining Text Irregularities         
                }
                else
                {
                    ContinuePanel_Ad_Button.GetComponent<Button>().interactable = false;
                    ContinuePanel_AdsLeft_Text.GetComponent<Text>().color = Disabled_Text_Color;    //Ads Remaining Text Irregularities                
                }


                ContinuePanel_AdsLeft_Text.GetComponent<Text>().text = "(" + AdsLeft.ToString() + "/2)";      //Explanations about Ads.
            }

            else                                                                                    //If Internet Connection Not Exist
            {
                ContinuePanel_Ad_Button.GetComponent<Button>().interactable = false;
                ContinuePanel_AdsLeft_Text.GetComponent<Text>().color = Enabled_Text_Color;
                ContinuePanel_AdsLeft_Text.GetComponent<Text>().text = "NO INTERNET";        //Explanations about Net.
            }

        }

        else
        {
            // Incremented only on a final game over, not each time the continue panel is shown.
            GameOverCount++;                                                                          //Since Game Over

            ContinuePanel.SetActive(false);
            GameOverPanel.SetActive(true);

            // Compared with the value loaded in Awake. The new record is written to PlayerPrefs
            // and GPS_Handler is flagged to submit it.
            if (RecordedHighScore < FirstLevelController.GamePoints)
            {
                PlayerPrefs.SetInt("HighScore", FirstLevelController.GamePoints);
                GPS_Handler.isSendHighScore = true;
            }

            // Adds this run's points to the running total held by _PLAYER_PREFS, and isUpdatePrefs
            // asks that class to store it.
            _PLAYER_PREFS.TotalGamePoints = _PLAYER_PREFS.TotalGamePoints + FirstLevelController.GamePoints;
            _PLAYER_PREFS.isUpdatePrefs = true;

            if(_PLAYER_PREFS.TotalGamePoints > 999999)
            {
                GPS_Handler.isAchievementsControlled = false;
            }                


            // GoogleAnalytics_Handler picks this up in its Update and logs the points and time
            // played.
            GoogleAnalytics_Handler.isCallAnalyticsOnGameOver = true;

            // The second wait, also in scaled time, keeps the game-over ad request apart from the
            // panel change above.
            yield return new WaitForSeconds(1f);                                        //Show ADS Up
                                                                                              
            AdMob_Handler.ShowGameOverAd = true;                                        //Some Delay Needed seperated for each UI Works.

        }


    } //GameOverOptionsFinish

    /// <summary>
    /// Spends a life to continue. It is reachable only while the life button is interactable,
    /// meaning GameLifes is above 0.
    /// </summary>
    public void Continue_LifeClick()
    {
        isGameOver = false;
        // Both counters are stepped back by one before play resumes.
        FirstLevelController.RandomReferenceFruit_Count--;
        FirstLevelController.SpawnInterval_Count--;

        isContinueClicked = true;

        FirstLevelController.GameLifes--;
        FirstLevelController.isCheckForGameLives = true;

        GoogleAnalytics_Handler.isLifeChosed = true;
        GoogleAnalytics_Handler.isCallContinueAnalytics = true;

        // FindObjectsOfType returns only active objects, so inactive fruit with these tags survive
        // the scan.
        GameObject[] All_GameObjects = FindObjectsOfType<GameObject>();

        foreach(GameObject go in All_GameObjects)
        {
            if(go.gameObject.tag== "ReferenceFruit" || go.gameObject.tag == "NOTReferenceFruit" || go.gameObject.tag == "LastRowCollider")
            {
                Destroy(go.gameObject);
            }
        }

        GameOverCanvas.SetActive(false);

        // True here, so a new reference fruit is requested right away. The video path sets it
        // false instead.
        FirstLevelController.ChangeRefFruit = true;

    }

    /// <summary>
    /// Continues after a video. It follows the life path but keeps the lives count and leaves the
    /// next reference fruit change to later code.
    /// </summary>
    public void Continue_AdClick()
    {
        isGameOver = false;
        isContinueClicked = true;

        // GoogleAnalytics_Handler checks isVideoChosed before isLifeChosed, so this choice is
        // logged as "Showing Ad".
        GoogleAnalytics_Handler.isVideoChosed = true;
        GoogleAnalytics_Handler.isCallContinueAnalytics = true;

        FirstLevelController.RandomReferenceFruit_Count--;
        FirstLevelController.SpawnInterval_Count--;

        GameObject[] All_GameObjects = FindObjectsOfType<GameObject>();

        foreach (GameObject go in All_GameObjects)
        {
            if (go.gameObject.tag == "ReferenceFruit" || go.gameObject.tag == "NOTReferenceFruit" || go.gameObject.tag == "LastRowCollider")
            {
                Destroy(go.gameObject);
            }
        }

        GameOverCanvas.SetActive(false);

        AdMob_Handler.ShowContinueVideoAd = true;

        // Counted when the video is requested. The next game over then shows one fewer video, and
        // after two the offer needs a life.
        VideoWatchCount++;

        FirstLevelController.ChangeRefFruit = false;



    }

    /// <summary>
    /// Waits through FirstLevelController.WaitForRealSeconds for the given seconds, then restores
    /// normal time scale.
    /// </summary>
    IEnumerator WaitSecondsForVideoFinish(int Seconds)
    {
        yield return StartCoroutine(FirstLevelController.WaitForRealSeconds(Seconds));
        Time.timeScale = 1;
    }
}
