/*
 * Drives the game from the console. It loads the scene once, then reads one command per line and
 * applies it through EngineHost, the scene's objects, or the static Advertisement and
 * SPAndroidShare switches. After every line it runs one zero-length engine step. Reading stops at
 * end of input or once EngineHost reports that the game has quit.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using DoozyUI;
using StuckPixel;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// The start: loads the scene, then plays the engine's part for the user's commands, one a line.
/// </summary>
public static class Program
{
    private const float FrameLength = 0.02f;

    public static void Main()
    {
        var scene = GameScene.Load();
        Console.WriteLine("Commands: click <object>, swipe <left|right|up|down>, wait <seconds>, pause, resume, " +
            "inspect <object or asset[/item]> <method>, ad <ready|none> <finished|skipped|failed>, share-permission <yes|no>, show, quit");
        string line;
        while (!EngineHost.HasQuit && (line = Console.ReadLine()) != null)
        {
            // Splitting into at most two parts keeps everything after the first space as one
            // argument, so names with spaces such as "Buy Song" reach Find whole.
            var words = line.Trim().Split(' ', 2);
            var argument = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "": break;
                case "click":
                    Console.WriteLine(EngineHost.Click(scene.Find(argument)) ? "clicked " + argument : argument + " takes no click");
                    break;
                case "swipe":
                    // Any direction word other than left, right or down swipes up.
                    scene.Session.Move(Direction(argument));
                    break;
                case "wait":
                    // Time is stepped in 0.02 s frames while more than half a frame remains, which
                    // absorbs float drift: "wait 0.1" runs five frames (0.1, 0.08, 0.06, 0.04,
                    // 0.02), and the remainder near 0 stops the loop. Text that is not an
                    // invariant-culture number throws.
                    for (var time = float.Parse(argument, CultureInfo.InvariantCulture); time > FrameLength / 2 && !EngineHost.HasQuit; time -= FrameLength)
                        EngineHost.Step(FrameLength);
                    break;
                case "pause":
                case "resume":
                    EngineHost.SetApplicationPaused(words[0] == "pause");
                    break;
                case "inspect":
                    Inspect(scene, argument);
                    break;
                case "ad":
                    var ad = argument.Split(' ');
                    Advertisement.Ready = ad[0] == "ready";
                    // Any first word other than "ready" means not ready. The result name is
                    // matched ignoring case and defaults to Finished; an unknown name throws.
                    Advertisement.NextResult = ad.Length > 1 ? (ShowResult)Enum.Parse(typeof(ShowResult), ad[1], true) : ShowResult.Finished;
                    break;
                case "share-permission":
                    SPAndroidShare.PermissionGranted = argument == "yes";
                    break;
                case "show":
                    Show(scene);
                    break;
                case "quit":
                    Application.Quit();
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
            // Every line, even an empty or unknown one, ends with a zero-length step.
            EngineHost.Step(0f);
        }
    }

    private static Vector2 Direction(string name)
    {
        switch (name)
        {
            case "left": return Vector2.left;
            case "right": return Vector2.right;
            case "down": return Vector2.down;
            default: return Vector2.up;
        }
    }

    /// <summary>
    /// Presses an [InspectorButton]: on a component of a scene object, on an asset, or on an item of an asset's
    /// list (asset/item, matched by the item's Name).
    /// </summary>
    private static void Inspect(GameScene scene, string argument)
    {
        // The text after the last space is the method, and the rest is split on "/":
        // "CharacterDatabase/Cube <method>" gives path CharacterDatabase and Cube. With no space
        // at all, the whole argument is the method and the path is empty.
        var method = argument.Substring(argument.LastIndexOf(' ') + 1);
        var path = argument.Substring(0, Math.Max(0, argument.LastIndexOf(' '))).Split('/');
        // Scene objects are matched by exact name whether active or not, unlike Find; failing
        // that, path[0] is loaded as a resource, whose key for a database is its type name.
        var go = GameScene.All(scene.Root.transform).Select(t => t.gameObject).FirstOrDefault(g => g.name == path[0]);
        var targets = go != null ? go.GetComponents<Component>() : new object[] { Resources.Load<UnityEngine.Object>(path[0]) };
        if (path.Length > 1)
            targets = targets.SelectMany(t => t.GetType().GetProperties().Select(p => p.GetValue(t)).OfType<System.Collections.IEnumerable>())
                .SelectMany(items => items.Cast<object>()).Where(item => Equals(item.GetType().GetField("Name")?.GetValue(item), path[1])).ToArray();
        var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        foreach (var target in targets.Where(t => t != null))
        {
            var button = target.GetType().GetMethod(method, flags);
            // The first target with a parameterless method of that name carrying
            // InspectorButtonAttribute is invoked, and nothing more.
            if (button != null && button.IsDefined(typeof(FullInspector.InspectorButtonAttribute)))
            {
                button.Invoke(target, null);
                Console.WriteLine("pressed " + method);
                return;
            }
        }
        Console.WriteLine("no inspector button " + argument);
    }

    /// <summary>
    /// What the screen shows: the visible UI elements, the active texts, and the colours of images, sprites and the
    /// camera.
    /// </summary>
    private static void Show(GameScene scene)
    {
        Console.WriteLine("visible: " + string.Join(", ", UIManager.GetVisibleUIElements().Select(e => e.elementName)));
        // Only active objects are listed, and texts that are empty are skipped.
        foreach (var t in GameScene.All(scene.Root.transform).Where(t => t.gameObject.activeInHierarchy))
        {
            var text = t.GetComponent<Text>();
            if (text != null && !string.IsNullOrEmpty(text.text))
                Console.WriteLine("  text " + t.gameObject.name + ": \"" + text.text + "\" " + text.color);
            var image = t.GetComponent<Image>();
            if (image != null)
                Console.WriteLine("  image " + t.gameObject.name + ": " + image.color + (image.sprite ? " sprite " + image.sprite.name : ""));
            var sprite = t.GetComponent<SpriteRenderer>();
            if (sprite != null)
                Console.WriteLine("  sprite " + t.gameObject.name + ": " + sprite.color + (sprite.sprite ? " " + sprite.sprite.name : "") + " at " + t.localPosition
                    + string.Concat(t.Cast<Transform>().Select(child => " with " + child.gameObject.name)));
        }
        Console.WriteLine("  camera background: " + scene.Camera.backgroundColor);
    }
}
