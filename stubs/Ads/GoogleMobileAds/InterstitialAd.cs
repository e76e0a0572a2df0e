// Stand-in for the Google Mobile Ads (AdMob) Unity plugin: InterstitialAd, one interstitial of an ad
// unit. LoadAd answers in the next frame with OnAdLoaded, or, when the ads stand-in is set to no fill
// (StandIns.AdStandIn.NoFill), with OnAdFailedToLoad ("No fill"). Show of a loaded ad raises, in the next
// frame, OnAdOpening then OnAdClosed; it is then no longer loaded. After Destroy it raises nothing.
// Events run on the engine's main thread.
using StandIns;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd : AdMobAd
    {
        private readonly string mAdUnitId;

        public InterstitialAd(string adUnitId) : base("AdMob interstitial")
        {
            mAdUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Load(request, mAdUnitId);
        }

        public void Show()
        {
            Show(null);
        }

        public void Destroy()
        {
            mAd.Dispose();
        }
    }
}
