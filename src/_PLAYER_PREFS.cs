/*
 * Holds settings, counters and achievement states in static fields and mirrors them to
 * PlayerPrefs. Awake seeds defaults on first run and loads everything into the statics. Other
 * scripts then change the statics and set isUpdatePrefs, and the next Update writes all the values
 * back.
 */
using UnityEngine;

public class _PLAYER_PREFS : MonoBehaviour {


	public static string isTutorialOn;
	public static string isSoundFXOn;
	public static string isGameMusicOn;

	/// <summary>
	/// Starts true, so the first Update saves once more after the save in Awake.
	/// </summary>
	public static bool isUpdatePrefs=true;
	public string isPrefsSavedFirstTime;	// chek if player pres are loaded 1st time

	// Score CounterUI
	public static int FlashingBGCount;
	public static int TotalGamePoints;


	// GOOGLE PLAY GAME SERVICES ACHIEVEMENTS
	private string[] Achivement_Names = new string[] {"MyFirstGame","FruitSplaser","AGoodStart","Concentration","ConcentrationMaster","EagleEye","JuniorFruitRunner","SeniorFruitRunner","MightyFruitRunner"};
	public static string[] GetAchievement;
	
	
	void Awake(){

		// Sized from the name list, so index i holds the state for Achivement_Names[i] in both the
		// load loop and the save loop.
		GetAchievement = new string[Achivement_Names.Length];

		isPrefsSavedFirstTime = PlayerPrefs.GetString ("isPrefsSavedFirstTime");

		// A missing key does not read back as "Yes", so a first run writes the defaults: all three
		// settings "On", both counters 0 and every achievement "NotAchieved".
		if (isPrefsSavedFirstTime != "Yes") {
			PlayerPrefs.SetString("isPrefsSavedFirstTime","Yes");
			PlayerPrefs.SetString("isTutorialOn","On");
			PlayerPrefs.SetString("isSoundFXOn","On");
			PlayerPrefs.SetString("isGameMusicOn","On");

			PlayerPrefs.SetInt("FlashingBGCount",0);
			PlayerPrefs.SetInt("TotalGamePoints",0);

			foreach (string achieveName in Achivement_Names) {
				PlayerPrefs.SetString(achieveName, "NotAchieved");

			}

		}

		isTutorialOn = PlayerPrefs.GetString ("isTutorialOn");
		isSoundFXOn = PlayerPrefs.GetString ("isSoundFXOn");
		isGameMusicOn = PlayerPrefs.GetString ("isGameMusicOn");

		FlashingBGCount = PlayerPrefs.GetInt ("FlashingBGCount");
		TotalGamePoints = PlayerPrefs.GetInt ("TotalGamePoints");

		for (int i=0; i < Achivement_Names.Length; i++) {
			GetAchievement [i] = PlayerPrefs.GetString (Achivement_Names[i]);
		}

		UpdatePrefs ();


	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (isUpdatePrefs) {
			UpdatePrefs ();
			isUpdatePrefs=false;
		}
	}

	void UpdatePrefs(){
		PlayerPrefs.SetString("isTutorialOn",isTutorialOn);
		PlayerPrefs.SetString("isSoundFXOn",isSoundFXOn);
		PlayerPrefs.SetString("isGameMusicOn",isGameMusicOn);

		PlayerPrefs.SetInt("FlashingBGCount",FlashingBGCount);
		PlayerPrefs.SetInt("TotalGamePoints",TotalGamePoints);


		for (int i=0; i < Achivement_Names.Length; i++) {
			PlayerPrefs.SetString(Achivement_Names[i], GetAchievement[i]);
		}


	}
}
