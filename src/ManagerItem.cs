/*
 * One row of the managers list: it shows a manager's icon, name, description and price, and lets
 * the player hire that manager with money or angels. Init must be called first; it stores the view
 * model, fetches ManagerProxy and builds the view, and the row's parent must carry a UIGrid.
 * UpdateManagerLockState enables the hire button only when the manager is affordable and its
 * property is unlocked. ClickItem repeats that check, pays, removes and destroys the row, then
 * sends notifications that depend on the manager type. Angel hires that would use more than a
 * quarter of the angels open a confirmation window instead, and ManagerMediator can later call
 * HandelBuyAngel on this row.
 */
using UnityEngine;


public class ManagerItem : MonoBehaviour
{
    [SerializeField]
    private UISprite _IconSprite;
    [SerializeField]
    private UISprite _SymbolSprite;
    [SerializeField]
    private UILabel _NameLabel;
    [SerializeField]
    private UILabel _ContentLabel;
    [SerializeField]
    private UILabel _MoneyLabel;
    [SerializeField]
    private UISprite _LockedSprite;
    [SerializeField]
    private UISprite _BgSprite;
    [SerializeField]
    private UILabel _HireLabel;

    /// <summary>
    /// UpdateManagerLockState writes IsAfford on this model, and the click handler reads it back.
    /// </summary>
    private ManagerViewModel managerViewModel;

    private UIGrid _ParentGrid;

    private ManagerProxy managerProxy;
    public void Init(ManagerViewModel viewModel)
    {
        managerViewModel = viewModel;
        managerProxy = PureMVC.Patterns.Facade.Instance.RetrieveProxy("ManagerProxy") as ManagerProxy;
        InitView();
    }

    void InitView()
    {
        // The parent UIGrid is cached so the row can remove itself from the grid after a purchase.
        _ParentGrid = gameObject.transform.parent.GetComponent<UIGrid>();
        ResourceHelper.Instance.SetSpriteByLevel(ref _BgSprite, "manager_item");
        // Outside event levels, ids above 10 take the fixed level-1 path instead of the
        // level-specific lookup, e.g. id 12 gives "Level_1/group_512".
        if (!LevelManager.Instance.IsLevelEvent() && managerViewModel.ID > 10)
        {
            _IconSprite.spriteName = "Level_1/group_5" + managerViewModel.ID;
        }
        else
        {
            ResourceHelper.Instance.SetSpriteByLevel(ref _IconSprite, "group_5" + managerViewModel.ID);
        }

        ResourceHelper.Instance.SetSpriteByLevel(ref _SymbolSprite, "group_" + managerViewModel.BusinessId);

        _NameLabel.text = managerViewModel.Name.ToString();
        _ContentLabel.text = managerViewModel.Description;
        // Only the USD and Angel price types write the money label; any other type keeps the
        // prefab's text.
        if(managerViewModel.PrizeType==(int)ManagerModel.PriceType.USD)
        {
            _MoneyLabel.text = (managerViewModel.Price).ToIntegerString();
        }
        else if(managerViewModel.PrizeType == (int)ManagerModel.PriceType.Angel)
        {
            _MoneyLabel.text = (managerViewModel.Price).ToIntegerString()+" Angels";
        }

        // Event levels colour the name and description from the event decoration, with black as
        // the fallback when there is none.
        if (LevelManager.Instance.GetCurrentLevel() == LevelManager.LevelId.level_event)
        {
            var decoration = AdventureEventManager.Instance.CurrentEventDecorationModel;

            _NameLabel.color = GameUIUtils.GetColorFromString(decoration != null ? decoration.manager_text_color : "#000000");
            _ContentLabel.color= GameUIUtils.GetColorFromString(decoration != null ? decoration.manager_text_color : "#000000");
        }
        UIEventListener.Get(_LockedSprite.gameObject).onClick = ClickItem;
        UpdateManagerLockState(false);
    }

    /// <summary>
    /// A true argument toggles IsAfford rather than setting it, so two change notifications in a
    /// row bring it back to its first value.
    /// </summary>
    public void UpdateManagerLockState(bool isStateChange)
    {
        if (isStateChange)
        {
            managerViewModel.IsAfford = !managerViewModel.IsAfford;
        }
        if (managerViewModel.IsAfford&&managerViewModel.IsPropertyUnlocked)
        {
            // Every time this branch runs, the id is recorded in the proxy, including the first
            // call from InitView.
            managerProxy.AddHasWatchedId(managerViewModel.ID);
            ResourceHelper.Instance.SetSpriteByLevel(ref _LockedSprite, "hire_button_blue");
            _LockedSprite.GetComponent<UIButton>().enabled = true;
            HireLabelColor();
        }
        else
        {
            ResourceHelper.Instance.SetSpriteByLevel(ref _LockedSprite, "hire_button_gray");
            _LockedSprite.GetComponent<UIButton>().enabled = false;
            // The disabled button gets grey text; the enabled colour depends on the level and is
            // chosen in HireLabelColor.
            _HireLabel.color = new Color32(70, 70, 70, 255);
        }
    }

    private void HireLabelColor()
    {
        // Levels not listed below keep the label colour they already have.
        int level = LevelManager.Instance.GetCurrentLevel();
        if (level == LevelManager.LevelId.level_1)
        {
            _HireLabel.color = new Color32(0, 80, 113, 255);
        }
        else if (level == LevelManager.LevelId.level_2)
        {
            _HireLabel.color = new Color32(33, 91, 0, 255);
        }
        else if (level == LevelManager.LevelId.level_3)
        {
            _HireLabel.color = new Color32(25, 67, 99, 255);
        }
        else if (level== LevelManager.LevelId.level_event)
        {
            var decoration = AdventureEventManager.Instance.CurrentEventDecorationModel;
            _HireLabel.color = GameUIUtils.GetColorFromString(decoration != null ? decoration.manager_hire_color : "#000000");
        }
    }

    void ClickItem(GameObject obj)
    {
        // The click listener is attached no matter what the button state is, so the enable
        // condition is checked again here.
        if (!(managerViewModel.IsAfford&&managerViewModel.IsPropertyUnlocked))
        {
            return;
        }

        if(managerViewModel.PrizeType== (int)ManagerModel.PriceType.USD)
        {
            SoundManager.Instance.playShopClip();
            // This deducts money with no balance check; the IsAfford flag tested above is the only
            // gate.
            UserDataManager.Instance.MinusUserMoney(managerViewModel.Price);
            PureMVC.Patterns.Facade.Instance.SendNotification("cmd_money_changed");

            EventLogger.Instance.LogEventByMap("buy_manager_maps", 
                "action", 
                "manager_" + managerViewModel.ID.ToString());

            // The row leaves the grid and is destroyed first, but this method keeps running and
            // uses the cached view model and grid.
            _ParentGrid.RemoveChild(gameObject.transform);
            NGUITools.Destroy(gameObject);
            HandleManagerType();

            PureMVC.Patterns.Facade.Instance.SendNotification("cmd_add_manager_record_list",managerViewModel.ID);
        }
        else if (managerViewModel.PrizeType == (int)ManagerModel.PriceType.Angel)
        {
            var totalAngel = UserDataManager.Instance.GetClaimedAngleNum();
            // An angel hire does nothing unless the claimed angel total is bigger than the price.
            if (totalAngel.isBiggerThan(managerViewModel.Price))
            {
                BigNumber ConfirmPrice = new BigNumber();
                // If price × 4 exceeds the total, confirmation is needed: price 30 with 100 angels
                // gives 120 > 100, so the confirm window opens; price 20 gives 80, so the hire
                // goes through at once.
                ConfirmPrice.set(managerViewModel.Price).Times(4d);
                if (ConfirmPrice.isBiggerThan(totalAngel))
                {
                    SoundManager.Instance.playButtonClip();
                    GameUIUtils.OnShowWindow(WindowID.WindowID_ConfirmAngel);
                    // Only the id is sent with the confirm request; no angels are deducted on this
                    // path.
                    PureMVC.Patterns.Facade.Instance.SendNotification("cmd_buy_angel_manager", this.managerViewModel.ID);
                }
                else
                {
                    SoundManager.Instance.playShopClip();
                    HandelBuyAngel();
                }
            }  
        }
        ManagerProxy proxy = PureMVC.Patterns.Facade.Instance.RetrieveProxy("ManagerProxy") as ManagerProxy;
        // The first-buy record and its log entry run after both branches, even when this click
        // bought nothing, such as an angel price with too few angels.
        if (!proxy.ManagerIsFirstBuyList.Contains(managerViewModel.ID))
        {
            proxy.AddManagerIsFirstBuyId(managerViewModel.ID);
            EventLogger.Instance.LogEventByMap("buy_manager_maps",
            "action",
            "manager_" + managerViewModel.ID.ToString());
        }
        // Lays out the remaining rows again; after a purchase, this row has already been removed
        // from the grid.
        _ParentGrid.ResetPosition(_ParentGrid.GetChildList());
    }

    private void HandleManagerType()
    {
        // Manager types not listed here send no extra notification.
        switch (managerViewModel.Type)
        {
            case (int)ManagerModel.ManagerType.Cheaper:
                PureMVC.Patterns.Facade.Instance.SendNotification("cmd_buy_cheaper_manager", managerViewModel);
                break;
            case (int)ManagerModel.ManagerType.AutoRun:
                PureMVC.Patterns.Facade.Instance.SendNotification("cmd_update_auto_run", managerViewModel.BusinessId);
                break;
            case (int)ManagerModel.ManagerType.BothCheaperAndSecond:
                PureMVC.Patterns.Facade.Instance.SendNotification("cmd_cheaper_and_second_manager", managerViewModel);
                break;
        }
    }

    /// <summary>
    /// Deducts the price in angels without checking the balance again; ClickItem calls it for hires
    /// below the quarter threshold, and ManagerMediator calls it on "cmd_confirm_to_buy_manager".
    /// </summary>
    public void HandelBuyAngel()
    {
        UserDataManager.Instance.MinusClaimedAngel(managerViewModel.Price);
        _ParentGrid.RemoveChild(gameObject.transform);
        NGUITools.Destroy(gameObject);
        HandleManagerType();
        PureMVC.Patterns.Facade.Instance.SendNotification("cmd_add_manager_record_list", managerViewModel.ID);
    }
}
