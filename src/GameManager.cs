/*
 * Holds the race's shared state. It switches the menu panels, starts and stops play through
 * Time.timeScale, raises the car's top speed as distance grows, and stores the best distance in
 * PlayerPrefs. It also gates each sky choice on that best distance. Start freezes time and shows
 * only the start panel, so nothing moves until playFunc sets the scale to 1. Other scripts read
 * and write its fields: the collision script switches panels and clears soundBool, and the skybox
 * script reads sky.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{

    public Image startPanel;
    public Image levelPanel;
    public Image playAgainPanel;
    public Image playingPanel;
    public bool flag;
    /// <summary>
    /// Shared sound switch that this class and the collision script both write.
    /// </summary>
    public bool soundBool = true;
    public GameObject obj3;
    /// <summary>
    /// Selected sky, 1 to 9, which the skybox script maps to a material; only the level methods
    /// change it.
    /// </summary>
    public int sky = 1;
    public Button muteButton;
    public GameObject NeonCar;
    public Text scoreText;
    /// <summary>
    /// Car controller whose maxSpeed Update resets every frame from the distance travelled.
    /// </summary>
    CarControlCS carSpeed;
    public bool flag_2;
    public bool reverseVar;
    public GameObject carRot;
    public Image LevelLock2;
    public Image LevelLock3;
    public Image LevelLock4;
    public Image LevelLock5;
    public Image LevelLock6;
    public Image LevelLock7;
    public Image LevelLock8;
    public Image LevelLock9;
    public Button pauseButton;
    public Image HighScorePanel;
    public Text HighScoreText;
    public Image ResumePanel;
    public Text HighScore2;
    public Text HighScore3;
    public Text HighScore4;
    public Text HighScore5;
    public Text HighScore6;
    public Text HighScore7;
    public Text HighScore8;
    public Text HighScore9;
    public Text ScoreEndPanel;
    public Text BestScoreEndPanel;
    
    /// <summary>
    /// Ad component found in Start; playFunc and playAgainFunc show its banner view.
    /// </summary>
    GoogleMobileAdsDemoScript ad;
    
    /// <summary>
    /// The car's z position, cast to int so it truncates toward zero. It serves as both the
    /// displayed score and the value compared with the stored best.
    /// </summary>
    int distanceInInt;

    // Use this for initialization
    void Start()
    {
        soundBool = false;

        // Time stays frozen on the start menu until playFunc runs.
        Time.timeScale = 0;
        startPanel.gameObject.SetActive(true);
        levelPanel.gameObject.SetActive(false);
        playAgainPanel.gameObject.SetActive(false);
        playingPanel.gameObject.SetActive(false);
        LevelLock2.gameObject.SetActive(false);
        LevelLock3.gameObject.SetActive(false);
        LevelLock4.gameObject.SetActive(false);
        LevelLock5.gameObject.SetActive(false);
        LevelLock6.gameObject.SetActive(false);
        LevelLock7.gameObject.SetActive(false);
        LevelLock8.gameObject.SetActive(false);
        LevelLock9.gameObject.SetActive(false);
        HighScorePanel.gameObject.SetActive(false);
        ResumePanel.gameObject.SetActive(false);
        // Update dereferences carSpeed and NeonCar every frame, so an object named GreenRaceCar
        // with this controller must exist in the scene.
        carSpeed = GameObject.Find("GreenRaceCar").GetComponent<CarControlCS>();

        ad = GameObject.Find("admob").GetComponent<GoogleMobileAdsDemoScript>();
        ad.RequestBanner();
        
        GameObject.Find("admob").SendMessage("RequestInterstitial", SendMessageOptions.DontRequireReceiver);
    }

    // Update is called once per frame
    void Update()
    {


        distanceInInt = (int)NeonCar.transform.position.z;

        // The thresholds are tested in ascending order without else, so the last match wins. At
        // 1200 the 501 and 1000 tests both pass and maxSpeed ends at 85. Any distance up to 500,
        // including a negative one, gives 50.
        if (distanceInInt <= 500)
        {
            carSpeed.maxSpeed = 50;
        }
        if (distanceInInt >= 501)
        {
            carSpeed.maxSpeed = 75;
        }
        if (distanceInInt >= 1000)
        {
            carSpeed.maxSpeed = 85;
        }
        if (distanceInInt >= 1500)
        {
            carSpeed.maxSpeed = 90;
        }
        if (distanceInInt >= 2000)
        {
            carSpeed.maxSpeed = 100;
        }
        // GetInt returns 0 when Best was never saved, so the first positive distance becomes the
        // best. The value is written during the run whenever it is exceeded, not only when the run
        // ends.
        if (distanceInInt > PlayerPrefs.GetInt("Best"))
        {
            PlayerPrefs.SetInt("Best", distanceInInt);
        }

        scoreText.text = distanceInInt + "m";
        ScoreEndPanel.text = distanceInInt + " ";

        // Every best-score label is rewritten each frame with the same stored value, so they
        // always match PlayerPrefs.
        HighScoreText.text = " " + PlayerPrefs.GetInt("Best");
        HighScore2.text = " " + PlayerPrefs.GetInt("Best");
        HighScore3.text = " " + PlayerPrefs.GetInt("Best");
        HighScore4.text = " " + PlayerPrefs.GetInt("Best");
        HighScore5.text = " " + PlayerPrefs.GetInt("Best");
        HighScore6.text = " " + PlayerPrefs.GetInt("Best");
        HighScore7.text = " " + PlayerPrefs.GetInt("Best");
        HighScore8.text = " " + PlayerPrefs.GetInt("Best");
        HighScore9.text = " " + PlayerPrefs.GetInt("Best");
        BestScoreEndPanel.text = " " + PlayerPrefs.GetInt("Best");

        // Set every frame so the device screen does not dim while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
       
    }

    /// <summary>
    /// Leaves the start menu, unfreezes time and turns sound on. The interstitial and banner it
    /// shows are the ones requested in Start.
    /// </summary>
    public void playFunc()
    {
        Time.timeScale = 1;
        soundBool = true;

        GameObject.Find("admob").SendMessage("ShowInterstitial", SendMessageOptions.DontRequireReceiver);
        ad.bannerView.Show();

        startPanel.gameObject.SetActive(false);
        playingPanel.gameObject.SetActive(true);
    }

    public void exitFunc()
    {
        Application.Quit();
    }

    public void levelFunc()
    {
        startPanel.gameObject.SetActive(false);
        levelPanel.gameObject.SetActive(true);
    }

    /// <summary>
    /// Level 1 needs no best score, so it always returns to the start panel.
    /// </summary>
    public void level1Func()
    {
        levelPanel.gameObject.SetActive(false);
        startPanel.gameObject.SetActive(true);
        sky = 1;
    }
    /// <summary>
    /// Levels 2 to 9 need a stored best strictly greater than 3000, 6000, 9000, 12000, 15000,
    /// 20000, 30000 and 50000 in turn, so a best of exactly 3000 still locks level 2. On success
    /// the method returns to the start panel with sky set. Otherwise it shows that level's lock
    /// panel, which the matching okButton method hides.
    /// </summary>
    public void level2Func()
    {

        if (PlayerPrefs.GetInt("Best") > 3000)
        {
            levelPanel.gameObject.SetActive(false);
            startPanel.gameObject.SetActive(true);
            sky = 2;
        }
        else
        {
            LevelLock2.gameObject.SetActive(true);
        }
    }
    public void level3Func()
    {
        if (PlayerPrefs.GetInt("Best") > 6000)
        {
            levelPanel.gameObject.SetActive(false);
            startPanel.gameObject.SetActive(true);
            sky = 3;
        }
        else
        {
            LevelLock3.gameObject.SetActive(true);
        }
    }
    public void level4Func()
    {
        if (PlayerPrefs.GetInt("Best") > 9000)
        {
            levelPanel.gameObject.SetActive(false);
            startPanel.gameObject.SetActive(true);
            sky = 4;
        }
        else
        {
            LevelLock4.gameObject.SetActive(true);
        }
    }
    public void level5Func()
    {
        if (PlayerPrefs.GetInt("Best") > 12000)
        {
            levelPanel.gameObject.SetActive(false);
            startPanel.gameObject.SetActive(true);
            sky = 5;
        }
        else
        {
            LevelLock5.gameObject.SetActive(true);
        }
    }
    public void level6Func()
    {
        if (PlayerPrefs.GetInt("Best") > 15000)
        {
            levelPanel.gameObject.SetActive(false);
            startPanel.gameObject.SetActive(true);
            sky = 6;
        }
        else
        {
            LevelLock6.gameObject.SetActive(true);
        }
    }
    public void level7Func()
    {
        if (PlayerPrefs.GetInt("Best") > 20000)
        {
            levelPanel.gameObject.SetActive(false);
            startPanel.gameObject.SetActive(true);
            sky = 7;
        }
        else
        {
            LevelLock7.gameObject.SetActive(true);
        }
    }
    public void level8Func()
    {
        if (PlayerPrefs.GetInt("Best") > 30000)
        {
            levelPanel.gameObject.SetActive(false);
            startPanel.gameObject.SetActive(true);
            sky = 8;
        }
        else
        {
            LevelLock8.gameObject.SetActive(true);
        }
    }
    public void level9Func()
    {
        if (PlayerPrefs.GetInt("Best") > 50000)
        {
            levelPanel.gameObject.SetActive(false);
            startPanel.gameObject.SetActive(true);
            sky = 9;
        }
        else
        {
            LevelLock9.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Reloading the scene runs every Start again, so time freezes and the start panel returns,
    /// while the best score survives in PlayerPrefs.
    /// </summary>
    public void playAgainFunc()
    {
        Application.LoadLevel("Test Scene");
        ad.bannerView.Show();
    }

    /// <summary>
    /// Toggles only the flag. muteFunc2 swaps the button sprite separately, so the icon and the
    /// flag stay in step only when both are called together.
    /// </summary>
    public void muteFunc()
    {
        
        if (soundBool)
        {
            soundBool = false;
        }
        else if (!soundBool)
        {
            soundBool = true;
        }

    }
    public void muteFunc2()
    {
        // Chooses by the current sprite's name, so a sprite named neither VOLUME nor MUTE is left
        // unchanged. Resources.Load finds the replacement sprites by name under a Resources
        // folder.
        if (muteButton.image.sprite.name == "VOLUME")
        {
            muteButton.image.sprite = Resources.Load<Sprite>("MUTE");
            print("OK done");
        }
        else if (muteButton.image.sprite.name == "MUTE")
        {
            muteButton.image.sprite= Resources.Load<Sprite>("VOLUME");
            print("NOT done");
        }
    }

    /// <summary>
    /// Freezes time behind the resume panel, and resumFunc undoes both. Sound is switched
    /// separately by pauseFunc2 and resumFunc_2.
    /// </summary>
    public void pauseFunc()
    {
        ResumePanel.gameObject.SetActive(true);
        Time.timeScale = 0;
    }
    public void pauseFunc2()
    {
        soundBool = false;
    }

    public void reverseFunc()
    {
        // Identity resets the object's world rotation to none, whatever it had turned to.
        carRot.transform.rotation = Quaternion.identity;
    }

    public void okButton2()
    {
        LevelLock2.gameObject.SetActive(false);
    }
    public void okButton3()
    {
        LevelLock3.gameObject.SetActive(false);
    }
    public void okButton4()
    {
        LevelLock4.gameObject.SetActive(false);
    }
    public void okButton5()
    {
        LevelLock5.gameObject.SetActive(false);
    }
    public void okButton9()
    {
        LevelLock9.gameObject.SetActive(false);
    }
    public void okButton6()
    {
        LevelLock6.gameObject.SetActive(false);
    }
    public void okButton7()
    {
        LevelLock7.gameObject.SetActive(false);
    }
    public void okButton8()
    {
        LevelLock8.gameObject.SetActive(false);
    }
    /// <summary>
    /// Swaps the start panel for the high-score panel; HighScoreCancel swaps them back.
    /// </summary>
    public void HighScoreButton()
    {
        HighScorePanel.gameObject.SetActive(true);
        startPanel.gameObject.SetActive(false);
    }
    public void HighScoreCancel()
    {
        HighScorePanel.gameObject.SetActive(false);
        startPanel.gameObject.SetActive(true);
    }
    public void resumFunc()
    {
        ResumePanel.gameObject.SetActive(false);
        Time.timeScale = 1;
    }
    public void resumFunc_2()
    {
        soundBool = true;
    }
    /// <summary>
    /// Reloads the scene with sound off. Start also clears soundBool, so the scene returns to its
    /// frozen start menu.
    /// </summary>
    public void MenuePanel()
    {
        soundBool = false;
        Application.LoadLevel("Test Scene");
        soundBool = false;
    }
}
