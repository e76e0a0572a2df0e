// Stand-in for the Google Mobile Ads (AdMob) Unity plugin: RewardBasedVideoAd, the one rewarded video
// (Instance). LoadAd answers in the next frame with OnAdLoaded, or, when the ads stand-in is set to no fill
// (StandIns.AdStandIn.NoFill), with OnAdFailedToLoad ("No fill"). Show of a loaded video raises, in the
// next frame and in this order, OnAdOpening, OnAdStarted, OnAdRewarded and OnAdClosed; the video is then
// no longer loaded. Events run on the engine's main thread.
using System;
using StandIns;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd
    {
        private const string Network = "AdMob rewarded video";

        private static readonly RewardBasedVideoAd sInstance = new RewardBasedVideoAd();

        private readonly StandInAd mAd = new StandInAd(Network);

        private RewardBasedVideoAd()
        {
        }

        public static RewardBasedVideoAd Instance
        {
            get { return sInstance; }
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            mAd.Load(adUnitId,
                () => OnAdLoaded?.Invoke(this, EventArgs.Empty),
                error => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = error }),
                request?.ToString());
        }

        public bool IsLoaded()
        {
            return mAd.Loaded;
        }

        public void Show()
        {
            mAd.Show(() =>
            {
                var reward = new Reward { Type = "reward", Amount = 1 };
                OnAdOpening?.Invoke(this, EventArgs.Empty);
                OnAdStarted?.Invoke(this, EventArgs.Empty);
                AdStandIn.Log(Network, "rewarded: " + reward.Amount + " " + reward.Type);
                OnAdRewarded?.Invoke(this, reward);
                AdStandIn.Log(Network, "closed");
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }
    }
}
