/*
 * On each activation, fills in the level-complete screen from FirstLevelController's splash
 * percentage and points. ContinueGame restores normal time, flags the next level start and hides
 * the canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSuccessCanvas : MonoBehaviour
{

    public GameObject ScoreText;
    public GameObject PercentText;
    public GameObject LevelStars;
    public Sprite[] Stars_Count = new Sprite[3];


    void OnEnable()
    {

        // Stars by percentage: above 49 and below 61 is one star, above 60 and below 81 is two,
        // above 80 is three. A value such as 60.5 gets one star because the first check wins, and
        // at 49 or below the sprite keeps its previous value.
        if (FirstLevelController.splash_percentage > 49f && FirstLevelController.splash_percentage < 61f)
        {
            LevelStars.GetComponent<Image>().sprite = Stars_Count[0];
        }

        else if (FirstLevelController.splash_percentage > 60f && FirstLevelController.splash_percentage < 81f)
        {
            LevelStars.GetComponent<Image>().sprite = Stars_Count[1];
        }

        else if (FirstLevelController.splash_percentage > 80f)
        {
            LevelStars.GetComponent<Image>().sprite = Stars_Count[2];
        }

        ScoreText.GetComponent<Text>().text = FirstLevelController.GamePoints.ToString();
        PercentText.GetComponent<Text>().text = "% " + FirstLevelController.splash_percentage.ToString();



    }

    /// <summary>
    /// Sets Time.timeScale back to 1 and sets isLevelStart before hiding this canvas.
    /// </summary>
    public void ContinueGame()
    {
        Time.timeScale = 1;



        FirstLevelController.isLevelStart = true;
        
        gameObject.SetActive(false);
    }

}
