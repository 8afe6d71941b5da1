/*
 * Runs the game without a screen and drives it from text commands. Start clears the engine with a
 * preferences file, registers the menu and stage builders, loads one of them and sets
 * GameManager's test flags. Do splits a command into words and acts on the engine: it waits, calls
 * a public method by reflection through Press, holds a key for one frame, holds the steering axes
 * for a time, or prints Screen's text listing of active objects. A malformed number or a missing
 * word prints "cannot read" instead of throwing.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the game as a player would: loads the first scene, then runs typed commands.
/// </summary>
public static class Player
{
    /// <summary>
    /// test sets GameManager.isTest; inGame starts the stage scene with GameManager.inGameTest.
    /// </summary>
    public static void Start(bool test, bool inGame, string prefsPath)
    {
        // Reset comes first so objects, clocks, input and coroutines left from an earlier run are
        // gone before a scene is built.
        Engine.Reset(prefsPath);
        // The array position is the build index that Engine.Load takes, so 0 builds the menu and 1
        // the stage.
        SceneManager.scenes = new Action[] { Scenes.Menu, Scenes.Stage };
        Engine.Load(inGame ? 1 : 0);
        // These flags are set after Load, which has already sent Awake and OnEnable, so only Start
        // (sent on the first Frame) and later code see them.
        GameManager.Instance.isTest = test;
        GameManager.Instance.inGameTest = inGame;
    }

    public static void Do(string command)
    {
        // RemoveEmptyEntries skips repeated spaces, and a blank line gives an empty array, whose
        // FirstOrDefault is null and so does nothing.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The number is parsed only when asked for, so a missing word throws
        // IndexOutOfRangeException inside the try and is reported below; the invariant culture
        // reads "0.5" the same on every locale.
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "wait":
                    // The engine runs round(seconds × frame rate) frames, so "wait 1.5" at 50
                    // frames per second runs 75 frames.
                    Engine.Run(Number(1));
                    break;
                case "press":
                    // Words after the method name become boxed int arguments, so "press X.Y 3"
                    // calls Y with the single argument 3.
                    Press(words[1], words.Skip(2).Select(w => (object)int.Parse(w)).ToArray());
                    break;
                case "key":
                    Input.keys.Add(Enum.Parse<KeyCode>(words[1]));
                    // One frame is run because the engine clears keys at the end of each frame, so
                    // the key is seen as pressed for exactly that frame.
                    Engine.Frame();
                    break;
                case "drive":
                    Input.axes["Horizontal"] = Number(1);
                    Input.axes["Vertical"] = Number(2);
                    Engine.Run(Number(3));
                    // The axes are cleared once the time is up, so the vehicle stops steering
                    // afterwards; "drive 0 1 2" holds full throttle for 100 frames.
                    Input.axes.Clear();
                    break;
                case "screen":
                    // Write is used rather than WriteLine because Screen's text already ends in a
                    // newline.
                    Console.Write(Screen());
                    break;
                default:
                    Console.WriteLine("commands: wait SECONDS, press Type.Method [number], key NAME, drive STEER THROTTLE SECONDS, screen");
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            // Other exception types, such as those thrown by game code called through Press or
            // frames, are not caught and leave Do.
            Console.WriteLine("cannot read: " + command);
        }
    }

    /// <summary>
    /// Calls the public method on the active object of that type, or on the type's Instance.
    /// </summary>
    static void Press(string button, object[] args)
    {
        // The type is the text before the first dot, so only types outside a namespace can be
        // named; the method is the last part.
        string[] parts = button.Split('.');
        Type type = typeof(GameManager).Assembly.GetType(parts[0]);
        // The first active object, in creation order, that carries the component wins; the type's
        // static Instance field is used only when no active object has one.
        object target = type == null ? null : Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent(type)).FirstOrDefault(c => c != null)
            ?? type.GetField("Instance")?.GetValue(null) as UnityEngine.Object;
        var method = type?.GetMethod(parts.Last());
        if (target == null || method == null || (target as UnityEngine.Object) == null)
        {
            Console.WriteLine("nothing active to press: " + button);
            return;
        }
        // DoNotWrapExceptions makes a failure inside the called method surface as its own
        // exception instead of a TargetInvocationException.
        method.Invoke(target, System.Reflection.BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    /// <summary>
    /// What the player sees: each active UI object with its text, fill, sprite or clickable state,
    /// and each visible world object with its place and heading.
    /// </summary>
    public static string Screen()
    {
        // Stage numbers are shown counting from one, so GameManager.stage 2 prints as "stage 3".
        var text = new StringBuilder($"scene {Engine.scene} ({(Engine.scene == 0 ? "menu" : "stage " + (GameManager.Instance.stage + 1))}), time {Time.time:0.00} s\n");
        foreach (var o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            var line = new StringBuilder();
            var t = o.transform;
            if (o.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI label)
            {
                line.Append($" \"{label.text}\"");
            }
            if (o.GetComponent<Image>() is Image image)
            {
                line.Append($" fill {image.fillAmount:0.00}" + (image.sprite != null ? " sprite " + image.sprite.name : ""));
            }
            if (o.GetComponent<Button>() is Button button)
            {
                line.Append(button.interactable ? " [clickable]" : " [locked]");
            }
            if (o.GetComponent<MeshRenderer>() is MeshRenderer mesh)
            {
                line.Append($" at {t.position} heading {t.eulerAngles.y:0} scale {t.localScale.x:0.00}" + (mesh.sharedMaterial != null ? " " + mesh.sharedMaterial.name : ""));
            }
            if (o.GetComponent<ParticleSystem>() is ParticleSystem particle)
            {
                line.Append($" at {t.position} colour {particle.color}");
            }
            if (o.GetComponent<Camera>() != null)
            {
                line.Append($" at {t.position} angle {t.eulerAngles}");
            }
            // An object with nothing to print is still listed when it is a UI object carrying a
            // script, so panels show up as headings for their children.
            if (line.Length > 0 || t is RectTransform && o.GetComponent<MonoBehaviour>() != null)
            {
                // The indent is two spaces per ancestor, so a grandchild of a root object is
                // indented by four spaces.
                int depth = 0;
                for (var p = t.parent; p != null; p = p.parent)
                {
                    depth++;
                }
                text.Append(new string(' ', 2 * depth) + o.name + line + "\n");
            }
        }
        return text.ToString();
    }
}
