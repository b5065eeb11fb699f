/*
 * Drives the scene through the base class's helpers, with touches, waits and direct calls of the
 * button methods. Each test then checks which UI objects are active, the score texts, the sounds
 * playing and the values stored in PlayerPrefs. Tests that need a match call StartMatch first.
 * Some make the three phase-one spawners toss together by copying restart1 onto the others'
 * restart2 and restart3.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// one test a job of ../shared/JOBS.md, in its order
public class JobTests : Play
{
    [Fact]
    public void StartShowsTheMainMenuAndPlaysItsMusic()
    {
        Assert.True(game.PlayScroll.activeSelf && game.playTarget.activeSelf && game.LevelSelecterTarget.activeSelf);
        Assert.True(game.TotalAppleAmount.activeSelf && game.TotalHighscore.activeSelf);
        Assert.False(game.PlayerCurrentScoreUI.activeSelf || game.pauseButton.gameObject.activeSelf);
        // No apples are stored yet, so the total reads 0.
        Assert.Equal("Total Apples 0", game.TotalAppleAmountText.text);
        Assert.True(Playing("MainMenuMusic"));
    }

    [Fact]
    public void TouchThrowsAKunaiToThePointHitAndNoneOnNothing()
    {
        // The camera casts along +z from (3, -3, -10), and no collider in the scene spans that x
        // and y, so nothing is hit and no kunai is thrown.
        Touch(new Vector3(3, -3, 0));
        Assert.Empty(Kunai());

        // it leaves from the throw point, in front of the camera, and flies to the play target touched
        Engine.QueueTouch(-6, 3);
        // After only one frame, the kunai is checked to be still near the throw point, at z = -10
        // + 1 = -9.
        Wait(Scene.FrameSeconds);
        Vector3 from = Assert.Single(Kunai()).transform.position;
        Assert.True(from.z > -10 && from.z < -8.5f);
        // These are the other nine of the touch's ten frames.
        Wait((Scene.TouchFrames - 1) * Scene.FrameSeconds);
        Assert.False(game.isPaused);
    }

    [Fact]
    public void KunaiInPlayTargetStartsTheMatch()
    {
        // These are leftover scores from an earlier run, which starting the match must set back to
        // zero.
        game.playerCurrentScore = 4;
        game.applesCollectedScore = 2;
        game.MainMenuButton();
        Wait(1);
        StartMatch();
        Assert.Equal("Hits 0", game.ShowplayerCurrentScore.text);
        Assert.Equal("Apples 0", game.ShowPlayerApplesCollected.text);
        Assert.True(game.PlayerCurrentScoreUI.activeSelf && game.pauseButton.gameObject.activeSelf);
        Assert.False(game.playTarget.activeSelf || Playing("MainMenuMusic") || MenuDown);
        // The menu and the drop position both start at y = 6, so this checks the menu is back at
        // its drop height.
        Assert.Equal(game.DropPositionOfMenu.transform.position.y, game.BambooMenuBackground.transform.position.y);
        // Spawning must begin within 5.1 s of the match starting.
        Wait(5.1f);
        Assert.NotEmpty(Spawned());
    }

    [Fact]
    public void TargetsScoreOneAndBullseyesFive()
    {
        StartMatch();
        GameObject target = Toss(scene.targetPrefab);
        Touch(target.transform.position, 0.35f, 0.35f);
        Assert.Equal(1, game.playerCurrentScore);
        Assert.True(target.transform.Find("1point").GetComponent<MeshRenderer>().enabled);
        Assert.True(Playing("HitTarget"));
        Assert.True(target != null);
        // Unity's == makes a destroyed object equal null, so after 5 s the hit target is gone.
        Wait(5);
        Assert.True(target == null);

        GameObject bullseye = Toss(scene.targetPrefab).transform.Find("Bullseye").gameObject;
        Touch(bullseye.transform.position);
        // 1 from the first target plus 5 for the bullseye gives 6.
        Assert.Equal("Hits 6", game.ShowplayerCurrentScore.text);
        Assert.True(bullseye.transform.Find("5points").GetComponent<MeshRenderer>().enabled);
        Assert.False(game.GameOver);
    }

    [Fact]
    public void KunaiInAnAppleCollectsIt()
    {
        StartMatch();
        GameObject apple = Toss(scene.applePrefab);
        Assert.False(Playing("HitApple"));
        Touch(apple.transform.position);
        float y = apple.transform.position.y;
        Wait(1);
        Assert.Equal("Apples 1", game.ShowPlayerApplesCollected.text);
        Assert.True(Playing("HitApple"));
        // A hit apple falls, ending more than one unit lower within a second.
        Assert.True(apple.transform.position.y < y - 1);
        Wait(2);
        Assert.True(apple == null);
    }

    [Fact]
    public void RottenAppleEndsTheRun()
    {
        StartMatch();
        Touch(Toss(scene.targetPrefab).transform.position, 0.35f, 0.35f);
        Touch(Toss(scene.applePrefab).transform.position);
        // three rotten apples at once: a hit on another after the first ends the run adds no apples
        scene.spawners[1].restart2 = scene.spawners[2].restart3 = scene.spawners[0].restart1;
        GameObject rottenApple = Toss(scene.rottenApplePrefab);
        Touch(rottenApple.transform.position);
        // This is the second rotten apple tossed with the first, hit after the run has already
        // ended.
        Touch(Spawned().First(o => o != null && o != rottenApple && o.CompareTag("RottenApple")).transform.position);
        Assert.True(game.GameOver);
        Assert.True(game.YouHitRottenAppleScroll.activeSelf && game.HitRottenAppleUI.activeSelf);
        // The one target hit gives a high score of 1, and the one apple collected gives a total of
        // 1.
        Assert.Equal(1, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal(1, PlayerPrefs.GetInt("TotalApples"));
        Assert.True(MenuDown);
        Assert.True(game.BonusApple.activeSelf && game.playTarget.activeSelf && game.LevelSelecterTarget.activeSelf);
        Assert.True(Playing("MainMenuMusic"));
    }

    [Fact]
    public void MissedTargetEndsTheRunAndOtherFallsDoNot()
    {
        // This is a stored high score of 3, which this run, with no target hit, must leave as it
        // is.
        PlayerPrefs.SetInt("HighScore", 3);
        StartMatch();
        GameObject apple = Toss(scene.applePrefab);
        GameObject rottenApple = Toss(scene.rottenApplePrefab);
        Touch(Toss(scene.applePrefab).transform.position);
        // The uncollected apple and rotten apple fall onto the floor deleter without ending the
        // run.
        Wait(3);
        Assert.False(game.GameOver);
        Assert.Empty(Kunai());
        Assert.True(apple == null && rottenApple == null);

        // three targets fall onto the deleter together: the run ends once
        scene.spawners[1].restart2 = scene.spawners[2].restart3 = scene.spawners[0].restart1;
        GameObject target = Toss(scene.targetPrefab);
        // The loop allows at most 500 frames, 10 s, for the target to fall and end the run.
        for (int i = 0; i < 500 && !game.GameOver; i++) Wait(Scene.FrameSeconds);
        Assert.True(game.YouMissedATargetScroll.activeSelf && game.YouMissedATargetui.activeSelf);
        Assert.True(target == null);
        Assert.Equal(3, PlayerPrefs.GetInt("HighScore"));
        // This is the one apple collected earlier in the run.
        Assert.Equal(1, PlayerPrefs.GetInt("TotalApples"));
    }

    [Fact]
    public void WaveTwoSpawnersTakeOverAfterFiftySeconds()
    {
        TossOnly(scene.applePrefab);
        StartMatch();
        // The scene sets phase1 on spawners 0 to 2 and not on 3 and 4.
        Wait(50.5f);
        int[] wave = scene.spawners.Select(s => s.spawnedTargetGameobject.Count).ToArray();
        Assert.True(wave[0] > 0 && wave[1] > 0 && wave[2] > 0 && wave[3] == 0 && wave[4] == 0);
        // Over ten more seconds, the first three spawners toss nothing more and spawner 3 has
        // begun.
        Wait(10);
        Assert.Equal(wave.Take(3), scene.spawners.Take(3).Select(s => s.spawnedTargetGameobject.Count));
        Assert.True(scene.spawners[3].spawnedTargetGameobject.Count > 0);
    }

    [Fact]
    public void ObjectsPassWhilePlayingSpinAndGo()
    {
        // Twelve seconds in the menu pass no object.
        Wait(12);
        Assert.Empty(Passing());
        StartMatch();
        TossOnly(scene.applePrefab);
        Wait(5);
        GameObject passing = Assert.Single(Passing());
        Vector3 from = passing.transform.position;
        Wait(1);
        // Euler(0, 90, 0) turns +z to +x, so the spawner faces +x. At speed 2 the object gains
        // about 2 in x over this second, past the 1 checked.
        Assert.True(passing.transform.position.x > from.x + 1);
        // A w of 1 would mean no rotation, so this checks the model has spun.
        Assert.NotEqual(1f, passing.transform.Find("Model").rotation.w);
        Wait(14.1f);
        Assert.True(passing == null);
    }

    /// <summary>
    /// Prefabs are inactive, so only spawned copies count.
    /// </summary>
    static GameObject[] Passing() =>
        Engine.Objects.Where(o => o.activeInHierarchy && o.GetComponent<MoveForwad>() != null).ToArray();

    [Fact]
    public void PauseDropsTheMenuAndResumeReturnsToTheGame()
    {
        StartMatch();
        game.PauseGameDropMenu();
        Wait(1);
        Assert.True(MenuDown && game.isPaused);
        Assert.True(game.resumeButton.gameObject.activeSelf && game.TotalAppleAmount.activeSelf && game.TotalHighscore.activeSelf);
        Assert.True(game.creditButton.activeSelf && game.creditButton.transform.Find("Back").gameObject.activeSelf);

        game.ResumeGame();
        // One frame is enough for the menu to return to its drop height.
        Wait(Scene.FrameSeconds);
        Assert.False(MenuDown || game.isPaused || game.resumeButton.gameObject.activeSelf);
        Assert.Equal(game.DropPositionOfMenu.transform.position.y, game.BambooMenuBackground.transform.position.y);
        Assert.True(game.pauseButton.gameObject.activeSelf && game.PlayerCurrentScoreUI.activeSelf);
    }

    [Fact]
    public void MainMenuButtonOrBackButtonOnAndroidShowsTheMainMenu()
    {
        Touch(game.LevelSelecterTarget.transform.position);
        Wait(0.1f);
        game.MainMenuButton();
        Wait(Scene.FrameSeconds);
        Assert.True(game.PlayScroll.activeSelf && MenuDown);
        Assert.False(game.LevelSelectUI.activeSelf);

        StartMatch();
        // Off Android, Escape changes nothing; on Android it opens the main menu and pauses.
        Application.platform = RuntimePlatform.LinuxPlayer;
        Engine.QueueKey(KeyCode.Escape);
        Wait(Scene.FrameSeconds);
        Assert.False(game.PlayScroll.activeSelf || MenuDown);

        Application.platform = RuntimePlatform.Android;
        Engine.QueueKey(KeyCode.Escape);
        Wait(Scene.FrameSeconds);
        Assert.True(game.PlayScroll.activeSelf && game.playTarget.activeSelf && MenuDown && game.isPaused);
        Assert.False(game.pauseButton.gameObject.activeSelf);
    }

    [Fact]
    public void CreditsShowWithTheirBackButton()
    {
        game.ShowCredits();
        Wait(Scene.FrameSeconds);
        Assert.True(game.credit.activeSelf && game.credit.transform.Find("Back").gameObject.activeSelf);
        Assert.False(game.PlayScroll.activeSelf || game.playTarget.activeSelf || game.LevelSelecterTarget.activeSelf);
        Assert.False(game.TotalAppleAmount.activeSelf || game.creditButton.activeSelf || game.Deleter1.activeSelf);
    }

    [Fact]
    public void LevelsAreSelectedAndBoughtWithApples()
    {
        LevelManagerScript levels = scene.levelManager;
        Touch(game.LevelSelecterTarget.transform.position);
        Assert.True(game.LevelSelectUI.activeSelf);
        Assert.False(game.PlayScroll.activeSelf || game.LevelSelectorScroll.activeSelf);

        // 99 apples are too few to buy the forest, so the count and the selected level stay as
        // they were.
        PlayerPrefs.SetInt("TotalApples", 99);
        levels.ForestLevelButton();
        Wait(Scene.FrameSeconds);
        Assert.True(levels.Level1Locked && levels.unlockForestScroll.activeSelf);
        Assert.Equal(99, PlayerPrefs.GetInt("TotalApples"));
        Assert.Equal("Meditation Garden", levels.SelectedLevelToLoad.name);
        Assert.True(Playing("NightInsects"));

        // 130 minus 100 leaves 30, so only one of the two presses charges.
        PlayerPrefs.SetInt("TotalApples", 130);
        levels.ForestLevelButton();
        levels.ForestLevelButton();
        Wait(Scene.FrameSeconds);
        Assert.Equal(30, PlayerPrefs.GetInt("TotalApples"));
        Assert.False(levels.unlockForestScroll.activeSelf);
        Assert.True(levels.Levels[1].activeSelf && Playing("ForestSounds"));
        Assert.False(levels.Levels[0].activeSelf || levels.Levels[2].activeSelf || levels.Levels[3].activeSelf);
    }

    [Fact]
    public void FinishedBonusAdAddsTheRunsApplesAgain()
    {
        // The stubbed ad result is Finished unless set, so touching the bonus apple adds the run's
        // one apple again, and 1 becomes 2.
        RunWithOneAppleEndedByRottenApple();
        Assert.Equal(1, PlayerPrefs.GetInt("TotalApples"));
        Touch(game.BonusApple.transform.position);
        Assert.Equal(2, PlayerPrefs.GetInt("TotalApples"));
        Assert.False(game.GameOver || game.BonusApple.activeSelf);
        Assert.True(game.PlayScroll.activeSelf && game.playTarget.activeSelf);
    }

    [Fact]
    public void ResetClearsScoresAndLevels()
    {
        PlayerPrefs.SetInt("HighScore", 7);
        PlayerPrefs.SetInt("TotalApples", 40);
        PlayerPrefs.SetInt("Level3", 1);
        // reset must zero the high score, the apple total and the Level3 key; the sum checks all
        // three at once.
        game.reset();
        Wait(Scene.FrameSeconds);
        Assert.Equal(0, PlayerPrefs.GetInt("HighScore") + PlayerPrefs.GetInt("TotalApples") + PlayerPrefs.GetInt("Level3"));
        Assert.Equal("HighScore 0", game.PlayerHighScore.text);
    }
}
