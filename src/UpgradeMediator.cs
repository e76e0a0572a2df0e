/*
 * Runs the upgrade window as a PureMVC mediator with three tabs, upgrade, diamond and angel, that
 * share one grid and scroll view. OnRegister opens the window, collects its child objects, wires
 * the close and tab buttons, builds the three panel views and then shows the tab named by
 * openSource. openSource is both the current tab and the guard that stops a tab from redrawing
 * when its button is clicked again. Notifications refresh the upgrade rows when money changes,
 * redraw the diamond panel, when its tab shows, when the product list changes and pass angel
 * purchase confirmations on.
 * Closing may go on to open a props animation window and a daily offer window.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;
using PureMVC.Patterns;

/// <summary>
///  升级窗口
/// </summary>
public class UpgradeMediator : WindowMediator
{
    private const string NAME = "UpgradeMediator";
    //升级窗口的来源
    public enum OpenUpgradeSource
    {
        Upgrade,
        Diamond,
        Angel
    }
    /// <summary>
    /// Starts as Upgrade, so InitGrid opens the upgrade tab first; the tab methods return early
    /// when openSource already matches the tab.
    /// </summary>
    private OpenUpgradeSource openSource = OpenUpgradeSource.Upgrade;

    private GameObject _MonoView;
    private GameObject _PropsSelectedBG;
    private GameObject _DiamondSelectedBG;
    private GameObject _AngelSelectedBG;
    private Dictionary<string, GameObject> allObjects;
    private UIGrid _UiGrid;
    private UIScrollView _UiScrollview;
    //绑定三个升级面板
    private UpgradePanelView upgradePanel;
    private UpgradeAngelPanelView angelPanelView;
    private UpgradeDiamondPanelView diamondPanelView;
    // 道具面板第一次显示时为true，防止二次点击道具面板时重新刷新
    private bool isFirstShowProps = true;

    public UpgradeMediator() : base(NAME)
    {
    }

    public override void OnRegister()
    {
        // The window is shown first because every later lookup reads child objects collected from
        // it.
        var win = ShowCommonWindow(WindowID.WindowID_Upgrade, "upgradePanel");
        _MonoView = win.gameObject;
        ViewComponent = _MonoView;
        allObjects = GameUIUtils.CollectAllGameObjects(_MonoView);

        InitControl();
        InitGrid();
    }

    private void InitControl()
    {
        _UiGrid = allObjects["Grid"].GetComponent<UIGrid>();
        _UiScrollview = allObjects["ScrollView"].GetComponent<UIScrollView>();
        InitPanel();
        GameObject closeObj = allObjects["close"];
        UIEventListener.Get(closeObj).onClick = CloseWindows;

        GameObject propsObj = allObjects["prop_button"];
        UIEventListener.Get(propsObj).onClick = ChoeseUpgradePanel;

        GameObject diamondObj = allObjects["diamond_button"];
        UIEventListener.Get(diamondObj).onClick = ChoseDiamondPanel;

        GameObject angelObj = allObjects["angel_button"];
        UIEventListener.Get(angelObj).onClick = ChoseAngelPanel;

        _PropsSelectedBG = allObjects["props_selected_bg"];
        _DiamondSelectedBG = allObjects["diamond_selected_bg"];
        _AngelSelectedBG = allObjects["angel_selected_bg"];
    }

    //初始化道具、钻石、天使三个面板
    private void InitPanel()
    {
        // All three panels get the same grid and scroll view, so whichever tab was shown last
        // decides what the grid holds.
        upgradePanel = new UpgradePanelView(_UiGrid, _UiScrollview);
        angelPanelView = new UpgradeAngelPanelView(_UiGrid, _UiScrollview);
        diamondPanelView = new UpgradeDiamondPanelView(_UiGrid, _UiScrollview);
    }

    private void InitGrid()
    {
        //初始化时打开时，根据入口显示不同面板
        switch (openSource)
        {
            case OpenUpgradeSource.Upgrade:
                {
                    // Null marks a call that does not come from a click, so no button sound plays.
                    ChoeseUpgradePanel(null);
                    break;
                }
            case OpenUpgradeSource.Diamond:
                {
                    ChoseDiamondPanel(null);
                    break;
                }
            case OpenUpgradeSource.Angel:
                {
                    ChoseAngelPanel(null);
                    break;
                }
        }

    }
    // 选择钻石栏
    private void ChoseDiamondPanel(GameObject obj)
    {
        if (openSource == OpenUpgradeSource.Diamond)
            return;
        if (obj != null)
            Singleton<SoundManager>.Instance.playButtonClip();
        openSource = OpenUpgradeSource.Diamond;
        SetSelectedItem(openSource);
        diamondPanelView.ShowDiamondPanel();
    }
    // 选择道具栏
    private void ChoeseUpgradePanel(GameObject obj)
    {
        // openSource already starts as Upgrade, so without isFirstShowProps the very first call
        // from InitGrid would return here and the upgrade tab would never be drawn.
        if (!isFirstShowProps && openSource == OpenUpgradeSource.Upgrade)
            return;
        if (obj != null)
            Singleton<SoundManager>.Instance.playButtonClip();
        if (isFirstShowProps == true)
            isFirstShowProps = false;
        openSource = OpenUpgradeSource.Upgrade;
        SetSelectedItem(openSource);
        upgradePanel.ShowUpgradePanel();

    }
    // 选择天使栏
    private void ChoseAngelPanel(GameObject obj)
    {
        if (openSource == OpenUpgradeSource.Angel)
            return;
        if (obj != null)
            Singleton<SoundManager>.Instance.playButtonClip();
        openSource = OpenUpgradeSource.Angel;
        SetSelectedItem(openSource);
        angelPanelView.ShowAngelPanel();
    }

    /// <summary>
    /// Exactly one highlight background is left active, the one for the chosen tab.
    /// </summary>
    private void SetSelectedItem(OpenUpgradeSource currentSource)
    {
        switch (currentSource)
        {
            case OpenUpgradeSource.Angel:
                _PropsSelectedBG.SetActive(false);
                _DiamondSelectedBG.SetActive(false);
                _AngelSelectedBG.SetActive(true);
                break;
            case OpenUpgradeSource.Diamond:
                _PropsSelectedBG.SetActive(false);
                _DiamondSelectedBG.SetActive(true);
                _AngelSelectedBG.SetActive(false);
                break;
            case OpenUpgradeSource.Upgrade:
                _PropsSelectedBG.SetActive(true);
                _DiamondSelectedBG.SetActive(false);
                _AngelSelectedBG.SetActive(false);
                break;
        }
    }

    public override IEnumerable<string> ListNotificationInterests
    {
        get
        {
            // Only these three notifications reach HandleNotification; each needs the panels that
            // OnRegister created.
            return new List<string>(new[]
            {
                "cmd_money_changed", "cmd_update_product_list", "cmd_confirm_to_buy_upgrade"
            });
        }
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "cmd_money_changed":
            {
                // Only the visible upgrade tab is refreshed; UpgradeItem sends cmd_money_changed
                // after a money purchase.
                if (openSource == OpenUpgradeSource.Upgrade)
                {
                    upgradePanel.UpdateAllItem();
                }
                break;
            }
            case "cmd_update_product_list":
            {
                if (openSource == OpenUpgradeSource.Diamond)
                {
                    diamondPanelView.ShowDiamondPanel();
                }
                break;
            }
            case "cmd_confirm_to_buy_upgrade":
            {
                // The notification body is passed on to the angel panel as a string.
                angelPanelView.ConfrimToBuyItem(notification.Body.ToString());
                break;
            }
        }
    }

    /// <summary>
    /// Closes the window first; then, if the diamond panel's helper holds worn props, the animation
    /// window is opened unless it is already open, and the props list is sent to it.
    /// </summary>
    private void CloseWindows(GameObject obj)
    {
        Singleton<SoundManager>.Instance.playButtonClip();

        CloseUpgradeWindow();
        // 关闭窗口时显示购买道具后的动画
        if (diamondPanelView.buyPropsHelper.WearPropsList.Count > 0)
        {
            if (!GameUIUtils.IsShowWindow(WindowID.WindowID_PropsAnim))
            {
                GameUIUtils.OnShowWindow(WindowID.WindowID_PropsAnim);
            }
            Facade.Instance.SendNotification("cmd_show_props_animation", diamondPanelView.buyPropsHelper.WearPropsList);
        }
    }

    private void CloseUpgradeWindow()
    {
        GameUIUtils.OnCloseWindow(WindowID.WindowID_Upgrade);

        DailyBuyProxy dailyBuyProxy = Facade.Instance.RetrieveProxy("DailyBuyProxy") as DailyBuyProxy;
        // The daily offer opens only when the diamond panel flags it, the proxy allows the
        // NoAction type and the window isn't already showing; its model is updated before it
        // opens.
        if (diamondPanelView.shouldShowDailyOffer == true &&
            dailyBuyProxy.ShouldShowDailyBuyMediator(DailyBuyProxy.ShowDailyBuyType.NoAction)
            && !GameUIUtils.IsShowWindow(WindowID.WindowID_Daily_Buy))
        {
            dailyBuyProxy.UpdateNoActionModel();
            GameUIUtils.OnShowWindow(WindowID.WindowID_Daily_Buy);
        }
    }
}
