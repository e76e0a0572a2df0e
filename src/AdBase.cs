using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One ad network's adapter. The ad config (AdsConfig, InterstitialAdConfig) gives it its app id
/// (AdsId), the queue's wait times and, in mConfig, this network's placements in the queue's order,
/// each with its play cap (Count) and the plays it has left (PlayCount). The adapter loads one
/// placement at a time: SwitchPlacementId picks the first one with plays left, GetNextPlacementId moves
/// on to the next after a failed load; every CapResetInterval seconds the caps are filled again.
/// </summary>
public abstract class AdBase
{
    public delegate void HandleResult(AdResult result, string name, string placementId);

    public List<PlacementConfig> mConfig = new List<PlacementConfig>();

    private int mCurrentIndex;
    private long mCapResetTime;

    protected AdBase()
    {
        mCapResetTime = TimeUtils.GetCurrentUTSeconds();
    }

    /// <summary>
    /// The network's app id from the ad config's sdk_config (GetCurrentAdsId falls back to GetDefaultAds).
    /// </summary>
    public string AdsId
    {
        get;
        set;
    }

    /// <summary>
    /// On when the ad config gives the network a placement.
    /// </summary>
    public bool Enable
    {
        get;
        set;
    }

    /// <summary>
    /// The network's place in the queue: higher comes first.
    /// </summary>
    public int Order
    {
        get;
        set;
    }

    /// <summary>
    /// Seconds to wait before starting over once the queue's last placement is passed (queue_over_interval).
    /// </summary>
    public int NextWaitTime
    {
        get;
        set;
    }

    /// <summary>
    /// Seconds to wait before loading the queue's next placement (queue_load_interval).
    /// </summary>
    public int QueueWaitTime
    {
        get;
        set;
    }

    /// <summary>
    /// Seconds after which the placements' play caps are filled again (the config's cap_reset_interval);
    /// 0: not within this run.
    /// </summary>
    public int CapResetInterval
    {
        get;
        set;
    }

    /// <summary>
    /// Seconds to wait before the next load: the queue's wait, or its over wait at the last placement.
    /// </summary>
    public int WaitTime
    {
        get
        {
            if (mCurrentIndex + 1 >= mConfig.Count)
            {
                return NextWaitTime;
            }
            return QueueWaitTime;
        }
    }

    public abstract AdId GetId();

    public abstract string GetName();

    public abstract string GetDefaultAds();

    public abstract string GetDefaultPlacementId();

    public abstract void Init();

    public abstract AdResultReason CanShow(string placementId);

    public abstract void ShowAds(HandleResult result);

    /// <summary>
    /// A message from a network that answers by messages to the game object it was given.
    /// </summary>
    public virtual void HandleMsg(string msg)
    {
    }

    public virtual void RegisterGameobject(GameObject go)
    {
    }

    public string GetCurrentAdsId()
    {
        if (string.IsNullOrEmpty(AdsId))
        {
            return GetDefaultAds();
        }
        return AdsId;
    }

    public string GetCurrentPlacementId()
    {
        if (mConfig.Count == 0)
        {
            return GetDefaultPlacementId();
        }
        if (mCurrentIndex >= mConfig.Count)
        {
            mCurrentIndex = 0;
        }
        return mConfig[mCurrentIndex].PlacementId;
    }

    /// <summary>
    /// Goes to the first placement that has plays left (the first of all when none has) and gives its id.
    /// </summary>
    public string SwitchPlacementId()
    {
        mCurrentIndex = 0;
        for (int i = 0; i < mConfig.Count; i++)
        {
            if (mConfig[i].PlayCount > 0)
            {
                mCurrentIndex = i;
                break;
            }
        }
        return GetCurrentPlacementId();
    }

    /// <summary>
    /// Goes to the placement after the current one, from the last back to the first, and gives its id.
    /// </summary>
    public string GetNextPlacementId()
    {
        if (mConfig.Count > 0)
        {
            mCurrentIndex = (mCurrentIndex + 1) % mConfig.Count;
        }
        return GetCurrentPlacementId();
    }

    /// <summary>
    /// Counts one play of the current placement against its cap.
    /// </summary>
    public void ReducePlayCount()
    {
        if (mConfig.Count == 0)
        {
            return;
        }
        PlacementConfig config = mConfig[mCurrentIndex % mConfig.Count];
        if (config.PlayCount > 0)
        {
            config.PlayCount--;
        }
    }

    /// <summary>
    /// Fills every placement's plays up to its cap again once CapResetInterval has passed since the last time.
    /// </summary>
    public void CheckResetPlayCount()
    {
        if (CapResetInterval <= 0)
        {
            return;
        }
        long now = TimeUtils.GetCurrentUTSeconds();
        if (now - mCapResetTime < CapResetInterval)
        {
            return;
        }
        mCapResetTime = now;
        foreach (PlacementConfig config in mConfig)
        {
            config.PlayCount = config.Count;
        }
    }
}
