// Stand-in for the Google Mobile Ads (AdMob) Unity plugin: RewardBasedVideoAd, the one rewarded video
// (Instance). LoadAd answers in the next frame with OnAdLoaded, or, when the ads stand-in is set to no fill
// (StandIns.AdStandIn.NoFill), with OnAdFailedToLoad ("No fill"). Show of a loaded video raises, in the
// next frame and in this order, OnAdOpening, OnAdStarted, OnAdRewarded and OnAdClosed; the video is then
// no longer loaded. Events run on the engine's main thread.
using System;
using StandIns;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd : AdMobAd
    {
        private const string Network = "AdMob rewarded video";

        private static readonly RewardBasedVideoAd sInstance = new RewardBasedVideoAd();

        private RewardBasedVideoAd() : base(Network)
        {
        }

        public static RewardBasedVideoAd Instance
        {
            get { return sInstance; }
        }

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Load(request, adUnitId);
        }

        public void Show()
        {
            Show(() =>
            {
                var reward = new Reward { Type = "reward", Amount = 1 };
                OnAdStarted?.Invoke(this, EventArgs.Empty);
                AdStandIn.Log(Network, "rewarded: " + reward.Amount + " " + reward.Type);
                OnAdRewarded?.Invoke(this, reward);
            });
        }
    }
}
