// The host's part: what Unity and a phone do for the game's scripts. It runs the engine stand-in's
// frame loop and turns a player's typed commands into taps, typing, waiting and quitting.
// The tests drive the game through the same calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class Host
{
    // Finds the active object of that name, the most recently opened root first (the topmost window).
    public static GameObject FindActive(string name)
    {
        var roots = new List<GameObject>(Engine.RootObjects());
        for (int i = roots.Count - 1; i >= 0; i--)
        {
            GameObject found = FindIn(roots[i].transform, name);
            if (found != null) return found;
        }
        return null;
    }

    private static GameObject FindIn(Transform t, string name)
    {
        if (!t.gameObject.activeSelf) return null;
        for (int i = t.childCount - 1; i >= 0; i--)
        {
            GameObject found = FindIn(t.GetChild(i), name);
            if (found != null) return found;
        }
        return t.gameObject.name == name ? t.gameObject : null;
    }

    // Runs one typed command and returns what the player sees of it.
    public static string Run(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#")) return "";
        string[] parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        switch (parts[0])
        {
            case "click":
                {
                    if (parts.Length < 2) return "usage: click NAME";
                    string name = line.Substring(6).Trim();
                    GameObject go = FindActive(name);
                    if (go == null) return "no active object named " + name;
                    NGUITap.Click(go);
                    Engine.Step();
                    return "clicked " + name;
                }
            case "type":
                {
                    if (parts.Length < 3) return "usage: type NAME TEXT";
                    GameObject go = FindActive(parts[1]);
                    if (go == null) return "no active object named " + parts[1];
                    NGUITap.Type(go, parts[2]);
                    Engine.Step();
                    return "typed into " + parts[1];
                }
            case "wait":
                {
                    float seconds;
                    if (parts.Length < 2 || !float.TryParse(parts[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds) || seconds < 0)
                    {
                        return "usage: wait SECONDS";
                    }
                    Engine.RunFor(seconds);
                    return "waited " + seconds + "s";
                }
            case "show":
                return Show();
            case "quit":
                Quit();
                return "quit";
            default:
                return "unknown command: " + parts[0] + " (click NAME, type NAME TEXT, wait SECONDS, show, quit)";
        }
    }

    // The active objects at the root and the text of their active labels.
    public static string Show()
    {
        var sb = new StringBuilder();
        foreach (GameObject root in Engine.RootObjects())
        {
            if (!root.activeSelf) continue;
            var labels = new List<string>();
            foreach (UILabel label in root.GetComponentsInChildren<UILabel>())
            {
                if (!string.IsNullOrEmpty(label.text)) labels.Add(label.gameObject.name + "=" + label.text.Replace("\n", " "));
            }
            if (labels.Count == 0 && root.transform.childCount == 0) continue;
            sb.AppendLine("[" + root.name + "] " + string.Join(" | ", labels));
        }
        return sb.ToString().TrimEnd();
    }

    // A phone sends the app to the background, then closes it: the game saves on both.
    public static void Quit()
    {
        Engine.SendToAll("OnApplicationPause", true);
        Engine.SendToAll("OnApplicationQuit", null);
        PlayerPrefs.Save();
    }
}
