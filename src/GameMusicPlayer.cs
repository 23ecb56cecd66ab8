/*
 * Keeps a single music player alive across scene loads and mutes or unmutes its audio source from
 * the shared music setting. It checks that setting at start and again whenever isUpdateGameMusic
 * is raised.
 */
using UnityEngine;

public class GameMusicPlayer : MonoBehaviour {
	
	public static GameMusicPlayer instance = null;
	public static bool isUpdateGameMusic;
	
	
	
	
	// Use this for initialization
	void Start () {
		
		// A later copy destroys itself, so only the first instance persists.
		if (instance != null) {
			DestroyObject(gameObject);
		}
		else {
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		
		UpdateGameMusic ();
		
	}
	
	// Update is called once per frame
	void Update () {
		if (isUpdateGameMusic) {
			UpdateGameMusic ();
			isUpdateGameMusic = false;
		}
	}
	
	void UpdateGameMusic(){
		
		if (_PLAYER_PREFS.isGameMusicOn == "On") {
			GetComponent<AudioSource> ().mute = false;
		}
		else {
			GetComponent<AudioSource> ().mute=true;
		}
	}
	
}
