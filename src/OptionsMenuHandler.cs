/*
 * Drives the options screen's three on/off toggles. Each toggle flips a shared "On"/"Off" string
 * in _PLAYER_PREFS and then raises static flags. On their next Update, the preferences object
 * saves, this menu swaps its button sprites, and for music the player mutes or unmutes. Any value
 * other than "On" or "Off" is left unchanged by both the toggles and the sprite update.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OptionsMenuHandler : MonoBehaviour {
	
	public GameObject SoundFx_Button;
	public GameObject Tutorial_Button;
	public GameObject GameMusic_Button;
	/// <summary>
	/// Index 1 is the sprite shown for "On" and index 0 the sprite for "Off".
	/// </summary>
	public Sprite[] OnOffButtons = new Sprite[2];
	public static bool isUpdateButtons=false;
	
	// Use this for initialization
	void Start () {
		OnOffToggleButton ();
	}
	
	// Update is called once per frame
	void Update () {
		// The toggle methods raise this static flag. Clearing it after the refresh makes the
		// sprite update run once per change.
		if (isUpdateButtons) {
			OnOffToggleButton ();
			isUpdateButtons=false;
		}
	}
	
	
	void OnOffToggleButton(){

		if (_PLAYER_PREFS.isSoundFXOn == "On") {
			SoundFx_Button.GetComponent<UnityEngine.UI.Image> ().sprite = OnOffButtons [1];
		} else if (_PLAYER_PREFS.isSoundFXOn == "Off") {
			SoundFx_Button.GetComponent<UnityEngine.UI.Image> ().sprite = OnOffButtons [0];
		}


		if (_PLAYER_PREFS.isTutorialOn == "On") {
			Tutorial_Button.GetComponent<UnityEngine.UI.Image> ().sprite = OnOffButtons [1];
		} else if (_PLAYER_PREFS.isTutorialOn == "Off") {
			Tutorial_Button.GetComponent<UnityEngine.UI.Image> ().sprite = OnOffButtons [0];
		}

		if (_PLAYER_PREFS.isGameMusicOn == "On") {
			GameMusic_Button.GetComponent<UnityEngine.UI.Image> ().sprite = OnOffButtons [1];
		} else if (_PLAYER_PREFS.isGameMusicOn == "Off") {
			GameMusic_Button.GetComponent<UnityEngine.UI.Image> ().sprite = OnOffButtons [0];
		}
		
	}
	
	public void ToggleTutorial (){
		Debug.Log ("_PLAYER_PREFS.isTutorialOn "+_PLAYER_PREFS.isTutorialOn);

		if (_PLAYER_PREFS.isTutorialOn == "On") {
			_PLAYER_PREFS.isTutorialOn = "Off";
		} else if (_PLAYER_PREFS.isTutorialOn == "Off") {
			_PLAYER_PREFS.isTutorialOn = "On";
		}
		
		// Saving is deferred: the preferences object writes to PlayerPrefs on its own next Update.
		_PLAYER_PREFS.isUpdatePrefs = true;
		isUpdateButtons = true;
	}
	
	public void ToggleSoundFX (){
		
		if (_PLAYER_PREFS.isSoundFXOn == "On") {
			_PLAYER_PREFS.isSoundFXOn = "Off";
		} else if (_PLAYER_PREFS.isSoundFXOn == "Off") {
			_PLAYER_PREFS.isSoundFXOn = "On";
		}
		
		_PLAYER_PREFS.isUpdatePrefs = true;
		isUpdateButtons = true;
	}
	
	public void ToggleGameMusic (){
		
		if (_PLAYER_PREFS.isGameMusicOn == "On") {
			_PLAYER_PREFS.isGameMusicOn = "Off";
		} else if (_PLAYER_PREFS.isGameMusicOn == "Off") {
			_PLAYER_PREFS.isGameMusicOn = "On";
		}
		
		_PLAYER_PREFS.isUpdatePrefs = true;
		isUpdateButtons = true;
		// Only the music toggle also signals the persistent player, because the mute state lives
		// on its audio source.
		GameMusicPlayer.isUpdateGameMusic = true;
	}
	
	public void CloseOptions()
	{
		Destroy(gameObject);
	}
}
