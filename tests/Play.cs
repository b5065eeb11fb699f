using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// the engine's state is global: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds the example's scene from cleared PlayerPrefs and drives it as the example does.
public abstract class Play
{
    protected readonly Scene scene;
    protected GameManager game => scene.gameManager;

    protected Play()
    {
        // Each test starts from cleared PlayerPrefs, so saved apples, high score and level unlocks
        // from one test never reach the next.
        PlayerPrefs.DeleteAll();
        // Ads report Finished unless a test sets another result.
        Advertisement.result = ShowResult.Finished;
        Application.platform = RuntimePlatform.Android;
        scene = new Scene();
        Wait(Scene.FrameSeconds);
    }

    protected static void Wait(float seconds)
    {
        // Rounded to whole frames, so a duration under half a frame runs none.
        int frames = (int)System.Math.Round(seconds / Scene.FrameSeconds);
        for (int i = 0; i < frames; i++) Engine.Frame(Scene.FrameSeconds);
    }

    // a touch at the screen point in front of this place: the throw, then the kunai lands
    protected static void Touch(Vector3 at, float dx = 0, float dy = 0)
    {
        Engine.QueueTouch(at.x + dx, at.y + dy);
        Wait(Scene.TouchFrames * Scene.FrameSeconds);
    }

    protected static IEnumerable<GameObject> Kunai() => Engine.Objects.Where(o => o.activeInHierarchy && o.CompareTag("Kunai"));

    protected bool Playing(string sound) => scene.audioManager.IsItPlaying(sound, false);

    protected bool MenuDown => !game.BambooMenuBackground.GetComponent<Rigidbody>().isKinematic;

    protected void StartMatch() => Touch(game.playTarget.transform.position);

    protected List<GameObject> Spawned() => scene.spawners.SelectMany(s => s.spawnedTargetGameobject).ToList();

    // the spawners toss this prefab next (apples after it), and the test waits until it is near its peak
    protected GameObject Toss(GameObject prefab)
    {
        TossOnly(prefab);
        List<GameObject> before = Spawned();
        // Gives up after 1000 frames, and then First below throws if nothing new was spawned.
        for (int i = 0; i < 1000 && Spawned().Count == before.Count; i++) Wait(Scene.FrameSeconds);
        GameObject tossed = Spawned().Except(before).First();
        // Back to apples, so later tosses are not this prefab again.
        TossOnly(scene.applePrefab);
        Wait(1.4f);
        return tossed;
    }

    protected void TossOnly(GameObject prefab)
    {
        foreach (TargetSpawner s in scene.spawners) s.targets = new[] { prefab };
    }

    // a run with one apple, ended by a rotten apple
    protected void RunWithOneAppleEndedByRottenApple()
    {
        StartMatch();
        Touch(Toss(scene.applePrefab).transform.position);
        Touch(Toss(scene.rottenApplePrefab).transform.position);
    }
}
