/*
 * Drives the game without a window from text commands. Main calls Boot, which resets the host,
 * registers the build's scenes and starts scene 0 with one frame. With a console attached, frames
 * then run on a timer; with redirected input, each line goes through Command and its output is
 * printed. Command either advances time, feeds touches and keys, or reaches into the scene by
 * reflection: Find locates an active component by type name, Resolve follows field names from it,
 * Convert turns a word into the needed type, and Click and SetValue build on these. Each input
 * command ends with one Step, so the next command sees its effect.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host: does what the engine's player does. It holds the build's scenes (Scenes.cs), boots
/// the engine at scene 0, runs frames and reads the input commands from standard input.
/// </summary>
public static class Player
{
    public static void Main()
    {
        Boot();
        // With nothing piped in there are no commands, so frames simply run about every 16 ms
        // until a quit is requested.
        if (!Console.IsInputRedirected)
        {
            while (!EngineHost.QuitRequested)
            {
                EngineHost.Step();
                System.Threading.Thread.Sleep(16);
            }
            return;
        }
        string line;
        // The loop stops at end of input or once QuitRequested is set, and ApplicationQuit then
        // runs once after it.
        while ((line = Console.ReadLine()) != null && !EngineHost.QuitRequested)
        {
            try
            {
                string output = Command(line);
                if (output.Length > 0) Console.Write(output);
            }
            catch (Exception e)
            {
                // Methods run through reflection throw TargetInvocationException, so the inner
                // message is printed when there is one. A failing line never ends the loop.
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
        EngineHost.ApplicationQuit();
    }

    public static void Boot()
    {
        EngineHost.Reset();
        // The build list is emptied before Scenes.Register fills it, and one Step follows
        // EngineHost.Boot, so scene 0 has had a frame before the first command.
        EngineHost.BuildList.Clear();
        Scenes.Register();
        EngineHost.Boot();
        EngineHost.Step();
    }

    /// <summary>Runs one input command; returns what it prints.</summary>
    public static string Command(string line)
    {
        // Runs of spaces collapse and a blank line prints nothing. A command missing its argument
        // throws IndexOutOfRangeException, which Main reports as an error line.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        switch (words[0])
        {
            case "wait": EngineHost.Run(Number(words[1])); break;
            case "click": Click(words[1], words.Length > 2 ? words[2] : null); EngineHost.Step(); break;
            // The words after the path are joined again with single spaces, so a value may contain
            // spaces.
            case "set": SetValue(words[1], string.Join(" ", words.Skip(2))); EngineHost.Step(); break;
            case "touch":
                // The words after touch are read as x y pairs: 'touch 10 20 30 40' gives fingers
                // (10, 20) and (30, 40). An odd last word is dropped because the division rounds
                // down.
                var fingers = new Vector2[(words.Length - 1) / 2];
                for (int i = 0; i < fingers.Length; i++) fingers[i] = new Vector2(Number(words[1 + i * 2]), Number(words[2 + i * 2]));
                Input.SetTouches(fingers);
                EngineHost.Step();
                break;
            case "release": Input.SetTouches(); EngineHost.Step(); break;
            case "back": Input.PressKey(KeyCode.Escape); EngineHost.Step(); break;
            case "pause": EngineHost.ApplicationPause(true); EngineHost.Step(); break;
            case "resume": EngineHost.ApplicationPause(false); EngineHost.Step(); break;
            case "show": return Show();
            case "quit": Application.Quit(); break;
            default: throw new ArgumentException("unknown command " + words[0]);
        }
        return "";
    }

    /// <summary>The scene's name and every active text, a line each.</summary>
    public static string Show()
    {
        var text = new StringBuilder("scene " + SceneManager.GetActiveScene().name + "\n");
        // FindObjectsOfType skips inactive objects, so texts in hidden dialogs are left out. Empty
        // texts are skipped, and line breaks become spaces so each text stays on one line.
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
            if (!string.IsNullOrEmpty(t.text)) text.Append(Path(t.transform) + ": " + t.text.Replace("\n", " ") + "\n");
        return text.ToString();
    }

    /// <summary>
    /// The path is built root first: a Text 'Label' under 'Button' under the root 'Canvas' gives
    /// Canvas/Button/Label.
    /// </summary>
    static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;

    /// <summary>
    /// Invariant culture means '0.5' parses the same on any locale; text that isn't a number throws
    /// FormatException.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>A type by its full name, or a component type by its short name (Dropdown, Slider, ...).</summary>
    static Type FindType(string name) =>
        AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null)
        ?? typeof(Component).Assembly.GetTypes().FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t))
        ?? throw new ArgumentException("no type " + name);

    /// <summary>The scene's active component of the named type.</summary>
    public static Component Find(string typeName)
    {
        Type type = FindType(typeName);
        // Takes the first active instance; when several exist, which one comes first depends on
        // FindObjectsOfType's order.
        return UnityEngine.Object.FindObjectsOfType(type).Cast<Component>().FirstOrDefault()
            ?? throw new ArgumentException("no active " + typeName);
    }

    static FieldInfo Field(Type type, string name)
    {
        // Walks up the base types because GetField doesn't return private fields declared on a
        // base class; the most derived match wins.
        for (; type != null; type = type.BaseType)
        {
            FieldInfo f = type.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
            if (f != null) return f;
        }
        throw new ArgumentException("no field " + name);
    }

    /// <summary>"Type.field[.member...]": the value that a serialized reference holds.</summary>
    public static object Resolve(string path, out object owner, out FieldInfo field)
    {
        // Example: 'Judge.outUI' finds the active Judge and reads its outUI field, leaving owner
        // as the Judge and field as outUI. With no dot, the component itself is returned and owner
        // and field stay null.
        string[] parts = path.Split('.');
        object value = Find(parts[0]);
        owner = null;
        field = null;
        foreach (string part in parts.Skip(1))
        {
            owner = value;
            field = Field(value.GetType(), part);
            value = field.GetValue(value);
        }
        return value;
    }

    static object Convert(string word, Type type)
    {
        if (type == typeof(string)) return word;
        if (type.IsEnum) return Enum.Parse(type, word);
        // Only '1', 'true' and 'on' give true; any other word, 'True' included, gives false.
        if (type == typeof(bool)) return word == "1" || word == "true" || word == "on";
        // A dotted word that starts with neither a digit nor '-' is read as a Resolve path, so an
        // object reference can be passed. Numbers such as 0.5 or -1.5 fall through to ChangeType.
        if (word.Contains('.') && !char.IsDigit(word[0]) && word[0] != '-') return Resolve(word, out _, out _);
        return System.Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
    }

    /// <summary>What a button wired to Type.Method does.</summary>
    static void Click(string target, string arg)
    {
        int dot = target.LastIndexOf('.');
        Component component = Find(target.Substring(0, dot));
        // Picks by name and parameter count: the first public method with one parameter when an
        // argument is given, otherwise a parameterless one. Inherited public methods count.
        MethodInfo method = component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(m => m.Name == target.Substring(dot + 1) && m.GetParameters().Length == (arg == null ? 0 : 1))
            ?? throw new ArgumentException("no public method " + target);
        object[] args = arg == null ? new object[0] : new[] { Convert(arg, method.GetParameters()[0].ParameterType) };
        // Invoking an IEnumerator method only builds the iterator, so it is started as a coroutine
        // on the component, which must then be a MonoBehaviour.
        if (method.Invoke(component, args) is IEnumerator routine) ((MonoBehaviour)component).StartCoroutine(routine);
    }

    /// <summary>Types a value into a field (or into the scene's one control of a type): an InputField's text, a Dropdown's value, a Toggle, a Slider, a Scrollbar, or a plain value.</summary>
    static void SetValue(string path, string word)
    {
        // When the path ends on a control, the control is changed so that its own events run.
        // Otherwise the field is written into its owner, which needs a dotted path.
        object value = Resolve(path, out object owner, out FieldInfo field);
        switch (value)
        {
            // Setting text doesn't raise onEndEdit, so it is invoked as a finished edit would,
            // which is what listeners such as the ranking's player name wait for.
            case InputField input: input.text = word; input.onEndEdit.Invoke(word); break;
            // The number is truncated, so '1.7' selects option 1.
            case Dropdown dropdown: dropdown.value = (int)Number(word); break;
            case Toggle toggle: toggle.isOn = (bool)Convert(word, typeof(bool)); break;
            case Slider slider: slider.value = Number(word); break;
            case Scrollbar bar: bar.value = Number(word); break;
            default: field.SetValue(owner, Convert(word, field.FieldType)); break;
        }
    }
}
