/*
 * Shows the tutorial slides for the current level. OnEnable shows only the container named "Level"
 * plus LevelNo and its "_1" slide, and hides every other level. ShowNextSlide is the button
 * handler: it hides the shown slide and shows the one with the next number. When it runs past the
 * last slide it resumes time and closes the canvas. Slide objects must be named as their container
 * plus "_" plus a number.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class TutorialCanvas : MonoBehaviour
{
    public GameObject[] Levels;
    public GameObject NextSlideButton;
    public static int Level_No;

    void Start()
    {
        
    }

    void OnEnable()
    {
        FirstLevelController.isTutorialFinished = false;

        int LevelIDforTutorial = FirstLevelController.LevelNo;
        foreach (GameObject Lvl in Levels)                                      //Level If Control
        {
            if (Lvl.name == "Level" + LevelIDforTutorial.ToString())            //Level If Control
            {
                // GetComponentsInChildren with true includes inactive objects and the container
                // itself. The name match keeps the container active while every descendant other
                // than slide "_1" is hidden.
                foreach (RectTransform LvlTutorial in Lvl.GetComponentsInChildren<RectTransform>(true))         //Level Summary Screen
                {
                    if (LvlTutorial.name == "Level" + LevelIDforTutorial.ToString() + "_1" || Lvl.name == LvlTutorial.name)      //Tutorial Slide If Control
                    {
                        LvlTutorial.gameObject.SetActive(true);
                    }
                    else
                    {
                        LvlTutorial.gameObject.SetActive(false);
                    }
                }
            }
            else                                                //Level If Control                               
            {
                Lvl.SetActive(false);                           
            }
        }//Level For
    }//OnEnable

    public void ShowNextSlide()
    {
        // index starts at -1, so before a slide number is parsed, no child name matches the index
        // checks below.
        int index = -1;
        int Skip_At = 0;
        foreach (GameObject Lvl in Levels)
        {
            if (Lvl.activeSelf)
            {
                // The child slides must come in ascending number order in the hierarchy. The next
                // slide is shown only if the loop reaches it after the current slide has set
                // index.
                foreach (RectTransform LevelTutorial in Lvl.GetComponentsInChildren<RectTransform>(true))
                {
                    if (LevelTutorial.gameObject != Lvl)
                    {
                        // Counts every descendant other than the container. That count serves as
                        // the slide total for the end check.
                        Skip_At++;

                        if (LevelTutorial.gameObject.activeSelf == false && LevelTutorial.name == Lvl.name + "_" + index.ToString())
                        {
                            LevelTutorial.gameObject.SetActive(true);
                        }

                        if (LevelTutorial.gameObject.activeSelf == true && LevelTutorial.name != Lvl.name + "_" + index.ToString())
                        {
                            // The part after the first underscore must parse as a number, or
                            // Int16.Parse throws. For example, "Level3_2" gives index 3, and slide
                            // "Level3_3" is then shown later in the same loop.
                            string[] spearator = LevelTutorial.name.Split(new char[] { '_' });
                            index = Int16.Parse((spearator[1])) + 1;

                            LevelTutorial.gameObject.SetActive(false);
                        }
                    }
                }//For
                // Advancing any slide marks the tutorial as seen for _PLAYER_PREFS to store.
                _PLAYER_PREFS.isTutorialOn = "Off";
                _PLAYER_PREFS.isUpdatePrefs = true;
            }

        }//OUter For

        // With three slides Skip_At is 3. Leaving slide "_3" makes index 4, which is above 3, so
        // the tutorial resumes time, requests a reference fruit and closes.
        if (index > Skip_At)
        {
            Time.timeScale = 1;
            FirstLevelController.ChangeRefFruit = true;
            gameObject.SetActive(false);
        }

        
    }//ShowNextSlide
}
