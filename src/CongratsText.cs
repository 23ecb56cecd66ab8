using UnityEngine;

public class CongratsText : MonoBehaviour {

	void Start () {
		// Int Range excludes the max, so the index always fits; needs one loaded sprite.
		int randomNo = Random.Range (0, StartController.Congrat_Texts.Length);
		GetComponent<SpriteRenderer>().sprite = StartController.Congrat_Texts[randomNo] as Sprite;

		// TO MATCH FRUIT FLY SPEED OUTSIDE WINDOW
		GetComponent<Rigidbody2D> ().velocity = new Vector3 (0, -FirstLevelController.Fruit_Speed, 0);
	}
	
	// Update is called once per frame
	void Update () {
		if(GameOverOps.isGameOver== true)
		{
			// After game over, only removed once it moves above y 16.
			if (transform.position.y > 16) {
				Destroy (gameObject);
			}
		}
		
	}
}
