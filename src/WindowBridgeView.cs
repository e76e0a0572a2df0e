/*
 * A window component that copies its inspector-set id, type, show, navigation and collider modes
 * into the UI manager's window data. It forwards ShowWindow to the WindowMediator that
 * ShowCommonWindow binds to it.
 */
using UnityEngine;

public class WindowBridgeView : UIWindowBase
{
    [SerializeField]
    private WindowID _WindowID;
    [SerializeField]
    private UIWindowType _WindowType;
    [SerializeField]
    private UIWindowShowMode _ShowMode;
    [SerializeField]
    private UIWindowNavigationMode _NavigationMode;
    [SerializeField]
    private UIWindowColliderMode _ColliderMode;

    protected WindowMediator _Mediator;

    public void BindMediator(WindowMediator mediator)
    {
        _Mediator = mediator;
    }

    protected override void SetWindowId()
    {
        this.ID = this._WindowID;
    }

    /// <summary>
    /// The core data is initialised twice here, since the override calls base again, and each pass
    /// rewrites windowData from the serialized fields.
    /// </summary>
    public override void InitWindowOnAwake()
    {
        base.InitWindowCoreData();
        this.InitWindowCoreData();
    }

    protected override void InitWindowCoreData()
    {
        base.InitWindowCoreData();
        this.windowData.windowType = this._WindowType;
        this.windowData.showMode = this._ShowMode;
        this.windowData.navigationMode = this._NavigationMode;
        this.windowData.colliderMode = this._ColliderMode;
    }

    public override void ShowWindow(BaseWindowContextData levelContextData)
    {
        // BindMediator must run first; ShowCommonWindow binds the mediator between preparing the
        // window and showing it.
        _Mediator.OnShowWindow();
    }
}
