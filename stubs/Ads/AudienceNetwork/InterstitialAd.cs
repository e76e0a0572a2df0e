// Stand-in for Facebook's Audience Network Unity SDK: InterstitialAd, one interstitial of a placement.
// LoadAd answers in the next frame through InterstitialAdDidLoad, or, when the ads stand-in is set to no
// fill (StandIns.AdStandIn.NoFill), through InterstitialAdDidFailWithError("No fill"). Show of a loaded ad
// calls, in the next frame, InterstitialAdWillLogImpression then InterstitialAdDidClose; the ad is then
// no longer loaded. Nobody taps it, so InterstitialAdDidClick is never called. After Dispose nothing is
// called. Callbacks run on the engine's main thread.
using System;
using StandIns;

namespace AudienceNetwork
{
    public class InterstitialAd : AudienceNetworkAd
    {
        private const string Network = "Audience Network interstitial";

        public InterstitialAd(string placementId) : base(Network, placementId)
        {
        }

        public Action InterstitialAdDidLoad { get; set; }

        public Action<string> InterstitialAdDidFailWithError { get; set; }

        public Action InterstitialAdWillLogImpression { get; set; }

        public Action InterstitialAdDidClick { get; set; }

        public Action InterstitialAdDidClose { get; set; }

        public void LoadAd()
        {
            mAd.Load(mPlacementId,
                () => InterstitialAdDidLoad?.Invoke(),
                error => InterstitialAdDidFailWithError?.Invoke(error));
        }

        public void Show()
        {
            mAd.Show(() =>
            {
                InterstitialAdWillLogImpression?.Invoke();
                AdStandIn.Log(Network, "closed");
                InterstitialAdDidClose?.Invoke();
            });
        }
    }
}
