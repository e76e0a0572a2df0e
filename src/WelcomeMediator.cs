/*
 * Mediator for the offline earnings welcome window. On registration it builds the window, computes
 * the money earned since the last recorded exit, wires the close and watch-ad buttons, and fills
 * the labels, including a doubled amount. Each of the paths shown that leaves the window runs
 * CloseWindow, which credits the offline money and clears the stored exit time. A successful
 * rewarded ad then credits the same amount again and opens the five-times reward window.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class WelcomeMediator : WindowMediator
{
    public new const string NAME = "WelcomeMediator";

    private GameObject _Monoview;
 
    private Dictionary<string, GameObject> allObjects;

    private BigNumber offlineMoney;
    private long timeInterval;

    /// <summary>
    /// Time.time at registration; used to delay the one-time ad availability log by a second.
    /// </summary>
    private float openTime;

    /// <summary>
    /// Set on registration and cleared after the first log, so that log fires once.
    /// </summary>
    private bool isFirst = false;

    public WelcomeMediator()
        : base(NAME)
    {            

    }

    public override void OnRegister()
    {
        _Monoview = ShowCommonWindow(WindowID.WindowID_Welcome, "WelcomePanel").gameObject;
        ViewComponent = _Monoview;
        allObjects = GameUIUtils.CollectAllGameObjects(_Monoview);

        #region Init Data
        InitData();
        #endregion

        #region Initial Mediator
        InitControl();
        #endregion

        openTime = Time.time;
        isFirst = true;

        Singleton<EventLogger>.Instance.LogEventTotal("show_offlinemoney_total", "action", "show");
        Singleton<EventLogger>.Instance.LogEventByMap("show_offlinemoney_maps", "action", "show");
    }

    /// <summary>
    /// The glyph set, size and style that fixLabel asks each label's dynamic font to re-render.
    /// </summary>
    public const string text = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
    public const FontStyle style = FontStyle.Normal;
    public const int size = 16;
    private void fixLabel() {
        List<UILabel> labelList = GameUIUtils.CollectAllUILabel(_Monoview);
        for (int i = 0, imax = labelList.Count; i < imax; i++) {
            Font ft = labelList[i].trueTypeFont;
            labelList[i].Invalidate(false);
            // Labels without a dynamic font are only invalidated; the others have their glyphs
            // rebuilt before being marked changed.
            if (ft != null) {
                ft.characterInfo = null;//清除字符缓存;
                ft.RequestCharactersInTexture(text, size, style);
                labelList[i].MarkAsChanged();
            }
        }
    }

    private void InitData()
    {
        long currentTime = TimeUtils.GetCurrentUTSeconds();
        long lastTime = Singleton<UserDataManager>.Instance.GetUserLastExitTime();

        // Seconds since the recorded exit. offlineMoney is fixed from this once, so every later
        // credit uses the same amount. For example, 3600 s at 5 per second gives 18000 before
        // multipliers.
        timeInterval = currentTime - lastTime;

        offlineMoney = CalculateMoneyUtil.GetEarnedNumberBySeconds(timeInterval);
    }

    private void InitControl()
    {
        GameObject closeButton = allObjects["Backwards_Button"];
        UIEventListener.Get(closeButton).onClick = ClickCloseWindow;

        GameObject watchAd = allObjects["watch_buttonBG"];
        UIEventListener.Get(watchAd).onClick = ClickWatchAd;

        // The watch button is only ever switched on here, so its starting visibility comes from
        // the prefab.
        if (Singleton<RewardAdsManager>.Instance.IsCanShow())
        {
            watchAd.SetActive(true);
        }

        UILabel priceLabel = allObjects["price"].GetComponent<UILabel>();
        priceLabel.text = "You earned \n"  + offlineMoney.ToStringNormalWithDiffLine(true);

        UILabel offlineLabel = allObjects["offline_label"].GetComponent<UILabel>();
        offlineLabel.text = "You were offline for " + TimeUtils.GetRemainTimeString(timeInterval) + ".";

        UILabel doubleLabel = allObjects["double"].GetComponent<UILabel>();
        BigNumber doubleOfflineMoney = new BigNumber();
        // The doubled figure matches the ad path: CloseWindow credits offlineMoney once, and a
        // successful ad in AdResult credits it again.
        doubleOfflineMoney.set(offlineMoney).Times(2);
        doubleLabel.text = doubleOfflineMoney.ToStringNormalWithDiffLine(true);
    }

    public override IEnumerable<string> ListNotificationInterests
    {
        get
        {
            List<string> notificationMap = new List<string>();
            notificationMap.Add("cmd_auto_fresh");
            return notificationMap;
        }
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "cmd_auto_fresh":
                // The Android back key credits the money and offers an interstitial, but passes
                // false so the window itself stays open.
                if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape)) {
                    CloseWindow(false);
                    ShowInterstitialAd();
                }
                // Logs rewarded-ad availability once, on the first notification that arrives more
                // than a second after the window opened.
                if (Time.time - openTime > 1f && isFirst) {
                    isFirst = false;

                    if (Singleton<RewardAdsManager>.Instance.IsCanShow()) {
                        Singleton<EventLogger>.Instance.LogEventTotal("ad_offline_rate", "action", "offline_ad");
                    } else {
                        Singleton<EventLogger>.Instance.LogEventTotal("ad_offline_rate", "action", "offline_no_ad");
                    }
        
                }
                break;
        }
    }

    private void ClickCloseWindow(GameObject obj)
    {
        Singleton<SoundManager>.Instance.playButtonClip();
        CloseWindow();
        // The interstitial is offered after the window has been closed.
        ShowInterstitialAd();
    }

    private void ShowInterstitialAd()
    {
        if (Singleton<InterstitialAdsManager>.Instance.IsCanShow())
        {
            Singleton<InterstitialAdsManager>.Instance.ShowAd(null);
            Singleton<EventLogger>.Instance.LogEventTotal("ad_interstitial_from", "from", "offline");
            Singleton<EventLogger>.Instance.LogEventByMap("show_offlinemoney_maps", "action", "show_InterstitialAd");
        }
        else
        {
            Singleton<EventLogger>.Instance.LogEventByMap("show_offlinemoney_maps", "action", "show_no_InterstitialAd");
        }
    }

    private void ClickWatchAd(GameObject obj)
    {
        Singleton<SoundManager>.Instance.playButtonClip();

        Singleton<EventLogger>.Instance.LogEventTotal("show_offlinemoney_total", "action", "watch");
		Singleton<EventLogger>.Instance.LogEventTotal("user_video_request", "from", "offline");

        // If no rewarded ad is ready, the ad-loading window opens and receives offlineMoney
        // through cmd_ad_loading_from_offline.
        if (Singleton<RewardAdsManager>.Instance.IsCanShow())
        {
            Singleton<RewardAdsManager>.Instance.ShowAd(AdResult);

            Singleton<EventLogger>.Instance.LogEventByMap("show_offlinemoney_maps", "action", "show_Reward");
        }
        else
        {
            GameUIUtils.OnShowWindow(WindowID.WindowID_AdLoading);
            Facade.Instance.SendNotification("cmd_ad_loading_from_offline", offlineMoney);
            Singleton<EventLogger>.Instance.LogEventByMap("show_offlinemoney_maps", "action", "show_Reward_loading");
        }
        // Money is credited and the window closed right away, before the ad result arrives;
        // AdResult adds its reward separately.
        CloseWindow();
    }

    private void CloseWindow(bool realClose = true)
    {
        // Every call credits offlineMoney and clears the stored exit time, whether or not the
        // window is then closed.
        Singleton<UserDataManager>.Instance.AddUserMoney(offlineMoney);
        Facade.Instance.SendNotification("cmd_money_changed");
        Singleton<UserDataManager>.Instance.ClearUserExitTime();

        if (realClose)
        {
            RealCloseWindow();
        }
    }

    private void RealCloseWindow()
    {
        // Guarded so that a call made after the window has closed does nothing; OnCloseWindow also
        // removes this mediator.
        if (GameUIUtils.IsShowWindow(WindowID.WindowID_Welcome))
        {
            GameUIUtils.OnCloseWindow(WindowID.WindowID_Welcome);
            Singleton<EventLogger>.Instance.LogEventByMap("show_offlinemoney_maps", "action", "close");
        }
    }
    private void AdResult(AdResult result, string name, string placementId)
    {
        // Only success is handled; any other result adds nothing beyond what CloseWindow already
        // credited.
        if (result == global::AdResult.AD_SUCCESS)
        {
            //显示领取拥有的五倍礼品
            GameUIUtils.OnShowWindow(WindowID.WindowID_AdBuyFiveEarnings);

            Facade.Instance.SendNotification("cmd_offline_money", offlineMoney);
            Singleton<UserDataManager>.Instance.AddUserMoney(offlineMoney);

            Singleton<EventLogger>.Instance.LogEventByMap("play_video_maps", "from", "offline");
            Singleton<EventLogger>.Instance.LogEventTotal("play_video_total", "from", "offline");
            Singleton<EventLogger>.Instance.LogEventTotal("play_video_mediation", "offline", name + "_" + placementId);
        }

    }
} 
