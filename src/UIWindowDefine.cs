/*
 * How a window behaves, set per window prefab on its WindowBridgeView (_WindowType, _ShowMode,
 * _NavigationMode, _ColliderMode) and copied into its WindowCoreData when it wakes.
 */

/// <summary>
/// What kind of window: a normal screen or a pop-up over the screen.
/// </summary>
public enum UIWindowType
{
    Normal,
    PopUp,
}

/// <summary>
/// What showing the window does to the other windows.
/// </summary>
public enum UIWindowShowMode
{
    DoNothing,
}

/// <summary>
/// Whether the window takes part in back navigation.
/// </summary>
public enum UIWindowNavigationMode
{
    IgnoreNavigation,
}

/// <summary>
/// What stops taps from reaching the windows under this one.
/// </summary>
public enum UIWindowColliderMode
{
    None,
}
