// The start: plays Unity's part. Registers the scene builders, loads scene 0, then reads commands
// (one a line, from standard input or the file given as argument) and runs frames and input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        GameHost.Start();
        string line;
        while (!Engine.QuitRequested && (line = input.ReadLine()) != null && GameHost.Execute(line)) { }
    }
}

/// The command engine, also called in-process by the tests.
public static class GameHost
{
    /// Resets the engine, registers the scene builders and loads scene 0.
    public static void Start()
    {
        Engine.Reset();
        Scenes.Register();
        Engine.LoadFirstScene();
    }

    /// Runs one command line (`holddrag NAME SECONDS DX DY` holds the press before dragging); false on `quit` or once the game asked to quit. An exception thrown by the
    /// game's code is logged, as Unity does, and the run goes on.
    public static bool Execute(string line)
    {
        try { return Run(line); }
        catch (Exception e) { Debug.LogException(e); return !Engine.QuitRequested; }
    }

    static bool Run(string line)
    {
        string[] p = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (p.Length == 0 || p[0].StartsWith("#")) return true;
        string cmd = p[0].ToLowerInvariant();
        Func<int, string> name = n => string.Join(" ", p.Skip(1).Take(p.Length - 1 - n));
        Func<int, float> num = i => float.Parse(p[p.Length - i], CultureInfo.InvariantCulture);
        GameObject target = null;
        if ((cmd == "click" && p.Length > 1) || (cmd == "hold" && p.Length > 2) || (cmd == "drag" && p.Length > 3) || (cmd == "holddrag" && p.Length > 4))
        {
            string n = name(cmd == "click" ? 0 : cmd == "hold" ? 1 : cmd == "drag" ? 2 : 3);
            target = Find(n);
            if (target == null) { Console.WriteLine("no active object " + n); return !Engine.QuitRequested; }
            PointerDriver.Down(target);
            Engine.Step();
        }
        switch (cmd)
        {
            case "wait": Engine.Run(num(1)); break;
            case "click": break;
            case "hold": Engine.Run(num(1)); break;
            case "holddrag":
                Engine.Run(num(3));
                goto case "drag";
            case "drag":
                for (int i = 0; i < 10; i++) { PointerDriver.Drag(new Vector2(num(2) / 10, num(1) / 10)); Engine.Step(); }
                break;
            case "key":
                KeyCode k = (KeyCode)Enum.Parse(typeof(KeyCode), p[1], true);
                Input.PressKey(k); Engine.Step(); Input.ReleaseKey(k); Engine.Step();
                break;
            case "show": Console.Write(Show()); break;
            case "scene": Console.WriteLine("scene " + Engine.ActiveSceneIndex + " " + Engine.ActiveSceneName); break;
            case "load":
                if (int.TryParse(p[1], out int idx)) SceneManager.LoadScene(idx); else SceneManager.LoadScene(p[1]);
                Engine.Step();
                break;
            case "quit": return false;
            default: Console.WriteLine("unknown command " + line.Trim()); break;
        }
        if (target != null) { PointerDriver.Up(); Engine.Step(); }
        return !Engine.QuitRequested;
    }

    /// The first GameObject active in hierarchy with that name, depth first in creation order.
    public static GameObject Find(string name)
    {
        foreach (GameObject r in Engine.Roots) { GameObject g = Find(r.transform, name); if (g != null) return g; }
        return null;
    }

    static GameObject Find(Transform t, string name)
    {
        if (!t.gameObject.activeInHierarchy) return null;
        if (t.gameObject.name == name) return t.gameObject;
        for (int i = 0; i < t.childCount; i++) { GameObject g = Find(t.GetChild(i), name); if (g != null) return g; }
        return null;
    }

    /// The active objects as an indented tree with texts and partial fills.
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        foreach (GameObject r in Engine.Roots) Show(r.transform, 0, sb);
        return sb.ToString();
    }

    static void Show(Transform t, int depth, StringBuilder sb)
    {
        GameObject g = t.gameObject;
        if (!g.activeInHierarchy) return;
        sb.Append(' ', depth * 2).Append(g.name);
        Text text = g.GetComponent<Text>();
        TextMeshProUGUI tmp = g.GetComponent<TextMeshProUGUI>();
        if (text != null) sb.Append(" \"").Append(text.text).Append('"');
        else if (tmp != null) sb.Append(" \"").Append(tmp.text).Append('"');
        Image img = g.GetComponent<Image>();
        if (img != null && img.fillAmount != 1f) sb.Append(" fill=").Append(img.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
        CanvasGroup group = g.GetComponent<CanvasGroup>();
        if (group != null && group.alpha < 1f) sb.Append(" alpha=").Append(group.alpha.ToString("0.##", CultureInfo.InvariantCulture));
        sb.Append('\n');
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1, sb);
    }
}
