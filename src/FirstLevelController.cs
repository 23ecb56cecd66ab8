/*
 * Runs one level of a fruit-matching game. Each level has five rounds; each round picks a
 * reference fruit and drops three rows of three fruits, with the reference fruit in one random
 * lane of each row. Awake resets the shared static state and Start begins the first level. Update
 * then drives play by polling static flags: ChangeRefFruit starts the next round or ends the
 * level, isLevelStart begins a faster level, TouchedFruitID names a touched fruit, and
 * isCheckForGameLives refreshes the lives text. Clicks and the Z, X and C keys place a touch
 * collider; a touched reference fruit scores and splashes, while any other touched fruit starts
 * game over through GameOverOps. Reference fruits that fall off the bottom count as missed, and
 * the splash-to-miss ratio gives the level's percentage.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class FirstLevelController : MonoBehaviour
{
    /// <summary>
    /// These are static so other scripts can read and set them. Awake restores their start values
    /// on each scene load, because statics outlive the scene.
    /// </summary>
    public static int GamePoints;
    public static int GameLifes;
    public static int LevelNo;
    public static int RandomReferenceFruit_Count;
    public static int SpawnInterval_Count;
    /// <summary>
    /// Instance ID of a touched fruit, where 0 means none. Update acts on it at most once and then
    /// clears it.
    /// </summary>
    public static int TouchedFruitID;
    public static float Fruit_Speed;
    public static float splash_percentage;
    public static bool ChangeRefFruit;
    public static bool isStopFlashingBg;
    public static bool isCheckForGameLives;
    public static bool isLevelStart;
    public static bool isTouchColliderCreated;
    public static bool isTutorialFinished;

    // Prefabs
    public GameObject Fruit_Prefab;
    public GameObject TouchCollider_Prefab;
    public GameObject LastRowCollider_Prefab;
    public GameObject Splash_Prefab;
    public GameObject CongratsText_Prefab;

    public GameObject ReferenceFruit_Image;
    public GameObject Score_Text;
    public GameObject Lifes_Text;
    public GameObject Tutorial_Canvas;
    public GameObject LevelSuccess_Canvas;
    public GameObject FlashingBG;
    public SoundFX_Manager SoundEffects;

    const int RoundsOfLevel = 5;
    const int RowsOfRound = 3;
    const float SpawnInterval = 1f;                                 //Seconds between rows.
    const float Spawn_Y = 9f;                                       //Just above the top edge.
    const float TouchLine_Y = -5f;                                  //Keys Z X C touch here.
    const float Bottom_Y = -9f;                                     //Below the bottom edge.

    /// <summary>
    /// Index into StartController.Fruit_Sprites of the current round's reference fruit.
    /// </summary>
    int RefFruit_No;
    /// <summary>
    /// Per-level counts of splashed and missed reference fruits. StartLevel zeros them and
    /// LevelSuccess turns them into splash_percentage.
    /// </summary>
    int Splash_Count;
    int Missed_Count;
    float SpawnTimer;
    GameObject TouchCollider_Object;

    void Awake()
    {
        GamePoints = 0;
        GameLifes = 2;
        LevelNo = 1;
        Fruit_Speed = 4f;
        RandomReferenceFruit_Count = 0;
        SpawnInterval_Count = 0;
        TouchedFruitID = 0;
        splash_percentage = 0;
        ChangeRefFruit = false;
        isStopFlashingBg = false;
        isCheckForGameLives = false;
        isLevelStart = false;
        isTouchColliderCreated = false;
        isTutorialFinished = false;
        // timeScale is global and survives a scene load, so a pause left by the tutorial or
        // LevelSuccess would otherwise carry into the new scene.
        Time.timeScale = 1;
    }

    void Start()
    {
        isCheckForGameLives = true;                                 //Show the lives.
        StartLevel();
    }

    void Update()
    {
        // Going from level 1 to level 2 raises Fruit_Speed from 4 to 5, the downward speed given
        // to every fruit spawned afterwards.
        if (isLevelStart == true)                                   //Next level, faster.
        {
            LevelNo++;
            Fruit_Speed++;
            StartLevel();
            isLevelStart = false;
        }

        if (ChangeRefFruit == true && GameOverOps.isGameOver == false)
        {
            ChangeRefFruit = false;
            isTutorialFinished = true;

            // This is checked before NewRound raises the count, so a level plays five rounds and
            // the next request after the fifth ends it.
            if (RandomReferenceFruit_Count >= RoundsOfLevel)
            {
                LevelSuccess();
            }
            else
            {
                NewRound();
            }
        }

        // Nothing spawns before the first round. SpawnTimer runs on scaled time, so it stops while
        // timeScale is 0. NewRound zeroes the timer, so the first row comes one second after the
        // reference fruit changes, then one row each second until there are three.
        if (RandomReferenceFruit_Count > 0 && SpawnInterval_Count < RowsOfRound && GameOverOps.isGameOver == false)
        {
            SpawnTimer = SpawnTimer + Time.deltaTime;
            if (SpawnTimer >= SpawnInterval)
            {
                SpawnTimer = 0;
                SpawnRow();
            }
        }

        // The tutorial and the level success screen set timeScale to 0, so input is ignored while
        // they show.
        if (GameOverOps.isGameOver == false && Time.timeScale > 0)  //Touch or keys Z X C for the lanes.
        {
            if (Input.GetMouseButtonDown(0))
            {
                // The click is converted from screen pixels to world units; PlaceTouchCollider
                // then drops its z.
                PlaceTouchCollider(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            }
            if (Input.GetKeyDown(KeyCode.Z))
            {
                PlaceTouchCollider(new Vector3(Lane_X(0), TouchLine_Y, 0));
            }
            if (Input.GetKeyDown(KeyCode.X))
            {
                PlaceTouchCollider(new Vector3(Lane_X(1), TouchLine_Y, 0));
            }
            if (Input.GetKeyDown(KeyCode.C))
            {
                PlaceTouchCollider(new Vector3(Lane_X(2), TouchLine_Y, 0));
            }
        }

        if (TouchedFruitID != 0 && GameOverOps.isGameOver == false)
        {
            CheckTouchedFruit();
        }
        // It is cleared every frame, matched or not, so a touch ID is acted on at most once.
        TouchedFruitID = 0;

        foreach (GameObject go in FindObjectsOfType<GameObject>())  //Reference fruit left the screen untouched.
        {
            // Only fruits tagged ReferenceFruit are counted and destroyed here.
            if (go.tag == "ReferenceFruit" && go.transform.position.y < Bottom_Y)
            {
                Missed_Count++;
                Destroy(go);
            }
        }

        if (isStopFlashingBg == true)
        {
            FlashingBG.SetActive(false);
            isStopFlashingBg = false;
        }

        if (isCheckForGameLives == true)
        {
            Lifes_Text.GetComponent<Text>().text = GameLifes.ToString();
            isCheckForGameLives = false;
        }
    }

    void StartLevel()
    {
        // Resets the per-level counters. Round one starts only when Update next sees
        // ChangeRefFruit.
        RandomReferenceFruit_Count = 0;
        SpawnInterval_Count = 0;
        Splash_Count = 0;
        Missed_Count = 0;

        if (_PLAYER_PREFS.isTutorialOn == "On")
        {
            // Pausing here stops the spawn timer and input until timeScale is raised again.
            Time.timeScale = 0;
            Tutorial_Canvas.SetActive(true);                        //Its last slide changes the reference fruit.
        }
        else
        {
            ChangeRefFruit = true;
        }
    }

    void NewRound()
    {
        RandomReferenceFruit_Count++;
        SpawnInterval_Count = 0;
        SpawnTimer = 0;

        // The integer Random.Range excludes its upper bound, so this is always a valid sprite
        // index.
        RefFruit_No = Random.Range(0, StartController.Fruit_Sprites.Length);
        ReferenceFruit_Image.GetComponent<Image>().sprite = StartController.Fruit_Sprites[RefFruit_No] as Sprite;
        SoundEffects.PlaySoundFX("RefFruitChangeSound");

        FlashingBG.SetActive(true);                                 //Flashing until the first row.
        GPS_Handler.isFirstFlashingBG = true;
        GPS_Handler.FlashingBG_Count++;
        _PLAYER_PREFS.FlashingBGCount++;
        _PLAYER_PREFS.isUpdatePrefs = true;
        GPS_Handler.isAchievementsControlled = false;
    }

    void SpawnRow()
    {
        SpawnInterval_Count++;
        if (SpawnInterval_Count == 1)
        {
            FlashingBG.SetActive(false);
        }

        // One lane from 0 to 2 gets the reference fruit. The other two lanes each draw their own
        // other fruit, so they may show the same one.
        int RefLane = Random.Range(0, 3);
        for (int Lane = 0; Lane < 3; Lane++)
        {
            int Fruit_No = RefFruit_No;
            GameObject Fruit = Instantiate(Fruit_Prefab);
            Fruit.tag = "ReferenceFruit";
            if (Lane != RefLane)                                    //Another fruit.
            {
                // Adding 1 to Length-1 and wrapping never lands back on RefFruit_No. For example,
                // with 5 sprites, RefFruit_No 3 and a draw of 4, (3+4)%5 = 2. This needs at least
                // two fruit sprites.
                Fruit_No = (RefFruit_No + Random.Range(1, StartController.Fruit_Sprites.Length)) % StartController.Fruit_Sprites.Length;
                Fruit.tag = "NOTReferenceFruit";
            }
            Fruit.GetComponent<SpriteRenderer>().sprite = StartController.Fruit_Sprites[Fruit_No] as Sprite;
            Fruit.transform.position = new Vector3(Lane_X(Lane), Spawn_Y, 0);
            // Velocity points straight down, so each fruit stays in its lane.
            Fruit.GetComponent<Rigidbody2D>().velocity = new Vector3(0, -Fruit_Speed, 0);
        }

        if (SpawnInterval_Count == RowsOfRound)                     //Last row brings the LastRowCollider, at the screen's edge.
        {
            GameObject LastRow = Instantiate(LastRowCollider_Prefab);
            // Placed 2 units above the spawn height, at x = -ScreenWidthRatio/2.
            LastRow.transform.position = new Vector3(-StartController.ScreenWidthRatio / 2, Spawn_Y + 2, 0);
        }
    }

    void PlaceTouchCollider(Vector3 Position)
    {
        if (isTouchColliderCreated == true)                         //A new touch replaces the waiting one.
        {
            Destroy(TouchCollider_Object);
        }
        TouchCollider_Object = Instantiate(TouchCollider_Prefab);
        TouchCollider_Object.transform.position = new Vector3(Position.x, Position.y, 0);
        isTouchColliderCreated = true;
    }

    void CheckTouchedFruit()
    {
        foreach (GameObject go in FindObjectsOfType<GameObject>())
        {
            if (go.GetInstanceID() == TouchedFruitID && go.tag == "ReferenceFruit")
            {
                // Points scale with the level: a splash is worth 100 at level 1 and 300 at level
                // 3.
                GamePoints = GamePoints + 100 * LevelNo;
                Splash_Count++;

                GameObject Splash = Instantiate(Splash_Prefab);
                Splash.transform.position = go.transform.position;
                // Splash_Sprites must be in the same order as Fruit_Sprites, because the fruit's
                // sprite index picks its splash.
                Splash.GetComponent<SpriteRenderer>().sprite = StartController.Splash_Sprites[System.Array.IndexOf(StartController.Fruit_Sprites, go.GetComponent<SpriteRenderer>().sprite)] as Sprite;

                // Splash_Count restarts each level, so the congrats text appears on the 5th, 10th
                // and later splashes of that level.
                if (Splash_Count % 5 == 0)
                {
                    GameObject Congrats = Instantiate(CongratsText_Prefab);
                    Congrats.transform.position = go.transform.position;
                }

                Destroy(go);
                SoundEffects.PlaySoundFX("SplashSound");
                Score_Text.GetComponent<Text>().text = GamePoints.ToString();
            }
            else if (go.GetInstanceID() == TouchedFruitID && go.tag == "NOTReferenceFruit")
            {
                SoundEffects.PlaySoundFX("WrongTouchSound");
                // The wrong touch goes to GameOverOps only through these flags; this method leaves
                // GameLifes unchanged.
                GameOverOps.isWrongTouch = true;
                GameOverOps.StartGameOverOps = true;
            }
        }
    }

    void LevelSuccess()
    {
        // The result is truncated to a whole number. For example, 12 splashes and 3 misses give
        // 1200 / 15 = 80.
        splash_percentage = (int)(Splash_Count * 100f / (Splash_Count + Missed_Count));
        // Pausing stops spawning and input behind the success canvas.
        Time.timeScale = 0;
        LevelSuccess_Canvas.SetActive(true);
    }

    float Lane_X(int Lane)
    {
        // Lanes sit a third of ScreenWidthRatio apart around x = 0. With a ratio of 6, lanes 0, 1
        // and 2 are at -2, 0 and 2.
        return (Lane - 1) * StartController.ScreenWidthRatio / 3;
    }

    public static IEnumerator WaitForRealSeconds(float seconds)
    {
        // Counts unscaled realtimeSinceStartup and yields one frame at a time, so the wait still
        // ends while timeScale is 0, when a scaled wait would stall.
        float End = Time.realtimeSinceStartup + seconds;
        while (Time.realtimeSinceStartup < End)
        {
            yield return null;
        }
    }
}
