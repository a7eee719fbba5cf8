/*
 * Drives the engine host from a script of text commands. Start resets the host, sets the screen
 * size and prefs path, registers every scene builder, seeds the store prices and loads "main
 * menu". Run parses each later line and turns it into frames. A tap, drag, swipe or pinch sets
 * EngineHost.OnInput to a closure that fakes the input and then calls EngineHost.Frame, so each
 * simulated input is applied as part of a frame. Objects are named by scene path, and Show prints
 * one object's state as a single line.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

// The engine's part of the start: registers the scenes, loads "main menu", runs frames and delivers
// the player's taps, drags, swipes and pinches, one command a line.
public static class Commands
{
    const int Steps = 5;   // frames a drag, swipe or pinch takes

    public static void Start(int width, int height, string prefs)
    {
        EngineHost.Reset();
        Screen.width = width;
        Screen.height = height;
        PlayerPrefs.path = prefs;
        EngineHost.RegisterScene("main menu", MenuScenes.MainMenu);
        EngineHost.RegisterScene("levels", MenuScenes.Levels);
        foreach (var name in new[] { "game", "game9x16", "game1x2", "game9x19", "game9x18.5", "game9x19.5", "game10x16" })
            EngineHost.RegisterScene(name, GameScene.Build);
        StoreStandIn.Prices["gems_10"] = "USD 1,99";
        StoreStandIn.Prices["gems_22"] = "USD 3,99";
        StoreStandIn.Prices["gems_60"] = "USD 9,99";
        StoreStandIn.Prices["gems_130"] = "USD 19,99";
        EngineHost.LoadScene("main menu");
    }

    public static void Run(string line)
    {
        // Everything after '#' is dropped. For example, "tap Play # start" gives the words ["tap",
        // "Play"] and rest "Play".
        int hash = line.IndexOf('#');
        var words = (hash >= 0 ? line.Substring(0, hash) : line).Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // rest rejoins the words after the command with single spaces, so object paths that
        // contain spaces survive the split. For a one-word line it is empty.
        var rest = string.Join(" ", words, 1, words.Length - 1);
        switch (words[0])
        {
            case "wait": EngineHost.Run(Num(words[1])); break;
            case "tap": Tap(rest); break;
            case "drag":
                // The last three words are the world target, so the path before them may contain
                // spaces. For example, "drag Right Top Panel/Unit 3 1 0 2" drags "Right Top
                // Panel/Unit 3" to (1, 0, 2). A missing or non-numeric coordinate throws from
                // float.Parse.
                var target = new Vector3(Num(words[^3]), Num(words[^2]), Num(words[^1]));
                Drag(string.Join(" ", words, 1, words.Length - 4), target);
                break;
            case "swipe": Swipe(new Vector2(Num(words[1]), Num(words[2])), new Vector2(Num(words[3]), Num(words[4]))); break;
            case "pinch": Pinch(Num(words[1]), Num(words[2])); break;
            case "show": Show(rest); break;
            default: EngineHost.Out.WriteLine("unknown command: " + words[0]); break;
        }
    }

    /// <summary>
    /// InvariantCulture makes '.' the decimal point whatever the machine's locale, so "0.5" parses
    /// as one half.
    /// </summary>
    static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static GameObject Active(string path)
    {
        var go = GameObject.Find(path);
        // When the path matches nothing, the message is printed and the caller returns without
        // running a frame.
        if (go == null) EngineHost.Out.WriteLine("no active object " + path);
        return go;
    }

    /// <summary>
    /// Without a main camera every point maps to the origin, so a drag then has zero length.
    /// </summary>
    static Vector3 OnScreen(Vector3 world) => Camera.main != null ? Camera.main.WorldToScreenPoint(world) : Vector3.zero;

    public static void Tap(string path)
    {
        var go = Active(path);
        if (go == null) return;
        var button = go.GetComponent<Button>();
        var toggle = go.GetComponent<Toggle>();
        // Buttons and toggles are pressed through their UI events and only when interactable. A
        // button wins over a toggle on the same object. Anything else gets OnMouseDown and
        // OnMouseUp at its projected screen position.
        if (button != null) EngineHost.OnInput = () => { if (button.interactable) button.onClick.Invoke(); };
        else if (toggle != null) EngineHost.OnInput = () => { if (toggle.interactable) toggle.isOn = !toggle.isOn; };
        else
            EngineHost.OnInput = () =>
            {
                Input.mousePosition = OnScreen(go.transform.position);
                Input.mouseButtonDown = true;
                EngineHost.SendMouse(go, "OnMouseDown");
                EngineHost.SendMouse(go, "OnMouseUp");
            };
        EngineHost.Frame();
    }

    public static void Drag(string path, Vector3 world)
    {
        var go = Active(path);
        if (go == null) return;
        // Both ends are projected once, before any frame runs, so the drag path stays fixed even
        // if the camera moves during the drag.
        var from = OnScreen(go.transform.position);
        var to = OnScreen(world);
        EngineHost.OnInput = () =>
        {
            Input.mousePosition = from;
            Input.mouseButtonDown = true;
            EngineHost.SendMouse(go, "OnMouseDown");
        };
        EngineHost.Frame();
        // After the down frame, Steps frames move the pointer evenly. With Steps 5 it sits at
        // fractions 0.2, 0.4 and so on up to 1.0, ending exactly on the target. The up frame
        // follows, making seven frames in all.
        for (int i = 1; i <= Steps; i++)
        {
            var at = Vector3.Lerp(from, to, (float)i / Steps);
            // at is declared inside the loop, so each closure captures its own position.
            EngineHost.OnInput = () => { Input.mousePosition = at; EngineHost.SendMouse(go, "OnMouseDrag"); };
            EngineHost.Frame();
        }
        EngineHost.OnInput = () => EngineHost.SendMouse(go, "OnMouseUp");
        EngineHost.Frame();
    }

    static void Fingers(Func<float, Vector2>[] paths)
    {
        var last = new Vector2[paths.Length];
        // This runs Steps + 2 frames: step 0 is Began, steps 1 to 5 are Moved and step 6 is Ended.
        // The fraction is clamped to 1, so the Ended frame repeats the last position with a zero
        // delta.
        for (int step = 0; step <= Steps + 1; step++)
        {
            var touches = new Touch[paths.Length];
            for (int f = 0; f < paths.Length; f++)
            {
                var at = paths[f](Math.Min(step, Steps) / (float)Steps);
                touches[f] = new Touch
                {
                    position = at,
                    deltaPosition = step == 0 ? new Vector2(0, 0) : at - last[f],
                    phase = step == 0 ? TouchPhase.Began : step > Steps ? TouchPhase.Ended : TouchPhase.Moved
                };
                // last keeps each finger's previous position for the next step's deltaPosition.
                last[f] = at;
            }
            Input.touches = touches;
            EngineHost.Frame();
        }
        // Clearing the touches keeps the ended fingers out of later frames.
        Input.touches = new Touch[0];
    }

    /// <summary>
    /// One finger moves in a straight line. For example, from (100, 200) to (300, 200) it is at x =
    /// 140 at fraction 0.2.
    /// </summary>
    public static void Swipe(Vector2 from, Vector2 to) =>
        Fingers(new Func<float, Vector2>[] { t => new Vector2(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t) });

    public static void Pinch(float from, float to)
    {
        // Two fingers sit on the horizontal line through the screen centre, each half the current
        // span from it. Pinch(100, 300) on an 800-wide screen starts them at x 350 and 450 and
        // ends them at 250 and 550.
        var centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
        Func<float, float> half = t => (from + (to - from) * t) / 2f;
        Fingers(new Func<float, Vector2>[] { t => new Vector2(centre.x - half(t), centre.y), t => new Vector2(centre.x + half(t), centre.y) });
    }

    public static void Show(string path)
    {
        // Show finds objects with EngineHost.FindAny rather than GameObject.Find, and it prints
        // "not found" for a miss.
        var go = EngineHost.FindAny(path);
        if (go == null) { EngineHost.Out.WriteLine(path + ": not found"); return; }
        var text = go.GetComponent<Text>();
        var renderer = go.GetComponent<Renderer>();
        var camera = go.GetComponent<Camera>();
        var scale = go.transform.localScale;
        // Only the parts that apply are printed: the text in quotes, the position, the material, a
        // scale other than one, the camera's sizes, and for each AudioSource the name of the clip
        // it last played or "nothing".
        EngineHost.Out.WriteLine(path + ": " + (go.activeInHierarchy ? "active" : "inactive")
            + (text != null ? " \"" + text.text + "\"" : "") + " at " + go.transform.position
            + (renderer != null && renderer.sharedMaterial != null ? ", material " + renderer.sharedMaterial.name : "")
            + (scale != Vector3.one ? ", scale " + scale : "")
            + (camera != null ? ", orthographic size " + camera.orthographicSize + ", field of view " + camera.fieldOfView : "")
            + string.Concat(go.GetComponents<AudioSource>().Select(a => ", played " + (a.lastPlayed != null ? a.lastPlayed.name : "nothing"))));
    }
}
