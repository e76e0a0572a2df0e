/*
 * Keeps the game's windows. WindowMediator.ShowCommonWindow opens one in two steps:
 * ReadyToShowBaseWindow loads the window's prefab from Resources/Prefabs/UI/Common/<prefabPath> (guide
 * windows pass "Guide/<name>") and puts a copy under the NGUI root, or returns the copy already
 * loaded for that id; RealShowWindow then switches it on and shows it. Windows are kept by the id
 * they were opened with. A hidden window stays loaded and is shown again by the next open of its id;
 * a closed one is destroyed and forgotten.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UICenterMasterManager : Singleton<UICenterMasterManager>
{
    /// <summary>
    /// The NGUI root object the windows are put under.
    /// </summary>
    private const string UI_ROOT_NAME = "UI Root";

    /// <summary>
    /// Every loaded window, shown or hidden.
    /// </summary>
    private Dictionary<WindowID, UIWindowBase> mAllWindows = new Dictionary<WindowID, UIWindowBase>();

    /// <summary>
    /// The ids of the shown windows, in the order they were shown.
    /// </summary>
    private List<WindowID> mShownWindows = new List<WindowID>();

    /// <summary>
    /// The shown windows, normal ones under pop-ups, each kind in the order they were shown (the last
    /// is the topmost).
    /// </summary>
    public List<UIWindowBase> ShownWindows
    {
        get
        {
            Forget();
            List<UIWindowBase> windows = new List<UIWindowBase>();
            foreach (WindowID id in mShownWindows)
            {
                windows.Add(mAllWindows[id]);
            }
            return windows.OrderBy(w => w.windowData.windowType).ToList();
        }
    }

    /// <summary>
    /// Loads the window's prefab and puts a copy of it under the NGUI root, or returns the window
    /// already loaded for this id. The window is not shown yet: see RealShowWindow.
    /// </summary>
    public UIWindowBase ReadyToShowBaseWindow(WindowID id, string prefabPath, BaseWindowContextData contextData)
    {
        UIWindowBase baseWindow = GetGameWindow(id);
        if (baseWindow != null)
        {
            return baseWindow;
        }

        string path = UIResourceDefine.UIPrefabPath + UIResourceDefine.CommonPath + "/" + prefabPath;
        GameObject prefab = Resources.Load<GameObject>(path);
        if (prefab == null)
        {
            Debug.LogError("UICenterMasterManager: no window prefab at Resources/" + path + " for " + id);
            return null;
        }

        GameObject uiRoot = GameObject.Find(UI_ROOT_NAME);
        GameObject windowObject = NGUITools.AddChild(uiRoot, prefab);
        baseWindow = windowObject.GetComponent<UIWindowBase>();
        if (baseWindow == null)
        {
            Debug.LogError("UICenterMasterManager: window prefab " + path + " has no UIWindowBase on its root");
            GameObject.Destroy(windowObject);
            return null;
        }
        mAllWindows[id] = baseWindow;
        return baseWindow;
    }

    /// <summary>
    /// Shows a window made ready by ReadyToShowBaseWindow: switches it on, on top of the others of its kind.
    /// </summary>
    public void RealShowWindow(UIWindowBase baseWindow, WindowID id, BaseWindowContextData contextData)
    {
        if (baseWindow == null)
        {
            return;
        }
        mAllWindows[id] = baseWindow;
        mShownWindows.Remove(id);
        mShownWindows.Add(id);

        baseWindow.transform.SetAsLastSibling();
        baseWindow.gameObject.SetActive(true);
        baseWindow.ShowWindow(contextData);
    }

    /// <summary>
    /// Switches the window off; it stays loaded. onHide, if given, runs once it is hidden.
    /// </summary>
    public void HideWindow(WindowID id, Action onHide)
    {
        UIWindowBase baseWindow = GetGameWindow(id);
        mShownWindows.Remove(id);
        if (baseWindow != null)
        {
            baseWindow.gameObject.SetActive(false);
        }
        if (onHide != null)
        {
            onHide();
        }
    }

    /// <summary>
    /// Destroys the window and forgets it.
    /// </summary>
    public void CloseWindow(WindowID id)
    {
        UIWindowBase baseWindow = GetGameWindow(id);
        mAllWindows.Remove(id);
        mShownWindows.Remove(id);
        if (baseWindow != null)
        {
            GameObject.Destroy(baseWindow.gameObject);
        }
    }

    public bool IsShow(WindowID id)
    {
        Forget();
        return mShownWindows.Contains(id);
    }

    /// <summary>
    /// The loaded window of this id, shown or hidden, or null.
    /// </summary>
    public UIWindowBase GetGameWindow(WindowID id)
    {
        Forget();
        UIWindowBase baseWindow;
        mAllWindows.TryGetValue(id, out baseWindow);
        return baseWindow;
    }

    /// <summary>
    /// Closes every window.
    /// </summary>
    public void ClearAllWindow()
    {
        foreach (WindowID id in new List<WindowID>(mAllWindows.Keys))
        {
            CloseWindow(id);
        }
    }

    /// <summary>
    /// Closes every window of the given type.
    /// </summary>
    public void ClearAllWindow(UIWindowType type)
    {
        foreach (KeyValuePair<WindowID, UIWindowBase> pair in new List<KeyValuePair<WindowID, UIWindowBase>>(mAllWindows))
        {
            if (pair.Value != null && pair.Value.windowData != null && pair.Value.windowData.windowType == type)
            {
                CloseWindow(pair.Key);
            }
        }
    }

    /// <summary>
    /// Whether a pop-up window is shown.
    /// </summary>
    public bool isHasPopupWindow()
    {
        foreach (UIWindowBase baseWindow in ShownWindows)
        {
            if (baseWindow.windowData != null && baseWindow.windowData.windowType == UIWindowType.PopUp)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Forgets the windows destroyed by others (a scene's objects destroyed, the engine restarted).
    /// </summary>
    private void Forget()
    {
        foreach (KeyValuePair<WindowID, UIWindowBase> pair in new List<KeyValuePair<WindowID, UIWindowBase>>(mAllWindows))
        {
            if (pair.Value == null || pair.Value.gameObject == null)
            {
                mAllWindows.Remove(pair.Key);
                mShownWindows.Remove(pair.Key);
            }
        }
    }
}
