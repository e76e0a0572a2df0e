// Stand-in for the Google Mobile Ads (AdMob) Unity plugin: InterstitialAd, one interstitial of an ad
// unit. LoadAd answers in the next frame with OnAdLoaded, or, when the ads stand-in is set to no fill
// (StandIns.AdStandIn.NoFill), with OnAdFailedToLoad ("No fill"). Show of a loaded ad raises, in the next
// frame, OnAdOpening then OnAdClosed; it is then no longer loaded. After Destroy it raises nothing.
// Events run on the engine's main thread.
using System;
using StandIns;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private const string Network = "AdMob interstitial";

        private readonly string mAdUnitId;
        private readonly StandInAd mAd = new StandInAd(Network);

        public InterstitialAd(string adUnitId)
        {
            mAdUnitId = adUnitId;
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void LoadAd(AdRequest request)
        {
            mAd.Load(mAdUnitId,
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
                OnAdOpening?.Invoke(this, EventArgs.Empty);
                AdStandIn.Log(Network, "closed");
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }

        public void Destroy()
        {
            mAd.Dispose();
        }
    }
}
