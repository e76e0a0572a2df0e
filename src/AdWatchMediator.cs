/*
 * Runs the watch-ad panel, where a rewarded video adds boost time and diamonds buy a higher ad
 * profit rate. OnRegister builds the view and runs four setup steps that look up named children
 * and wire the buttons. The periodic "cmd_auto_fresh" notification switches between the start and
 * active layouts and refreshes the remaining time. Watching plays the ad at once when one is
 * ready. Otherwise it opens the ad loading window with the AdWatch source. On success, four hours
 * are added, the fill bar animates, and a per-day watch count is logged.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class AdWatchMediator : WindowMediator
{
    /// <summary>
    /// Full-bar length in seconds, 16 hours. The fill is remaining / 57600, so 14400 seconds shows
    /// as 0.25.
    /// </summary>
    private const float MAX_AD_TIME = 57600;
    public const string NAME = "AdWatchMediator";
    /// <summary>
    /// Reward length in seconds per successful watch; AdLoadingMediator uses it too.
    /// </summary>
    public const long FourHours = 14400L;
    public const long Hours = 3600L;
    private static bool mClickAdd = false;
    private static bool mClickOK = false;
    private BuyController.AdBonusViewModel adBonusViewModel;

    private GameObject _MonoView;
    private GameObject watch;
    private GameObject watchGuide;
    private Dictionary<string, GameObject> allObjects;
    private List<ManagerViewModel> managerModelList;

    private UILabel rewardTimeLabel;
    private GameObject adWatch;
    private GameObject adWatchBegin;

    /// <summary>
    /// Format strings whose {0} is filled with NativeDataManager.UserAdRate.
    /// </summary>
    private string descriptionLabelTxt = "Profits x{0} for 4 hours";
    private string rateLavelTxt = "Profits x{0} in";
    private string boostLabelTxt = "x{0} boost";

    UILabel TVRateNumber;
    UILabel watchRateNumber;

    private UISprite addHoursButtonColor;
    private string haveAdSpriteName = "offline/Offline_button2";
    /// <summary>
    /// Turns on the extra wobble animation for the first successful watch of this instance;
    /// FirstPlayADBack clears it.
    /// </summary>
    private bool isFirstWatchAD = true;

    //watchAd
    UISprite _TimeSlider;
    UILabel _DiamondNumLabel;
    UILabel _RateLabel;
    UILabel _BoostLabel;
    UISprite _ImgPeople;

    public AdWatchMediator() : base(AdWatchMediator.NAME)
    {
    }

    public override void OnRegister()
    {
        WindowBridgeView windowBridgeView = ShowCommonWindow(WindowID.WindowID_WatchAd, "WatchAdPanel");
        _MonoView = windowBridgeView.gameObject;
        ViewComponent = _MonoView;
        allObjects = GameUIUtils.CollectAllGameObjects(_MonoView);

        InitData();
        BindControl();
        InitControl();
        InitViews();
    }

    private void InitData()
    {
        // Snapshot of the next purchasable tier. UpdateRateUI refreshes it after each purchase.
        adBonusViewModel = Singleton<BuyController>.Instance.getAdBonusViewModel();
    }

    private void BindControl()
    {
        rewardTimeLabel = allObjects["last_time"].GetComponent<UILabel>();
    }

    private void InitViews()
    {
        TVRateNumber = allObjects["TV_show_profitNumber"].GetComponent<UILabel>();
        TVRateNumber.text = "x" + Singleton<NativeDataManager>.Instance.UserAdRate.ToString();
        watchRateNumber = allObjects["TxtDescripitionRate"].GetComponent<UILabel>();
        _TimeSlider = allObjects["AdTimeSlider"].GetComponent<UISprite>();
        _DiamondNumLabel = allObjects["TxtDiamonAmount"].GetComponent<UILabel>();
        _RateLabel = allObjects["TxtRateLabel"].GetComponent<UILabel>();
        _ImgPeople = allObjects["watch_people"].GetComponent<UISprite>();
        Singleton<ResourceHelper>.Instance.SetSpriteByLevel(ref _ImgPeople, "Double_People");
        adWatch = allObjects["watch"];
        adWatchBegin = allObjects["initWatch"];

        // A reward length of zero means no boost time is left, so the start layout is shown with
        // the rate description. Otherwise the active layout and its bar and cost are shown.
        if (Singleton<UserDataManager>.Instance.GetAdsRewardLength() == 0)
        {
            adWatch.SetActive(false);
            adWatchBegin.SetActive(true);
            watchRateNumber.text = string.Format(descriptionLabelTxt, Singleton<NativeDataManager>.Instance.UserAdRate.ToString());
        }
        else
        {
            adWatch.SetActive(true);
            adWatchBegin.SetActive(false);
            UpdateRateUI();
        }

        // Logs whether an ad was ready at the moment the panel was displayed.
        if (Singleton<RewardAdsManager>.Instance.IsCanShow())
        {
            Singleton<EventLogger>.Instance.LogEventTotal(EventConst.AD_VIDEO_EVENT, EventConst.ACTION, "Display_with_Ad");
        }
        else
        {
            Singleton<EventLogger>.Instance.LogEventTotal(EventConst.AD_VIDEO_EVENT, EventConst.ACTION, "Display_No_Ad");
        }
    }

    private void InitControl()
    {
        GameObject backwards = allObjects["backwards"];
        UIEventListener.Get(backwards).onClick = CloseWindows;
        GameObject watch_buttonBG = allObjects["watch_buttonBG"];
        UIEventListener.Get(watch_buttonBG).onClick = PlayAdsVideo;
        GameObject add_hours_button = allObjects["add_hours_button"];
        addHoursButtonColor = add_hours_button.GetComponent<UISprite>();
        // Both this button and the watch background start the same ad flow.
        UIEventListener.Get(add_hours_button).onClick = PlayAdsVideo;
        addHoursButtonColor.spriteName = haveAdSpriteName;
        GameObject add_boost_button = allObjects["add_boost_button"];
        UIEventListener.Get(add_boost_button).onClick = BuyAdBoost;
    }

    private void UpdateRateUI()
    {
        adBonusViewModel = Singleton<BuyController>.Instance.getAdBonusViewModel();
        // long divided by float gives a float. Example: 28800 / 57600 = 0.5.
        _TimeSlider.fillAmount = Singleton<UserDataManager>.Instance.GetAdsRewardLength() / MAX_AD_TIME;
        _DiamondNumLabel.text = adBonusViewModel.diamond.ToString();
        _RateLabel.text = string.Format(rateLavelTxt, Singleton<NativeDataManager>.Instance.UserAdRate.ToString());
    }


    /// <summary>
    /// Buying a boost tier spends diamonds and raises UserAdRate for good.
    /// </summary>
    private void BuyAdBoost(GameObject obj)
    {
        // getAdBonusViewModel leaves diamond at 0 when the user owns every listed tier, so there
        // is nothing left to buy.
        if (adBonusViewModel.diamond == 0)
        {
            return;
        }

        // Needs enough diamonds and a passing VerifyDiamond; otherwise the diamond shop opens.
        if (Singleton<UserDataManager>.Instance.GetUserDiamond() >= adBonusViewModel.diamond && Singleton<UserDataManager>.Instance.VerifyDiamond())
        {
            Singleton<SoundManager>.Instance.playShopClip();
            // The tier is recorded first, and then the rate is saved from the same snapshot. The
            // labels below read the new UserAdRate, so they must come after saveAdRate.
            Singleton<BuyController>.Instance.saveAdBonus(adBonusViewModel);
            Singleton<BuyController>.Instance.saveAdRate(adBonusViewModel);
            TVRateNumber.text = "x" + Singleton<NativeDataManager>.Instance.UserAdRate.ToString();
            watchRateNumber.text = string.Format("x{0} For", Singleton<NativeDataManager>.Instance.UserAdRate.ToString());
            Singleton<UserDataManager>.Instance.MinusUserDiamond("buy_ad_boost", adBonusViewModel.diamond);
            Singleton<EventLogger>.Instance.LogEventTotal("add_video_boost", "action", "buy boost successful");
            Singleton<EventLogger>.Instance.LogEventTotal("add_video_boost", "action", "buy boost times : " + adBonusViewModel.currentId);
            // Re-reads the view model so the cost shown is the next tier's.
            UpdateRateUI();
        }
        else
        {
            Singleton<SoundManager>.Instance.playButtonClip();
            ShopUtil.ShowShopMediator(ShopConst.ShopOpenSource.Diamond, true);
        }
    }

    private void CloseWindows(GameObject obj)
    {
        Singleton<EventLogger>.Instance.LogEventByMap("show_videoboost_maps", "action", "close");
        Singleton<EventLogger>.Instance.LogEventTotal("show_videoboost_total", "action", "close");
        Singleton<SoundManager>.Instance.playButtonClip();
        GameUIUtils.OnCloseWindow(WindowID.WindowID_WatchAd);
    }

    //Command
    public override IEnumerable<string> ListNotificationInterests
    {
        get
        {
            return new List<string>{
		        "cmd_auto_fresh",
                NotifyConst.CMD_AD_VIEW_SHOW_GUIDE
            };
        }
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "cmd_auto_fresh":
                UpdateRewardTime();
                break;
            case NotifyConst.CMD_AD_VIEW_SHOW_GUIDE:
                watchGuide = allObjects["watchAd_guide"];
                watchGuide.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Called on each refresh tick. It switches layouts on a zero or non-zero reward length and
    /// formats the remaining seconds.
    /// </summary>
    private void UpdateRewardTime()
    {
        long rewardTime = Singleton<UserDataManager>.Instance.GetAdsRewardLength();
        if (rewardTime == 0)
        {
            adWatch.SetActive(false);
            adWatchBegin.SetActive(true);
        }
        else
        {
            adWatch.SetActive(true);
            adWatchBegin.SetActive(false);
        }
        rewardTimeLabel.text = TimeUtils.GetTimeFormat(rewardTime);
    }

    private void PlayAdsVideo(GameObject obj)
    {
		// If the watch-ad guide is not yet in the shown list, it is removed once the player acts
		// on the button.
		if (!Singleton<GuideManager>.Instance.ShowedGuideList.Contains((int)GuideID.WatchAD))
        {
            Singleton<GuideManager>.Instance.RemoveGuide(GuideID.WatchAD);
        }
        Singleton<SoundManager>.Instance.playButtonClip();
        watchGuide = allObjects["watchAd_guide"];
        if (watchGuide != null)
        {
            watchGuide.SetActive(false);
        }

        Singleton<EventLogger>.Instance.LogEventByMap("show_videoboost_maps", EventConst.ACTION, "watch");
        Singleton<EventLogger>.Instance.LogEventTotal("show_videoboost_total", EventConst.ACTION, "watch");

        Singleton<EventLogger>.Instance.LogEventTotal("user_video_request", "from", "double");
        if (Singleton<RewardAdsManager>.Instance.IsCanShow())
        {
            Singleton<RewardAdsManager>.Instance.ShowAd(HandleAdResult);
        }
        else
        {
            // The loading window is opened before the source notification, so the loading mediator
            // can receive AdWatch and route the result back.
            GameUIUtils.OnShowWindow(WindowID.WindowID_AdLoading);
            Facade.Instance.SendNotification(NotifyConst.CMD_AD_LOADING_FROM_ADWATCH);
        }
        if (Singleton<CommonNativaDataManager>.Instance.hadClickAdButtonBeforeGuide == false)
        {
            Singleton<CommonNativaDataManager>.Instance.hadClickAdButtonBeforeGuide = true;
        }
    }

    /// <summary>
    /// Counts watches per day of the year. Example: a stored Day 40 with Times 2 becomes 3 on day
    /// 40, and resets to 1 on day 41.
    /// </summary>
    private void LogEventByDay()
    {
        LogEventModel logEventModel = Singleton<UserDataManager>.Instance.AdWatchLog;

        if (logEventModel.Day == System.DateTime.Now.DayOfYear)
        {
            logEventModel.Times++;
        }
        else
        {
            logEventModel.Day = System.DateTime.Now.DayOfYear;
            logEventModel.Times = 1;
        }
        Singleton<EventLogger>.Instance.LogEventTotal("watch_double_24h", EventConst.ACTION, logEventModel.Times.ToString());
        Singleton<UserDataManager>.Instance.AdWatchLog = logEventModel;
    }

    /// <summary>
    /// On success, adds four hours and logs, then runs the animation and the per-day log.
    /// </summary>
    private void HandleAdResult(AdResult pResult, string name, string placementId)
    {
        if (pResult == AdResult.AD_SUCCESS)
        {
            Singleton<UserDataManager>.Instance.WatchAdsWithReward(AdWatchMediator.FourHours);
            Singleton<EventLogger>.Instance.LogEventByMap("play_video_maps", "from", "double panel");
            Singleton<EventLogger>.Instance.LogEventTotal("play_video_total", "from", "double panel");
            Singleton<EventLogger>.Instance.LogEventTotal("play_video_mediation", "double panel", $"{name}_{placementId}");
            // Any exception from the animation is swallowed, so LogEventByDay still runs.
            try
            {
                PlayAmin();
            }
            catch (System.Exception)
            {
            }
            LogEventByDay();
        }
    }

    /// <summary>
    /// Tweens the bar from its current fill to the new fraction over 0.5 seconds, after a
    /// 0.5-second delay. On the first watch it chains FirstPlayADForward.
    /// </summary>
    void PlayAmin()
    {
        TweenFill tweenFill = UITweener.Begin<TweenFill>(_TimeSlider.gameObject, 0.5f);
        tweenFill.delay = 0.5f;
        tweenFill.from = _TimeSlider.fillAmount;
        tweenFill.to = Singleton<UserDataManager>.Instance.GetAdsRewardLength() / MAX_AD_TIME;
        tweenFill.style = UITweener.Style.Once;
        tweenFill.duration = 0.5f;
        tweenFill.PlayForward();
        if (isFirstWatchAD == true)
        {
            tweenFill.onFinished.Add(new EventDelegate(FirstPlayADForward));
        }
    }

    void FirstPlayADForward()
    {
        TweenFill tweenFill = UITweener.Begin<TweenFill>(_TimeSlider.gameObject, 0.5f);
        tweenFill.from = _TimeSlider.fillAmount;
        // A 0.1-second overshoot to the target plus 0.01, e.g. 0.25 to 0.26, followed by
        // FirstPlayADBack.
        tweenFill.to = Singleton<UserDataManager>.Instance.GetAdsRewardLength() / MAX_AD_TIME + 0.01f;
        tweenFill.style = UITweener.Style.Once;
        tweenFill.duration = 0.1f;
        tweenFill.PlayForward();
        tweenFill.onFinished.Add(new EventDelegate(FirstPlayADBack));
    }

    void FirstPlayADBack()
    {
        TweenFill tweenFill = UITweener.Begin<TweenFill>(_TimeSlider.gameObject, 0.5f);
        tweenFill.from = _TimeSlider.fillAmount;
        // Settles 0.01 below the target, e.g. 0.24. The flag is cleared only here, at the end of
        // the chain.
        tweenFill.to = Singleton<UserDataManager>.Instance.GetAdsRewardLength() / MAX_AD_TIME - 0.01f;
        tweenFill.style = UITweener.Style.Once;
        tweenFill.duration = 0.1f;
        tweenFill.PlayForward();
        isFirstWatchAD = false;
    }
}
