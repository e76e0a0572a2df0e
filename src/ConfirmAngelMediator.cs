/*
 * Yes/No dialog that confirms a purchase. The window opens on registration. A
 * CMD_BUY_ANGEL_MANAGER or CMD_BUY_ANGEL_UPGRADE notification records the item index and which
 * path is pending. Yes forwards that index as the matching confirm notification, then closes; No
 * and the back control only close. Both close paths play a sound and log a "display_angel_hint"
 * click event. If Yes is clicked before either notification arrives, currentType is still 0, which
 * matches no enum member, so Yes only closes and logs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;

public class ConfirmAngelMediator : WindowMediator {

    public const string NAME = "ConfirmAngelMediator";
    private GameObject _MonoView;
    private Dictionary<string, GameObject> allObjects;
    private int currentIndex;
    private AngelBuyFrom currentType;
    /// <summary>
    /// Members start at 1, so the field's default of 0 means no purchase is pending.
    /// </summary>
    private enum AngelBuyFrom
    {
        Manager = 1,
        Upgrade = 2,
    }
    public ConfirmAngelMediator()
        : base(ConfirmAngelMediator.NAME)
    { }

    public override void OnRegister()
    {
        WindowBridgeView winBridgeView = ShowCommonWindow(WindowID.WindowID_ConfirmAngel, "confrimAngelPanel");
        _MonoView = winBridgeView.gameObject;
        ViewComponent = _MonoView;

        // Buttons are looked up by name in this map, so the panel must contain yes_button,
        // no_button and backwards.
        allObjects = GameUIUtils.CollectAllGameObjects(_MonoView);
        InitControl();
    }

    private void InitControl()
    {
        GameObject yesButton = allObjects["yes_button"];
        UIEventListener.Get(yesButton).onClick = ClickYes;

        GameObject noButton = allObjects["no_button"];
        UIEventListener.Get(noButton).onClick = ClickClose;

        GameObject backwards = allObjects["backwards"];
        UIEventListener.Get(backwards).onClick = ClickClose;
    }

    public override IEnumerable<string> ListNotificationInterests
    {
        get
        {
            return new List<string>() { 
                NotifyConst.CMD_BUY_ANGEL_MANAGER,
                NotifyConst.CMD_BUY_ANGEL_UPGRADE,
            };
        }
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case NotifyConst.CMD_BUY_ANGEL_MANAGER:
                // Body must be a boxed int; any other type throws InvalidCastException at this
                // cast.
                currentIndex = (int)notification.Body;
                currentType = AngelBuyFrom.Manager;
                break;
            case NotifyConst.CMD_BUY_ANGEL_UPGRADE:
                currentIndex = (int)notification.Body;
                currentType = AngelBuyFrom.Upgrade;
                break;
        }
    }

    private void ClickYes(GameObject obj)
    {
        switch (currentType)
        {
            case AngelBuyFrom.Manager:
                Singleton<SoundManager>.Instance.playShopClip();
                Facade.Instance.SendNotification(NotifyConst.CMD_CONFIRM_TO_BUY_MANAGER, currentIndex);
                break;
            case AngelBuyFrom.Upgrade:
                Singleton<SoundManager>.Instance.playShopClip();
                Facade.Instance.SendNotification(NotifyConst.CMD_CONFIRM_TO_BUY_UPGRADE, currentIndex);
                break;

        }
        // Closes and logs "yes" whatever currentType holds, including when no purchase was
        // pending.
        CloseWindow();

        Singleton<EventLogger>.Instance.LogEventByMap("display_angel_hint", "click", "yes");
    }

    private void ClickClose(GameObject obj)
    {
        Singleton<SoundManager>.Instance.playButtonClip();
        CloseWindow();

        Singleton<EventLogger>.Instance.LogEventByMap("display_angel_hint", "click", "no");
    }

    private void CloseWindow()
    {
        GameUIUtils.OnCloseWindow(WindowID.WindowID_ConfirmAngel);
    }

}
