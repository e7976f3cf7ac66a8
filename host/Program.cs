// The host: does the engine's part for the game's scripts. It registers the scenes and assets,
// starts in scene 0 and reads one command a line from standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// The inspector last opened by a successful inspect, kept for later pick commands; it stays
    /// null until then, and a failed inspect leaves the earlier one in place.
    /// </summary>
    static Editor inspector;

    public static void Main(string[] args)
    {
        // A number given as the first argument seeds the game's random numbers so that runs
        // repeat; text that isn't an integer makes int.Parse throw before anything starts.
        if (args.Length > 0)
            UnityEngine.Random.InitState(int.Parse(args[0]));
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
            Execute(line);
    }

    public static void Start()
    {
        // Scenes must be registered before scene 0 is asked for. The frame after it lets
        // Engine.Frame build whatever scene was queued, so the first command already meets a built
        // scene.
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    public static void Execute(string line)
    {
        // Only the first space splits the line, so the rest keeps its inner spaces and names such
        // as "Main Camera" survive. A blank line gives an empty command word, which the "" case
        // ignores.
        string[] words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "wait":
                // Time runs at 60 frames a second: "wait 1.5" runs 90 frames, and anything up to
                // about 1/120 s rounds to no frame at all.
                if (Number(rest, out float seconds))
                    for (int i = (int)Math.Round(seconds * 60); i > 0; i--)
                        Engine.Frame();
                break;
            case "click":
                Button button = GameObject.Find(rest)?.GetComponent<Button>();
                if (button == null)
                {
                    Console.WriteLine("no active button " + rest);
                    break;
                }
                // The listeners run directly, with no pointer input, and one frame follows so that
                // scripts react before the next command.
                button.onClick.Invoke();
                Engine.Frame();
                break;
            case "key":
                if (!Enum.TryParse(rest, out KeyCode key))
                {
                    Console.WriteLine("unknown key " + rest);
                    break;
                }
                // Engine.Frame clears the key at its end, so the key counts as pressed for this
                // one frame only.
                Engine.PressKey(key);
                Engine.Frame();
                break;
            case "press":
            case "drag":
            case "release":
                // The rest must be two world coordinates, such as "press 1.5 -2".
                Mouse(words[0], rest.Split(' '));
                break;
            case "send":
                // The last space splits the object name from the method name, so "send Main Camera
                // Start" calls Start on "Main Camera". With no space, split is -1 and no object is
                // looked up.
                int split = rest.LastIndexOf(' ');
                GameObject receiver = split < 0 ? null : GameObject.Find(rest.Substring(0, split));
                if (receiver == null)
                {
                    Console.WriteLine("no active object " + rest);
                    break;
                }
                receiver.SendMessage(rest.Substring(split + 1));
                Engine.Frame();
                break;
            case "look":
                // Only root objects start a walk; Look prints their children itself, indented.
                foreach (GameObject o in Engine.Objects)
                    if (o.transform.parent == null)
                        Look(o.transform, "");
                break;
            case "create":
                Create(rest);
                break;
            case "inspect":
                Inspect(rest);
                break;
            case "pick":
                string[] control = rest.Split(' ', 2);
                // "pick 2 Square" sets control number 2 to "Square" and redraws. The control takes
                // the value while OnInspectorGUI runs, and the value may hold spaces.
                if (inspector == null)
                    Console.WriteLine("no inspector open");
                else if (control.Length == 2 && int.TryParse(control[0], out int number))
                {
                    Engine.SetControl(number, control[1]);
                    Engine.Draw(inspector);
                }
                else
                    Console.WriteLine("unknown control " + rest);
                break;
            case "":
                break;
            default:
                Console.WriteLine("unknown command " + words[0]);
                break;
        }
    }

    static bool Number(string text, out float number)
    {
        // The invariant culture makes "1.5" parse the same under any locale. On failure the
        // message is printed here, and callers just skip their action.
        bool known = float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        if (!known)
            Console.WriteLine("unknown number " + text);
        return known;
    }

    static void Mouse(string action, string[] point)
    {
        // A main camera is needed to turn the world point into the screen position the scripts
        // read. With other than two coordinates, nothing happens and nothing is printed.
        Camera cam = Camera.main;
        if (cam == null)
            Console.WriteLine("no camera in this scene");
        else if (point.Length == 2 && Number(point[0], out float x) && Number(point[1], out float y))
        {
            // press sets down and held, drag sets only held, and release sets only up;
            // Engine.Frame clears all three at the end of the frame.
            Engine.SetMouse(cam.WorldToScreenPoint(new Vector3(x, y)), action == "press", action != "release", action == "release");
            Engine.Frame();
        }
    }

    /// <summary>
    /// Makes an asset of the type whose Create menu entry is menuName, named by its fileName.
    /// </summary>
    static void Create(string menuName)
    {
        // The first type in the game's assembly whose CreateAssetMenu entry has this menu name
        // wins.
        foreach (Type type in typeof(ShapeInfo).Assembly.GetTypes())
        {
            CreateAssetMenuAttribute entry = type.GetCustomAttribute<CreateAssetMenuAttribute>();
            if (entry == null || entry.menuName != menuName)
                continue;
            Object asset = ScriptableObject.CreateInstance(type);
            asset.name = entry.fileName;
            // Takes the first free name: if "X" and "X 1" are both taken, the asset becomes "X 2".
            for (int i = 1; Engine.assets.Exists(a => a.name == asset.name); i++)
                asset.name = entry.fileName + " " + i;
            Engine.assets.Add(asset);
            Console.WriteLine("Created " + asset.name);
            return;
        }
        Console.WriteLine("unknown menu " + menuName);
    }

    /// <summary>
    /// Opens the [CustomEditor] of the named asset's type: OnEnable, then draws it.
    /// </summary>
    static void Inspect(string name)
    {
        Object asset = Engine.assets.Find(a => a.name == name);
        // An editor is matched by the asset's exact type only, not by a base type.
        Type editorType = typeof(ComplexShapeInfoCustomEditor).Assembly.GetTypes().FirstOrDefault(t => t.GetCustomAttributesData().Any(a =>
            a.AttributeType == typeof(CustomEditor) && (Type)a.ConstructorArguments[0].Value == asset?.GetType()));
        if (editorType == null)
        {
            Console.WriteLine("no inspector for " + name);
            return;
        }
        inspector = (Editor)ScriptableObject.CreateInstance(editorType);
        inspector.target = asset;
        // OnEnable is called by reflection because it may be private; an editor without one is
        // drawn all the same.
        editorType.GetMethod("OnEnable", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(inspector, null);
        Engine.Draw(inspector);
    }

    static string Show(float number)
    {
        // Rounds to two places; adding 0 turns a negative zero into 0, so -0.001 prints "0", not
        // "-0".
        return (Math.Round(number, 2) + 0).ToString(CultureInfo.InvariantCulture);
    }

    static void Look(Transform t, string indent)
    {
        // activeSelf is tested, so an inactive object hides its whole subtree, even children that
        // are active themselves.
        if (!t.gameObject.activeSelf)
            return;
        string line = indent + t.name + " (" + Show(t.position.x) + ", " + Show(t.position.y) + ")";
        if (t.GetComponent<Text>() != null)
            line += " \"" + t.GetComponent<Text>().text + "\"";
        if (t.GetComponent<SpriteRenderer>()?.sprite != null)
            line += " " + t.GetComponent<SpriteRenderer>().sprite.name;
        // A rotation is printed only when its z angle isn't 0.
        if (t.rotation.eulerAngles.z != 0)
            line += " turned " + Show(t.rotation.eulerAngles.z);
        if (t.GetComponent<Shape>() != null)
            line += " " + t.GetComponent<Shape>().state;
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++)
            Look(t.GetChild(i), indent + "  ");
    }
}
