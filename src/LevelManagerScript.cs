/*
 * Lets a menu select one level's scenery, unlock levels with saved apples, and play that level's
 * ambient sound. Start restores unlocks from the PlayerPrefs keys "Level1" to "Level3" and hides
 * each unlocked level's scroll. The button handlers either select an unlocked entry of Levels or
 * spend "TotalApples" to unlock a locked one. Update then shows only the selected object and
 * starts its ambient clip if it is not already playing.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManagerScript : MonoBehaviour
{
    public int LevelUnlocksIntSave;

    [Space(10)]
    //declare stuff here
    [Header("Bools")]
    public bool Level0Locked;
    public bool Level1Locked = true;
    public bool level2locked = true;
    public bool level3locked = true;

    [Space(10)]

    [Header("Objects")]
    [SerializeField] public GameObject SelectedLevelToLoad;

    public GameObject gamemanager;

    [Space(10)]

    [Header("UnlockScrolls")]
    public GameObject unlockForestScroll;
    public GameObject unlockCloudScroll;
    public GameObject unlockMountainsScroll;

    [Header("Lists")]
    public GameObject[] Levels = new GameObject[2];

    public Button[] levelButtons = new Button[2];

    // Start is called before the first frame update
    void Start()
    {
        gamemanager = GameObject.FindGameObjectWithTag("GameManager");

        //level1locked stuff
        if (PlayerPrefs.GetInt("Level1") == 1)
        {
            Level1Locked = false;
            unlockForestScroll.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Level2") == 1)
        {
            level2locked = false;
            unlockCloudScroll.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Level3") == 1)
        {
            level3locked = false;
            unlockMountainsScroll.SetActive(false);
        }



    }

    private void Update()
    {
        // Every other level object is deactivated and the selection reactivated each frame, so
        // assigning a new SelectedLevelToLoad swaps the visible scenery on the next frame.
        foreach (GameObject g in Levels)
        {
            if (g != SelectedLevelToLoad)
            {
                g.SetActive(false);
                SelectedLevelToLoad.SetActive(true);
            }
        }
        //check level variable and Play Audio Accordingly
        //if levels level one
        if (SelectedLevelToLoad.gameObject.name == "Forest")
        {
            if (!FindObjectOfType<AudioManager>().IsItPlaying("ForestSounds", false))
            {
                FindObjectOfType<AudioManager>().Play("ForestSounds");
            }
        }
        //if level is level2
        if (SelectedLevelToLoad.gameObject.name == "Meditation Garden")
        {
            if (!FindObjectOfType<AudioManager>().IsItPlaying("NightInsects", false))
            {
                FindObjectOfType<AudioManager>().Play("NightInsects");
            }
        }
        //if level is level3
        if (SelectedLevelToLoad.gameObject.name == "InTheClouds")
        {
            if (!FindObjectOfType<AudioManager>().IsItPlaying("CloudLevelWind", false))
            {
                FindObjectOfType<AudioManager>().Play("CloudLevelWind");
            }
        }
        //if level is level4
        if (SelectedLevelToLoad.gameObject.name == "MountainsLevel")
        {
            if (!FindObjectOfType<AudioManager>().IsItPlaying("CloudLevelWind", false))
            {
                FindObjectOfType<AudioManager>().Play("CloudLevelWind");
            }
        }

        Debug.Log("var in selectedleveltoload is " + SelectedLevelToLoad.name);
    }

    public void TempleLevelButton()
    {
        if (Level0Locked == false)
        {
            SelectedLevelToLoad = Levels[0];
        }
    }
    public void ForestLevelButton()
    {
        // With at least 100 apples, a press on a locked level buys it: it clears the flag, hides
        // the scroll, deducts 100 and saves "Level1". It does not select the level, so a second
        // press is needed. For example, 130 apples leaves 30. With 99 or fewer, nothing happens.
        if (Level1Locked == false)
        {
            SelectedLevelToLoad = Levels[1];
        }
        else if (PlayerPrefs.GetInt("TotalApples") >= 100)
        {
            Level1Locked = false;
            unlockForestScroll.SetActive(false);
            PlayerPrefs.SetInt("TotalApples", PlayerPrefs.GetInt("TotalApples") - 100);
            PlayerPrefs.SetInt("Level1", 1);
        }
    }
    public void CloudLevelButton()
    {
        if (level2locked == false)
        {
            SelectedLevelToLoad = Levels[2];
        }
        else if (PlayerPrefs.GetInt("TotalApples") >= 100)
        {
            level2locked = false;
            unlockCloudScroll.SetActive(false);
            PlayerPrefs.SetInt("TotalApples", PlayerPrefs.GetInt("TotalApples") - 100);
            PlayerPrefs.SetInt("Level2", 1);
        }
    }


    public void MountainsLevelButton()
    {
        if (level3locked == false)
        {
            SelectedLevelToLoad = Levels[3];
        }
        else if (PlayerPrefs.GetInt("TotalApples") >= 150)
        {
            level3locked = false;
            unlockMountainsScroll.SetActive(false);
            PlayerPrefs.SetInt("TotalApples", PlayerPrefs.GetInt("TotalApples") - 150);
            PlayerPrefs.SetInt("Level3", 1);
        }
    }
}
