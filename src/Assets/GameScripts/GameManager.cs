/*
 * Drives the game's screen states and scoring. Start records where the bamboo menu rests, shows
 * the main menu and starts its music. Each frame, Update refreshes the score texts from fields and
 * PlayerPrefs, switches spawners to phase2 once their timer reaches 50, and keeps re-applying the
 * game-over screen while GameOver is set. Other scripts set GameOver and call StartMatch,
 * LevelSelector, MissedATargetUI and YouHitARottenApple. Each screen method toggles a fixed set of
 * UI objects and the GameOver and GameFinishedMenu flags, so the method called last decides what
 * is visible.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene references below are assigned in the Inspector, and each must be set and carry the
/// component fetched from it (TargetSpawner, Rigidbody, Collider) for these methods to run.
/// </summary>
public class GameManager : MonoBehaviour
{
    //texts
    [Header("Score Texts")]
    public Text ShowplayerCurrentScore, ShowPlayerApplesCollected, TotalAppleAmountText, PlayerHighScore;
    //ints
    [Space(10)][Header("Scores and points")]
    public int highScore, PlayersTotalApples, playerCurrentScore, applesCollectedScore, LevelChangeCountDown = 3;
    //bools
    [Space(10)][Header("Bools")] 
    bool MenuDown, MenuUp;

    //vector3's
    [Space(10)]
    Vector3 startPosOFMenu, PositionOfBambooForLevelChange;
    //Gameobjects Menu
    public bool musicOnOff;
    
    //bambo gameobjects
    [Header("MenuUI")]
    [Space(10)][Header("BAMBOO")]
    public GameObject BambooMenuBackground, DropPositionOfMenu;
    
    //Bonus Apple Gameobject
    [Space(10)][Header("BONUS")]
    public GameObject BonusApple, BonusAppleScroll;
    
    //Gameobjects UI
    [Space(10)][Header("UIobjects")]
    public GameObject playTarget, LevelSelecterTarget, HitRottenAppleUI, YouMissedATargetui, Deleter1, Deleter2, credit, creditButton;
    
    //buttons
    [Space(10)][Header("BUTTONS")]
    public Button pauseButton, resumeButton;
    
    //Scroll Gameobjects UI
    [Space(10)][Header("SCROLLS UI")]
    public GameObject PlayScroll, PlayerCurrentScoreUI, playercurrentApplesUI, TotalAppleAmount, 
        TotalHighscore, LevelSelectorScroll, LevelSelectUI, YouHitRottenAppleScroll, YouMissedATargetScroll;
    
    //bools affects multiple classes so they are here
    [Space(10)][Header("STATES")]
    public bool GameOver, GameFinishedMenu, isPaused;
    
    //GameObjects
    public GameObject Wave2Spawners1, Wave2Spawners2, Wave2Spawners3, Wave2Spawners4, Wave2Spawners5;
    

    // Start is called before the first frame update
    void Start()
    {
        //defines position and sets the main menu while game is loaded and starts playing music, could be done in audiomanager but doesnt really matter
        startPosOFMenu = DropPositionOfMenu.transform.position;
        // GameMainMenu runs after startPosOFMenu is captured, so a later MenuaMovesBackUp returns
        // the bamboo to where it stood at load.
        GameMainMenu();
        // FindObjectOfType searches the scene on each call; the AudioManager must exist and have
        // built its AudioSources in its Awake.
        FindObjectOfType<AudioManager>().Play("MainMenuMusic");
    }
    
    //Check if the user is on phone and goes to the main menu on phone back button pressed
    void Update()
        {
            // GetKey is true on every frame the key is held, so holding the back button (which
            // Android reports as Escape) keeps calling MainMenuButton.
            if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
            {
                MainMenuButton();
                // Returning skips the text refresh, the spawner checks and the game-over block for
                // that frame.
                return;
            }
            
            //shows player texts on the screen
    
            ShowplayerCurrentScore.text = "Hits " + playerCurrentScore;
            ShowPlayerApplesCollected.text = "Apples " + applesCollectedScore;
            // GetInt returns 0 when the key has never been saved, so a fresh install shows 0 for
            // both totals.
            TotalAppleAmountText.text = "Total Apples " + PlayerPrefs.GetInt("TotalApples");
            PlayerHighScore.text = "HighScore " + PlayerPrefs.GetInt("HighScore");
            
            //transfer phase to other targetspawners when wave 1 timer expires
            TargetSpawner spawner1 = Wave2Spawners1.gameObject.GetComponent<TargetSpawner>();
            TargetSpawner spawner2 = Wave2Spawners2.gameObject.GetComponent<TargetSpawner>();
            TargetSpawner spawner3 = Wave2Spawners3.gameObject.GetComponent<TargetSpawner>();
            TargetSpawner spawner4 = Wave2Spawners4.gameObject.GetComponent<TargetSpawner>();
            TargetSpawner spawner5 = Wave2Spawners5.gameObject.GetComponent<TargetSpawner>();
    
            // Each spawner switches on its own timer; at 50 or above phase2 is set again every
            // frame, not just once.
            if (spawner1.gameTimer >= 50)
            {
                spawner1.phase2 = true;
            }
            
            if (spawner2.gameTimer >= 50)
            {
                spawner2.phase2 = true;
            }
            
            
            if (spawner3.gameTimer >= 50)
            {
                spawner3.phase2 = true;
            }
            
            if (spawner4.gameTimer >= 50)
            {
                spawner4.phase2 = true;
            }
            
            if (spawner5.gameTimer >= 50)
            {
                spawner5.phase2 = true;
            }
            
            
            // stop spawning targets and stop targetspawner timer in case a phase is still going on when player dies and bring up main menu
            if (GameOver)
            {
               // GameOver stays true until a menu method clears it, so this block repeats every
               // frame. Because it runs after the timer checks, GameOverMenu turns phase2 back off
               // in the same frame it was set.
               isPaused = true;
               GameOverMenu();
               MenuDrops();
               GameFinishedMenu = true;
               
               // Without this check Play would be called every frame while game over holds,
               // restarting the menu track each time.
               if (!FindObjectOfType<AudioManager>().IsItPlaying("MainMenuMusic", false))
               {
                   FindObjectOfType<AudioManager>().Play("MainMenuMusic");
               }
               
            }
        }
    
    //reset scores when paltformer doesnt want to use these scores other option is to save scores on another device but that will require storing scores in an online database 
    public void reset()
    {
        // Removes every PlayerPrefs key, including HighScore and TotalApples, so the texts read 0
        // from the next frame.
        PlayerPrefs.DeleteAll();
    }
    
    //pause game and start dropping menu 
    public void PauseGameDropMenu()
    {
        // Pausing sets isPaused and releases the bamboo before the pause layout is applied.
        isPaused = true;
        MenuDrops();
        PausedMenu();
        // creditButton must have a direct child named "Back", or the .gameObject access fails.
        GameObject backCredit = creditButton.transform.Find("Back").gameObject;
        backCredit.SetActive(true);
        creditButton.SetActive(true);
    }
    
    //resume game
    public void ResumeGame()
    {
        // The bamboo is restored before InGame lays out the play screen; InGame also clears
        // GameOver and GameFinishedMenu.
        isPaused = false; 
        MenuaMovesBackUp();
        InGame();
        GameFinishedMenu = false;
        GameObject backCredit = creditButton.transform.Find("Back").gameObject;
        backCredit.SetActive(false);
        creditButton.SetActive(false);
    }
    
    //goes to main menu and drops the bamboo menu
    public void MainMenuButton()
    {
        // Applies the main menu layout, then releases the bamboo; hides the credits panel and its
        // Back button while showing the credit button with its own Back hidden.
        GameMainMenu();
        MenuDrops();
        credit.SetActive(false);
        GameObject creditBack = credit.transform.Find("Back").gameObject;
        creditBack.SetActive(false);
        creditButton.SetActive(true);
        GameObject backCredit = creditButton.transform.Find("Back").gameObject;
        backCredit.SetActive(false);
    }
    
    //makes the bamboo menu drop
    public void MenuDrops()
    {
        // With isKinematic off, physics moves the bamboo until MenuaMovesBackUp makes it kinematic
        // again.
        Rigidbody rb = BambooMenuBackground.GetComponent<Rigidbody>();
        rb.isKinematic = false;
    }
    
    //shows credits
    public void ShowCredits()
    {
        // Credits hide scores, menu scrolls, targets and the deleters, and clear GameOver so
        // Update stops re-applying the game-over screen.
        credit.SetActive(true);
        GameObject creditBack = credit.transform.Find("Back").gameObject;
        creditBack.SetActive(true);
        Deleter1.gameObject.SetActive(false);
        Deleter2.gameObject.SetActive(false);
        resumeButton.gameObject.SetActive(false);
        pauseButton.gameObject.SetActive(false);
        BonusAppleScroll.gameObject.SetActive(false);
        PlayerCurrentScoreUI.SetActive(false);
        playercurrentApplesUI.SetActive(false);
        TotalAppleAmount.SetActive(false);
        TotalHighscore.SetActive(false);
        PlayScroll.SetActive(false);
        LevelSelectorScroll.SetActive(false);
        LevelSelecterTarget.gameObject.SetActive(false);
        YouHitRottenAppleScroll.SetActive(false);
        HitRottenAppleUI.SetActive(false);
        YouMissedATargetScroll.SetActive(false);
        YouMissedATargetui.SetActive(false);
        GameFinishedMenu = false;
        GameOver = false;
        creditButton.SetActive(false);
        playTarget.gameObject.SetActive(false);
    }
    
    //sets the bamboo back to its orginal position if there was a drop
    public void MenuaMovesBackUp()
    {
        // Position is restored before isKinematic is set back, leaving the bamboo held at
        // startPosOFMenu.
        BambooMenuBackground.transform.position = startPosOFMenu;
        Rigidbody rb = BambooMenuBackground.GetComponent<Rigidbody>();
        rb.isKinematic = true;
    }

    // sets the gameover Menu
    void GameOverMenu()
    {
        TargetSpawner spawner1 = Wave2Spawners1.gameObject.GetComponent<TargetSpawner>();
        TargetSpawner spawner2 = Wave2Spawners2.gameObject.GetComponent<TargetSpawner>();
        TargetSpawner spawner3 = Wave2Spawners3.gameObject.GetComponent<TargetSpawner>();
        TargetSpawner spawner4 = Wave2Spawners4.gameObject.GetComponent<TargetSpawner>();
        TargetSpawner spawner5 = Wave2Spawners5.gameObject.GetComponent<TargetSpawner>();

        // All five spawners leave phase2 here; the order does not matter because each assignment
        // touches a different spawner.
        spawner2.phase2 = false;
        spawner3.phase2 = false;
        spawner4.phase2 = false;
        spawner5.phase2 = false;
        spawner1.phase2 = false;

        // Game-over layout: the bonus apple, its scroll, the play target, the totals and the level
        // selector are shown, while the in-game score panels and pause/resume buttons are hidden.
        Deleter1.gameObject.SetActive(true);
        Deleter2.gameObject.SetActive(true);
        BonusApple.gameObject.SetActive(true);
        BonusAppleScroll.gameObject.SetActive(true);
        playTarget.gameObject.SetActive(true);
        PlayScroll.SetActive(true);
        PlayerCurrentScoreUI.SetActive(false);
        playercurrentApplesUI.SetActive(false);
        resumeButton.gameObject.SetActive(false);
        pauseButton.gameObject.SetActive(false);
        TotalAppleAmount.SetActive(true);
        TotalHighscore.SetActive(true);
        LevelSelectorScroll.SetActive(true);
        LevelSelecterTarget.gameObject.SetActive(true);
        // A kunai hitting the bonus apple disables this collider; re-enabling it lets the bonus be
        // hit again after a later run ends.
        Collider col = BonusApple.gameObject.GetComponent<Collider>();
        col.enabled = true;
    }
    
    //sets main menu
    public void GameMainMenu()
    {
        // The bonus apple is hidden on the main menu and shown again only by GameOverMenu.
        BonusApple.gameObject.SetActive(false);
        PlayScroll.SetActive(true);
        playTarget.gameObject.SetActive(true);
        // isPaused stays true on the main menu until StartMatch clears it.
        isPaused = true;
        PlayerCurrentScoreUI.SetActive(false);
        playercurrentApplesUI.SetActive(false);
        resumeButton.gameObject.SetActive(false);
        pauseButton.gameObject.SetActive(false);
        BonusAppleScroll.gameObject.SetActive(false);
        TotalAppleAmount.SetActive(true);
        TotalHighscore.SetActive(true);
        LevelSelectorScroll.SetActive(true);
        LevelSelecterTarget.gameObject.SetActive(true);
        LevelSelectUI.gameObject.SetActive(false);
        YouHitRottenAppleScroll.SetActive(false);
        HitRottenAppleUI.SetActive(false);
        YouMissedATargetScroll.SetActive(false);
        YouMissedATargetui.SetActive(false);
        // Clearing GameOver stops Update's game-over block, which would otherwise bring back the
        // game-over layout next frame.
        GameFinishedMenu = false;
        GameOver = false;
        // The deleters are active on the main menu, pause and game-over screens, and off during
        // play, in the level selector and in the credits.
        Deleter1.gameObject.SetActive(true);
        Deleter2.gameObject.SetActive(true);
        GameObject backCredit = creditButton.transform.Find("Back").gameObject;
        backCredit.SetActive(false);
    }
    
    //sets paused menu
    void PausedMenu()
    {
        // Pause layout swaps the pause button for resume and hides the play target and level
        // selector; the score panels are left as they were.
        resumeButton.gameObject.SetActive(true);
        pauseButton.gameObject.SetActive(false);
        TotalAppleAmount.SetActive(true);
        TotalHighscore.SetActive(true);
        playTarget.gameObject.SetActive(false);
        PlayScroll.SetActive(false);
        LevelSelectorScroll.SetActive(false);
        LevelSelecterTarget.gameObject.SetActive(false);
        BonusApple.gameObject.SetActive(false);
        Deleter1.gameObject.SetActive(true);
        Deleter2.gameObject.SetActive(true);
    }
    
    //sets the ingame menu
    void InGame()
    {
        // Play layout; it also clears GameOver and GameFinishedMenu, so calling it while a run is
        // over cancels the game-over screen.
        Deleter1.gameObject.SetActive(false);
        Deleter2.gameObject.SetActive(false);
        resumeButton.gameObject.SetActive(false);
        pauseButton.gameObject.SetActive(true);
        BonusAppleScroll.gameObject.SetActive(false);
        PlayerCurrentScoreUI.SetActive(true);
        playercurrentApplesUI.SetActive(true);
        TotalAppleAmount.SetActive(false);
        TotalHighscore.SetActive(false);
        PlayScroll.SetActive(false);
        LevelSelectorScroll.SetActive(false);
        LevelSelecterTarget.gameObject.SetActive(false);
        YouHitRottenAppleScroll.SetActive(false);
        HitRottenAppleUI.SetActive(false);
        YouMissedATargetScroll.SetActive(false);
        YouMissedATargetui.SetActive(false);
        GameFinishedMenu = false;
        GameOver = false;
        creditButton.SetActive(false);
        playTarget.gameObject.SetActive(false);
    }
    
    //goes to level selector menu
    public void LevelSelector()
    {
        // Among the menu panels, only LevelSelectUI stays shown; the credit button and its Back
        // child are hidden too.
        Deleter1.gameObject.SetActive(false);
        Deleter2.gameObject.SetActive(false);
        resumeButton.gameObject.SetActive(false);
        pauseButton.gameObject.SetActive(false);
        BonusAppleScroll.gameObject.SetActive(false);
        PlayerCurrentScoreUI.SetActive(false);
        playercurrentApplesUI.SetActive(false);
        TotalAppleAmount.SetActive(false);
        TotalHighscore.SetActive(false);
        PlayScroll.SetActive(false);
        LevelSelectorScroll.SetActive(false);
        LevelSelecterTarget.gameObject.SetActive(false);
        LevelSelectUI.gameObject.SetActive(true);
        YouHitRottenAppleScroll.SetActive(false);
        HitRottenAppleUI.SetActive(false);
        YouMissedATargetScroll.SetActive(false);
        YouMissedATargetui.SetActive(false);
        GameFinishedMenu = false;
        GameOver = false;
        GameObject backCredit = creditButton.transform.Find("Back").gameObject;
        backCredit.SetActive(false);
        creditButton.SetActive(false);
    }
    
    //is called when play target is shot
    public void StartMatch()
    {
        // AudioManager.Stop pauses the menu track rather than stopping it.
        FindObjectOfType<AudioManager>().Stop("MainMenuMusic");
        // Scores are reset before InGame, so the next refresh reads "Hits 0" and "Apples 0".
        playerCurrentScore = 0;
        applesCollectedScore = 0;
        InGame();
        // Returns the bamboo to its stored spot in case it dropped while on the menu.
        MenuaMovesBackUp();
        isPaused = false;
        GameOver = false;
        // Re-enables the bonus apple's collider for the new run.
        Collider col = BonusApple.gameObject.GetComponent<Collider>();
        col.enabled = true;
        GameFinishedMenu = false;
    }
    
    //is called if player hits a rotten apple, makes the Ad scroll show and sets the Highscore and updates the apples achived
    public void YouHitARottenApple()
    {
        // The KunaiController calls this only when GameOver was false and sets GameOver first, so
        // it runs once per run.
        YouHitRottenAppleScroll.SetActive(true);
        HitRottenAppleUI.SetActive(true);
        
        //sets highscore
        if (playerCurrentScore > PlayerPrefs.GetInt("HighScore" , 0))
        {
            // A strict > leaves an equal score untouched; e.g. 12 hits against a stored 10 saves
            // 12, and with no key yet the default 0 lets any positive score be saved.
            PlayerPrefs.SetInt("HighScore", playerCurrentScore);
        }
        
        //sets apples
        PlayerPrefs.SetInt("TotalApples", PlayerPrefs.GetInt("TotalApples") + applesCollectedScore);
    }
    
    //is called if the player misses a target, makes the missed ttarget scroll show and sets the Highscore and updates the apples achived
    public void MissedATargetUI()
    {
        // Deleter sets GameOver before calling this and returns early if GameOver was already set,
        // so the apples are added once per run.
        YouMissedATargetScroll.SetActive(true);
        YouMissedATargetui.SetActive(true);
        
        if (playerCurrentScore > PlayerPrefs.GetInt("HighScore" , 0))
        {
            PlayerPrefs.SetInt("HighScore", playerCurrentScore);
        }
        
        // Adds this run's apples to the saved total; e.g. 40 saved plus 7 collected stores 47.
        PlayerPrefs.SetInt("TotalApples", PlayerPrefs.GetInt("TotalApples") + applesCollectedScore);
    }
}
