using UnityEngine;
using System.Collections;



public class StartController : MonoBehaviour {
	public GoogleAnalytics_Handler Google_Analytics;
	public GameObject LoadingScreen;
	public GameObject InternetConnectionWarningText;
	public static float screenAR = 0;		// this values is used by gameover ops
	public static float ScreenWidthRatio;
	public static float ScreenHeightRatio;


	public static bool isResourcesLoaded=false;		// once resources are loaded it will set to true.

	public static Object[] Fruit_Sprites;
	public static Object[] Splash_Sprites;
	public static Object[] Congrat_Texts;
	public static bool isInternetActive;

	public GameObject HighScoreText;
	private int HighScore;
	
	
	// Use this for initialization
	
	void Awake()
	{
		// CURRENT HIGH SCORE


		HighScore = PlayerPrefs.GetInt ("HighScore");
		HighScoreText.GetComponent<UnityEngine.UI.Text> ().text = HighScore.ToString ();

		// Static guard: sprites load once per run and later scene loads reuse them.
		if (isResourcesLoaded == false) {
			Fruit_Sprites = Resources.LoadAll ("Fruit_Images", typeof(Sprite));
			Splash_Sprites = Resources.LoadAll ("Splashes", typeof(Sprite));
			Congrat_Texts = Resources.LoadAll ("Congrat_Texts", typeof(Sprite));
			isResourcesLoaded = true;
		}

		// Float casts avoid integer division, e.g. 1080/1920 gives 0.5625.
		screenAR = (float)Screen.width / (float)Screen.height;		// get screen A.R current device, will be used by game

		// Screen measured in sixteenths of its height, integer math: 1080x1920 gives 9 and 16.
		ScreenWidthRatio = (Screen.width /(Screen.height/16));
		ScreenHeightRatio = (Screen.height / (Screen.height/16));
		StartCoroutine (CheckForInternetConnection());

	}
	void Start () {

	}
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Google_Analytics.AnalyticsOnGameQuit ();
		}

	}
	IEnumerator CheckForInternetConnection()
	{
		// the request runs beside the frames, so a slow network does not freeze the game
		System.Threading.Tasks.Task<string> Request = System.Threading.Tasks.Task.Run(() => GetHtmlFromUri("http://google.com"));
		// Polls the task once per frame until it finishes.
		while (!Request.IsCompleted)
		{
			yield return null;
		}
		string HtmlText = Request.Result;
		// Empty means the request threw or returned a non-success status.
		if (HtmlText == string.Empty) {
			//No connection
			isInternetActive=false;
			InternetConnectionWarningText.SetActive (true);
			// Warning stays three seconds before the loading screen is hidden.
			yield return new WaitForSeconds (3);
			LoadingScreen.SetActive (false);
			InternetConnectionWarningText.SetActive (false);
			Debug.Log("isInternetActive == "+isInternetActive);
		} else if (!HtmlText.Contains("schema.org/WebPage")) {
			//Redirecting since the beginning of googles html contains that 
			//phrase and it was not found
			isInternetActive=false;
			InternetConnectionWarningText.SetActive (true);
			yield return new WaitForSeconds (3);
			LoadingScreen.SetActive (false);
			InternetConnectionWarningText.SetActive (false);
			Debug.Log("isInternetActive == "+isInternetActive);
		} else {
			isInternetActive=true;
			Debug.Log("isInternetActive == "+isInternetActive);
		}
	}
	
	/// <summary>
	/// Runs on a worker thread through Task.Run.
	/// </summary>
	public string GetHtmlFromUri(string resource) {
		string html = string.Empty;
		System.Net.HttpWebRequest req = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(resource);
		try
		{
			using(System.Net.HttpWebResponse resp = (System.Net.HttpWebResponse)req.GetResponse())
			{
				bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
				if(isSuccess)
				{
					using(System.IO.StreamReader reader = new System.IO.StreamReader(resp.GetResponseStream()))
					{
						//We are limiting the array to 80 so we don't have
						//to parse the entire html document
						char[] cs = new char[80];
						// Unfilled slots stay '\0' and are still appended, so successful results
						// are always 80 chars.
						reader.Read(cs, 0, cs.Length);
						foreach(char ch in cs)
						{
							html +=ch;
						}
					}
				}
			}
		}
		catch
		{
			// Every exception reads as no connection.
			return string.Empty;
		}
		return html;
	}
	

	
}
