// Stand-in for Facebook's Audience Network Unity SDK: RewardedVideoAd, one rewarded video of a placement.
// LoadAd answers in the next frame through RewardedVideoAdDidLoad, or, when the ads stand-in is set to no
// fill (StandIns.AdStandIn.NoFill), through RewardedVideoAdDidFailWithError("No fill"). Show of a loaded
// video calls RewardedVideoAdComplete then RewardedVideoAdDidClose in the next frame (the video was
// watched to its end); the video is then no longer loaded. Show with nothing loaded calls
// RewardedVideoAdDidFail in the next frame. After Dispose nothing is called. Callbacks run on the engine's
// main thread.
using System;
using StandIns;
using UnityEngine;

namespace AudienceNetwork
{
    public class RewardedVideoAd : AudienceNetworkAd
    {
        private const string Network = "Audience Network rewarded video";

        public RewardedVideoAd(string placementId) : base(Network, placementId)
        {
        }

        public Action RewardedVideoAdDidLoad { get; set; }

        public Action<string> RewardedVideoAdDidFailWithError { get; set; }

        public Action RewardedVideoAdDidFail { get; set; }

        public Action RewardedVideoAdComplete { get; set; }

        public Action RewardedVideoAdDidClose { get; set; }

        public void LoadAd()
        {
            mAd.Load(mPlacementId,
                () => RewardedVideoAdDidLoad?.Invoke(),
                error => RewardedVideoAdDidFailWithError?.Invoke(error));
        }

        public void Show()
        {
            bool shown = mAd.Show(() =>
            {
                AdStandIn.Log(Network, "watched to the end, closed");
                RewardedVideoAdComplete?.Invoke();
                RewardedVideoAdDidClose?.Invoke();
            });
            if (!shown && !mAd.Disposed)
            {
                Engine.Post(() => RewardedVideoAdDidFail?.Invoke());
            }
        }
    }
}
