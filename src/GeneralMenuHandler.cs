/*
 * Backs menu buttons: it loads scenes by build index, pauses by freezing the time scale and
 * showing a pause canvas, spawns an options canvas, and opens the achievement and leaderboard
 * screens.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GeneralMenuHandler : MonoBehaviour {

	// Pause Menu
	public GameObject PauseCanvas;
	public GameObject OptionsCanvas;

	// Use this for initialization
	
	void Awake()
	{
	}
	void Start () {
	}
	void Update()
	{
	}
	
	// load level
	public void LoadLevel(int LevelNo)
	{
		SceneManager.LoadScene(LevelNo);

	}

	// restart level
	public void RestartLevel(int LevelNo)
	{
		SceneManager.LoadScene(LevelNo);

	}
	
	// BUTTONS FUNCTIONS

	public void PauseGame()
	{
		// A time scale of zero stops time-scaled movement and physics while the pause canvas stays
		// usable. Resuming sets it back to one.
		Time.timeScale = 0;
		PauseCanvas.SetActive(true);
	}

	public void ResumeGame()
	{
		Time.timeScale = 1;
		PauseCanvas.SetActive(false);
	}

	public void RateButton(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.AltaVan.FruitRun");
	}

	public void OpenOptionsMenu()
	{
		Instantiate(OptionsCanvas);
	}

	// GOOGLE PLAY GAME SERVICES
	public void Show_GPSAchievmentsUI() {
		Social.ShowAchievementsUI();
	}
	public void Show_GPSLeaderBoardUI() {
		Social.ShowLeaderboardUI();
	}

}
