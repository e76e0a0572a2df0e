/*
 * PureMVC mediator for the managers window. On register it shows the window, collects its child
 * objects by name, reads the manager list from ManagerProxy, styles the backgrounds per level and
 * fills the grid with one ManagerItem per view model. Rows are stored by their ID string in
 * managerItemDic, and HandleNotification uses that map to send affordability changes and confirmed
 * angel purchases to the right row.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;

public class ManagerMediator : WindowMediator
{
    private const string NAME = "ManagerMediator";
    private GameObject _MonoView;

    private const string ATLAS_LEVEL_PATH = "bg_icon/L{0}_{1}";
    private const string ATLAS_ICON_LEVEL_PATH = "Level_{0}/{1}";

    Dictionary<string, GameObject> allObjects;
    private UIGrid managerGrid;
    private UIScrollView managerScrollView;
    private List<ManagerViewModel> manageModelList;
    private Dictionary<string, GameObject> managerItemDic;

    /// <summary>
    /// A field initializer, so it holds the level that was current when the mediator was
    /// constructed.
    /// </summary>
    private int currentLevel = LevelManager.Instance.GetCurrentLevel();

    public ManagerMediator() : base(NAME)
    {
    }

    public override void OnRegister()
    {
        var bridgeView = ShowCommonWindow(WindowID.WindowID_Manager, "managerPanel");
        _MonoView = bridgeView.gameObject;
        ViewComponent = _MonoView;
        allObjects = GameUIUtils.CollectAllGameObjects(_MonoView);
        
        // The order matters: InitControl finds the grid and scroll view, and InitData creates the
        // dictionary that InitGrid fills.
        InitData();
        InitControl();
        InitGrid();
    }
    private void InitData()
    {
        var proxyManager = PureMVC.Patterns.Facade.Instance.RetrieveProxy("ManagerProxy") as ManagerProxy;
        manageModelList = proxyManager.ManagerViewList;
        managerItemDic = new Dictionary<string, GameObject>();
    }

    private void InitControl()
    {
        // These lookups throw if the window prefab lacks any of the named children.
        managerGrid = allObjects["Grid"].GetComponent<UIGrid>();
        managerScrollView = allObjects["ScrollView"].GetComponent<UIScrollView>();
        GameObject closeButton = allObjects["close"];
        UIEventListener.Get(closeButton).onClick = CloseWindows;

        UISprite managerBgSprite = allObjects["manager_bg"].GetComponent<UISprite>();
        ResourceHelper.Instance.SetSpriteByLevel(ref managerBgSprite, "Managers_bg");

        UISprite upgrateBgSprite = allObjects["upgrate_bg1"].GetComponent<UISprite>();
        ResourceHelper.Instance.SetSpriteByLevel(ref upgrateBgSprite, "Managers_bg2");

        UISprite upgrateBgSprite2 = allObjects["upgrate_bg2"].GetComponent<UISprite>();
        ResourceHelper.Instance.SetSpriteByLevel(ref upgrateBgSprite2, "Managers_bg3");
    }

    /// <summary>
    /// initialize item grid
    /// </summary>
    private void InitGrid()
    {
        foreach (ManagerViewModel viewModel in manageModelList)
        {
            // Each row is a new copy of the "item/manager_item" prefab, added as a child of the
            // grid.
            GameObject item = NGUITools.AddChild(managerGrid.gameObject, ResourceUtils.LoadPrefabs("item/manager_item", false));
            // Naming the row by its ID gives the dictionary key that notification bodies are
            // matched against through ToString, e.g. ID 7 becomes key "7".
            item.name = viewModel.ID.ToString();
            item.GetComponent<ManagerItem>().Init(viewModel);
            // If the list holds duplicate IDs, Add throws.
            managerItemDic.Add(item.name, item);
        }
        // The scroll view is reset and the grid repositioned once, after every row exists.
        managerScrollView.ResetPosition();
        managerGrid.Reposition();
    }

    public override IEnumerable<string> ListNotificationInterests
    {
        get
        {
            return new List<string>
            {
                "cmd_manager_afford_state_change",
                "cmd_confirm_to_buy_manager",
            };
        }
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "cmd_manager_afford_state_change":
                string itemId = notification.Body.ToString();
                // Rows destroyed by a purchase stay in the dictionary; Unity's null comparison on
                // a destroyed GameObject lets this check skip them.
                if (managerItemDic.ContainsKey(itemId)&&managerItemDic[itemId]!=null)
                {
                    // Passing true toggles the row's IsAfford before its button is redrawn.
                    managerItemDic[itemId].GetComponent<ManagerItem>().UpdateManagerLockState(true);
                }
                break;
            case "cmd_confirm_to_buy_manager":
                string ownItemId = notification.Body.ToString();
                if (managerItemDic.ContainsKey(ownItemId))
                {
                    // Finishes an angel hire for the row whose ID matches the notification body.
                    managerItemDic[ownItemId].GetComponent<ManagerItem>().HandelBuyAngel();
                }
                break;
        }
    }

    void CloseWindows(GameObject obj)
    {
        SoundManager.Instance.playButtonClip();
        Close();
    }

    void Close()
    {
        GameUIUtils.OnCloseWindow(WindowID.WindowID_Manager);
    }
}
