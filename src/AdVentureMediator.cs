/*
 * Runs the adventure window as a PureMVC mediator. OnRegister opens the window, indexes its child
 * objects by name, sorts the event list and picks one of two table layouts by Facebook login
 * state. It then fills the table with map items. The event title, when shown, switches the table
 * between map items and event items, destroying and rebuilding the children on each switch. Map
 * buttons call SwitchLevel1 to SwitchLevel3, which unlock through the controller and change scene.
 * Level 3 can also be opened with diamonds or an in-app purchase that PurchaseCallback finishes.
 * Login state is updated by the button callback and two notifications.
 */
using PureMVC.Interfaces;
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdVentureMediator : WindowMediator
{
    /// <summary>
    /// Widget references for one instantiated map item, with its level id and unlock status.
    /// InitAdVentureItems fills it and InitItemView styles it.
    /// </summary>
    private class AdVentureItem
    {
        public AdVentureController.AdventureStatus adventureStatus;
        public int levelId;
        public GameObject main;
        public UISprite bg;
        public UISprite title;
        public UISprite bg_people;
        public UISprite unlocked;
        public UISprite button;
        public UILabel price;
        public UILabel unlockedLabel;
    }

    /// <summary>
    /// Which list the shared table shows; CurrentState rebuilds the table for the chosen value.
    /// </summary>
    private enum DisplayState
    {
        adventures = 1,
        events = 2
    }

    /// <summary>
    /// Seconds in one day: 24 × 60 × 60 = 86400.
    /// </summary>
    public const long ONE_DAY = 86400;

    private const string NAME = "AdVentureMediator";

    private GameObject _MonoView;

    /// <summary>
    /// Child objects of the window, keyed by name. The indexer throws KeyNotFoundException if a
    /// name used below is absent from the prefab.
    /// </summary>
    private Dictionary<string, GameObject> allObjects;

    private AdVentureViewModel adVentureViewModel;

    private AdventureEventModel adventureEventModel;

    /// <summary>
    /// Events shown in the events state. InitData sorts it, and AddEventItem reads it from the end.
    /// </summary>
    private List<AdventureEventModel> adventureEventModelList;

    private List<AdVentureItem> itemList = new List<AdVentureItem>();

    private UILabel _AfricaLabel;

    private UILabel _AfricaMoneyLabel;

    private GameObject _AfricaLockedOb;

    private UILabel _EuropeLabel;

    private UILabel _DiamodLabel;

    private UILabel _EuropeMoneyLabel;

    private GameObject _EuropeLockedOb;

    private UILabel _AmericaLabel;

    private GameObject _AfricaButton;

    private GameObject _AmericaButton;

    private GameObject _EuropeButton;

    private GameObject _FacebookButton;

    /// <summary>
    /// Table that holds either map items or event items. InitLoginFaceBookState picks it from
    /// UITable_1 or UITable_2, and it must be set before CurrentState runs.
    /// </summary>
    private UITable _UITable;

    /// <summary>
    /// Tween on the title background. It plays forward when events are shown and in reverse when
    /// adventures are shown.
    /// </summary>
    private TweenPosition _TopTitleAnim;

    private UIScrollView _ScrollView;

    /// <summary>
    /// True when an event is running and the manager reports a new one. It shows the "new_event"
    /// badge and is cleared the first time events are displayed.
    /// </summary>
    private bool shouldShowEvent;

    /// <summary>
    /// Blocks a second Facebook login while one is pending. The login callback or either login
    /// notification clears it.
    /// </summary>
    private bool isLoading;

    private AdVentureController controller;

    /// <summary>
    /// Remote product for opening level 3 with diamonds or a purchase. InitData sets it to null,
    /// and while it is null SwitchLevel3 uses only the controller unlock path.
    /// </summary>
    private RemoteConfig.EuropeProduct EuropeProduct;

    public AdVentureMediator() : base("AdVentureMediator")
    {
    }

    /// <summary>
    /// The order is required. InitData fills the event list and shouldShowEvent, which
    /// InitCommonView reads. InitCommonView assigns _UITable and _ScrollView, which CurrentState
    /// uses.
    /// </summary>
    public override void OnRegister()
    {
        WindowBridgeView windowBridgeView = ShowCommonWindow(WindowID.WindowID_Adventure, "AdventurePanel");
        this._MonoView = windowBridgeView.gameObject;
        base.ViewComponent = this._MonoView;
        // Every later lookup by name goes through this dictionary, so it must be built before the
        // Init calls.
        this.allObjects = GameUIUtils.CollectAllGameObjects(this._MonoView);
        this.controller = new AdVentureController();
        this.InitData();
        this.InitCommonView();
        this.CurrentState(AdVentureMediator.DisplayState.adventures);
        UnityEngine.Debug.Log("facebook name " + Singleton<UserDataManager>.Instance.UserName);
    }

    /// <summary>
    /// Sorts the events, builds the view model, sets the new-event flag and clears EuropeProduct.
    /// </summary>
    private void InitData()
    {
        this.adventureEventModelList = Singleton<AdventureEventManager>.Instance.AdventureEventModelList;
        // Finished events sort ahead of both running and upcoming ones. Within a group, events
        // sort by comparing their start-time strings. This compare is on text, not numbers, so
        // "999" sorts after "1000" because '9' is greater than '1'; times with equal digit counts
        // compare in numeric order.
        this.adventureEventModelList.Sort(delegate (AdventureEventModel prev, AdventureEventModel next)
        {
            if (prev.BeginEventActiv)
            {
                if (next.BeginEventActiv)
                {
                    return prev.startEventTime.CompareTo(next.startEventTime);
                }
                return 1;
            }
            else if (prev.FinishEventActiv)
            {
                if (next.BeginEventActiv)
                {
                    return -1;
                }
                if (next.ForeShowActiv)
                {
                    return -1;
                }
                return prev.startEventTime.CompareTo(next.startEventTime);
            }
            else
            {
                if (prev.ForeShowActiv)
                {
                    if (next.BeginEventActiv)
                    {
                        return 1;
                    }
                    if (next.FinishEventActiv)
                    {
                        return 1;
                    }
                    return prev.startEventTime.CompareTo(next.startEventTime);
                }
                return 0;
            }
        });
        this.adVentureViewModel = AdVentureViewModel.InitData();
        // Both conditions must hold. A new event that has not started yet does not raise the
        // badge.
        if (Singleton<AdventureEventManager>.Instance.BeginEventActiv && Singleton<AdventureEventManager>.Instance.HadNewEvent)
        {
            this.shouldShowEvent = true;
        }
        this.EuropeProduct = null;
    }

    public override IEnumerable<string> ListNotificationInterests
    {
        get
        {
            return new List<string>
            {
                "facebook_login_fail",
                "facebook_login_success"
            };
        }
    }

    /// <summary>
    /// A failed login only clears isLoading. A successful one also hides the button, confirms the
    /// login reward and sends a name sync.
    /// </summary>
    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        if (name != null)
        {
            if (!(name == "facebook_login_fail"))
            {
                if (name == "facebook_login_success")
                {
                    UnityEngine.Debug.Log(" facebook LOGIN_SUCCESS");
                    this.isLoading = false;
                    this._FacebookButton.SetActive(false);
                    Singleton<FacebookManager>.Instance.ConfirmLoginReward();
                    Singleton<NetworkManager>.Instance.SendNameSync();
                }
            }
            else
            {
                this.isLoading = false;
            }
        }
    }

    /// <summary>
    /// Rebuilds the table for the given state and re-points the title click. In the adventures
    /// state, a click on the title leads to DisplayEvents; in the events state, it leads to
    /// DisplayAdventures. Because the states alternate, each switch leaves one handler on the
    /// title.
    /// </summary>
    private void CurrentState(AdVentureMediator.DisplayState currentState)
    {
        GameObject titleWithEvent = this.allObjects["title_with_event"];
        switch (currentState)
        {
            case AdVentureMediator.DisplayState.adventures:
                // Clears the previous list first; without this, items from both states would pile
                // up in the table.
                NGUITools.DestroyChildren(this._UITable.transform);
                // Map items get 20 units of vertical padding and event items get 10.
                this._UITable.padding.y = 20f;
                this.InitControllerByLevel();
                // Removing a handler that is not attached does nothing. A new delegate on the same
                // method and target matches the attached one, so -= works here.
                UIEventListener.Get(titleWithEvent).onClick -= new UIEventListener.VoidDelegate(this.DisplayAdventures);
                UIEventListener.Get(titleWithEvent).onClick += new UIEventListener.VoidDelegate(this.DisplayEvents);
                break;
            case AdVentureMediator.DisplayState.events:
                NGUITools.DestroyChildren(this._UITable.transform);
                this._UITable.padding.y = 10f;
                this.AddEventItem();
                UIEventListener.Get(titleWithEvent).onClick += new UIEventListener.VoidDelegate(this.DisplayAdventures);
                UIEventListener.Get(titleWithEvent).onClick -= new UIEventListener.VoidDelegate(this.DisplayEvents);
                break;
        }
    }

    /// <summary>
    /// Resets scrolling, slides the title back, then rebuilds map items.
    /// </summary>
    private void DisplayAdventures(GameObject obj)
    {
        this._ScrollView.ResetPosition();
        this._TopTitleAnim.PlayReverse();
        this.CurrentState(AdVentureMediator.DisplayState.adventures);
        Singleton<SoundManager>.Instance.playButtonClip();
    }

    /// <summary>
    /// On the first visit, clears the new-event flag in both this mediator and the manager and
    /// hides the badge. It then slides the title forward and rebuilds event items.
    /// </summary>
    private void DisplayEvents(GameObject obj)
    {
        this._ScrollView.ResetPosition();
        if (this.shouldShowEvent)
        {
            this.shouldShowEvent = false;
            Singleton<AdventureEventManager>.Instance.HadNewEvent = false;
            this.allObjects["new_event"].SetActive(false);
        }
        this._TopTitleAnim.enabled = true;
        this._TopTitleAnim.PlayForward();
        this.CurrentState(AdVentureMediator.DisplayState.events);
        Singleton<SoundManager>.Instance.playButtonClip();
    }

    /// <summary>
    /// Wires the close button and the Facebook layout, then decides whether the event title appears
    /// at all. The title is hidden, so events cannot be reached, on level 1 with zero claims, when
    /// there are no events, or while in an event level.
    /// </summary>
    private void InitCommonView()
    {
        // Assignment replaces any earlier click handler rather than adding one.
        UIEventListener.Get(this.allObjects["close"]).onClick = new UIEventListener.VoidDelegate(this.CloseWindows);
        this._TopTitleAnim = this.allObjects["title_bg"].GetComponent<TweenPosition>();
        this.InitLoginFaceBookState();
        GameObject titleWithEvent = this.allObjects["title_with_event"];
        GameObject titleWithoutEvent = this.allObjects["title_without_event"];
        if ((LevelManager.Instance.IsLevel_1() && Singleton<UserDataManager>.Instance.GetClaimTimes() == 0) || this.adventureEventModelList.Count == 0 || LevelManager.Instance.IsLevelEvent())
        {
            titleWithEvent.SetActive(false);
            titleWithoutEvent.SetActive(true);
            return;
        }
        titleWithEvent.SetActive(true);
        titleWithoutEvent.SetActive(false);
        if (this.shouldShowEvent)
        {
            this.allObjects["new_event"].SetActive(true);
        }
    }

    /// <summary>
    /// With no user id, or with Facebook already logged in, uses the second table and scroll view
    /// and hides the login button. Otherwise it uses the first layout, shows the button and wires
    /// its click. Both branches set _UITable and _ScrollView.
    /// </summary>
    private void InitLoginFaceBookState()
    {
        GameObject insideBg1 = this.allObjects["inside_bg_1"];
        GameObject insideBg2 = this.allObjects["inside_bg_2"];
        this._FacebookButton = this.allObjects["facebook_button"];
        UnityEngine.Debug.Log("facebook load");
        if (string.IsNullOrEmpty(Singleton<UserDataManager>.Instance.GetUserId()) || Singleton<CommonNativaDataManager>.Instance.HasFacebookLogin)
        {
            this._UITable = this.allObjects["UITable_2"].GetComponent<UITable>();
            this._ScrollView = this.allObjects["ScrollView_2"].GetComponent<UIScrollView>();
            insideBg1.SetActive(false);
            insideBg2.SetActive(true);
            this._FacebookButton.SetActive(false);
            return;
        }
        this._UITable = this.allObjects["UITable_1"].GetComponent<UITable>();
        this._ScrollView = this.allObjects["ScrollView_1"].GetComponent<UIScrollView>();
        insideBg1.SetActive(true);
        insideBg2.SetActive(false);
        this._FacebookButton.SetActive(true);
        UIEventListener.Get(this._FacebookButton).onClick = new UIEventListener.VoidDelegate(this.OnFacebookButtonClick);
    }

    private void InitControllerByLevel()
    {
        this.InitAdVentureItems();
    }

    /// <summary>
    /// Adds one map item for each of levels 1 to 3 except the current level. For example, with
    /// current level 2, items for levels 1 and 3 are added, in that order.
    /// </summary>
    private void InitAdVentureItems()
    {
        int maxLevel = 3;
        for (int i = 1; i <= maxLevel; i++)
        {
            if (i != LevelManager.Instance.GetCurrentLevel())
            {
                AdVentureMediator.AdVentureItem adVentureItem = new AdVentureMediator.AdVentureItem();
                // The child paths below must exist in the "item/map_item" prefab. Transform.Find
                // returns null for a missing path, and the following .gameObject then throws
                // NullReferenceException.
                GameObject mapItem = NGUITools.AddChild(this._UITable.gameObject, ResourceUtils.LoadPrefabs("item/map_item", false));
                adVentureItem.levelId = i;
                adVentureItem.adventureStatus = this.GetAdventureStatus(adVentureItem.levelId);
                adVentureItem.main = mapItem;
                adVentureItem.bg = mapItem.transform.Find("bg").gameObject.GetComponent<UISprite>();
                adVentureItem.bg_people = mapItem.transform.Find("bg/image").gameObject.GetComponent<UISprite>();
                adVentureItem.unlocked = mapItem.transform.Find("bg/Sprite").gameObject.GetComponent<UISprite>();
                adVentureItem.title = mapItem.transform.Find("top_title").gameObject.GetComponent<UISprite>();
                adVentureItem.price = mapItem.transform.Find("button/label").gameObject.GetComponent<UILabel>();
                adVentureItem.button = mapItem.transform.Find("button").gameObject.GetComponent<UISprite>();
                adVentureItem.unlockedLabel = mapItem.transform.Find("bg/Sprite/cost_label").gameObject.GetComponent<UILabel>();
                adVentureItem.adventureStatus = this.GetAdventureStatus(i);
                this.InitItemView(adVentureItem);
            }
        }
        // Lays out the new children; items are only positioned after this call.
        this._UITable.Reposition();
    }

    /// <summary>
    /// Sprite names are built from the level id; for example, level 2 gives "2/Image_BG",
    /// "2/Image", "2/Unlock" and "2/Title". The button object is renamed to the level id, and its
    /// click goes to the matching SwitchLevel method.
    /// </summary>
    private void InitItemView(AdVentureMediator.AdVentureItem listItem)
    {
        UnityEngine.Debug.Log("InitItemView" + listItem.levelId);
        listItem.bg.spriteName = string.Format("{0}/Image_BG", listItem.levelId);
        listItem.bg_people.spriteName = string.Format("{0}/Image", listItem.levelId);
        listItem.unlocked.spriteName = string.Format("{0}/Unlock", listItem.levelId);
        listItem.title.spriteName = string.Format("{0}/Title", listItem.levelId);
        listItem.button.gameObject.name = listItem.levelId.ToString();
        if (listItem.levelId == LevelManager.LevelId.level_1)
        {
            UIEventListener.Get(listItem.button.gameObject).onClick = new UIEventListener.VoidDelegate(this.SwitchLevel1);
        }
        else if (listItem.levelId == LevelManager.LevelId.level_2)
        {
            UIEventListener.Get(listItem.button.gameObject).onClick = new UIEventListener.VoidDelegate(this.SwitchLevel2);
        }
        else if (listItem.levelId == LevelManager.LevelId.level_3)
        {
            UIEventListener.Get(listItem.button.gameObject).onClick = new UIEventListener.VoidDelegate(this.SwitchLevel3);
        }
        // hasBuy shows "Launch!". canBuy shows the unlock overlay and price in green. canNotBuy
        // shows the overlay and price in grey and leaves the button sprite as the prefab has it.
        switch (listItem.adventureStatus)
        {
            case AdVentureController.AdventureStatus.hasBuy:
                listItem.price.text = "Launch!";
                listItem.button.spriteName = "Scene_Menu_Btn_1";
                listItem.button.enabled = true;
                this.InitCanBuyLabelColor(listItem.price, listItem.unlockedLabel);
                break;
            case AdVentureController.AdventureStatus.canBuy:
                listItem.button.spriteName = "Scene_Menu_Btn_1";
                listItem.unlocked.gameObject.SetActive(true);
                this.InitPrice(listItem);
                this.InitCanBuyLabelColor(listItem.price, listItem.unlockedLabel);
                break;
            case AdVentureController.AdventureStatus.canNotBuy:
                listItem.unlocked.gameObject.SetActive(true);
                this.InitPrice(listItem);
                this.InitCanotBuyLabelColor(listItem.price, listItem.unlockedLabel);
                break;
        }
    }

    /// <summary>
    /// Only levels 2 and 3 get a price string. Level 1 never reaches here because
    /// GetAdventureStatus always reports it as hasBuy.
    /// </summary>
    private void InitPrice(AdVentureMediator.AdVentureItem listItem)
    {
        if (listItem.levelId == LevelManager.LevelId.level_2)
        {
            listItem.price.text = this.controller.GetLevel2MoneyStr();
            return;
        }
        if (listItem.levelId == LevelManager.LevelId.level_3)
        {
            listItem.price.text = this.controller.GetLevel3MoneyStr();
        }
    }

    /// <summary>
    /// Level 1 is always hasBuy, and levels 2 and 3 ask the controller. Any other id falls back to
    /// canBuy.
    /// </summary>
    private AdVentureController.AdventureStatus GetAdventureStatus(int levelId)
    {
        AdVentureController.AdventureStatus result = AdVentureController.AdventureStatus.canBuy;
        if (levelId == LevelManager.LevelId.level_1)
        {
            result = AdVentureController.AdventureStatus.hasBuy;
        }
        if (levelId == LevelManager.LevelId.level_2)
        {
            result = this.controller.GetLevel2State();
        }
        if (levelId == LevelManager.LevelId.level_3)
        {
            result = this.controller.GetLevel3State();
        }
        return result;
    }

    /// <summary>
    /// Adds items from the last list entry to the first: index Count-1 first, index 0 last. An
    /// empty list adds nothing.
    /// </summary>
    private void AddEventItem()
    {
        for (int i = this.adventureEventModelList.Count; i > 0; i--)
        {
            GameObject eventItem = NGUITools.AddChild(this._UITable.gameObject, ResourceUtils.LoadPrefabs("item/map_event_item", false));
            eventItem.GetComponent<AdVentureEventItem>().Init(this.adventureEventModelList[i - 1]);
        }
        this._UITable.Reposition();
    }

    /// <summary>
    /// Sets the Africa button from the level 2 state. While in an event level, both locked states
    /// show "Lock!" in grey and do not activate the button. Otherwise canBuy becomes clickable with
    /// a green price, and canNotBuy shows a grey price and stays inactive.
    /// </summary>
    private void InitAfricaButtonState()
    {
        switch (this.controller.GetLevel2State())
        {
            case AdVentureController.AdventureStatus.hasBuy:
                this.ActivateAfricaButton();
                this.InitCanBuyLabelColor(this._AfricaLabel, this._AfricaMoneyLabel);
                return;
            case AdVentureController.AdventureStatus.canBuy:
                if (LevelManager.Instance.IsLevelEvent())
                {
                    this._AfricaLabel.text = "Lock!";
                    this._AfricaLabel.color = new Color32(60, 60, 60, 255);
                    return;
                }
                this.ActivateAfricaButton();
                this._AfricaLockedOb.SetActive(true);
                this._AfricaLabel.text = this.controller.GetLevel2MoneyStr();
                this.InitCanBuyLabelColor(this._AfricaLabel, this._AfricaMoneyLabel);
                return;
            case AdVentureController.AdventureStatus.canNotBuy:
                if (LevelManager.Instance.IsLevelEvent())
                {
                    this._AfricaLabel.text = "Lock!";
                    this._AfricaLabel.color = new Color32(60, 60, 60, 255);
                    return;
                }
                this._AfricaLockedOb.SetActive(true);
                this._AfricaLabel.text = this.controller.GetLevel2MoneyStr();
                this.InitCanotBuyLabelColor(this._AfricaLabel, this._AfricaMoneyLabel);
                return;
            default:
                return;
        }
    }

    /// <summary>
    /// Sets the Europe button from the level 3 state. When EuropeProduct is set, the button is
    /// activated and shows the diamond cost in place of the price, even for canNotBuy, so the
    /// diamond or purchase path in SwitchLevel3 can be reached.
    /// </summary>
    private void InitEuropeButtonState()
    {
        switch (this.controller.GetLevel3State())
        {
            case AdVentureController.AdventureStatus.hasBuy:
                this.ActivateEuropeButton();
                this.InitCanBuyLabelColor(this._EuropeLabel, this._EuropeMoneyLabel);
                this._DiamodLabel.gameObject.SetActive(false);
                this._EuropeLabel.gameObject.SetActive(true);
                return;
            case AdVentureController.AdventureStatus.canBuy:
                if (LevelManager.Instance.IsLevelEvent())
                {
                    this._EuropeLabel.text = "Lock!";
                    this._EuropeLabel.color = new Color32(60, 60, 60, 255);
                    return;
                }
                if (this.EuropeProduct != null)
                {
                    this.ActivateEuropeButton();
                    this.InitCanBuyLabelColor(this._EuropeLabel, this._EuropeMoneyLabel);
                    this._DiamodLabel.text = this.EuropeProduct.need_diamonds.ToString();
                    this._DiamodLabel.gameObject.SetActive(true);
                    this._EuropeLabel.gameObject.SetActive(false);
                    this._EuropeLockedOb.SetActive(true);
                    return;
                }
                this.ActivateEuropeButton();
                this.InitCanBuyLabelColor(this._EuropeLabel, this._EuropeMoneyLabel);
                this._EuropeLabel.text = this.controller.GetLevel3MoneyStr();
                this._EuropeLockedOb.SetActive(true);
                return;
            case AdVentureController.AdventureStatus.canNotBuy:
                if (this.EuropeProduct != null)
                {
                    this.ActivateEuropeButton();
                    this.InitCanBuyLabelColor(this._EuropeLabel, this._EuropeMoneyLabel);
                    this._DiamodLabel.text = this.EuropeProduct.need_diamonds.ToString();
                    this._DiamodLabel.gameObject.SetActive(true);
                    this._EuropeLabel.gameObject.SetActive(false);
                    this._EuropeLockedOb.SetActive(true);
                    return;
                }
                this._EuropeLockedOb.SetActive(true);
                this._EuropeLabel.text = this.controller.GetLevel3MoneyStr();
                this.InitCanotBuyLabelColor(this._EuropeLabel, this._EuropeMoneyLabel);
                return;
            default:
                return;
        }
    }

    private void InitAmericaButtonState()
    {
        this.ActivateAmericaButton();
    }

    /// <summary>
    /// Green label colour for levels that can be launched or bought.
    /// </summary>
    private void InitCanBuyLabelColor(UILabel _ButtonLabel, UILabel _MoneyLabel)
    {
        _ButtonLabel.color = new Color32(64, 103, 22, 255);
    }

    /// <summary>
    /// Grey label colour for levels that cannot be bought yet.
    /// </summary>
    private void InitCanotBuyLabelColor(UILabel _ButtonLabel, UILabel _MoneyLabel)
    {
        _ButtonLabel.color = new Color32(60, 60, 60, 255);
    }

    private void SwitchLevel1(GameObject obj)
    {
        LevelManager.Instance.SwitchSences(LevelManager.LevelId.level_1);
    }

    /// <summary>
    /// Does nothing unless the controller unlock returns true. When GetIsLaunchedAfrica returns
    /// true, it logs the first-launch event and whole days since install; for example, 3 days 20
    /// hours gives 3, since TimeSpan.Days drops the partial day. It then logs the total and
    /// switches scene.
    /// </summary>
    private void SwitchLevel2(GameObject obj)
    {
        if (this.controller.UnlockLevel2())
        {
            if (Singleton<CommonNativaDataManager>.Instance.GetIsLaunchedAfrica())
            {
                Singleton<EventLogger>.Instance.LogEventTotal("launch_africa_first_time", "action", "launch");
                int days = TimeUtils.ConvertUTCSecondToDateTime(TimeUtils.GetCurrentUTSeconds()).Subtract(TimeUtils.ConvertUTCSecondToDateTime(Singleton<UserDataManager>.Instance.getFirstInstallTime())).Days;
                Singleton<EventLogger>.Instance.LogEventTotal("days_unlock_africa", "time", days.ToString());
            }
            Singleton<EventLogger>.Instance.LogEventTotal("launch_africa_total", "action", "launch");
            LevelManager.Instance.SwitchSences(LevelManager.LevelId.level_2);
            AppsFlyerLogger.trackEvent("UnlockAfrica", "action", "1");
        }
    }

    /// <summary>
    /// While Europe is not launched and a product is set, diamonds are spent if the balance is
    /// enough and VerifyDiamond passes. Otherwise a purchase starts, and PurchaseCallback continues
    /// it. In all other cases, the controller unlock path works like level 2.
    /// </summary>
    private void SwitchLevel3(GameObject obj)
    {
        if (!Singleton<UserDataManager>.Instance.GetIsLaunchedEurope() && this.EuropeProduct != null)
        {
            if (Singleton<UserDataManager>.Instance.GetUserDiamond() >= this.EuropeProduct.need_diamonds && Singleton<UserDataManager>.Instance.VerifyDiamond())
            {
                Singleton<UserDataManager>.Instance.MinusUserDiamond("open_europe", this.EuropeProduct.need_diamonds);
                // The launched flag must be set before FirstEnterEurope, which does nothing while
                // it is false.
                Singleton<UserDataManager>.Instance.SetIsLaunchedEurope(true);
                this.FirstEnterEurope();
                return;
            }
            PlatfromHelper.Instance.PurchaseItem(this.EuropeProduct.product_id, this.EuropeProduct.reward_diamonds, new PlatfromHelper.sendResult(this.PurchaseCallback));
            return;
        }
        else if (this.controller.UnlockLevel3())
        {
            if (Singleton<UserDataManager>.Instance.GetIsLaunchedEurope())
            {
                Singleton<EventLogger>.Instance.LogEventTotal("launch_europe_first_time", "action", "launch");
                int days = TimeUtils.ConvertUTCSecondToDateTime(TimeUtils.GetCurrentUTSeconds()).Subtract(TimeUtils.ConvertUTCSecondToDateTime(Singleton<UserDataManager>.Instance.getFirstInstallTime())).Days;
                Singleton<EventLogger>.Instance.LogEventTotal("days_unlock_europe", "time", days.ToString());
            }
            Singleton<EventLogger>.Instance.LogEventTotal("launch_europe_total", "action", "launch");
            LevelManager.Instance.SwitchSences(LevelManager.LevelId.level_3);
            AppsFlyerLogger.trackEvent("UnlockEurope", "action", "1");
        }
    }

    /// <summary>
    /// Starts a Facebook login only if none is pending. The callback hides the button and confirms
    /// the reward but, unlike the success notification, sends no name sync.
    /// </summary>
    private void OnFacebookButtonClick(GameObject go)
    {
        if (!this.isLoading)
        {
            Singleton<FacebookManager>.Instance.Login(delegate (string resp)
            {
                UnityEngine.Debug.Log(" facebook LOGIN_SUCCESS");
                this.isLoading = false;
                this._FacebookButton.SetActive(false);
                Singleton<FacebookManager>.Instance.ConfirmLoginReward();
            });
            Singleton<EventLogger>.Instance.LogEventTotal("connect_facebook", "action", "adventure-click");
            this.isLoading = true;
        }
    }

    /// <summary>
    /// Acts only once the Europe launched flag is set: it logs the first launch, days since install
    /// and the total, then switches to level 3.
    /// </summary>
    private void FirstEnterEurope()
    {
        if (Singleton<UserDataManager>.Instance.GetIsLaunchedEurope())
        {
            Singleton<EventLogger>.Instance.LogEventTotal("launch_europe_first_time", "action", "launch");
            int days = TimeUtils.ConvertUTCSecondToDateTime(TimeUtils.GetCurrentUTSeconds()).Subtract(TimeUtils.ConvertUTCSecondToDateTime(Singleton<UserDataManager>.Instance.getFirstInstallTime())).Days;
            Singleton<EventLogger>.Instance.LogEventTotal("days_unlock_europe", "time", days.ToString());
            Singleton<EventLogger>.Instance.LogEventTotal("launch_europe_total", "action", "launch");
            LevelManager.Instance.SwitchSences(LevelManager.LevelId.level_3);
        }
    }

    /// <summary>
    /// On a successful purchase of the Europe product, marks Europe launched and spends its diamond
    /// cost if the balance allows, entering level 3. It then logs revenue with the price stripped
    /// of "$", so "$4.99" becomes 4.99. A cancel only plays a sound, and any other result, or
    /// another product id, is ignored.
    /// </summary>
    private void PurchaseCallback(PlatfromHelper.PurchaseResult result, string id)
    {
        switch (result)
        {
            case PlatfromHelper.PurchaseResult.ok:
                Singleton<SoundManager>.Instance.playShopClip();
                if (id.Equals(this.EuropeProduct.product_id))
                {
                    string text = this.EuropeProduct.price;
                    text = text.Replace("$", string.Empty);
                    Singleton<UserDataManager>.Instance.SetIsLaunchedEurope(true);
                    if (Singleton<UserDataManager>.Instance.GetUserDiamond() >= this.EuropeProduct.need_diamonds && Singleton<UserDataManager>.Instance.VerifyDiamond())
                    {
                        Singleton<UserDataManager>.Instance.MinusUserDiamond("open_europe", this.EuropeProduct.need_diamonds);
                        this.FirstEnterEurope();
                    }
                    Singleton<EventLogger>.Instance.LogFirstEventByTime("timeto_unlock_europe", true);
                    // Updates the label even when diamonds were short and the scene did not
                    // switch.
                    this._EuropeLabel.text = "Launch!";
                    Singleton<EventLogger>.Instance.payProp(ConvertUtil.Str2Double(text), "unlockmap", 1);
                    return;
                }
                break;
            case PlatfromHelper.PurchaseResult.cancel:
                Singleton<SoundManager>.Instance.playButtonClip();
                break;
            default:
                return;
        }
    }

    /// <summary>
    /// Shows "Launch!", swaps in the active sprite, enables the button and sets SwitchLevel2 as its
    /// only click handler.
    /// </summary>
    private void ActivateAfricaButton()
    {
        this._AfricaLabel.text = "Launch!";
        this._AfricaButton.GetComponent<UISprite>().spriteName = "Scene_Menu_Btn_1";
        this._AfricaButton.GetComponent<UIButton>().enabled = true;
        UIEventListener.Get(this._AfricaButton).onClick = new UIEventListener.VoidDelegate(this.SwitchLevel2);
    }

    /// <summary>
    /// Same as the Africa version, but for the Europe button and SwitchLevel3.
    /// </summary>
    private void ActivateEuropeButton()
    {
        this._EuropeLabel.text = "Launch!";
        this._EuropeButton.GetComponent<UISprite>().spriteName = "Scene_Menu_Btn_1";
        this._EuropeButton.GetComponent<UIButton>().enabled = true;
        UIEventListener.Get(this._EuropeButton).onClick = new UIEventListener.VoidDelegate(this.SwitchLevel3);
    }

    /// <summary>
    /// Same as the other activators, but it leaves the UIButton's enabled state unchanged.
    /// </summary>
    private void ActivateAmericaButton()
    {
        this._AmericaLabel.text = "Launch!";
        this._AmericaButton.GetComponent<UISprite>().spriteName = "Scene_Menu_Btn_1";
        UIEventListener.Get(this._AmericaButton).onClick = new UIEventListener.VoidDelegate(this.SwitchLevel1);
    }

    /// <summary>
    /// Plays the button sound, then closes the window by its id.
    /// </summary>
    private void CloseWindows(GameObject obj)
    {
        Singleton<SoundManager>.Instance.playButtonClip();
        GameUIUtils.OnCloseWindow(WindowID.WindowID_Adventure);
    }
}
