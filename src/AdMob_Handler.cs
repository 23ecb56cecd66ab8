/*
 * Shows AdMob ads by scene: scene 0 gets a bottom banner whose load result hides LoadingScreen,
 * and scene 1 preloads two interstitials. Other scripts ask for an ad by setting the static
 * ShowGameOverAd or ShowContinueVideoAd flags, which Update polls and clears each frame. When
 * either interstitial closes, HandleVideoClosed sets FirstLevelController.ChangeRefFruit unless
 * the game is over. OnDestroy releases the ads of whichever scene is active.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdMob_Handler : MonoBehaviour
{
    private BannerView StartSreenBanner;
    private InterstitialAd GameOverInterstitial;
    private InterstitialAd ContinueVideoInterstitial;
    public GameObject LoadingScreen;

    /// <summary>
    /// Static so other scripts can request an ad without a reference to this component; Update
    /// reads it and resets it.
    /// </summary>
    public static bool ShowContinueVideoAd;

    public static bool ShowGameOverAd = false;

    string StartScreenBottomAd_ID = "<ADMOB_START_SCREEN_BANNER_UNIT_ID>";
    string GameOverInterstitial_ID = "<ADMOB_GAME_OVER_INTERSTITIAL_UNIT_ID>";
    string ContinueVideoInterstitial_ID = "<ADMOB_CONTINUE_VIDEO_INTERSTITIAL_UNIT_ID>";

    void Start()
    {
        // The build index selects which ads are set up, and scenes other than 0 and 1 request
        // nothing.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 0)          //Start Screen Active!
        {
            Debug.Log("Start Banner Requested = " + Time.time);
            RequestBanner();
        }

        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 1)          //Game Start Active!
        {
            ReqGameOverInterstitial();
            ReqContinueVideo();
        }
    }


    void Update()
    {
        if (ShowGameOverAd == true)
        {
            CheckAndShowGameOverInterstitial();
            // Cleared right after the call, so one request triggers at most one show attempt, even
            // when the ad has not loaded yet.
            ShowGameOverAd = false;
        }

        if (ShowContinueVideoAd == true)
        {
            showVideo();
            ShowContinueVideoAd = false;
        }
    }

    void RequestBanner()
    {
        //Creating Banner. Smart Bottom.
        StartSreenBanner = new BannerView(StartScreenBottomAd_ID, AdSize.SmartBanner, AdPosition.Bottom);

        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request. Request asking for banner
        StartSreenBanner.LoadAd(request);

        // Both outcomes hide LoadingScreen, so the start screen is not left covered when no ad
        // fills.
        StartSreenBanner.AdLoaded += HandleAdLoaded;
        StartSreenBanner.AdFailedToLoad += HandleAdFailedToLoad;

    }

    void HandleAdLoaded(object sender, System.EventArgs args)
    {
        LoadingScreen.SetActive(false);
    }
    void HandleAdFailedToLoad(object sender, System.EventArgs args)
    {
        LoadingScreen.SetActive(false);

    }


    void ReqGameOverInterstitial()
    {
        GameOverInterstitial = new InterstitialAd(GameOverInterstitial_ID);

        AdRequest request = new AdRequest.Builder().Build();

        GameOverInterstitial.LoadAd(request);
        GameOverInterstitial.AdClosed += HandleVideoClosed;
    }

    void CheckAndShowGameOverInterstitial()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 1)             //Game Play Scene ADS.
        {
            if (GameOverInterstitial.IsLoaded() == true)
            {
                GameOverInterstitial.Show();
            }
        }
    }

    void ReqContinueVideo()
    {
        ContinueVideoInterstitial = new InterstitialAd(ContinueVideoInterstitial_ID);

        AdRequest request = new AdRequest.Builder().Build();

        ContinueVideoInterstitial.LoadAd(request);
        // Subscribes to AdClosing rather than AdClosed, unlike the game-over ad, but both lead to
        // the same handler.
        ContinueVideoInterstitial.AdClosing += HandleVideoClosed;
    }


    void showVideo()
    {
        if (ContinueVideoInterstitial.IsLoaded() == true)
        {
            ContinueVideoInterstitial.Show();
            // Each show is followed by a fresh instance and request, so the next continue prompt
            // has an ad loading.
            ReqContinueVideo();
        }
        else
        {
            // When no continue video is ready, the game-over interstitial is shown instead, but
            // only while the game is not over, and it is then requested again.
            if (GameOverInterstitial.IsLoaded() == true && GameOverOps.isGameOver == false)          //Things to do if Continue Video not loaded.
            {
                GameOverInterstitial.Show();
                ReqGameOverInterstitial();
            }
        }
    }

    void HandleVideoClosed(object sender, System.EventArgs args)
    {
        if(GameOverOps.isGameOver==false)
        {
            FirstLevelController.ChangeRefFruit = true;
        }
        
    }

    void OnDestroy()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 0)
        {
            // The banner is hidden here, not destroyed.
            StartSreenBanner.Hide();
        }

        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 1)
        {
            GameOverInterstitial.Destroy();
            ContinueVideoInterstitial.Destroy();
        }
    }

}
