using UnityEngine;

public class _GET_SceneMainCameraForCanvas : MonoBehaviour {
	
	/// <summary>
	/// Needs an object tagged MainCamera with a Camera, or this throws.
	/// </summary>
	void Awake(){
		// GET THE MAIN CAMERA OBJECT USED IN THIS SCENE (TO ASSIGN TO CANVAS)
		GetComponent<Canvas>().worldCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();;
	}
}
