// Stand-in for Facebook's Audience Network Unity SDK: InterstitialAd, one interstitial of a placement.
// LoadAd answers in the next frame through InterstitialAdDidLoad, or, when the ads stand-in is set to no
// fill (StandIns.AdStandIn.NoFill), through InterstitialAdDidFailWithError("No fill"). Show of a loaded ad
// calls, in the next frame, InterstitialAdWillLogImpression then InterstitialAdDidClose; the ad is then
// no longer loaded. Nobody taps it, so InterstitialAdDidClick is never called. After Dispose nothing is
// called. Callbacks run on the engine's main thread.
using System;
using StandIns;
using UnityEngine;

namespace AudienceNetwork
{
    public class InterstitialAd
    {
        private const string Network = "Audience Network interstitial";

        private readonly string mPlacementId;
        private readonly StandInAd mAd = new StandInAd(Network);

        public InterstitialAd(string placementId)
        {
            mPlacementId = placementId;
        }

        public Action InterstitialAdDidLoad { get; set; }

        public Action<string> InterstitialAdDidFailWithError { get; set; }

        public Action InterstitialAdWillLogImpression { get; set; }

        public Action InterstitialAdDidClick { get; set; }

        public Action InterstitialAdDidClose { get; set; }

        public void Register(GameObject gameObject)
        {
            AdStandIn.Log(Network, "placement '" + mPlacementId + "' registered to " + (gameObject != null ? gameObject.name : "nothing"));
        }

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

        public void Dispose()
        {
            mAd.Dispose();
        }
    }
}
