/*
 * Runs the game's scene as a console program: it builds the Scene, runs one frame, lists each
 * touchable object with its position and prints a status line, then reads commands until input
 * ends. Each command becomes a queued touch or key, a reflective call of a button method, or a new
 * ad result, followed by a set number of frames. A command that doesn't match prints the usage
 * text instead of the status. Status reads the scene's fields afresh, so it shows the state after
 * the command's last frame.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;

// The engine's part: loads the scene, runs its frames and passes on the player's touches, keys and button presses,
// one command a line on standard input; after each it prints one status line.
const string Usage = "commands: touch X Y | wait SECONDS | back | press NAME | ad finished|skipped|failed";
// Invariant culture makes the F1 and F0 numbers in the status print with a dot, whatever the
// machine's settings.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
// The tests show the Escape key opens the menu only on Android, so the back command needs this
// platform.
Application.platform = RuntimePlatform.Android;
Scene scene = new Scene();
Engine.Frame(Scene.FrameSeconds);
foreach (GameObject g in scene.touchable)
    Console.WriteLine($"{g.name} at {Place(g.transform.position)}");
Console.WriteLine(Status());

string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    Console.WriteLine(Run(words) ? Status() : Usage);
}

bool Run(string[] w)
{
    switch (w[0])
    {
        case "touch" when w.Length == 3 && Number(w[1], out float x) && Number(w[2], out float y):
            Engine.QueueTouch(x, y);
            Frames(Scene.TouchFrames);
            return true;
        case "wait" when w.Length == 2 && Number(w[1], out float seconds) && seconds >= 0:
            // One second gives 50 frames of 0.02 s, and a wait shorter than half a frame runs
            // none.
            Frames((int)Math.Round(seconds / Scene.FrameSeconds));
            return true;
        case "back" when w.Length == 1:
            Engine.QueueKey(KeyCode.Escape);
            Frames(1);
            return true;
        case "press" when w.Length == 2:
            // as a button's listener does: the public method of that name on the scene's scripts
            foreach (MonoBehaviour script in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
            {
                // DeclaredOnly skips methods inherited from MonoBehaviour, and Type.EmptyTypes
                // matches only a parameterless overload. The first script that has such a method
                // wins, and no other script is called.
                MethodInfo method = script.GetType().GetMethod(w[1],
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (method == null) continue;
                method.Invoke(script, null);
                Frames(1);
                return true;
            }
            return false;
        // Enum.TryParse also accepts any number, such as 7, so IsDefined keeps out values other
        // than Failed, Skipped and Finished.
        case "ad" when w.Length == 2 && Enum.TryParse(w[1], true, out ShowResult result) && Enum.IsDefined(result):
            // No frame runs here; the result waits for the next Show.
            Advertisement.result = result;
            return true;
    }
    return false;
}

void Frames(int count)
{
    for (int i = 0; i < count; i++) Engine.Frame(Scene.FrameSeconds);
}

// NumberStyles.Float has no AllowThousands, so text with a comma, such as 1,5, fails.
static bool Number(string text, out float value) =>
    float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

static string Place(Vector3 p) => $"{p.x:F1} {p.y:F1}";

string Status()
{
    GameManager g = scene.gameManager;
    string[] tossed = { "Target", "HIT", "Apple", "RottenApple" };
    // what stands above the floor deleter, in the player's sight
    var spawned = Engine.Objects.Where(o => o.activeInHierarchy && o.transform.parent == null && o.transform.position.y > -12)
        .Where(o => tossed.Contains(o.tag) || o.GetComponent<MoveForwad>() != null)
        .Select(o => o.GetComponent<MoveForwad>() == null ? $"{o.tag} {Place(o.transform.position)}"
            : $"{o.name} {Place(o.transform.position)} spun {Spin(o.transform.Find("Model").rotation):F0}");
    return string.Join(" | ",
        g.ShowplayerCurrentScore.text, g.ShowPlayerApplesCollected.text, g.TotalAppleAmountText.text, g.PlayerHighScore.text,
        "shown: " + string.Join(", ", scene.ui.Where(o => o.activeInHierarchy).Select(o => o.name)),
        "menu " + (g.BambooMenuBackground.GetComponent<Rigidbody>().isKinematic ? "up" : "down"),
        "level: " + scene.levelManager.SelectedLevelToLoad.name,
        "playing: " + string.Join(", ", scene.audioManager.sounds.Where(s => s.source.isPlaying).Select(s => s.name)),
        "spawned: " + string.Join(", ", spawned));
}

// This is the angle of the rotation about its own axis, from w = cos(angle / 2): w = 0.7071 gives
// 90. The clamp keeps Acos from giving NaN when rounding puts w just past 1.
static double Spin(Quaternion q) => 2 * Math.Acos(Math.Clamp(q.w, -1, 1)) * 180 / Math.PI;
