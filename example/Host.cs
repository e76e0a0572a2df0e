// The host's part: what Unity and a phone do for the game's scripts. It creates the objects the game's
// scenes hold (the fewest the code finds), runs the engine stand-in's frame loop and turns a player's
// typed commands into taps, typing, waiting, pausing and quitting. The tests drive the game through
// the same calls.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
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

    // Runs frames until the main screen (the login window) is open, at most maxSeconds of game time,
    // then one more second so that its per-second updates have run once. Returns whether it opened.
    public static bool Boot(float maxSeconds = 30f)
    {
        int frames = (int)Math.Ceiling(maxSeconds / Engine.FrameTime);
        for (int i = 0; i < frames && !IsMainScreenUp(); i++) Step();
        if (!IsMainScreenUp()) return false;
        RunFor(1f);
        return true;
    }

    public static bool IsMainScreenUp()
    {
        return sMainSceneBuilt && UICenterMasterManager.Instance.IsShow(WindowID.WindowID_Login);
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

    // The open windows, the topmost first.
    private static List<UIWindowBase> OpenWindows()
    {
        var windows = new List<UIWindowBase>();
        List<UIWindowBase> shown = UICenterMasterManager.Instance.ShownWindows;
        for (int i = shown.Count - 1; i >= 0; i--)
        {
            if (shown[i] != null && shown[i].gameObject.activeInHierarchy) windows.Add(shown[i]);
        }
        return windows;
    }

    // Finds the active object of that name, or of a path of names ("3/icon": an icon below the object
    // named 3): in the open windows, the topmost first, then under the other roots, the latest first;
    // within one, the first in order.
    public static GameObject FindActive(string name)
    {
        foreach (UIWindowBase window in OpenWindows())
        {
            GameObject found = FindIn(window.transform, name);
            if (found != null) return found;
        }
        var roots = new List<GameObject>(Engine.RootObjects());
        for (int i = roots.Count - 1; i >= 0; i--)
        {
            GameObject found = FindIn(roots[i].transform, name);
            if (found != null) return found;
        }
        return null;
    }

    private static GameObject FindIn(Transform t, string path)
    {
        if (!t.gameObject.activeSelf) return null;
        if (Matches(t, path)) return t.gameObject;
        foreach (Transform child in t)
        {
            GameObject found = FindIn(child, path);
            if (found != null) return found;
        }
        return null;
    }

    // The object's name is the path's last part; the other parts name objects above it, in order.
    private static bool Matches(Transform t, string path)
    {
        string[] names = path.Split('/');
        if (t.gameObject.name != names[names.Length - 1]) return false;
        for (int i = names.Length - 2; i >= 0; i--)
        {
            do
            {
                t = t.parent;
            }
            while (t != null && t.gameObject.name != names[i]);
            if (t == null) return false;
        }
        return true;
    }

    // What a tap on the object reaches: the object if it takes taps (in NGUI, has a collider; here, a
    // script that handles OnClick), else the nearest object above it that does, as the tap on a
    // sprite or label falls through to the button it sits on.
    public static GameObject TapTarget(GameObject go)
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            foreach (Component c in t.gameObject.GetComponents<MonoBehaviour>())
            {
                if (HandlesClick(c.GetType())) return t.gameObject;
            }
        }
        return go;
    }

    private static bool HandlesClick(Type type)
    {
        for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
        {
            MethodInfo m = type.GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (m != null && m.GetParameters().Length == 0) return true;
        }
        return false;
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
                    bool reached = NGUITap.Click(TapTarget(go));
                    Step();
                    return reached ? "clicked " + name : name + " is disabled";
                }
            case "type":
                {
                    if (parts.Length < 3) return "usage: type NAME TEXT";
                    GameObject go = FindActive(parts[1]);
                    if (go == null) return "no active object named " + parts[1];
                    if (!NGUITap.Type(go, parts[2])) return "no input at " + parts[1];
                    Step();
                    return "typed into " + parts[1];
                }
            case "wait":
            case "pause":
                {
                    float seconds;
                    if (parts.Length < 2 || !float.TryParse(parts[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds) || seconds < 0)
                    {
                        return "usage: " + parts[0] + " SECONDS";
                    }
                    if (parts[0] == "pause")
                    {
                        Pause(seconds);
                        return "paused " + seconds + "s";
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
                return "unknown command: " + parts[0] + " (click NAME, type NAME TEXT, wait SECONDS, pause SECONDS, show, quit)";
        }
    }

    // The open windows, the topmost first, each with its WindowID and prefab name and then the text of
    // its active labels, one a line ("name: text"); then any other root with active labels.
    public static string Show()
    {
        var sb = new StringBuilder();
        var listed = new HashSet<GameObject>();
        foreach (UIWindowBase window in OpenWindows())
        {
            listed.Add(window.gameObject);
            sb.AppendLine("[" + window.ID + "] " + PrefabName(window.gameObject));
            AppendLabels(sb, window.transform, listed);
        }
        foreach (GameObject root in Engine.RootObjects())
        {
            if (!root.activeSelf) continue;
            var labels = new StringBuilder();
            AppendLabels(labels, root.transform, listed);
            if (labels.Length == 0) continue;
            sb.AppendLine("[" + root.name + "]");
            sb.Append(labels);
        }
        return sb.ToString().TrimEnd();
    }

    // A label in a row of a table or grid (the business rows, named by their index) is named after
    // its row too, "row/label", a path that click takes.
    private static void AppendLabels(StringBuilder sb, Transform t, HashSet<GameObject> skip, string row = "")
    {
        if (!t.gameObject.activeSelf) return;
        string text = LabelText(t.gameObject);
        if (text.Length > 0) sb.AppendLine("  " + row + t.gameObject.name + ": " + text);
        bool rows = t.GetComponent<UITable>() != null || t.GetComponent<UIGrid>() != null;
        foreach (Transform child in t)
        {
            if (skip.Contains(child.gameObject)) continue;
            if (rows) AppendRow(sb, child, skip);
            else AppendLabels(sb, child, skip, row);
        }
    }

    private static void AppendRow(StringBuilder sb, Transform row, HashSet<GameObject> skip)
    {
        if (!row.gameObject.activeSelf) return;
        string text = LabelText(row.gameObject);
        if (text.Length > 0) sb.AppendLine("  " + row.gameObject.name + ": " + text);
        foreach (Transform child in row)
        {
            if (!skip.Contains(child.gameObject)) AppendLabels(sb, child, skip, row.gameObject.name + "/");
        }
    }

    // What the player reads on the object's label: NGUI's color and style codes left out, one line.
    public static string LabelText(GameObject go)
    {
        UILabel label = go.GetComponent<UILabel>();
        if (label == null || !label.enabled) return "";
        string text = Regex.Replace(label.text, @"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bisu]|/?sub|/?sup)\]", "");
        return Regex.Replace(text, @"\s*\n\s*", " ").Trim();
    }

    private static string PrefabName(GameObject go)
    {
        string name = go.name;
        return name.EndsWith("(Clone)") ? name.Substring(0, name.Length - "(Clone)".Length) : name;
    }

    // A phone sends the app to the background and brings it back that many real seconds later: no frame
    // runs meanwhile, and the wall clock the code reads (DateTime) moves on by them.
    public static void Pause(float seconds)
    {
        Engine.SendToAll("OnApplicationPause", true);
        System.Threading.Thread.Sleep(TimeSpan.FromSeconds(seconds));
        Engine.SendToAll("OnApplicationPause", false);
        Step();
    }

    // A phone sends the app to the background, then closes it: the game saves on the pause, and the
    // engine writes PlayerPrefs to its file when the application quits, as Unity does.
    public static void Quit()
    {
        Engine.SendToAll("OnApplicationPause", true);
        Engine.SendToAll("OnApplicationQuit", null);
        PlayerPrefs.Save();
    }
}
