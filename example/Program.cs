// The start: does the engine's part for the game's scripts. It opens the main menu and runs typed
// commands, one a line, each followed by one frame (see README.md).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        // The builder has to be set before the first load, because the end of every frame with a
        // pending scene calls it to make that scene's objects.
        SceneManager.builder = Scenes.Build;
        // This runs two frames, one that builds and wakes the menu and one that starts its
        // scripts, so the first typed command already meets a running scene.
        Command("scene Main Menu");
        string line;
        // ReadLine gives null at the end of input, which ends the loop just as quit does, so prefs
        // are still saved below.
        while ((line = Console.ReadLine()) != null)
        {
            // A failing command prints its message and skips its trailing frame; the loop then
            // goes on with the next line.
            try
            {
                if (!Command(line))
                {
                    break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
        // Prefs reach the file only here, so changes made by the scripts are lost if the process
        // ends any other way.
        PlayerPrefs.Save();
    }

    // Runs one command, then one frame; false on quit.
    public static bool Command(string line)
    {
        // Runs of spaces count as one; a blank line leaves no words, so the null case returns
        // without running a frame.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string rest = string.Join(" ", w.Skip(1));
        switch (w.FirstOrDefault())
        {
            case null:
                return true;
            case "quit":
                return false;
            case "scene":
                // The load happens at the end of this frame; the next one starts the scene.
                SceneManager.LoadScene(rest);
                Host.Frame();
                break;
            case "send":
                // Words from the fourth on form one argument, so "send Menu SetText hello world"
                // passes "hello world"; with three words the argument is null. Fewer than three
                // words throws, which Main reports.
                Send(Find(w[1]), w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null);
                break;
            case "enter":
            case "exit":
                // Each object gets the message with the other's collider as its argument, so both
                // sides see the same contact.
                string message = w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit";
                GameObject a = Find(w[1]), b = Find(w[2]);
                a.SendMessage(message, b.GetComponent<Collider>());
                b.SendMessage(message, a.GetComponent<Collider>());
                break;
            case "move":
                Find(w[1]).transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
                break;
            case "set":
                // Any word other than "on" switches the object off.
                Find(w[1]).SetActive(w[2] == "on");
                break;
            case "gui":
                // The label stays set through the trailing frame's OnGUI, where GUI.Button matches
                // it, and that frame then clears it.
                GUI.pressed = rest;
                break;
            case "wait":
                // Seconds become 60 frames each, rounded: "wait 0.5" runs 30 frames and "wait
                // 0.01" runs one, and the trailing frame follows either way.
                for (int i = 0; i < Math.Round(Number(rest) * 60); i++)
                {
                    Host.Frame();
                }
                break;
            case "show":
                Show(Find(rest));
                break;
            case "prefs":
                // Sorting by key keeps the listing in the same order from run to run.
                foreach (var pref in PlayerPrefs.values.OrderBy(p => p.Key))
                {
                    Console.WriteLine(pref.Key + " = " + pref.Value);
                }
                break;
            // An unknown command returns before the trailing frame, so it advances no time.
            default:
                Console.WriteLine("unknown command: " + w[0]);
                return true;
        }
        Host.Frame();
        return true;
    }

    // An active object by name or "A/B" path, else any object of that name.
    public static GameObject Find(string name)
    {
        // When both searches fail this throws, and Main prints it as an error.
        return GameObject.Find(name) ?? SceneManager.objects.FirstOrDefault(g => g.name == name) ?? throw new ArgumentException("no object " + name);
    }

    static float Number(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    // SendMessage with the argument turned into the method's parameter type.
    static void Send(GameObject go, string method, string arg)
    {
        // The first MonoBehaviour on the object that declares the method, public or not, fixes the
        // parameter type; only that method's first parameter is used.
        ParameterInfo parameter = go.GetComponents<MonoBehaviour>()
            .Select(s => s.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            .FirstOrDefault(m => m != null)?.GetParameters().FirstOrDefault();
        // For Foo(int), "send Menu Foo 3" passes the int 3; a Transform parameter takes the
        // transform of the object named by the argument; text that won't convert throws, which
        // Main reports.
        object value = arg == null || parameter == null ? null
            : parameter.ParameterType == typeof(Transform) ? Find(arg).transform
            : Convert.ChangeType(arg, parameter.ParameterType, CultureInfo.InvariantCulture);
        go.SendMessage(method, value);
    }

    static void Show(GameObject go)
    {
        Console.WriteLine(go.name + " active=" + go.activeSelf + " position=" + go.transform.position);
        for (int i = 0; i < go.transform.childCount; i++)
        {
            Console.WriteLine("  child " + i + " " + go.transform.GetChild(i).name + " active=" + go.transform.GetChild(i).gameObject.activeSelf);
        }
        // Transforms are left out; every other component lists its public instance fields.
        foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Console.WriteLine("  " + c.GetType().Name + "." + f.Name + " = " + Describe(f.GetValue(c)));
            }
        }
    }

    static string Describe(object value)
    {
        // Engine objects go through their truth test, so one that tests false prints null rather
        // than its name.
        if (value is Object o)
        {
            return o ? o.ToString() : "null";
        }
        // Strings are excluded so they print whole rather than as characters; collections print as
        // [a, b], each item described in turn.
        if (value is IEnumerable items && !(value is string))
        {
            return "[" + string.Join(", ", items.Cast<object>().Select(Describe)) + "]";
        }
        return value?.ToString() ?? "null";
    }
}
