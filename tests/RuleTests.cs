/*
 * Checks the rules the example's game keeps: level prices paid from the apple total, unlocked
 * levels restored from PlayerPrefs, the high score, pausing tossed targets, clearing targets after
 * game over, and what a bonus-apple ad gives. xUnit builds a new RuleTests for each fact, so each
 * starts from Play's freshly built scene and cleared PlayerPrefs. The tests then set PlayerPrefs
 * and advance the engine with Wait and Touch.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// the rules that the jobs rest on
public class RuleTests : Play
{
    [Fact]
    public void LevelsCostTheirPriceAndTooFewApplesAreKept()
    {
        LevelManagerScript levels = scene.levelManager;
        // 99 is one short of the 100 that the cloud purchase below spends, so the purchase is
        // refused, the unlock scroll stays shown and the total is untouched.
        PlayerPrefs.SetInt("TotalApples", 99);
        levels.CloudLevelButton();
        Assert.True(levels.level2locked && levels.unlockCloudScroll.activeSelf);
        Assert.Equal(99, PlayerPrefs.GetInt("TotalApples"));

        PlayerPrefs.SetInt("TotalApples", 100);
        levels.CloudLevelButton();
        Assert.False(levels.level2locked);
        Assert.Equal(0, PlayerPrefs.GetInt("TotalApples"));

        // 149 is one short of the 150 that the mountains purchase spends.
        PlayerPrefs.SetInt("TotalApples", 149);
        levels.MountainsLevelButton();
        Assert.True(levels.level3locked);
        Assert.Equal(149, PlayerPrefs.GetInt("TotalApples"));

        PlayerPrefs.SetInt("TotalApples", 150);
        levels.MountainsLevelButton();
        // The second press comes after the unlock and must not charge again, as the total staying
        // at 0 shows; one frame later level 3 is shown with its wind sound.
        levels.MountainsLevelButton();
        Wait(Scene.FrameSeconds);
        Assert.Equal(0, PlayerPrefs.GetInt("TotalApples"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level3"));
        Assert.True(levels.Levels[3].activeSelf && Playing("CloudLevelWind"));
    }

    [Fact]
    public void UnlockedLevelsAreRestoredAtStart()
    {
        PlayerPrefs.SetInt("Level2", 1);
        // A second scene built after Level2 was stored starts with that level open, while level 1,
        // with nothing stored, stays locked.
        Scene again = new Scene();
        Wait(Scene.FrameSeconds);
        Assert.False(again.levelManager.level2locked || again.levelManager.unlockCloudScroll.activeSelf);
        Assert.True(again.levelManager.Level1Locked && again.levelManager.unlockForestScroll.activeSelf);
    }

    [Fact]
    public void HighScoreIsKeptUnlessBeaten()
    {
        PlayerPrefs.SetInt("HighScore", 3);
        // The run scores 1, below the stored 3, so the high score must stay 3.
        RunWithOneAppleEndedByRottenApple();
        Assert.True(game.GameOver);
        Assert.Equal(3, PlayerPrefs.GetInt("HighScore"));
    }

    [Fact]
    public void PauseFreezesTossedTargetsAndResumeFreesThem()
    {
        StartMatch();
        GameObject apple = Toss(scene.applePrefab);
        game.PauseGameDropMenu();
        Wait(Scene.FrameSeconds);
        float y = apple.transform.position.y;
        // The apple's height must stay the same for a whole second while its body is kinematic.
        Wait(1);
        Assert.True(apple.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(y, apple.transform.position.y);

        game.ResumeGame();
        // Half a second after resuming, gravity has pulled the apple below its paused height.
        Wait(0.5f);
        Assert.False(apple.GetComponent<Rigidbody>().isKinematic);
        Assert.True(apple.transform.position.y < y);
    }

    [Fact]
    public void GameOverClearsTossedTargetsAndRottenApplesASecondLater()
    {
        scene.spawners[0].targets = new[] { scene.applePrefab };
        scene.spawners[1].targets = new[] { scene.rottenApplePrefab };
        scene.spawners[1].restart2 = scene.spawners[0].restart1;
        StartMatch();
        Wait(6.4f);
        GameObject apple = scene.spawners[0].spawnedTargetGameobject[0];
        GameObject rottenApple = scene.spawners[1].spawnedTargetGameobject[0];
        Touch(rottenApple.transform.position);
        // Destroyed Unity objects compare equal to null, so the apple is cleared as soon as the
        // rotten apple is hit, while the rotten apple stays and the spawner timer is reset to 0.
        Assert.True(apple == null && rottenApple != null);
        Assert.Equal(0, scene.spawners[0].gameTimer);
        Wait(1);
        Assert.True(rottenApple == null);
    }

    [Fact]
    public void SkippedOrFailedAdGivesNothing()
    {
        RunWithOneAppleEndedByRottenApple();
        // Both outcomes are tried on the same game-over screen, so the total must stay at the
        // run's single apple and the bonus button must stay shown.
        foreach (ShowResult result in new[] { ShowResult.Skipped, ShowResult.Failed })
        {
            Advertisement.result = result;
            Touch(game.BonusApple.transform.position);
            Assert.Equal(1, PlayerPrefs.GetInt("TotalApples"));
            Assert.True(game.GameOver && game.BonusApple.activeSelf);
        }
    }
}
