// The host's part: what Unity and a phone do for the game's scripts. It runs the engine stand-in's
// frame loop and turns a player's typed commands into taps, typing, waiting and quitting.
// The tests drive the game through the same calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Host
{
    private static bool sMainSceneBuilt;

    // Starts the game as a phone does: the boot scene with the loading view (InitView and its two
    // widgets) and the attribution SDK's callback object. Once InitView lets the main scene in, Step
    // builds what that scene holds.
    public static void Start()
    {
        sMainSceneBuilt = false;
        PlayerPrefs.Reload();
        SceneManager.LoadScene("InitSences");

        var callbacks = new GameObject("AppsFlyerTrackerCallbacks");
        callbacks.AddComponent<AppsFlyerTrackerCallbacks>();

        var initView = new GameObject("InitView");
        var loadingImg = new GameObject("loadingImg").AddComponent<UISprite>();
        loadingImg.transform.SetParent(initView.transform);
        var loadingLabel = new GameObject("loadingLabel").AddComponent<UILabel>();
        loadingLabel.transform.SetParent(initView.transform);
        var view = initView.AddComponent<InitView>();
        Wire(view, "loadingImg", loadingImg);
        Wire(view, "loadingLabel", loadingLabel);
    }

    // One frame of the engine; the first time the main scene is active, its objects are created
    // and the boot scene's are gone, as a scene load does.
    public static void Step()
    {
        Engine.Step();
        if (!sMainSceneBuilt && SceneManager.GetActiveScene().name == "MainSences")
        {
            sMainSceneBuilt = true;
            BuildMainScene();
        }
    }

    public static void RunFor(float seconds)
    {
        int frames = Math.Max(1, (int)Math.Ceiling(seconds / Engine.FrameTime - 0.0001));
        for (int i = 0; i < frames; i++) Step();
    }

    // The main scene's objects: the NGUI root the windows open under, and GameManager (with its two
    // audio sources, the level manager and the sign-in SDK's plug-in), which starts the game.
    public static void BuildMainScene()
    {
        GameObject initView = GameObject.Find("InitView");
        if (initView != null) UnityEngine.Object.Destroy(initView);

        new GameObject("UI Root").AddComponent<UIPanel>();

        var manager = new GameObject("GameManager");
        manager.SetActive(false);
        new GameObject("bgmusic").AddComponent<AudioSource>().transform.SetParent(manager.transform);
        new GameObject("buttonMusic").AddComponent<AudioSource>().transform.SetParent(manager.transform);
        manager.AddComponent<LevelManager>();
        manager.AddComponent<FacebookPlugin>();
        manager.AddComponent<GameManager>();
        manager.SetActive(true);
    }

    // Sets a serialized field, as the scene file does in Unity.
    private static void Wire(object component, string field, object value)
    {
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(component, value);
    }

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
                    Step();
                    return "clicked " + name;
                }
            case "type":
                {
                    if (parts.Length < 3) return "usage: type NAME TEXT";
                    GameObject go = FindActive(parts[1]);
                    if (go == null) return "no active object named " + parts[1];
                    NGUITap.Type(go, parts[2]);
                    Step();
                    return "typed into " + parts[1];
                }
            case "wait":
                {
                    float seconds;
                    if (parts.Length < 2 || !float.TryParse(parts[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds) || seconds < 0)
                    {
                        return "usage: wait SECONDS";
                    }
                    RunFor(seconds);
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
