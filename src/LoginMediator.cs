/*
 * Runs the main product screen. OnRegister opens the login window, registers the proxies and
 * update command it needs, builds the top and bottom bars and the scrolling product grid, and sets
 * mInit last. After that, everything arrives as PureMVC notifications. "cmd_auto_fresh" also acts
 * as a clock: at most once per second it refreshes the views, saves and posts money, and checks
 * the countdown, the event end and the Facebook prompt. Grid items are created in the order of the
 * proxy's UserProductList, so an index into loginItemList and an index into that list name the
 * same product. OnRemove destroys the views and unregisters the proxies and command.
 */
using UnityEngine;

public class LoginMediator : WindowMediator
{
    public const string NAME = "LoginMediator";

    /// <summary>
    /// Window opened in OnRegister. Its GameObject becomes ViewComponent, and it hosts the
    /// coroutine that lays out the grid.
    /// </summary>
    private WindowBridgeView _BridgeView;

    //=================Time declaration=================
    private float m_lastUpdateTime;
    /// <summary>
    /// Seconds that must be exceeded, not just reached, between two refreshes in
    /// UpdateStatusForSecond.
    /// </summary>
    private const float UPADATE_INTERVAL_SCREEN = 1;

    public LoginMediator() : base(NAME) { }

    /// <summary>
    /// Maps names to GameObjects across the whole window and is filled before any Init step runs.
    /// Later methods look up fixed names such as "Grid" and "ScrollView", and a missing name throws
    /// KeyNotFoundException.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, GameObject> allObjects;
    private LoginHelper loginHelper;
    private LoginViewFactory viewFactory;

    // 倒计时标志
    private bool isProductCountOff;
    // 倒计时保存时间
    private float countOffStartTime;

    /// <summary>
    /// Never assigned here, so it keeps the int default 0. The guide notifications therefore act on
    /// loginItemList[0], and SECOND_PRODUCT_ID points them at loginItemList[1].
    /// </summary>
    private int FIRST_PRODUCT_ID;
    /// <summary>
    /// Stays false until OnRegister finishes. HandleNotification drops every notification that
    /// arrives while it is false, including any sent during setup.
    /// </summary>
    private bool mInit;
    private LoginTopView loginTopView;
    private LoginBottomView loginBottomView;
    private LoginProxy loginProxy;
    private int SECOND_PRODUCT_ID = 1;
    /// <summary>
    /// Holds one LoginItem per product, in the same order as loginProxy.UserProductList. InitGrid
    /// fills it and OnRemove destroys each entry.
    /// </summary>
    private System.Collections.Generic.List<LoginItem> loginItemList = new System.Collections.Generic.List<LoginItem>();

    public override void OnRegister()
    {
        if (LevelManager.Instance.IsLevelEvent())
        {
            Singleton<AdventureEventManager>.Instance.QueryLeaderboard();
        }
        // The window must exist before allObjects is collected from it. Every later step reads
        // objects from that dictionary.
        _BridgeView = this.ShowCommonWindow(WindowID.WindowID_Login, "main_layer");
        ViewComponent = _BridgeView.gameObject;
        GameObject ui_main_object = _BridgeView.gameObject;
        allObjects = GameUIUtils.CollectAllGameObjects(ui_main_object);

        // 代理加载
        RegisterProxy();
        // InitData retrieves the LoginProxy that RegisterProxy has just registered, so these two
        // calls cannot be swapped.
        InitData();
        Singleton<GuideManager>.Instance.Init();
        // viewFactory must be built before BindControl, because InitGrid calls
        // viewFactory._BottomPropsView.
        InitViewData();
        //按钮绑定
        BindControl();
        InitMainLayer();
        loginHelper.ProductEventLog();
        // Set only after every view and list exists, so that notifications are handled from here
        // on.
        mInit = true;
    }

    private void RegisterProxy()
    {
        // Constructing LoginProxy copies the product list from UserDataManager. Products saved
        // after this point reach the screen only through this proxy instance.
        PureMVC.Patterns.Facade.Instance.RegisterProxy(new LoginProxy());
        PureMVC.Patterns.Facade.Instance.RegisterProxy(new ManagerProxy());
        PureMVC.Patterns.Facade.Instance.RegisterProxy(new UpgradeProxy());
        PureMVC.Patterns.Facade.Instance.RegisterProxy(new FreeBonusProxy());
        PureMVC.Patterns.Facade.Instance.RegisterProxy(new ShopProxy());
        PureMVC.Patterns.Facade.Instance.RegisterProxy(new CashExpressProxy());
        PureMVC.Patterns.Facade.Instance.RegisterProxy(new DailyBuyProxy());
        PureMVC.Patterns.Facade.Instance.RegisterProxy(new MenuProxy());
        // UpdateCommand is registered here and removed by name in OnRemove.
        UpdateCommand.RegisterCommand();
    }

    private void InitMainLayer()
    {
        GameObject ui_main_layer = allObjects["ui_main_layer"];
        // The bottom bar and the top bar are placed under ui_main_layer at fixed heights of -590
        // and 540. Each must be Init'd before notifications use it.
        GameObject ui_main_bottom_layer = NGUITools.AddChild(ui_main_layer, ResourceUtils.LoadPrefabs("Main/MainLayerBottom", false));
        ui_main_bottom_layer.SetActive(true);
        ui_main_bottom_layer.transform.localPosition = new Vector3(0, -590, 0);
        loginBottomView = ui_main_bottom_layer.GetComponent<LoginBottomView>();
        loginBottomView.Init();

        GameObject ui_main_top_layer = NGUITools.AddChild(ui_main_layer, ResourceUtils.LoadPrefabs("Main/MainLayerTop", false));
        ui_main_top_layer.SetActive(true);
        ui_main_top_layer.transform.localPosition = new Vector3(0, 540, 0);
        loginTopView = ui_main_top_layer.GetComponent<LoginTopView>();
        loginTopView.Init();
        bool isPad = Singleton<UserDataManager>.Instance.IsPadScreen();
        if (isPad)
        {
            UIPanel Panel = allObjects["widget_Panel"].GetComponent<UIPanel>();
            // On pad screens the whole widget panel is shrunk to 80 percent.
            Panel.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        }
    }

    private void InitData()
    {
        loginHelper = new LoginHelper();
        m_lastUpdateTime = Time.time;
        loginProxy = Facade.RetrieveProxy(LoginProxy.NAME) as LoginProxy;
    }

    private void InitViewData()
    {
        viewFactory = new LoginViewFactory(allObjects);
        viewFactory.Init();
    }

    /// <summary>
    /// 按钮绑定函数
    /// </summary>
    private void BindControl()
    {
        UITexture Texture = allObjects["Texture"].GetComponent<UITexture>();
        if (!LevelManager.Instance.IsLevelEvent())
        {
            // On a normal level, the background material path ends with the current level value.
            // In an event, the background comes from the event's asset bundle.
            Texture.material = ResourceUtils.LoadMeterial("Atlas/Common/Bg/main_bg_" + LevelManager.Instance.GetCurrentLevel());
        }
        else
        {
            Texture.material = Singleton<AssetBundleManager>.Instance.EventBundleModel.EventBackground;
        }
        InitGrid();
    }

    /// <summary>
    /// 初始化item列表
    /// </summary>
    private void InitGrid()
    {
        UITable Grid = allObjects["Grid"].GetComponent<UITable>();
        UIScrollView ScrollView = allObjects["ScrollView"].GetComponent<UIScrollView>();

        bool isPad = Singleton<UserDataManager>.Instance.IsPadScreen();
        if (isPad)
        {
            // On pad screens the table uses two columns with 8 by 17 padding. It is shifted by
            // minus that padding so the outer gap is cancelled. Phones use one column.
            Grid.columns = 2;
            Grid.padding.x = 8;
            Grid.padding.y = 17;
            Grid.gameObject.transform.localPosition = new Vector3(-Grid.padding.x,-Grid.padding.y
                                                             , 0);
        }
        else
        {
            Grid.columns = 1;
            Grid.padding.x = 0;
            Grid.padding.y = 17;
        }
        if (Grid)
        {
            // Empty spacer items go first. On pad, two more small spacers are added, so the
            // spacers fill two full rows of two columns before the products start.
            NGUITools.AddChild(Grid.gameObject, ResourceUtils.LoadPrefabs("item/main_item_empty", false));
            NGUITools.AddChild(Grid.gameObject, ResourceUtils.LoadPrefabs("item/main_item_empty_small", false));
            if (isPad)
            {
                NGUITools.AddChild(Grid.gameObject, ResourceUtils.LoadPrefabs("item/main_item_empty_small", false));
                NGUITools.AddChild(Grid.gameObject, ResourceUtils.LoadPrefabs("item/main_item_empty_small", false));
            }
            // Creates one item per product. Each item is named by its index, so product 0 becomes
            // "0". On pad each item is scaled to half size to fit two per row.
            for (int i = 0, length = loginProxy.UserProductList.Count; i < length; i++)
            {
                UserProductModel item = loginProxy.UserProductList[i];
                GameObject ui_main_item = NGUITools.AddChild(Grid.gameObject, ResourceUtils.LoadPrefabs("item/main_item", true));
                ui_main_item.name = i.ToString();
                ui_main_item.GetComponent<LoginItem>().Init();
                loginItemList.Add(ui_main_item.GetComponent<LoginItem>());
                if (isPad)
                {
                    ui_main_item.transform.localScale = new Vector3(0.5f, 0.5f, 1);
                }
                else
                {
                    ui_main_item.transform.localScale = new Vector3(1, 1, 1);
                }
                System.Collections.Generic.Dictionary<string, GameObject> obj_dict = GameUIUtils.CollectAllGameObjects(ui_main_item);
            }

            if (!isPad)
            {
                // Only phones get a small spacer after the products. The trailing spacers below
                // differ by layout, and on pad the first of them is scaled to 65 percent.
                NGUITools.AddChild(Grid.gameObject, ResourceUtils.LoadPrefabs("item/main_item_empty_small", false));
            }
            // The bottom props view receives the same product list, so its order matches the grid.
            viewFactory._BottomPropsView.InitBottomGrid(loginProxy.UserProductList);
            if (isPad)
            {
                NGUITools.AddChild(Grid.gameObject, ResourceUtils.LoadPrefabs("item/main_item_empty", false)).transform.localScale = new Vector3(0.65f, 0.65f, 1);
                NGUITools.AddChild(Grid.gameObject, ResourceUtils.LoadPrefabs("item/main_item_empty", false));
            }
            else
            {
                NGUITools.AddChild(Grid.gameObject, ResourceUtils.LoadPrefabs("item/main_item_empty", false));
            }
        }
        // Layout runs in a coroutine on the window so that part of it can wait a frame after the
        // children are added.
        _BridgeView.StartCoroutine(UIGridAndUIScrollViewSort());
    }

    /// <summary>
    /// 延时一帧进行网格排序、滚动视图重定向
    /// </summary>
    /// <returns></returns>
    private System.Collections.IEnumerator UIGridAndUIScrollViewSort()
    {
        allObjects["Grid"].GetComponent<UITable>().Reposition();
        allObjects["ScrollView"].GetComponent<UIScrollView>().ResetPosition();
        // ResetPosition runs a second time after one frame, so the scroll view uses the bounds of
        // the table as repositioned.
        yield return null;


        allObjects["ScrollView"].GetComponent<UIScrollView>().ResetPosition();

        yield return null;
    }

    private void UpdateBuyCountOfEveryProduct()
    {
        foreach (LoginItem item in loginItemList)
        {
            // Asks every item to recompute its unlock count. Called after the countdown starts or
            // ends and after a cheaper manager is bought.
            item.UpdateUnlockItemCount();
        }
    }

    private void ProductOne(int index)
    {
        // index addresses loginItemList directly. The null argument stands in for the click
        // sender.
        loginItemList[index].ProductOne(null);
    }

    private void BuyItem(int index, bool isUnlockItem)
    {
        // isUnlockItem chooses between the unlock-click path and the single-buy path of the same
        // item.
        if (isUnlockItem)
        {
            loginItemList[index].ClickLockItem(null);
        }
        else
        {
            loginItemList[index].ClickBuyOnce(null);
        }
    }

    private void UpdateStatusForSecond()
    {
        // Called on every "cmd_auto_fresh". For example, with m_lastUpdateTime 10.0, a call at
        // 10.9 does nothing. A call at 11.05 runs the block and stores 11.05.
        if (Time.time > m_lastUpdateTime + UPADATE_INTERVAL_SCREEN)
        {
            m_lastUpdateTime = Time.time;
            // Runs once per interval, in this order: views, unit report, countdown step, money
            // save, money post, event-end check, Facebook prompt.
            viewFactory.UpdateFacViewPerSecond();
            Singleton<UserDataManager>.Instance.ReportUnit();
            CheckCountOff();
            Singleton<UserDataManager>.Instance.SaveMoney();
            Singleton<AdventureEventManager>.Instance.PostMoneyToServer(false);
            CheckIsEventDone();
            CheckFacebookDialog();
        }
    }

    /// <summary>
    /// 检查facebook绑定弹框
    /// </summary>
    private void CheckFacebookDialog()
    {
        if (LevelManager.Instance.IsLevelEvent()
                && !string.IsNullOrEmpty(Singleton<UserDataManager>.Instance.GetUserId())
                && Singleton<CommonNativaDataManager>.Instance.IsFirstEnterEvent
          )
        {
            GameUIUtils.OnShowWindow(WindowID.WindowID_FacebookLogin);
            // Clearing IsFirstEnterEvent right after showing the window keeps the prompt from
            // reopening on the next tick.
            Singleton<CommonNativaDataManager>.Instance.IsFirstEnterEvent = false;
        }
    }

    /// <summary>
    /// 判断事件是否结束
    /// </summary>
    private void CheckIsEventDone()
    {
        // Checked once per interval. When an event level reports FinishEventActiv, the player is
        // moved to level_1, the final money is posted with true, and the reward is queried.
        if (LevelManager.Instance.IsLevelEvent() && Singleton<AdventureEventManager>.Instance.FinishEventActiv)
        {
            // 事件结束
            LevelManager.Instance.SwitchSences(LevelManager.LevelId.level_1);
            // 上传最后一次得钱数
            Singleton<AdventureEventManager>.Instance.PostMoneyToServer(true);
            // 领取奖励
            Singleton<AdventureEventManager>.Instance.QueryUserReward();
        }
    }

    /// <summary>
    ///  检查倒计时
    /// </summary>
    private void CheckCountOff()
    {
        if (isProductCountOff)
        {
            // countOffStartTime counts up one per interval call, starting from 0. Calls 1 to 60
            // show 1 to 60. The next call sees 60 and ends the countdown.
            if (countOffStartTime < 60)
            {
                countOffStartTime++;
                viewFactory._CountOffView.UpdateCountOffTime(countOffStartTime);
            }
            else
            {
                countOffStartTime = 0;
                isProductCountOff = false;
                // Ending the countdown undoes what "cmd_product_count_off" set: IsTmpCountOff is
                // cleared on every product, the items refresh, and the button hides.
                foreach (UserProductModel product in loginProxy.UserProductList)
                {
                    product.IsTmpCountOff = false;
                }
                UpdateBuyCountOfEveryProduct();
                viewFactory._CountOffView.HideCountOffBtn();
            }
        }
    }

    private void UpdateAllIndexNumber()
    {
        // Refreshes the number shown on every item. Used when the rate changes, for upgrade id 99,
        // and for the all-achievements animation.
        for (int i = 0; i < loginItemList.Count; i++)
        {
            UpdateNumber(i);
        }
    }

    private void UpdateNumber(int index)
    {
        loginItemList[index].UpdateNumber();
    }

    public override System.Collections.Generic.IEnumerable<string> ListNotificationInterests
    {
        get
        {
            // PureMVC delivers only names listed here, and each name must match a case label below
            // exactly, including the space in "cmd_show welcome".
            return new System.Collections.Generic.List<string>()
            {
                "cmd_auto_fresh",
                "cmd_buy_cheaper_manager",
                "cmd_update_auto_run",
                "cmd_show welcome",
                "cmd_diamond_changed",
                "cmd_upgrade_item",
                "cmd_after_claim",
                "cmd_show_daily_buy",
                "cmd_hide_daily_buy",
                "cmd_rate_changed",
                "cmd_avatar_show_bird",
                "cmd_hide_free_bonus_btn",
                "cmd_close_popup_icon",
                "cmd_gold_coin_changed",
                "cmd_cheaper_and_second_manager",
                "cmd_product_count_off",
                "signup_callback",
                "cmd_diamond_title_animation",
                "cmd_click_buy_rate",
                "cmd_update_gold_item_state",
                "cmd_product_state_change",
                "cmd_buy_first_product_guide",
                "cmd_second_product_guide_buy_item",
                "cmd_first_product_guide_click",
                "cmd_watch_ad_guide_show_ad",
                "cmd_product_changed",
                "cmd_show_achievement",
                "cmd_show_achievement_all"
            };
        }
    }

    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        // Notifications are ignored until OnRegister has set up the views and lists.
        if (!mInit)
        {
            return;
        }
        switch (notification.Name)
        {
            case "cmd_auto_fresh":
                // Costs are recomputed for the current buy rate on every tick. The heavier work
                // below is throttled to once per interval.
                loginProxy.UpdateCostNum();
                UpdateStatusForSecond();
                UpdateDiamondAnim();
                break;
            case "cmd_update_auto_run":
                // Body is a product ID, not a list index. UpdateItemToAuto searches for it.
                int managerId = (int)notification.Body;
                UpdateItemToAuto(managerId);
                break;
            case "cmd_buy_cheaper_manager":
                ManagerViewModel cheaperManager = (ManagerViewModel)notification.Body;
                BuyCheaperManager(cheaperManager, false);
                break;
            case "cmd_cheaper_and_second_manager":
                ManagerViewModel secondManager = (ManagerViewModel)notification.Body;
                // Same path as the cheaper manager, except the product is also flagged IsShowSec.
                BuyCheaperManager(secondManager, true);
                break;
            case "cmd_show welcome":
                // return leaves HandleNotification and skips the event-window check. It returns
                // when level 1 has had no claim yet, or when the new-event window was already
                // shown.
                OfflineUtil.IsShouldShowWelcomePanel();
                if (LevelManager.Instance.IsLevel_1() && Singleton<UserDataManager>.Instance.GetClaimTimes() == 0)
                {
                    return;
                }
                if (Singleton<CommonNativaDataManager>.Instance.HadShowNewEvent)
                {
                    return;
                }
                if (!GameUIUtils.HasPopupWindow()
                        && Singleton<AdventureEventManager>.Instance.HadNewEvent
                        && Singleton<AdventureEventManager>.Instance.BeginEventActiv
                        && !LevelManager.Instance.IsLevelEvent())
                {
                    GameUIUtils.OnShowWindow(WindowID.WindowID_EventView);
                    // The event window is shown at most once, because HadShowNewEvent stays set.
                    Singleton<CommonNativaDataManager>.Instance.HadShowNewEvent = true;
                }
                break;
            case "cmd_diamond_changed":
                loginTopView.UpdateUserDiamond();
                break;
            case "cmd_rate_changed":
                UpdateAllIndexNumber();
                break;
            case "cmd_upgrade_item":
                int upgradeId = (int)notification.Body;
                // 99 means all products and refreshes every item. Any other value is a product ID.
                // For example, ID 5 found at index 2 refreshes only item 2.
                if (upgradeId == 99)
                {
                    UpdateAllIndexNumber();
                }
                else
                {
                    for (int i = 0; i < loginProxy.UserProductList.Count; i++)
                    {
                        if (loginProxy.UserProductList[i].ID == upgradeId)
                        {
                            UpdateNumber(i);
                            break;
                        }
                    }
                }
                break;
            case "cmd_after_claim":
                GameUIUtils.OnCloseWindow(WindowID.WindowID_Login);
                GameUIUtils.OnShowWindow(WindowID.WindowID_Login);
                break;
            case "cmd_avatar_show_bird":
                if (Singleton<UserDataManager>.Instance.GetProTwtBird().isActive)
                {
                    loginTopView.ShowBird();
                }
                break;
            case "cmd_hide_free_bonus_btn":
                viewFactory._FreeBonusView.HideFreeBonusBtn();
                break;
            case "cmd_show_daily_buy":
                if (viewFactory._DailyBuyView != null)
                {
                    viewFactory._DailyBuyView.ShowDailyBuyButton();
                }
                break;
            case "cmd_diamond_title_animation":
                loginTopView.PlayDiamondAnimation();
                break;
            case "cmd_hide_daily_buy":
                if (viewFactory._DailyBuyView != null)
                {
                    viewFactory._DailyBuyView.HideDailyBuyButton();
                }
                break;
            case "cmd_gold_coin_changed":
                loginTopView.UpdateCoinLabel();
                break;
            case "cmd_close_popup_icon":
                viewFactory._DownloadRewardView.HidePopup();
                break;
            case "cmd_product_count_off":
                // Starts the countdown that CheckCountOff advances once per interval. Every
                // product is marked as temporarily counted off.
                isProductCountOff = true;
                foreach (UserProductModel product in loginProxy.UserProductList)
                {
                    product.IsTmpCountOff = true;
                }
                UpdateBuyCountOfEveryProduct();
                viewFactory._CountOffView.ShowCountOffBtn();
                break;
            case "signup_callback":
                // Fresh instances of these three proxies are registered again after sign-up.
                PureMVC.Patterns.Facade.Instance.RegisterProxy(new FreeBonusProxy());
                PureMVC.Patterns.Facade.Instance.RegisterProxy(new ShopProxy());
                PureMVC.Patterns.Facade.Instance.RegisterProxy(new DailyBuyProxy());
                break;
            case "cmd_click_buy_rate":
                loginTopView.ChangeBuyRate(null);
                break;
            case "cmd_update_gold_item_state":
                foreach (LoginItem item in loginItemList)
                {
                    item.UpdateGoldState();
                }
                break;
            case "cmd_product_state_change":
                // Body is the position sent by LoginProxy.UpdateProductState. It is also an index
                // into loginItemList.
                int statePosition = (int)notification.Body;
                loginItemList[statePosition].UpdateProductState();
                break;
            case "cmd_buy_first_product_guide":
                BuyItem(FIRST_PRODUCT_ID, false);
                break;
            case "cmd_second_product_guide_buy_item":
                // Guide step: buys through the unlock path on loginItemList[1], then shows the
                // bottom views.
                BuyItem(SECOND_PRODUCT_ID, true);
                loginBottomView.ShowBottomViews(true);
                break;
            case "cmd_first_product_guide_click":
                if ((bool)notification.Body)
                {
                    ProductOne(FIRST_PRODUCT_ID);
                }
                break;
            case "cmd_watch_ad_guide_show_ad":
                loginBottomView.ShowAD(null);
                break;
            case "cmd_product_changed":
                int changedIndex = (int)notification.Body;
                UpdateNumber(changedIndex);
                // Body is a list index. The achievement proxy is looked up by name and is not one
                // of the proxies registered here.
                AchievementProxy achievementProxy = Facade.RetrieveProxy("AchievementProxy") as AchievementProxy;
                achievementProxy.CheckUnlockProfits(changedIndex);
                break;
            case "cmd_show_achievement":
                int achievementIndex = (int)notification.Body;
                viewFactory._AchivementView.ShowAchievementAnim(loginProxy.UserProductList, achievementIndex);
                UpdateNumber(achievementIndex);
                break;
            case "cmd_show_achievement_all":
                viewFactory._AchivementView.ShowAllAchievementAnim();
                UpdateAllIndexNumber();
                break;
            default:
                break;
        }
    }

    private void BuyCheaperManager(ManagerViewModel managerViewModel, bool isShowSec)
    {
        for (int i = 0; i < loginProxy.UserProductList.Count; i++)
        {
            // Matches BusinessId against product IDs and stops at the first match. If nothing
            // matches, nothing changes.
            if (loginProxy.UserProductList[i].ID == managerViewModel.BusinessId)
            {
                loginProxy.UserProductList[i].IsCheaper = true;
                // Keeps the larger discount. For example, an existing CountOff of 20 with a Bonus
                // of 10 stays 20, while a Bonus of 30 raises it to 30.
                if (loginProxy.UserProductList[i].CountOff < managerViewModel.Bonus)
                {
                    loginProxy.UserProductList[i].CountOff = managerViewModel.Bonus;
                }
                if (isShowSec)
                {
                    loginProxy.UserProductList[i].IsShowSec = true;
                }
                // The whole product list is saved, all unlock counts are refreshed, and then the
                // matched item's number is refreshed.
                Singleton<UserDataManager>.Instance.UpdateMainData(loginProxy.UserProductList);
                UpdateBuyCountOfEveryProduct();
                UpdateNumber(i);
                break;
            }
        }
    }

    private void UpdateDiamondAnim()
    {
        // Checked on every "cmd_auto_fresh". The diamond animation window opens only when no popup
        // is showing and a diamond purchase count is pending.
        if (!GameUIUtils.HasPopupWindow() && Singleton<CommonNativaDataManager>.Instance.CurrentBuyDiamondNumber != 0)
        {
            GameUIUtils.OnShowWindow(WindowID.WindowID_DiamondAnim);
        }
    }

    private void UpdateItemToAuto(int managerID)
    {
        for (int i = 0; i < loginProxy.UserProductList.Count; i++)
        {
            // managerID is compared with product IDs. The matching index i is also the index of
            // the item in loginItemList.
            if (loginProxy.UserProductList[i].ID == managerID)
            {
                loginProxy.UserProductList[i].IsAuto = true;
                // run_time records when auto-running began, as Time.time.
                loginProxy.UserProductList[i].run_time = Time.time;
                Singleton<UserDataManager>.Instance.UpdateMainData(loginProxy.UserProductList);
                Singleton<UserDataManager>.Instance.SetHasAuto();
                loginItemList[i].SetStateToAuto();
                break;
            }
        }
    }

    public override void OnRemove()
    {
        // Items and bars are destroyed first, then the proxies and the command are removed by
        // name. LoginProxy is removed last.
        foreach (LoginItem item in loginItemList)
        {
            item.Destroy();
        }
        loginBottomView.Destory();
        loginTopView.Destory();
        PureMVC.Patterns.Facade.Instance.RemoveProxy("ManagerProxy");
        PureMVC.Patterns.Facade.Instance.RemoveProxy("UpgradeProxy");
        PureMVC.Patterns.Facade.Instance.RemoveProxy("FreeBonusProxy");
        PureMVC.Patterns.Facade.Instance.RemoveProxy("ShopProxy");
        PureMVC.Patterns.Facade.Instance.RemoveProxy("CashExpressProxy");
        PureMVC.Patterns.Facade.Instance.RemoveCommand("UpdateCommand");
        PureMVC.Patterns.Facade.Instance.RemoveProxy("DailyBuyProxy");
        PureMVC.Patterns.Facade.Instance.RemoveProxy("MenuProxy");
        PureMVC.Patterns.Facade.Instance.RemoveProxy("LoginProxy");
    }
}
