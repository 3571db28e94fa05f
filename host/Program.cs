// The start: does what the Unity player and the scene files do. It builds the scenes, runs the
// frame loop and reads one command a line from standard input (see README).
using System;
using System.Globalization;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    const string PrefsFile = "playerprefs.txt";

    public static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Engine.LoadPrefs(PrefsFile);
        Scenes.Register();
        Engine.LoadScene("Home");
        Engine.Step();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "quit") break;
            try { Console.WriteLine(Command(words)); }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
            // A player's commands are at least a frame apart.
            Engine.Step();
            Engine.SavePrefs(PrefsFile);
        }
        Engine.SavePrefs(PrefsFile);
    }

    /// <summary>Runs one command and returns what it has to say.</summary>
    public static string Command(string[] w)
    {
        switch (w[0])
        {
            case "click" when w.Length == 2:
                return Press(Find(w[1]).GetComponent<Button>(), w[1]);
            case "click":
                return Click(w[1], w[2], w.Length > 3 ? w[3] : null);
            case "press":
            case "release":
                foreach (Component c in Engine.ComponentsOf(Find(w[1])))
                {
                    if (w[0] == "press" && c is IPointerDownHandler down) down.OnPointerDown(new PointerEventData());
                    if (w[0] == "release" && c is IPointerUpHandler up) up.OnPointerUp(new PointerEventData());
                }
                return "ok";
            case "mouse":
                Engine.SetMouse(Number(w[1]), Number(w[2]), w.Length > 3 ? w[3] == "down" : (bool?)null);
                Engine.Step();
                return "ok";
            case "wait":
                Engine.Run(Number(w[1]));
                return "ok";
            case "show":
                GameObject target = GameObject.Find(w[1]) ?? Engine.All.FirstOrDefault(g => g.name == w[1]);
                return target == null ? "no object " + w[1] : Show(target, "");
            case "prefs":
                return string.Join("\n", Engine.Prefs.Select(p => p.Key + " = " + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }
        return "unknown command " + w[0];
    }

    static GameObject Find(string name)
    {
        return GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);
    }

    /// <summary>A button reaches its listeners only while it is active in the hierarchy and interactable.</summary>
    static string Press(Button button, string name)
    {
        if (button == null || !button.gameObject.activeInHierarchy || !button.interactable) return name + " cannot be clicked";
        button.onClick.Invoke();
        return "ok";
    }

    /// <summary>A handler is reached only through a button that the scene wired to it with that argument.</summary>
    static string Click(string target, string method, string arg)
    {
        Scenes.Call[] calls = Scenes.Calls.Where(c => c.Target.name == target && c.Method == method
            && string.Equals(c.Arg == null ? null : Convert.ToString(c.Arg, CultureInfo.InvariantCulture), arg, StringComparison.OrdinalIgnoreCase)).ToArray();
        if (calls.Length == 0) return "no button carries " + target + " " + method + (arg == null ? "" : " " + arg);
        Scenes.Call call = calls.FirstOrDefault(c => c.Button.gameObject.activeInHierarchy && c.Button.interactable) ?? calls[0];
        return Press(call.Button, call.Button.name);
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>The object's tree: names, active state, texts, fills and buttons.</summary>
    public static string Show(GameObject g, string indent)
    {
        string line = indent + g.name + (g.activeSelf ? "" : " (inactive)");
        foreach (Component c in Engine.ComponentsOf(g))
        {
            if (c is Text t && t.text != "") line += " text=\"" + t.text.Replace("\n", "\\n") + "\"";
            if (c is Image i) line += " fill=" + i.fillAmount.ToString("0.##", CultureInfo.InvariantCulture);
            if (c is Button b) line += " interactable=" + b.interactable;
            if (c is AudioSource a && a.played != null) line += " played=" + a.played.name;
        }
        for (int k = 0; k < g.transform.childCount; k++) line += "\n" + Show(g.transform.GetChild(k).gameObject, indent + "  ");
        return line;
    }
}
