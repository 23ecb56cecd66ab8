using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class SoundFX_Manager : MonoBehaviour {
	
	// is Sound to be played
	public static bool isSoundPlay;
	public static string SoundToPlay=null;
	
	// CLIPS ARE INITIALIZED FROM THEIR RESPECTIVE GAME OBJECTS
	[Header("Sound FX Independent AudioClips (These clips are not directly used in a prefab or game object)")]
	public AudioClip RefFruitChangeSound;
	public AudioClip WrongTouchSound;
	public AudioClip SplashSound;


	public Dictionary <string,AudioClip> SoundFX_AudioClips = new Dictionary<string,AudioClip> ();
	
	void Awake(){
		SoundFX_AudioClips.Add ("RefFruitChangeSound", RefFruitChangeSound);		// ADDING CLIPS TO DECTIONARY FOR USE FROM OTHER SCRIPTS
		SoundFX_AudioClips.Add ("WrongTouchSound", WrongTouchSound);
		SoundFX_AudioClips.Add ("SplashSound", SplashSound);


		if (_PLAYER_PREFS.isSoundFXOn == "On" && GetComponent <AudioSource>()) {
			GetComponent <AudioSource>().mute = false;
		}
		else if (_PLAYER_PREFS.isSoundFXOn == "Off" && GetComponent <AudioSource>()) {
			GetComponent <AudioSource>().mute = true;
		}
	}
	
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void PlaySoundFX (string AudioClip_Name){

		if (_PLAYER_PREFS.isSoundFXOn == "On") {
			AudioSource.PlayClipAtPoint(SoundFX_AudioClips[AudioClip_Name], transform.position);
		}

	}

}
