using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The rewarded videos, the twin of InterstitialAdsManager: the adapters of the rewarded ad config
/// (AdsConfig) load their placements; ShowAd shows the first placement of the queue whose adapter has
/// it ready, first within the play caps, then past them, and hands the adapter's result to the caller.
/// GameManager calls Init once the game starts; until then no video can be shown.
/// </summary>
public class RewardAdsManager : Singleton<RewardAdsManager>
{
    private const float QUERY_TIME_INTNERVAL = 1f;

    private AdsConfig adConfig;
    private List<PlacementConfig> mAdConfig;
    private List<AdBase> rewardAdList = new List<AdBase>();
    private List<string> mShowPlacements;
    private Dictionary<string, AdResultReason> mFailedreason;

    private SendResult mSender;
    private float queryTime;
    private AdId mCurrentId = AdId.INVAILD_ID;

    public delegate void SendResult(AdResult result, string name, string placementId);

    public void Init()
    {
        if (adConfig != null)
        {
            return;
        }
        adConfig = new AdsConfig();
        mAdConfig = adConfig.GetPlaceMentConfigs();
        rewardAdList = new List<AdBase>(adConfig.GetList());
        rewardAdList.Sort((a, b) =>
        {
            return b.Order - a.Order;
        });
        mShowPlacements = new List<string>();
        mFailedreason = new Dictionary<string, AdResultReason>();
        foreach (AdBase ad in rewardAdList)
        {
            if (!ad.Enable)
            {
                continue;
            }
            ad.CapResetInterval = adConfig.CapResetInterval;
            ad.Init();
            ad.RegisterGameobject(GameManager.Instance.gameObject);
        }
    }

    public bool IsCanShow()
    {
        if (adConfig == null)
        {
            return false;
        }
        if (mCurrentId != AdId.INVAILD_ID)
        {
            return true;
        }
        if (Time.time - queryTime < QUERY_TIME_INTNERVAL)
        {
            return false;
        }

        queryTime = Time.time;
        if (queryAdStatus())
        {
            return true;
        }
        mCurrentId = AdId.INVAILD_ID;
        return false;
    }

    private bool queryAdStatus()
    {
        foreach (PlacementConfig config in mAdConfig)
        {
            foreach (AdBase ad in rewardAdList)
            {
                if (config.Name != ad.GetName())
                {
                    continue;
                }
                AdResultReason reason = ad.CanShow(config.PlacementId);
                if (reason == AdResultReason.eReady)
                {
                    mCurrentId = ad.GetId();
                    return true;
                }
                mFailedreason[config.PlacementId] = reason;
            }
        }
        return false;
    }

    private AdResultReason HasShowChange(string placementId)
    {
        if (isInQueueResetTime())
        {
            if (mShowPlacements.Contains(placementId))
            {
                return AdResultReason.eNocap_inTime;
            }
            return AdResultReason.eReady;
        }
        if (adConfig.GetPlaceMentCount(placementId) > 0)
        {
            return AdResultReason.eReady;
        }
        return AdResultReason.eNocap_incap;
    }

    private bool isInQueueResetTime()
    {
        return (Time.time - adConfig.QueueResetInterval) < 0;
    }

    /// <summary>
    /// Shows a rewarded video; the sender gets how it ended, or AD_FAILED at once when none is ready.
    /// </summary>
    public void ShowAd(SendResult sender)
    {
        if (adConfig != null && IsPlayed(sender))
        {
            return;
        }
        if (adConfig != null && IsPlayed(sender, true))
        {
            return;
        }
        mCurrentId = AdId.INVAILD_ID;
        if (sender != null)
        {
            sender(AdResult.AD_FAILED, string.Empty, string.Empty);
        }
    }

    private bool IsPlayed(SendResult sender, bool force = false)
    {
        for (int i = 0, imax = mAdConfig.Count; i < imax; i++)
        {
            PlacementConfig config = mAdConfig[i];
            foreach (AdBase ad in rewardAdList)
            {
                if (config.Name != ad.GetName())
                {
                    continue;
                }
                AdResultReason capReason = HasShowChange(config.PlacementId);
                if (!force && capReason != AdResultReason.eReady)
                {
                    mFailedreason[config.PlacementId] = capReason;
                    continue;
                }
                AdResultReason reason = ad.CanShow(config.PlacementId);
                if (reason != AdResultReason.eReady)
                {
                    mFailedreason[config.PlacementId] = reason;
                    continue;
                }

                mSender = sender;
                mCurrentId = ad.GetId();
                if (!mShowPlacements.Contains(config.PlacementId))
                {
                    mShowPlacements.Add(config.PlacementId);
                }
                ad.ReducePlayCount();
                adConfig.ReducePlaceMentCount(config.PlacementId);
                reportAdFailReason(i, "video_ad_trace");
                ad.ShowAds(HandleAdResult);
                Singleton<EventLogger>.Instance.LogEventTotal("play_video_platform", "platform", ad.GetName());
                AdReportUtil.ReportRewardGift(ad, "tbc_video");
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Logs the shown placement's place in the queue and why each placement before it was passed over.
    /// </summary>
    private void reportAdFailReason(int index, string eventName)
    {
        StringBuilder res = new StringBuilder();
        string placementId = mAdConfig[index].PlacementId;
        string inqueue = isInQueueResetTime() ? "y" : "n";
        res.Append(string.Format("{0}/{1}/k/{2}", index.ToString(), inqueue, adConfig.GetPlaceMentCount(placementId)));
        for (int i = index - 1; i >= 0; i--)
        {
            placementId = mAdConfig[i].PlacementId;
            string reason = mFailedreason.ContainsKey(placementId) ? mFailedreason[placementId].ToString() : "error";
            res.Append(string.Format("-{0}/{1}/{2}", i.ToString(), reason, adConfig.GetPlaceMentCount(placementId)));
        }
        Singleton<EventLogger>.Instance.LogEventTotal(eventName, index.ToString(), res.ToString());
    }

    private void HandleAdResult(AdResult pResult, string name, string placementId)
    {
        SendResult sender = mSender;
        mSender = null;
        mCurrentId = AdId.INVAILD_ID;
        if (sender != null)
        {
            sender(pResult, name, placementId);
        }
    }

    /// <summary>
    /// Hands a network's message (AppLovin's, sent to GameManager's object) to the adapters.
    /// </summary>
    public void SendMsg(string msg)
    {
        foreach (AdBase ad in rewardAdList)
        {
            ad.HandleMsg(msg);
        }
    }
}
