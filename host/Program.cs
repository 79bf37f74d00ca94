/*
 * Runs the game without a window, driven by text: Start reads the options, resets the engine,
 * registers and builds the scenes, loads the chosen scene and steps one frame. Main then hands
 * each line from standard input to Command until input ends, and quits the engine. Command turns
 * each line into queued input, a run of frames, a SendMessage call, or a dump of the live
 * hierarchy. The dump prints each active object with its position, shown text, alpha, sprite,
 * hidden flag and layer.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the engine's part: builds the boot scene, loads the scene asked for, then runs the typed commands.
/// </summary>
public static class Game
{
    /// <summary>
    /// The engine always steps one sixtieth of a second, and wait turns seconds into a count of
    /// these steps.
    /// </summary>
    public const float FrameTime = 1 / 60f;

    public static void Main(string[] args)
    {
        Start(args);
        string line;
        while ((line = Console.ReadLine()) != null)
            Command(line);
        Engine.Quit();
    }

    /// <summary>[scene] [--publisher NAME] [--data DIR] [--url URL]</summary>
    public static void Start(params string[] args)
    {
        string scene = "mainmenu";
        Scenes.Publisher = Publisher.GoogleAndroidFree;
        Scenes.UpdateUrl = null;
        // Unless --data is given, each run gets a new, uniquely named folder under the temp
        // directory, so no earlier save is found there.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "match3-" + Guid.NewGuid().ToString("N"));
        // Each option takes the next argument through ++i. Any other word is taken as the scene
        // name, and the last such word wins.
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--publisher": Scenes.Publisher = Enum.Parse<Publisher>(args[++i]); break;
                case "--data": Application.persistentDataPath = Path.GetFullPath(args[++i]); break;
                case "--url": Scenes.UpdateUrl = args[++i]; break;
                default: scene = args[i]; break;
            }
        }
        // Boot runs before the requested scene loads, so Main is awake by the time a scene such as
        // achievements reads Main.main.
        Engine.Reset();
        Scenes.Register();
        Scenes.Boot();
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
        Engine.Frame(FrameTime);
    }

    public static void Command(string line)
    {
        // Empty entries are dropped, so runs of spaces count as one and a blank line does nothing.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "wait":
                // Seconds parse with the invariant culture and round to whole frames. For example,
                // wait 0.5 gives 0.5 / (1/60) = 30 frames, and anything under half a frame gives
                // none.
                for (int n = (int)Math.Round(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture) / FrameTime); n > 0; n--)
                    Engine.Frame(FrameTime);
                break;
            // Only a release of mouse button 0 is queued; no position is given.
            case "click": Input.QueueMouseButtonUp(0); break;
            case "key": Input.QueueKeyDown(Enum.Parse<KeyCode>(words[1])); break;
            case "send":
                // Every word between the command and the last word becomes the object name, so
                // names with spaces work. For example, send A B C looks up "A B" and sends it C.
                var name = string.Join(" ", words, 1, words.Length - 2);
                var target = GameObject.Find(name);
                if (target) target.SendMessage(words[words.Length - 1]);
                else Console.WriteLine("no active object " + name);
                break;
            case "dump": Dump(); break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
    }

    static void Dump()
    {
        // Only active roots are dumped, and children are visited only if they are active
        // themselves.
        foreach (var root in Engine.Roots().Where(g => g.activeInHierarchy))
            Dump(root.transform, 0);
    }

    static void Dump(Transform t, int depth)
    {
        var go = t.gameObject;
        var text = go.GetComponent<TMPro.TMP_Text>();
        var sprite = go.GetComponent<SpriteRenderer>();
        var image = go.GetComponent<UnityEngine.UI.Image>();
        var group = go.GetComponent<CanvasGroup>();
        // The text is cut to maxVisibleCharacters, so text that is only partly revealed prints
        // just its visible part.
        var shown = text != null ? " text=\"" + text.text.Substring(0, Math.Min(text.text.Length, text.maxVisibleCharacters)) + "\"" : "";
        // Alpha comes from the first source present: a CanvasGroup, then a SpriteRenderer, then
        // the text or image colour. An object with none of these prints no alpha.
        if (group != null) shown += " alpha=" + group.alpha.ToString("0.##");
        else if (sprite != null) shown += " alpha=" + sprite.color.a.ToString("0.##");
        else if (text != null || image != null) shown += " alpha=" + (text != null ? text.color : image.color).a.ToString("0.##");
        var s = sprite != null ? sprite.sprite : image != null ? image.sprite : null;
        // A sprite with an empty name prints its size instead, such as 1x1.
        if (s != null) shown += " sprite=" + (s.name != "" ? s.name : s.rect.width + "x" + s.rect.height);
        var renderer = go.GetComponent<Renderer>();
        var graphic = go.GetComponent<UnityEngine.UI.Graphic>();
        // && binds tighter than ||, so "hidden" shows when either a Renderer or a UI Graphic
        // exists and is disabled.
        if (renderer != null && !renderer.enabled || graphic != null && !graphic.enabled) shown += " hidden";
        // Each depth level indents by two spaces, and the position is cut to x and y.
        Console.WriteLine(new string(' ', depth * 2) + go.name + " pos=" + (Vector2)t.position + shown + " layer=" + go.layer);
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).gameObject.activeSelf) Dump(t.GetChild(i), depth + 1);
    }
}
