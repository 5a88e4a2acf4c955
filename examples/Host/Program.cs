// The example host: plays the engine's part for the game's scripts. It registers the scenes and
// prefabs (built in code), runs frames, and reads a player's commands from standard input.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using DarkTonic.MasterAudio;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Each frame advances game time by one thirtieth of a second.
    /// </summary>
    const float FrameTime = 1f / 30;
    /// <summary>
    /// Property names that Inspect leaves out of its listing.
    /// </summary>
    static readonly string[] Derived = { "root", "childCount", "rotation", "forward", "right", "up", "anchoredPosition", "anchoredPosition3D", "isActiveAndEnabled" };

    public static void Main(string[] args)
    {
        // The scene comes from the first argument, or Cover when none is given. Each later input
        // line is one command. An exception prints "error:" and the loop carries on until input
        // ends.
        Start(args.Length > 0 ? args[0] : "Cover", "PlayerPrefs.prefs");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try { Run(line, Console.Out); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
    }

    /// <summary>Starts the engine afresh on the given preferences file and opens the scene.</summary>
    public static void Start(string scene, string prefsFile)
    {
        EngineHost.Reset(prefsFile);
        // Registration runs between Reset and LoadScene, so the scene and its prefabs are
        // registered by name before the scene loads.
        MenuScenes.Register();
        GameScene.Register();
        EngineHost.LoadScene(scene);
        EngineHost.Frame(FrameTime);
    }

    public static void Run(string command, TextWriter output)
    {
        // Splits on spaces and drops the empty pieces, so "  click  Play " gives ["click",
        // "Play"]. rest is every word after the first, rejoined with single spaces.
        string[] words = command.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string rest = words.Length > 1 ? string.Join(" ", words.Skip(1)) : "";
        // Commands that act on the game break out of the switch to run one frame. axis, wait,
        // show, inspect and unknown commands return without a frame.
        switch (words[0])
        {
            case "click": Click(words); break;
            case "axis":
                CnControls.CnInputManager.SetAxis(words[1], Parse<float>(words[2]));
                UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetAxis(words[1], Parse<float>(words[2]));
                return;
            case "wait":
                // Seconds become frames. For example, "wait 2" gives 2 / (1/30) = 60 frames, while
                // "wait 0.01" rounds to 0 and runs none.
                for (int i = Mathf.RoundToInt(Parse<float>(words[1]) / FrameTime); i > 0; i--) EngineHost.Frame(FrameTime);
                return;
            case "collide":
                int layer;
                // The layer may be a number or a layer name such as "NpcCar".
                if (!int.TryParse(words[3], out layer)) layer = LayerMask.NameToLayer(words[3]);
                EngineHost.Collide(Find(words[1], true), Parse<float>(words[2]), layer);
                break;
            case "trigger": EngineHost.Trigger(Find(words[1], true), words[2]); break;
            case "gui": EngineHost.PressGui(rest); break;
            // The value is every word from the fourth on, so it may contain spaces.
            case "set": Set(Find(words[1], false), words[2], string.Join(" ", words.Skip(3))); break;
            case "show": Show(output); return;
            case "inspect": Inspect(Find(rest, false), output); return;
            default: output.WriteLine("unknown command: " + words[0]); return;
        }
        EngineHost.Frame(FrameTime);
    }

    /// <summary>An object by name, or name#N for the N-th of that name; active ones first.</summary>
    public static GameObject Find(string name, bool activeOnly)
    {
        // "bar#2" gives the name "bar" and nth 2. A "#" at the start leaves the name whole. If the
        // text after "#" is not a number, nth becomes 0, and Skip(-1) skips nothing, so the first
        // match is used.
        int nth = 1, at = name.LastIndexOf('#');
        if (at > 0 && int.TryParse(name.Substring(at + 1), out nth)) name = name.Substring(0, at);
        // Inactive objects are included, and clone names ending in "(Clone)" match as well.
        var all = Resources.FindObjectsOfTypeAll<Transform>().Select(t => t.gameObject)
            .Where(g => g.name == name || g.name == name + "(Clone)").ToList();
        // Active matches come first, then inactive ones when allowed, so "#N" counts across both
        // groups in that order.
        var found = all.Where(g => g.activeInHierarchy).Concat(activeOnly ? new GameObject[0] : all.Where(g => !g.activeInHierarchy));
        GameObject go = found.Skip(nth - 1).FirstOrDefault();
        if (go == null) throw new ArgumentException("no object " + name);
        return go;
    }

    static void Click(string[] words)
    {
        GameObject go = Find(words[1], true);
        if (words.Length > 2)
        {
            // The optional argument is typed by Word, so "click X SetSpeed 3" sends the int 3.
            go.SendMessage(words[2], words.Length > 3 ? Word(words[3]) : null);
        }
        else if (go.GetComponent<Button>() != null)
        {
            go.GetComponent<Button>().onClick.Invoke();
        }
        else
        {
            Toggle toggle = go.GetComponent<Toggle>();
            toggle.isOn = !toggle.isOn;
        }
    }

    static object Word(string word)
    {
        int i;
        float f;
        bool b;
        // Int is tried first, then float, then bool: "3" gives int 3, "3.5" gives float 3.5,
        // "true" gives a bool, and anything else stays a string.
        if (int.TryParse(word, out i)) return i;
        if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
        if (bool.TryParse(word, out b)) return b;
        return word;
    }

    static T Parse<T>(string word)
    {
        // The invariant culture means "0.5" always reads with a decimal point.
        return (T)Convert.ChangeType(word, typeof(T), CultureInfo.InvariantCulture);
    }

    static void Set(GameObject go, string field, string value)
    {
        // The first component with a public instance field of that name is set, and later
        // components are not looked at. Enum fields take the member name.
        foreach (Component c in go.GetComponents<Component>())
        {
            FieldInfo f = c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public);
            if (f == null) continue;
            f.SetValue(c, f.FieldType.IsEnum ? Enum.Parse(f.FieldType, value)
                : Convert.ChangeType(value, f.FieldType, CultureInfo.InvariantCulture));
            return;
        }
        throw new ArgumentException("no field " + field + " on " + go.name);
    }

    static void Show(TextWriter output)
    {
        output.WriteLine("scene: " + Application.loadedLevelName);
        // Lists every Text found with its name and current text, after the scene name.
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            output.WriteLine(text.name + ": " + text.text);
        }
        PlaylistController playlist = MasterAudio.OnlyPlaylistController;
        output.WriteLine("music: " + playlist.PlaylistName + " (" + playlist.PlaylistState + ")");
        output.WriteLine("sounds: " + string.Join(", ", MasterAudio.PlayingSounds));
    }

    static void Inspect(GameObject go, TextWriter output)
    {
        // Printed in lower case as true or false.
        output.WriteLine("active: " + go.activeInHierarchy.ToString().ToLower());
        foreach (Component c in go.GetComponents<Component>())
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                output.WriteLine(c.GetType().Name + "." + f.Name + " = " + Format(f.GetValue(c)));
            }
            // The engine's own values (enabled, isOn, value, isPlaying, position...) as its inspector shows them.
            foreach (PropertyInfo p in c.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                Type owner = p.DeclaringType;
                // Only properties declared by UnityEngine types are kept, leaving out those of
                // Component and Object, indexers, and the names in Derived.
                if (owner.Namespace.StartsWith("UnityEngine") && owner != typeof(Component) && owner != typeof(UnityEngine.Object) && p.GetIndexParameters().Length == 0 && !Derived.Contains(p.Name))
                {
                    output.WriteLine(c.GetType().Name + "." + p.Name + " = " + Format(p.GetValue(c)));
                }
            }
        }
    }

    static string Format(object value)
    {
        // Uses the engine's null test, so a destroyed object prints as "null".
        if (value is UnityEngine.Object) return (UnityEngine.Object)value == null ? "null" : ((UnityEngine.Object)value).name;
        // A string is handled before the IEnumerable case, which would otherwise print "abc" as
        // "[a, b, c]". A null value prints as empty.
        if (value is string || value == null) return "" + value;
        // Game data prints by its Key, and is checked before the IEnumerable case.
        if (value is IGDEData) return ((IGDEData)value).Key;
        if (value is IEnumerable) return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Format)) + "]";
        // Floats are written in the invariant culture, for example 0.5 rather than 0,5.
        return value is float ? ((float)value).ToString(CultureInfo.InvariantCulture) : value.ToString();
    }
}
