/*
 * Shows a waiting window while no rewarded ad is ready, then either plays the ad or, after eight
 * seconds, shows an apology. A source notification sets currentLoadingFrom, and for the offline
 * and angel cases it also fills a BigNumber from the payload. The periodic "cmd_auto_fresh"
 * notification drives updateRewardTime. That method polls RewardAdsManager and uses isLoadingEnd
 * so that, per instance, at most one of the two outcomes happens, and only once. HandleAdResult
 * and the close button both branch on the same source, and both end by closing the window.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;

public class AdLoadingMediator : WindowMediator
{
    public const string NAME = "AdLoadingMediator";

    /// <summary>
    /// Limit in seconds, compared with the Time.time elapsed since startTime; it is also the first
    /// number the countdown label shows.
    /// </summary>
    private const int loadingMaxTime = 8;
    private const string loadingTitle = "Good things are worth waiting for！";

    private const string sorryTitle = "Sorry，there is no ad available.";
    /// <summary>
    /// Zero means "not started"; InitControl sets it, and updateRewardTime sets it again if it is
    /// still zero.
    /// </summary>
    private float startTime;

    private GameObject _MonoView;
    private Dictionary<string, GameObject> allObjects;

    private UILabel contentLabel;
    private UISprite cryIcon;
    private UISprite closeButton;
    private UISprite adLoadingSprite;
    private GameObject loadingLabel;
    /// <summary>
    /// Set only by the offline notification. The Offline branches of showSorry and HandleAdResult
    /// read it, so that notification has to arrive before either runs.
    /// </summary>
    private BigNumber offlineProduct;
    /// <summary>
    /// Becomes true once the ad has been requested or the apology shown, which blocks a second
    /// request or a second apology.
    /// </summary>
    private bool isLoadingEnd = false;
    /// <summary>
    /// Angel amount from "cmd_claim_ad_loading"; a successful ad grants 0.2 times this value.
    /// </summary>
    private BigNumber angelFromEarnMoreAngel;

    private enum LoadAwakeFrom
    {
        Offline = 1,
        ClaimAngel = 2,
        AdWatch = 3,
        BottomProp = 4,
        FreeSlots=5,
        SpeedUp = 6,
    }

    /// <summary>
    /// Until a source notification arrives, the window behaves as if it came from Offline.
    /// </summary>
    private LoadAwakeFrom currentLoadingFrom = LoadAwakeFrom.Offline;

    public AdLoadingMediator() : base(AdLoadingMediator.NAME)
    {
        startTime = 0f;
    }

    public override void OnRegister()
    {
        WindowBridgeView windowBridgeView = this.ShowCommonWindow(WindowID.WindowID_AdLoading, "ad_loading");
        this._MonoView = windowBridgeView.gameObject;

        this.ViewComponent = this._MonoView;
        // Maps child names to objects. InitControl indexes it by fixed names, so a missing name
        // throws KeyNotFoundException.
        this.allObjects = GameUIUtils.CollectAllGameObjects(this._MonoView);
        this.InitControl();
    }

    private void InitControl()
    {
        this.contentLabel = this.allObjects["title"].GetComponent<UILabel>();
        contentLabel.text = AdLoadingMediator.loadingTitle;
        this.loadingLabel = this.allObjects["loading_label"];
        // The countdown starts at the full limit, e.g. "8".
        this.loadingLabel.GetComponent<UILabel>().text = AdLoadingMediator.loadingMaxTime.ToString();

        this.cryIcon = this.allObjects["icon"].GetComponent<UISprite>();
        this.closeButton = this.allObjects["button"].GetComponent<UISprite>();
        // The close button only matters after showSorry makes it active.
        UIEventListener.Get(this.closeButton.gameObject).onClick = AddAndClose;
        this.adLoadingSprite = this.allObjects["progress"].GetComponent<UISprite>();
        this.startTime = Time.time;
    }

    /// <summary>
    /// For ClaimAngel, closing still opens the angel level-up window and sends CMD_AFTER_CLAIM, so
    /// the claim flow goes on even when no ad was watched.
    /// </summary>
    private void AddAndClose(GameObject obj)
    {
        Singleton<SoundManager>.Instance.playButtonClip();
        switch (currentLoadingFrom)
        {
            case LoadAwakeFrom.ClaimAngel:
                GameUIUtils.OnCloseWindow(WindowID.WindowID_AdLoading);
                GameUIUtils.OnShowWindow(WindowID.WindowID_AngelLevelUp);
                Facade.Instance.SendNotification(NotifyConst.CMD_AFTER_CLAIM);
                break;
            case LoadAwakeFrom.Offline:
            case LoadAwakeFrom.AdWatch:
            case LoadAwakeFrom.BottomProp:
            case LoadAwakeFrom.FreeSlots:
            case LoadAwakeFrom.SpeedUp:
                GameUIUtils.OnCloseWindow(WindowID.WindowID_AdLoading);
                break;
        }
    }

    public override IEnumerable<string> ListNotificationInterests
    {
        get
        {
            return new List<string>
            {
                NotifyConst.CMD_AD_LOADING_FROM_OFFLINE,
                "cmd_auto_fresh",
                "cmd_claim_ad_loading",
                NotifyConst.CMD_AD_LOADING_FROM_ADWATCH,
                NotifyConst.CMD_AD_LOADING_FROM_BOTTOM_PROP,
                NotifyConst.CMD_AD_LOADING_FROM_FREE_SLOTS,
                NotifyConst.CMD_AD_LOADING_FROM_SPEED_UP
            };
        }
    }

    /// <summary>
    /// Source notifications only record where the request came from; the ad work itself happens on
    /// the next "cmd_auto_fresh" tick.
    /// </summary>
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "cmd_auto_fresh":
                this.updateRewardTime();
                break;
            case NotifyConst.CMD_AD_LOADING_FROM_OFFLINE:
                offlineProduct = new BigNumber();
                offlineProduct.set((BigNumber)notification.Body);
                currentLoadingFrom = LoadAwakeFrom.Offline;
                break;
            case "cmd_claim_ad_loading":
                angelFromEarnMoreAngel = new BigNumber();
                angelFromEarnMoreAngel.set((BigNumber)notification.Body);
                currentLoadingFrom = LoadAwakeFrom.ClaimAngel;
                break;
            case NotifyConst.CMD_AD_LOADING_FROM_ADWATCH:
                currentLoadingFrom = LoadAwakeFrom.AdWatch;
                break;
            case NotifyConst.CMD_AD_LOADING_FROM_BOTTOM_PROP:
                currentLoadingFrom = LoadAwakeFrom.BottomProp;
                break;
            case NotifyConst.CMD_AD_LOADING_FROM_FREE_SLOTS:
                currentLoadingFrom = LoadAwakeFrom.FreeSlots;
                break;
            case NotifyConst.CMD_AD_LOADING_FROM_SPEED_UP:
                currentLoadingFrom = LoadAwakeFrom.SpeedUp;
                break;
        }
    }

    /// <summary>
    /// Each tick either hands off to a ready ad, or checks the elapsed time against loadingMaxTime
    /// and then shows the apology or updates the countdown.
    /// </summary>
    private void updateRewardTime()
    {
        if(Singleton<RewardAdsManager>.Instance.IsCanShow() && !isLoadingEnd)
        {
            Singleton<RewardAdsManager>.Instance.ShowAd(HandleAdResult);
            isLoadingEnd = true;
        }
        else
        {
            // Fallback for a zero startTime, so the elapsed time is measured from this tick.
            if(startTime == 0.0f)
            {
                startTime = Time.time;
            }
            float time = Time.time - startTime;
            // Example: startTime 10.0 and Time.time 18.0 give an elapsed time of 8.0, which meets
            // the limit, so the apology is shown.
            if (time >= AdLoadingMediator.loadingMaxTime)
            {
                if (!isLoadingEnd)
                {
                    isLoadingEnd = true;
                    showSorry();
                }
            }
            else
            {
                // The cast truncates. Example: startTime 10.0 and Time.time 13.4 give (int)(8 -
                // 13.4 + 10) = (int)4.6 = 4.
                int loadingLeftSeconds = (int)(loadingMaxTime - Time.time + startTime);
                loadingLabel.GetComponent<UILabel>().text = loadingLeftSeconds.ToString();
            }
        }
    }



    /// <summary>
    /// Switches the window to the apology state: shows the close button, hides the progress sprite
    /// and countdown, swaps the icon, and sets the text for the source.
    /// </summary>
    private void showSorry()
    {
        closeButton.gameObject.SetActive(true);
        adLoadingSprite.gameObject.SetActive(false);
        loadingLabel.SetActive(false);
        cryIcon.spriteName = "shop/cray";

        switch (currentLoadingFrom)
        {
            case LoadAwakeFrom.Offline:
                // The [316503]…[-] markup is an NGUI colour tag around the offline amount, as
                // formatted by ToStringNormal(true).
                contentLabel.text = AdLoadingMediator.sorryTitle + string.Format("\n You get [316503]{0}[-]", offlineProduct.ToStringNormal(true));
                break;
            case LoadAwakeFrom.ClaimAngel:
                contentLabel.text = sorryTitle;
                break;
            case LoadAwakeFrom.AdWatch:
            case LoadAwakeFrom.BottomProp:
            case LoadAwakeFrom.FreeSlots:
            case LoadAwakeFrom.SpeedUp:
                contentLabel.text = "Sorry，there is no ad available.\n Please try later";
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// Ad callback. The source chosen by the last notification decides which reward runs; a failed
    /// result skips the reward but still reaches the close at the end.
    /// </summary>
    private void HandleAdResult(AdResult pResult, string name, string placementId)
    {
        switch (currentLoadingFrom)
        {
            case LoadAwakeFrom.Offline:
                if (pResult == AdResult.AD_SUCCESS)//广告播放成功
                {
                    Singleton<EventLogger>.Instance.LogEventTotal("ad_offline_rate", "action", "offline_ad_later");
                    GameUIUtils.OnShowWindow(WindowID.WindowID_AdBuyFiveEarnings);
                    // The offline amount is announced, then added to the user's money, and then
                    // cmd_money_changed is sent.
                    Facade.Instance.SendNotification(NotifyConst.CMD_OFFLINE_MONEY, offlineProduct);
                    Singleton<UserDataManager>.Instance.AddUserMoney(offlineProduct);
                    Facade.Instance.SendNotification("cmd_money_changed");

                    Singleton<EventLogger>.Instance.LogEventByMap("play_video_maps", "from", "offline");
                    Singleton<EventLogger>.Instance.LogEventTotal("play_video_total", "from", "offline");
                    Singleton<EventLogger>.Instance.LogEventTotal("play_video_mediation", "offline", $"{name}_{placementId}");
                }
                break;
            case LoadAwakeFrom.ClaimAngel:
                if (pResult == AdResult.AD_SUCCESS)
                {
                    // Grants a fifth of the recorded amount. Example: 500 angels give Times(0.2),
                    // about 100.
                    Singleton<AngelManager>.Instance.AddClaimedAngelNumber(angelFromEarnMoreAngel.Times(0.2), true);

                    Singleton<EventLogger>.Instance.LogEventByMap("play_video_maps", "from", "earn more angel");
                    Singleton<EventLogger>.Instance.LogEventTotal("play_video_total", "from", "earn more angel");
                    Singleton<EventLogger>.Instance.LogEventTotal("play_video_mediation", "earn more angel", $"{name}_{placementId}");

                }
                // Unlike the other sources, this runs on any result, so the angel flow always
                // continues.
                GameUIUtils.OnShowWindow(WindowID.WindowID_AngelLevelUp);
                Facade.Instance.SendNotification(NotifyConst.CMD_AFTER_CLAIM);
                break;
            case LoadAwakeFrom.AdWatch:
                if (pResult == AdResult.AD_SUCCESS)
                {
                    Singleton<EventLogger>.Instance.LogEventByMap("play_video_maps", "from", "double panel");
                    Singleton<EventLogger>.Instance.LogEventTotal("play_video_total", "from", "double panel");
                    Singleton<EventLogger>.Instance.LogEventTotal("play_video_mediation", "double panel", $"{name}_{placementId}");
                    // Same reward as AdWatchMediator's own success path: 14400 seconds.
                    Singleton<UserDataManager>.Instance.WatchAdsWithReward(AdWatchMediator.FourHours);
                }
                break;
            case LoadAwakeFrom.BottomProp:
                // These three sources pass the raw result to their own static handlers, which
                // decide on success themselves.
                LoginBottomPropsView.adHandler(pResult, name, placementId);
                break;
            case LoadAwakeFrom.FreeSlots:
                SlotsMediator.adHandler(pResult, name, placementId);
                break;
            case LoadAwakeFrom.SpeedUp:
                SpeedUpMediator.adHandler(pResult, name, placementId);
                break;
            default:
                break;
        }
        // Checked first because the close button may already have closed this window.
        if (GameUIUtils.IsShowWindow(WindowID.WindowID_AdLoading))
        {
            GameUIUtils.OnCloseWindow(WindowID.WindowID_AdLoading);
        }
    }
}
