/// <summary>
/// Options passed when opening a window: reset and back-sequence flags, saved view state in
/// contextData, and navigation switches, all defaulting to off except executeNavLogic.
/// </summary>
public class ShowWindowData
{
    /// <summary>
    /// It do not work right now.
    /// </summary>
    public bool forceResetWindow = false;

    /// <summary>
    /// Forcely discard backSeqData saved in _currentWindow
    /// </summary>
    public bool forceClearBackSeqData = false;

    /// <summary>
    /// record the current window view status
    /// </summary>
    public BaseWindowContextData contextData = null;

    public bool checkNavigation = false;

    public bool ignoreAddNavData = false;

    /// <summary>
    /// when open Navigation, change the button image and navigate.
    /// </summary>
    public bool executeNavLogic = true;
}
