// Does the engine's part for the example: registers the scenes in build order, starts in build
// index 0, and turns typed commands into what a player does (tap, back key, tilt, touch, wait).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    public const float FrameTime = 1 / 60f;

    public static void Start(string savePath)
    {
        // Scenes are registered only once: when MainMenu2 already has an index, a second Start
        // skips Register instead of adding every scene again.
        if (EngineHost.SceneIndex("MainMenu2") < 0) Scenes.Register();
        // Set before scene 0 loads, so any saved value read while that scene starts comes from
        // this path.
        PlayerPrefs.FilePath = savePath;
        EngineHost.LoadScene(0);
    }

    public static void Run(string line)
    {
        // Runs of spaces give no empty words, and a blank line returns at once.
        var w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // Invariant culture keeps "0.5" a half whatever the machine's locale.
        float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        switch (w[0])
        {
            case "load":
                // A number is a build index; otherwise the remaining words are joined with single
                // spaces, so "load Level Endless" looks up "Level Endless".
                EngineHost.LoadScene(int.TryParse(w[1], out var index) ? index : EngineHost.SceneIndex(string.Join(" ", w.Skip(1))));
                break;
            case "tap":
                var target = GameObject.Find(w[1]);
                // GameObject.Find sees only active objects, so buttons on a hidden panel are
                // reported missing.
                if (target) target.SendMessage(w[2]);
                else EngineHost.Print("no active object " + w[1]);
                break;
            case "key":
                Input.PressKey(Enum.Parse<KeyCode>(w[1]));
                // One frame runs right after the press so scripts see it during that frame.
                EngineHost.Frame(FrameTime);
                break;
            case "tilt":
                // A missing second value leaves y at 0: "tilt 0.3" gives (0.3, 0, 0).
                Input.acceleration = new Vector3(F(1), w.Length > 2 ? F(2) : 0, 0);
                break;
            case "axis":
                Input.SetAxis("Horizontal", F(1));
                break;
            case "touch":
                Input.touches.Clear();
                Input.touches.Add(new Touch { position = new Vector2(F(1), F(2)), phase = TouchPhase.Stationary });
                break;
            case "untouch":
                Input.touches.Clear();
                break;
            case "wait":
                // Seconds become whole frames: "wait 2" runs Math.Round(2 / (1/60)) = 120 frames,
                // stopping early once the game asks to quit.
                for (int i = (int)Math.Round(F(1) / FrameTime); i > 0 && !EngineHost.QuitRequested; i--)
                    EngineHost.Frame(FrameTime);
                break;
            case "show":
                Show();
                break;
            default:
                EngineHost.Print("unknown command: " + line);
                break;
        }
    }

    static void Show()
    {
        var scene = EngineHost.Scene();
        EngineHost.Print("== " + Application.loadedLevelName);
        // Active Text labels come first; the second loop lists active root objects without a Text,
        // one line per name, so two roots named Coin print as "Coin x2 at" the first one's
        // position.
        foreach (var text in scene.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Text>()).Where(t => t != null))
            EngineHost.Print("  text " + text.name + ": " + text.text);
        foreach (var group in scene.Where(g => g.activeInHierarchy && g.transform.parent == null && g.GetComponent<Text>() == null).GroupBy(g => g.name))
            EngineHost.Print("  " + group.Key + (group.Count() > 1 ? " x" + group.Count() : "") + " at " + group.First().transform.position);
    }
}
