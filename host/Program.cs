// The start program: does the engine's part. It loads scene 0, runs the frames and takes the
// player's input as typed commands, one a line, until quit, the end of the input or
// Application.Quit.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.LoadScene(0);
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            Command(line);
    }

    /// <summary>Runs one line of input.</summary>
    public static void Command(string line)
    {
        // Only spaces separate words, and a run of spaces counts as one, so "wait  0.5" gives two
        // words; a tab stays inside a word.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // An exception from any command, such as an index past the end of words when an argument
        // is missing, is printed instead of ending the loop; for a method run by Call,
        // InnerException carries the script's own message rather than the reflection wrapper's.
        try { Command(words); }
        catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
    }

    static void Command(string[] words)
    {
        switch (words[0])
        {
            // Numbers are parsed with the invariant culture, so "0.5" reads as a half whatever the
            // system's locale.
            case "wait": Engine.Run(double.Parse(words[1], CultureInfo.InvariantCulture)); break;
            case "call": Call(words); break;
            case "touch": Touch(words[1], words.Length > 2 ? words[2] : "Player"); break;
            // The pointer stays at that position and held across later commands until release;
            // hold runs no frame itself, so a wait or key must follow before scripts see it.
            case "hold":
                Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
                Input.mouseHeld = true;
                break;
            case "release": Input.mouseHeld = false; break;
            // The key is down for exactly the one frame run here and is cleared after it;
            // Enum.Parse ignores case, so "space" matches KeyCode.Space.
            case "key":
                Input.keysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                Engine.Frame();
                Input.keysDown.Clear();
                break;
            case "get": Get(words[1], words[2]); break;
            case "show": Show(); break;
            default: Console.WriteLine("unknown command: " + words[0]); break;
        }
    }

    /// <summary>The object of that name, or with #K the K-th active one, counting from 0.</summary>
    public static GameObject Find(string name)
    {
        // Only a '#' after the first character, followed by an integer, starts an index:
        // "Zone_Coll#1" asks for the second active Zone_Coll, while "a#b" is looked up whole.
        int hash = name.LastIndexOf('#');
        int k = 0;
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out k)) name = name.Substring(0, hash);
        else hash = -1;
        GameObject[] active = Engine.objects.Where(o => o.name == name && o.activeInHierarchy).ToArray();
        // Without an index and with no active match, the first object of that name is returned
        // even if inactive, so callers that need it active check again; an index past the active
        // count gives null.
        if (k < active.Length) return active[k];
        return hash < 0 ? Engine.objects.FirstOrDefault(o => o.name == name) : null;
    }

    /// <summary>
    /// The object itself comes first, then its components in GetComponents order, so a member on
    /// the GameObject wins over one of the same name on a component.
    /// </summary>
    static object[] Targets(GameObject obj)
    {
        return new object[] { obj }.Concat(obj.GetComponents<Component>()).ToArray();
    }

    /// <summary>A press of a button, a slider's change or an animation's event.</summary>
    static void Call(string[] words)
    {
        GameObject obj = Find(words[1]);
        if (obj == null || !obj.activeInHierarchy) { Console.WriteLine((obj == null ? "unknown object: " : "not active: ") + words[1]); return; }
        string[] args = words.Skip(3).ToArray();
        foreach (object target in Targets(obj))
        {
            // A method qualifies when its name matches and it takes at least as many parameters as
            // were given; the first target with one is invoked and the search stops.
            MethodInfo method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == words[2] && m.GetParameters().Length >= args.Length);
            if (method == null) continue;
            ParameterInfo[] parameters = method.GetParameters();
            // Missing trailing parameters get Blank values: for M(int a, string b) given only "3",
            // a is 3 and b is null, since string has no parameterless constructor; an int left out
            // would be 0.
            object[] values = parameters.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : Blank(p.ParameterType)).ToArray();
            method.Invoke(target, values);
            return;
        }
        Console.WriteLine("unknown method: " + words[1] + " " + words[2]);
    }

    static object Convert(string text, Type type)
    {
        // Enum names match regardless of case; ChangeType throws for a type text cannot convert
        // to, which Command reports as an error.
        if (type.IsEnum) return Enum.Parse(type, text, true);
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    static object Blank(Type type)
    {
        return type.IsValueType ? Activator.CreateInstance(type) : type.GetConstructor(Type.EmptyTypes)?.Invoke(null);
    }

    /// <summary>The player's collider, tag Player or the tag given, touches that object.</summary>
    static void Touch(string name, string tag)
    {
        GameObject obj = Find(name);
        if (obj == null || !obj.activeInHierarchy) Console.WriteLine((obj == null ? "unknown object: " : "not active: ") + name);
        else Touch(obj, tag);
    }

    public static void Touch(GameObject obj, string tag)
    {
        // The collider comes from the first active object, in Engine.objects order, that has the
        // tag and a Collider2D.
        Collider2D col = Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy)
            .Select(o => o.GetComponent<Collider2D>()).FirstOrDefault(c => c != null);
        if (col == null) { Console.WriteLine("no collider tagged " + tag); return; }
        foreach (MonoBehaviour script in obj.GetComponents<MonoBehaviour>()) Engine.Send(script, "OnTriggerEnter2D", col);
    }

    /// <summary>Prints a public field or property of the object or of its components; the path may be dotted.</summary>
    static void Get(string name, string path)
    {
        // Unlike Call and Touch, Get does not require the object to be active.
        GameObject obj = Find(name);
        if (obj == null) { Console.WriteLine("unknown object: " + name); return; }
        string[] steps = path.Split('.');
        foreach (object target in Targets(obj))
        {
            // Targets lacking the first step are skipped; once one has it, a later step that is
            // missing or reached through null ends the command.
            if (!Member(target, steps[0], out object value)) continue;
            for (int i = 1; i < steps.Length; i++)
            {
                if (value == null || !Member(value, steps[i], out value))
                {
                    Console.WriteLine("unknown field: " + path);
                    return;
                }
            }
            Console.WriteLine(Format(value));
            return;
        }
        Console.WriteLine("unknown field: " + name + " " + path);
    }

    static bool Member(object target, string name, out object value)
    {
        // A field is preferred over a property of the same name, and static members count as well
        // as instance ones.
        FieldInfo field = target.GetType().GetField(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
        PropertyInfo property = target.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
        value = field != null ? field.GetValue(target) : property?.GetValue(target);
        return field != null || property != null;
    }

    public static string Format(object value)
    {
        // This test comes first because a destroyed engine object compares equal to null through
        // UnityEngine.Object's equality, which the plain null test below would miss.
        if (value is UnityEngine.Object obj) return obj == null ? "null" : obj.name;
        if (value == null) return "null";
        // Strings are handled before IEnumerable, since a string would otherwise print as its
        // characters; an int array {1, 2} prints as "1 2".
        if (value is string text) return text;
        if (value is IEnumerable items) return string.Join(" ", items.Cast<object>().Select(Format));
        return System.Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    /// <summary>Every Text and TextMesh that has text on an active object.</summary>
    static void Show()
    {
        // A Text is printed only while enabled.
        foreach (GameObject obj in Engine.objects.Where(o => o.activeInHierarchy).ToArray())
        {
            foreach (UnityEngine.UI.Text t in obj.GetComponents<UnityEngine.UI.Text>())
                if (t.enabled && !string.IsNullOrEmpty(t.text)) Console.WriteLine(obj.name + ": " + t.text);
            foreach (TextMesh t in obj.GetComponents<TextMesh>())
                if (!string.IsNullOrEmpty(t.text)) Console.WriteLine(obj.name + ": " + t.text);
        }
    }
}
