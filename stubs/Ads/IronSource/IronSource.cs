// Stand-in for the ironSource mediation Unity SDK (rewarded video): IronSource.Agent, IronSourceEvents,
// IronSourcePlacement and IronSourceError. After init a rewarded video loads by itself: it is available
// (isRewardedVideoAvailable) from the next frame, unless the ads stand-in is set to no fill
// (StandIns.AdStandIn.NoFill), in which case none becomes available. showRewardedVideo of an available
// video raises, in the next frame, onRewardedVideoAdEndedEvent then onRewardedVideoAdRewardedEvent, and the
// next video starts loading. With none available it raises onRewardedVideoAdShowFailedEvent in the next
// frame. Nobody taps the video, so onRewardedVideoAdClickedEvent is never raised. Events run on the
// engine's main thread.
using System;
using StandIns;
using UnityEngine;

public class IronSource
{
    private const string Network = "IronSource";

    private static readonly IronSource sAgent = new IronSource();

    private readonly StandInAd mVideo = new StandInAd(Network);
    private string mAppKey;

    private IronSource()
    {
    }

    public static IronSource Agent
    {
        get { return sAgent; }
    }

    public void init(string appKey)
    {
        AdStandIn.Log(Network, "init with app key '" + appKey + "'");
        mAppKey = appKey;
        LoadVideo();
    }

    public bool isRewardedVideoAvailable()
    {
        return mVideo.Loaded;
    }

    public void showRewardedVideo(string placementName)
    {
        bool shown = mVideo.Show(() =>
        {
            var placement = new IronSourcePlacement(placementName, "reward", 1);
            IronSourceEvents.RaiseRewardedVideoAdEnded();
            AdStandIn.Log(Network, "rewarded: " + placement);
            IronSourceEvents.RaiseRewardedVideoAdRewarded(placement);
            LoadVideo();
        });
        if (!shown)
        {
            var error = new IronSourceError(1, "No rewarded video available to show");
            Engine.Post(() =>
            {
                AdStandIn.Log(Network, "show failed: " + error);
                IronSourceEvents.RaiseRewardedVideoAdShowFailed(error);
            });
        }
    }

    private void LoadVideo()
    {
        mVideo.Load("rewarded video of " + mAppKey, () => { }, error => { });
    }
}

public static class IronSourceEvents
{
    public static event Action onRewardedVideoAdEndedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
    public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdClickedEvent;

    internal static void RaiseRewardedVideoAdEnded()
    {
        onRewardedVideoAdEndedEvent?.Invoke();
    }

    internal static void RaiseRewardedVideoAdRewarded(IronSourcePlacement placement)
    {
        onRewardedVideoAdRewardedEvent?.Invoke(placement);
    }

    internal static void RaiseRewardedVideoAdShowFailed(IronSourceError error)
    {
        onRewardedVideoAdShowFailedEvent?.Invoke(error);
    }
}

public class IronSourcePlacement
{
    private readonly string mPlacementName;
    private readonly string mRewardName;
    private readonly int mRewardAmount;

    internal IronSourcePlacement(string placementName, string rewardName, int rewardAmount)
    {
        mPlacementName = placementName;
        mRewardName = rewardName;
        mRewardAmount = rewardAmount;
    }

    public string getRewardName()
    {
        return mRewardName;
    }

    public int getRewardAmount()
    {
        return mRewardAmount;
    }

    public override string ToString()
    {
        return mRewardAmount + " " + mRewardName + " (placement '" + mPlacementName + "')";
    }
}

public class IronSourceError
{
    private readonly int mCode;
    private readonly string mDescription;

    internal IronSourceError(int code, string description)
    {
        mCode = code;
        mDescription = description;
    }

    public int getCode()
    {
        return mCode;
    }

    public string getDescription()
    {
        return mDescription;
    }

    public override string ToString()
    {
        return mCode + " " + mDescription;
    }
}
