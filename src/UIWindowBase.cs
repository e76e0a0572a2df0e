/*
 * Base of every window: the script on a window prefab's root (WindowBridgeView). Its id and core
 * data are set when it wakes; UICenterMasterManager loads, shows, hides and closes it.
 */
using UnityEngine;

/// <summary>
/// A window's classification, read by UICenterMasterManager (pop-ups, clearing by type).
/// </summary>
public class WindowCoreData
{
    public UIWindowType windowType = UIWindowType.Normal;
    public UIWindowShowMode showMode = UIWindowShowMode.DoNothing;
    public UIWindowNavigationMode navigationMode = UIWindowNavigationMode.IgnoreNavigation;
    public UIWindowColliderMode colliderMode = UIWindowColliderMode.None;
}

public abstract class UIWindowBase : MonoBehaviour
{
    private WindowID windowID;

    [System.NonSerialized]
    public WindowCoreData windowData;

    public WindowID ID
    {
        get
        {
            return windowID;
        }
        set
        {
            windowID = value;
        }
    }

    protected virtual void Awake()
    {
        SetWindowId();
        InitWindowOnAwake();
    }

    /// <summary>
    /// Sets ID; a window sets its own.
    /// </summary>
    protected virtual void SetWindowId()
    {
    }

    public virtual void InitWindowOnAwake()
    {
    }

    /// <summary>
    /// Creates windowData if there is none yet; a window fills it in.
    /// </summary>
    protected virtual void InitWindowCoreData()
    {
        if (windowData == null)
        {
            windowData = new WindowCoreData();
        }
    }

    /// <summary>
    /// Called by UICenterMasterManager.RealShowWindow once the window is active.
    /// </summary>
    public virtual void ShowWindow(BaseWindowContextData contextData)
    {
    }
}
