/*
 * Drives the bottom bar of the main screen: the shop, ad-boost, adventure-event and menu buttons.
 * Init must run first. It collects the named child objects, wires the click handlers and decides
 * whether the side buttons are shown. Update then refreshes the ad-boost display, the menu red dot
 * and state, and the adventure "new" badge at a fixed interval. The menu button toggles between
 * opening and closing the menu window, with the handler and label swapped by ChangeMenuState. That
 * method is also published through a static delegate so other code can change the state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using U2;

public class LoginBottomView : MonoBehaviour 
{
    /// <summary>
    /// This is the refresh period in seconds, compared against Time.time.
    /// </summary>
    private const float UPDATE_MENU_INTERVAL = 0.8f;
    
    /// <summary>
    /// InitData resets this to null before subscribing, so only the most recently initialized view
    /// receives state changes.
    /// </summary>
    public static ChangeMenuStateEvent changeMenuState = null;
    public delegate void ChangeMenuStateEvent(State state);
    
    public enum State
    {
        Menu = 1,
        Close = 2
    }
    
    State currentState;
    
    Dictionary<string, GameObject> allObjects;
    
    RedDotController redDotController;
    UISprite _MenuRedDot;

    float lastUpdateTime = 0f;
    /// <summary>
    /// Update returns early until Init sets this flag, since every field it touches is assigned
    /// during Init.
    /// </summary>
    bool isInitDone = false;

    /// <summary>
    /// Caches the red dot's last state, so SetActive is called only when the controller's answer
    /// changes.
    /// </summary>
    bool isShowRedDot = false;
    
    public void Init()
    {
        InitData();
        InitView();

        InitBottomView();

        isInitDone = true;
    }

    void InitData()
    {
        allObjects = GameUIUtils.CollectAllGameObjects(this.gameObject);
        redDotController = new RedDotController();
        currentState = State.Menu;
        changeMenuState = null;
        changeMenuState += ChangeMenuState;
    }

    void InitView()
    {
        InitShopButton();
        InitMenuView();
        InitWatchAd();
        InitAdventureEventView();
    }

    GameObject adsRewardTimeLabel;
    GameObject adsEndsInTimeLabel;
    GameObject adIcon;
    GameObject adBoostlabel;
    GameObject AdSprite;

    GameObject flash;
    GameObject tv;
    void InitWatchAd()
    {
        adsRewardTimeLabel = allObjects["ad_time"];
        adsEndsInTimeLabel = allObjects["ad_endin_time"];

        GameObject ad_sprite = allObjects["ad_sprite"];
        UIEventListener.Get(ad_sprite).onClick = ShowAD;

        adIcon = allObjects["ad_boost_icon_none"];
        adBoostlabel = allObjects["ad_boost_label"];
        AdSprite = allObjects["ad_sprite"];

        flash = allObjects["bgFlash"];
        tv = allObjects["ad_boost_icon"];

    }

    /// <summary>
    /// Parses the stored JSON list of shown guide IDs. It returns true only if that list contains
    /// WatchAD, and false when the string is null or empty.
    /// </summary>
    private bool HadShowAdGuide()
    {
        string guideJson = Singleton<CommonNativaDataManager>.Instance.ShowedGuide;

        if (!string.IsNullOrEmpty(guideJson))
        {
            List<int> guideList = LitJson.JsonMapper.ToObject<List<int>>(guideJson);

            if (guideList.Contains((int)GuideID.WatchAD))
            {
                return true;
            }
        }
        return false;
    }

    public void UpdateAdsRewardTime()
    {
        long adsLast = Singleton<UserDataManager>.Instance.GetAdsRewardLength();
        // A remaining length of 0 means no boost is active. In that case the button offers a new
        // reward and may animate. Otherwise it shows the remaining time and the current
        // multiplier, such as "x2" when the rate is 2.
        if (adsLast == 0)
        {
            adsRewardTimeLabel.SetActive(true);
            adsEndsInTimeLabel.SetActive(false);
            ShowAnim(true);
            adIcon.SetActive(true);
            adBoostlabel.SetActive(false);
            AdSprite.GetComponent<UISprite>().spriteName = "ad_down";
        }
        else
        {
            adsRewardTimeLabel.SetActive(false);
            adsEndsInTimeLabel.SetActive(true);
            ShowAnim(false);
            adIcon.SetActive(false);
            adBoostlabel.SetActive(true);
            adBoostlabel.GetComponent<UILabel>().text = "x" + Singleton<NativeDataManager>.Instance.UserAdRate.ToString();
            AdSprite.GetComponent<UISprite>().spriteName = "Double_Home_Blue";
        }

        // The countdown text is updated on every pass, even while its label is hidden.
        adsEndsInTimeLabel.GetComponent<UILabel>().text = TimeUtils.GetTimeFormat(adsLast);
    }

    void ShowAnim(bool isLock)
    {
        // The animation runs only when no boost is active and the ad guide has already been shown.
        if (isLock && HadShowAdGuide())
        {
            flash.SetActive(true);
            tv.GetComponent<Animator>().enabled = true;
        }
        else
        {
            flash.SetActive(false);
            tv.GetComponent<Animator>().enabled = false;
            // Disabling the Animator leaves the icon in whatever pose it had reached. The position
            // and scale are therefore reset to the resting values.
            tv.transform.localPosition = new Vector3(65, 10, 0);
            tv.transform.localScale = new Vector3(1,1,1);
        }
    }

    public void ShowAD(GameObject obj)
    {
        Singleton<SoundManager>.Instance.playButtonClip();
        GameUIUtils.OnShowWindow(WindowID.WindowID_WatchAd);
    }

    void Update () 
    {
        if(!isInitDone)
            return;
        
        // lastUpdateTime starts at 0, so the first refresh happens on the first frame at or after
        // 0.8 seconds of game time.
        if (Time.time - lastUpdateTime >= UPDATE_MENU_INTERVAL)
        {
            UpdateAdsRewardTime();

            lastUpdateTime = Time.time;

            UpdateMenuView();


            UpdateEventState();
        }
    }

    void InitShopButton()
    {
        GameObject shopObj = allObjects["diamond_store"];
        UIEventListener.Get(shopObj).onClick = ShowPropsShop;
    }

    void ShowPropsShop(GameObject obj)
    {
        Singleton<SoundManager>.Instance.playButtonClip();
        ShopUtil.ShowShopMediator(ShopConst.ShopOpenSource.Props, false);
    }

    void InitMenuView()
    {
        _MenuRedDot = allObjects["menu_red_dot"].GetComponent<UISprite>();
        UISprite _MenuButton = allObjects["menu"].GetComponent<UISprite>();
        UIEventListener.Get(_MenuButton.gameObject).onClick += ClickShowMenu;
        Singleton<ResourceHelper>.Instance.SetSpriteByLevel(ref _MenuButton, "menu");

        UpdateMenuView();
    }


    void InitAdventureEventView()
    {
        GameObject adventureEventObj = allObjects["adventure_event"];

        UIEventListener.Get(adventureEventObj).onClick = GOAdventureEventView;
        UpdateEventState();
    }

    void UpdateEventState()
    {
        GameObject AdventureNewObj = allObjects["new_spritebg"];
        // On level 1 before any claim, the badge is left as it is rather than being updated.
        if (LevelManager.Instance.IsLevel_1() && Singleton<UserDataManager>.Instance.GetClaimTimes() == 0)
        {
            return;
        }

        if (Singleton<AdventureEventManager>.Instance.BeginEventActiv && Singleton<AdventureEventManager>.Instance.HadNewEvent)
        {
            AdventureNewObj.SetActive(true);
        }
        else
        {
            AdventureNewObj.SetActive(false);
        }
    }

    void GOAdventureEventView(GameObject obj)
    {
        Singleton<SoundManager>.Instance.playButtonClip();
        GameUIUtils.OnShowWindow(WindowID.WindowID_Adventure);
        // The adventure guide is shown only the first time the window is opened, while its ID is
        // not yet in the shown list.
        if (!Singleton<GuideManager>.Instance.ShowedGuideList.Contains((int)GuideID.AdventureAfricaGuide))
        {
            Singleton<GuideManager>.Instance.ShowGuideView((int)GuideID.AdventureAfricaGuide);
            PureMVC.Patterns.Facade.Instance.SendNotification(NotifyConst.CMD_SHOW_ADVENTURE_GUIDE);
        }
    }

    void InitBottomView()
    {
        // The shop, ad and adventure buttons stay hidden until the BuySecondProduct guide has been
        // shown.
        if (Singleton<GuideManager>.Instance.ShowedGuideList == null || !Singleton<GuideManager>.Instance.ShowedGuideList.Contains((int)GuideID.BuySecondProduct))
        {
            ShowBottomViews(false);
        }
        else
        {
            ShowBottomViews(true);
        }

        // An unlocked second product forces the buttons visible even if that guide was never
        // shown.
        if (Singleton<UserDataManager>.Instance.UserData.mainList[1].Locked == false)
        {
            ShowBottomViews(true);
        }
    }

    //菜单
    void UpdateMenuView()
    {
        if (redDotController != null && isShowRedDot != redDotController.IsMenuShowRedDot())
        {
            isShowRedDot = !isShowRedDot;
            _MenuRedDot.gameObject.SetActive(isShowRedDot);
        }
        CheckMenuState();
    }

    private void CheckMenuState()
    {
        
        try
        {
            // If the menu window was closed some other way while the button still says Close, the
            // button is reverted to Menu so the next click opens the menu again.
            if(!GameUIUtils.IsShowWindow(WindowID.WindowID_Menu) && currentState == State.Close)
            {
                ChangeMenuState( LoginBottomView.State.Menu);
        }
            SetMenuLabelColor();
        }
        catch (Exception ex)
        {
            // Errors are logged and swallowed, so a failure here does not stop the periodic
            // refresh in Update.
            Debugger.LogError(ex.ToString());
        }
    }

    /// <summary>
    /// The parameter shadows the field, so the field is written through this.currentState.
    /// </summary>
    void ChangeMenuState(State currentState)
    {
        
        GameObject menuButton = allObjects["menu"];
        UILabel menuLabel = allObjects["menu_label"].GetComponent<UILabel>();
        switch (currentState)
        {
            case State.Menu:
                this.currentState = State.Menu;
                menuLabel.text = "Menu";
                // Removing one handler before adding the other keeps the two click handlers
                // swapped rather than stacked, so one click never both opens and closes the menu.
                UIEventListener.Get(menuButton).onClick -= ClickCloseMenu;
                UIEventListener.Get(menuButton).onClick += ClickShowMenu;
                break;

            case State.Close:
                this.currentState = State.Close;
                menuLabel.text = "Close";
                UIEventListener.Get(menuButton).onClick -= ClickShowMenu;
                UIEventListener.Get(menuButton).onClick += ClickCloseMenu;
                break;
        }

        SetMenuLabelColor();
    }

    private void SetMenuLabelColor()
    {
        UILabel menuLabel = allObjects["menu_label"].GetComponent<UILabel>();

        // The label color is set only on the event level. It falls back to "#000000" when there is
        // no decoration model, and other levels keep the prefab color.
        if (LevelManager.Instance.GetCurrentLevel() == LevelManager.LevelId.level_event)
        {
            DecorationModel curModel = Singleton<AdventureEventManager>.Instance.CurrentEventDecorationModel;
            menuLabel.color = GameUIUtils.GetColorFromString( curModel != null ? curModel.menu_btn_color : "#000000");
        }
    }  
    /// <summary>
    /// 隐藏下面的带入住进，广告，探险,方便截图
    /// </summary>
    public void ShowBottomViews(bool isActive)
    {
        // On pad screens the buttons are always shown, whatever the argument.
        if (Singleton<UserDataManager>.Instance.IsPadScreen())
        {
            isActive = true;
        }
        GameObject shopObj = allObjects["diamond_store"];
        shopObj.SetActive(isActive);

        GameObject adButton = allObjects["ad_sprite"];
        adButton.SetActive(isActive);

        GameObject adventureButton = allObjects["adventure_event"];
        adventureButton.SetActive(isActive);
    }

    void ClickCloseMenu(GameObject obj)
    {
        // The click does nothing unless the menu window is currently shown.
        if (GameUIUtils.IsShowWindow(WindowID.WindowID_Menu))
        {
            Singleton<SoundManager>.Instance.playButtonClip();

            ChangeMenuState(State.Menu);
            GameUIUtils.OnCloseWindow(WindowID.WindowID_Menu);
        }
    }

    void ClickShowMenu(GameObject obj)
    {
        Singleton<SoundManager>.Instance.playButtonClip();

        GameUIUtils.OnShowWindow(WindowID.WindowID_Menu);
        ChangeMenuState(State.Close);
    }

    public void Destory()
    {
        // DestroyImmediate removes the whole object at once rather than at the end of the frame.
        DestroyImmediate(this.gameObject);
    }
}
