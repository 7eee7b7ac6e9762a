/*
 * Drives the game's scenes from the console: Main registers the builders in Scenes, loads the
 * scene named by the first argument or MainScene, runs one frame, then passes each input line to
 * Command until input ends or a script asks to quit. Command makes a line a look at the active
 * hierarchy, a run of frames of Step seconds, or a click that calls, by reflection, a public
 * method of a named object or of one of its components. A call is followed by one frame, and by a
 * second when that frame loaded a scene.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The start: does the engine's part. It builds a scene from the real scripts, runs its frames and
/// turns each typed line into a click, a wait or a look.
/// </summary>
public static class Program
{
    /// <summary>
    /// Seconds per frame, given to Time.deltaTime and to the tweens; one second of wait is 20
    /// frames.
    /// </summary>
    public const float Step = 0.05f;

    public static int Main(string[] args)
    {
        Scenes.Register();
        Engine.QuitRequested = false;
        // Load fails only for a name that Scenes.Register did not add; it logs the name and the
        // exit code is 1.
        if (!Engine.Load(args.Length > 0 ? args[0] : "MainScene"))
        {
            return 1;
        }
        // The first frame runs before anyone can click.
        Engine.Frame(Step);

        string line;
        // A quit request is seen between lines, after the current command's frames; a null from
        // ReadLine means the input is over.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Command(line);
        }
        return 0;
    }

    // A loaded scene gets its first frame at once, so that what is looked at has started.
    private static void Frame()
    {
        if (Engine.Frame(Step))
        {
            Engine.Frame(Step);
        }
    }

    // One typed line: a click, a wait or a look.
    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        if (words[0] == "look" && words.Length == 1)
        {
            Console.WriteLine("[" + Engine.SceneName + "]");
            foreach (GameObject gameObject in Engine.Objects)
            {
                if (gameObject.transform.parent == null)
                {
                    Show(gameObject.transform, "");
                }
            }
            return;
        }
        // A number that doesn't parse in the invariant culture, such as 1,5, falls through to the
        // object lookup below.
        if (words[0] == "wait" && words.Length == 2
            && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            // The frame count is seconds / Step rounded: wait 1.5 runs 30 frames and wait 0.01
            // runs none.
            for (int i = 0; i < Math.Round(seconds / Step) && !Engine.QuitRequested; i++)
            {
                Frame();
            }
            return;
        }
        GameObject target = Find(words[0]);
        if (target == null || words.Length < 2 || words.Length > 3)
        {
            Console.WriteLine(target == null ? "No object " + words[0] : "Type OBJECT METHOD [ARGUMENT], wait SECONDS or look");
            return;
        }
        if (Click(target, words[1], words.Length == 3 ? words[2] : null))
        {
            Frame();
        }
    }

    // A button's On Click entry: a public method of the object or of one of its components.
    private static bool Click(GameObject target, string methodName, string argument)
    {
        bool found = false;
        foreach (object receiver in Receivers(target))
        {
            foreach (MethodInfo method in receiver.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                ParameterInfo[] parameters = method.GetParameters();
                if (method.Name != methodName || method.IsGenericMethodDefinition || parameters.Length != (argument == null ? 0 : 1))
                {
                    continue;
                }
                found = true;
                object value = argument == null ? null : Read(argument, parameters[0].ParameterType);
                // A null from Read means the text doesn't convert, so the search goes on to other
                // overloads and receivers; only the first method that accepts the argument is
                // called.
                if (argument == null || value != null)
                {
                    Engine.Call(method, receiver, argument == null ? null : new[] { value });
                    return true;
                }
            }
        }
        Console.WriteLine(found ? "'" + argument + "' does not fit " + methodName : target.name + " has no " + methodName + (argument == null ? "()" : "(ARGUMENT)"));
        return false;
    }

    private static object[] Receivers(GameObject target)
    {
        Component[] components = target.GetComponents<Component>();
        object[] receivers = new object[components.Length + 1];
        // The GameObject comes first, so its own public methods, such as SetActive, are tried
        // before any component's.
        receivers[0] = target;
        components.CopyTo(receivers, 1);
        return receivers;
    }

    // Reads the argument as the parameter's type; null when it does not fit.
    private static object Read(string argument, Type type)
    {
        // Numbers use the invariant culture, so 2.5 reads as a float and 2,5 doesn't; bool takes
        // true or false in any letter case.
        CultureInfo invariant = CultureInfo.InvariantCulture;
        if (type == typeof(int))
        {
            return int.TryParse(argument, NumberStyles.Integer, invariant, out int number) ? number : null;
        }
        if (type == typeof(float))
        {
            return float.TryParse(argument, NumberStyles.Float, invariant, out float real) ? real : null;
        }
        if (type == typeof(bool))
        {
            return bool.TryParse(argument, out bool flag) ? flag : null;
        }
        if (type == typeof(string))
        {
            return argument;
        }
        GameObject named = Find(argument);
        if (type == typeof(GameObject))
        {
            return named;
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            // The first component of the named object that is of the type, so a Graphic parameter
            // takes an Image.
            return named == null ? null : Array.Find(named.GetComponents<Component>(), type.IsInstanceOfType);
        }
        // Sprites and clips: the scenes' placeholders, by name.
        return Scenes.Asset(argument, type);
    }

    private static GameObject Find(string name)
    {
        // Engine.Objects includes inactive objects, in creation order, so of several same-named
        // objects the first created is found.
        return Engine.Objects.Find(gameObject => gameObject.name == name);
    }

    // One line per object active in the hierarchy, children indented under their parent.
    private static void Show(Transform transform, string indent)
    {
        GameObject gameObject = transform.gameObject;
        if (!gameObject.activeSelf)
        {
            return;
        }
        string line = indent + gameObject.name;
        Graphic graphic = gameObject.GetComponent<Graphic>();
        if (graphic is TextMeshProUGUI text)
        {
            line += " \"" + text.text + "\"";
        }
        if (graphic is Image image)
        {
            line += (image.sprite != null ? " sprite " + image.sprite.name : "") + (image.fillAmount != 1 ? " fill " + Number(image.fillAmount) : "");
        }
        if (graphic != null && !graphic.color.Equals(Color.white))
        {
            line += " " + graphic.color;
        }
        Button button = gameObject.GetComponent<Button>();
        if (button != null)
        {
            line += button.interactable ? " [button]" : " [button locked]";
        }
        AudioSource audio = gameObject.GetComponent<AudioSource>();
        if (audio != null)
        {
            line += (audio.clip == null ? " no clip" : (audio.isPlaying ? " playing " : " clip ") + audio.clip.name) + (audio.mute ? " (muted)" : "");
        }
        Vector3 position = transform.localPosition;
        if (position.x != 0 || position.y != 0)
        {
            line += " at (" + Number(position.x) + ", " + Number(position.y) + ")";
        }
        Quaternion rotation = transform.rotation;
        // For a turn about z, atan2(z, w) is half the angle, so radians times 360/π give degrees:
        // AngleAxis(270, forward) gives z ≈ 0.707, w ≈ -0.707, atan2 = 135°, angle 270.
        double angle = Math.Round(Math.Atan2(rotation.z, rotation.w) * 360 / Math.PI) % 360;
        if (angle != 0)
        {
            // Folds the angle into (-180, 180]: 270 prints as -90.
            line += " turned " + (angle > 180 ? angle - 360 : angle <= -180 ? angle + 360 : angle);
        }
        Console.WriteLine(line);
        for (int i = 0; i < transform.childCount; i++)
        {
            Show(transform.GetChild(i), indent + "  ");
        }
    }

    private static string Number(float value)
    {
        // At most two decimals without trailing zeros: 0.333 gives 0.33 and 2 gives 2.
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }
}
