using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The objects that the game's Unity scene holds, with the game's scripts on them and their fields set.
// The camera looks along +z from z = -10, so a touch at (x, y) reaches what stands at x, y.
public class Scene
{
    /// <summary>
    /// Equal to the 0.02 s over which Rigidbody.AddForce spreads a force.
    /// </summary>
    public const float FrameSeconds = 0.02f;
    // the frames that a touch runs: the throw, then the kunai flies and lands
    public const int TouchFrames = 10;

    public readonly GameManager gameManager;
    public readonly AudioManager audioManager;
    public readonly LevelManagerScript levelManager;
    public readonly TargetSpawner[] spawners = new TargetSpawner[5];
    public readonly ObjectSpawner objectSpawner;
    public readonly GameObject targetPrefab, applePrefab, rottenApplePrefab;
    // the objects that a touch can reach, and the UI objects that the game shows or hides
    public readonly List<GameObject> touchable = new List<GameObject>(), ui = new List<GameObject>();

    public Scene()
    {
        Engine.Clear();
        GameObject manager = Make("GameManager", Vector3.zero);
        manager.tag = "GameManager";
        GameManager g = gameManager = manager.AddComponent<GameManager>();
        manager.AddComponent<ADManager>().gameManager = manager;
        audioManager = manager.AddComponent<AudioManager>();
        audioManager.sounds = new[]
        {
            Sound("MainMenuMusic", true), Sound("HitTarget", false), Sound("HitApple", false),
            Sound("ForestSounds", true), Sound("NightInsects", true), Sound("CloudLevelWind", true)
        };

        // the UI: scrolls, texts on them, buttons, credits and the bamboo menu
        g.PlayScroll = Ui("PlayScroll");
        g.PlayerCurrentScoreUI = Ui("PlayerCurrentScoreUI");
        g.playercurrentApplesUI = Ui("PlayerCurrentApplesUI");
        g.TotalAppleAmount = Ui("TotalAppleAmount");
        g.TotalHighscore = Ui("TotalHighscore");
        g.ShowplayerCurrentScore = Text(g.PlayerCurrentScoreUI);
        g.ShowPlayerApplesCollected = Text(g.playercurrentApplesUI);
        g.TotalAppleAmountText = Text(g.TotalAppleAmount);
        g.PlayerHighScore = Text(g.TotalHighscore);
        g.LevelSelectorScroll = Ui("LevelSelectorScroll");
        g.LevelSelectUI = Ui("LevelSelectUI");
        g.YouHitRottenAppleScroll = Ui("YouHitRottenAppleScroll");
        g.HitRottenAppleUI = Ui("HitRottenAppleUI");
        g.YouMissedATargetScroll = Ui("YouMissedATargetScroll");
        g.YouMissedATargetui = Ui("YouMissedATargetUI");
        g.pauseButton = Ui("PauseButton").AddComponent<Button>();
        g.resumeButton = Ui("ResumeButton").AddComponent<Button>();
        g.credit = Ui("Credit");
        g.creditButton = Ui("CreditButton");
        g.credit.SetActive(false);
        Make("Back", Vector3.zero, g.credit);
        Make("Back", Vector3.zero, g.creditButton);
        g.BonusAppleScroll = Ui("BonusAppleScroll");
        g.BonusApple = Touchable("BonusApple", new Vector3(0, 4, 0), new Vector3(1, 1, 0.5f));
        g.BonusApple.tag = "Bonus";
        // The menu starts at its drop position; once a match starts or resumes, its height is that
        // one again.
        g.DropPositionOfMenu = Make("DropPositionOfMenu", new Vector3(0, 6, 1));
        g.BambooMenuBackground = Make("BambooMenu", new Vector3(0, 6, 1));
        // While kinematic the menu stays up; the status calls it down once that is cleared.
        g.BambooMenuBackground.AddComponent<Rigidbody>().isKinematic = true;

        // the targets of the menus, and the deleters below them and below the play field
        g.playTarget = Touchable("PlayTarget", new Vector3(-6, 3, 0), new Vector3(2, 2, 0.5f));
        g.LevelSelecterTarget = Touchable("ChangeLevel", new Vector3(6, 3, 0), new Vector3(2, 2, 0.5f));
        g.Deleter1 = Deleter("Deleter1", new Vector3(-6, 0, 0), new Vector3(3, 0.5f, 3));
        g.Deleter2 = Deleter("Deleter2", new Vector3(6, 0, 0), new Vector3(3, 0.5f, 3));
        // Four units under the spawners at y -8 and 40 wide, so whatever falls from the play field
        // lands here.
        Deleter("FloorDeleter", new Vector3(0, -12, 0), new Vector3(40, 1, 10));
        // Listed with the UI too, so the status names them while shown.
        ui.AddRange(new[] { g.BonusApple, g.playTarget, g.LevelSelecterTarget });

        // what the spawners toss: a target with its bullseye, an apple and a rotten apple
        targetPrefab = Prefab("Target", "Target", new Vector3(1, 1, 0.4f));
        // Hidden until a hit; its z of -0.2 is the target's front face.
        Make("1point", new Vector3(0, 0, -0.2f), targetPrefab).AddComponent<MeshRenderer>().enabled = false;
        // Its box, z -0.6 to -0.4, stands before the target's front at -0.2, so a kunai from the
        // camera meets it first.
        GameObject bullseye = Make("Bullseye", new Vector3(0, 0, -0.5f), targetPrefab);
        bullseye.tag = "5pointer";
        bullseye.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.2f);
        // its own body, so that a kunai meets the bullseye and not the target that carries it
        bullseye.AddComponent<Rigidbody>().isKinematic = true;
        Make("5points", Vector3.zero, bullseye).AddComponent<MeshRenderer>().enabled = false;
        applePrefab = Prefab("Apple", "Apple", new Vector3(0.6f, 0.6f, 0.6f));
        rottenApplePrefab = Prefab("RottenApple", "RottenApple", new Vector3(0.6f, 0.6f, 0.6f));

        GameObject[] waveSpawners = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // x = -3, -1.5, 0, 1.5, 3 at y -8, above the floor deleter.
            waveSpawners[i] = Make("Wave2Spawners" + (i + 1), new Vector3(-3 + 1.5f * i, -8, 0));
            TargetSpawner s = spawners[i] = waveSpawners[i].AddComponent<TargetSpawner>();
            s.JumpAmount = 700;
            s.targets = new[] { targetPrefab, applePrefab, rottenApplePrefab };
            // Spawners 1 to 3 toss from the start, 4 and 5 in wave two; by i % 3, timerOne goes to
            // 1 and 4, timerTwo to 2 and 5.
            s.phase1 = i < 3;
            s.timerOne = i % 3 == 0;
            s.timerTwo = i % 3 == 1;
            s.timerThree = i % 3 == 2;
        }
        g.Wave2Spawners1 = waveSpawners[0];
        g.Wave2Spawners2 = waveSpawners[1];
        g.Wave2Spawners3 = waveSpawners[2];
        g.Wave2Spawners4 = waveSpawners[3];
        g.Wave2Spawners5 = waveSpawners[4];

        // objects passing behind the play field: each moves forward while its model spins
        GameObject[] passing = { Prefab("Cloud", "Untagged", Vector3.zero), Prefab("Bird", "Untagged", Vector3.zero) };
        foreach (GameObject p in passing)
        {
            p.AddComponent<MoveForwad>().speed = 2;
            // The status and the tests read the spin from this child by the name "Model".
            Make("Model", Vector3.zero, p).AddComponent<Rotater>().speed = 90;
        }
        objectSpawner = Make("ObjectSpawner", new Vector3(-15, 8, 20)).AddComponent<ObjectSpawner>();
        // Turned 90° about y, its forward is +x, so passing objects move right from x -15, 20
        // units behind the play field.
        objectSpawner.transform.rotation = Quaternion.Euler(0, 90, 0);
        objectSpawner.gamemanager = manager;
        objectSpawner.Objects = passing;

        // the main camera throws the kunai
        GameObject camera = Make("Main Camera", new Vector3(0, 0, -10));
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        KunaiThrow thrower = camera.AddComponent<KunaiThrow>();
        // World position (0, -4, -9): one unit before the camera and four below its line of sight.
        thrower.kunaiThrowPoint = Make("KunaiThrowPoint", new Vector3(0, -4, 1), camera);
        thrower.selectedKunai = Prefab("Kunai", "Kunai", new Vector3(0.2f, 0.2f, 0.2f));
        thrower.selectedKunai.AddComponent<KunaiController>();
        // a force over one step: the kunai flies at 100 units a second
        thrower.speed = 5000;

        // the levels, with the unlock scrolls on the level-select UI
        levelManager = Make("LevelManager", Vector3.zero).AddComponent<LevelManagerScript>();
        levelManager.Levels = new[]
        {
            Make("Meditation Garden", Vector3.zero), Make("Forest", Vector3.zero),
            Make("InTheClouds", Vector3.zero), Make("MountainsLevel", Vector3.zero)
        };
        levelManager.SelectedLevelToLoad = levelManager.Levels[0];
        levelManager.unlockForestScroll = Make("UnlockForestScroll", Vector3.zero, g.LevelSelectUI);
        levelManager.unlockCloudScroll = Make("UnlockCloudScroll", Vector3.zero, g.LevelSelectUI);
        levelManager.unlockMountainsScroll = Make("UnlockMountainsScroll", Vector3.zero, g.LevelSelectUI);
    }

    static GameObject Make(string name, Vector3 position, GameObject parent = null)
    {
        GameObject g = new GameObject(name);
        // The position is world: the parent's position plus the offset, not turned by the parent's
        // rotation.
        g.transform.parent = parent == null ? null : parent.transform;
        g.transform.position = (parent == null ? Vector3.zero : parent.transform.position) + position;
        return g;
    }

    GameObject Ui(string name)
    {
        GameObject g = Make(name, Vector3.zero);
        ui.Add(g);
        return g;
    }

    static Text Text(GameObject scroll) => Make("Text", Vector3.zero, scroll).AddComponent<Text>();

    GameObject Touchable(string name, Vector3 position, Vector3 size)
    {
        GameObject g = Make(name, position);
        g.AddComponent<BoxCollider>().size = size;
        touchable.Add(g);
        return g;
    }

    GameObject Deleter(string name, Vector3 position, Vector3 size)
    {
        GameObject g = Touchable(name, position, size);
        g.AddComponent<Deleter>();
        return g;
    }

    // a prefab is kept out of the scene: inactive, far away; it has a box and a body unless its size is zero
    static GameObject Prefab(string name, string tag, Vector3 size)
    {
        GameObject g = Make(name, new Vector3(0, -1000, 0));
        g.tag = tag;
        g.SetActive(false);
        if (size.x == 0) return g;
        g.AddComponent<BoxCollider>().size = size;
        g.AddComponent<Rigidbody>();
        return g;
    }

    static Sound Sound(string name, bool loop) =>
        new Sound { name = name, clip = new AudioClip(), volume = 1, pitch = 1, loop = loop };
}
