// Settings shared by the ad networks' stand-ins (AdMob, Audience Network, IronSource, AppLovin), the
// one ad they all keep, and a base each for AdMob's and Audience Network's two ad classes. Not part of
// any SDK. An ad asked for loads in the next frame, its answer given on the engine's main thread
// (Engine.Post), unless NoFill is set: then loading fails with "No fill", as when a network has no ad
// to give. A loaded ad, shown, completes in the next frame and is then used up.
// NoFill starts from the environment variable ADS_NO_FILL ("1" = no fill); tests may set it at any time
// (it counts for the loads asked for after that).
using System;
using GoogleMobileAds.Api;
using UnityEngine;

namespace StandIns
{
    public static class AdStandIn
    {
        public const string NoFillVariable = "ADS_NO_FILL";
        public const string NoFillMessage = "No fill";

        public static bool NoFill = Environment.GetEnvironmentVariable(NoFillVariable) == "1";

        internal static void Log(string network, string text)
        {
            Console.WriteLine("[" + network + "] " + text);
        }
    }

    // One ad slot of a stand-in network: loaded or not, and dropped once disposed.
    internal sealed class StandInAd
    {
        private readonly string mNetwork;
        private int mRequest;

        public StandInAd(string network)
        {
            mNetwork = network;
        }

        public string Unit { get; private set; }

        public bool Loaded { get; private set; }

        public bool Disposed { get; private set; }

        // Answers in the next frame: onLoaded, or onFailed with the error text. A newer request, or
        // Dispose, drops the answer of an older one.
        public void Load(string unit, Action onLoaded, Action<string> onFailed, string detail = null)
        {
            Unit = unit;
            Loaded = false;
            bool noFill = AdStandIn.NoFill;
            int request = ++mRequest;
            AdStandIn.Log(mNetwork, "load ad '" + unit + "'" + (detail != null ? " (" + detail + ")" : ""));
            Engine.Post(() =>
            {
                if (Disposed || request != mRequest)
                {
                    return;
                }
                if (noFill)
                {
                    AdStandIn.Log(mNetwork, "ad '" + unit + "' failed to load: " + AdStandIn.NoFillMessage);
                    onFailed(AdStandIn.NoFillMessage);
                }
                else
                {
                    Loaded = true;
                    AdStandIn.Log(mNetwork, "ad '" + unit + "' loaded");
                    onLoaded();
                }
            });
        }

        // Shows a loaded ad: it is used up at once and onShown runs in the next frame. False when
        // nothing is loaded (nothing runs then).
        public bool Show(Action onShown)
        {
            if (Disposed || !Loaded)
            {
                AdStandIn.Log(mNetwork, "show: no ad loaded");
                return false;
            }
            Loaded = false;
            AdStandIn.Log(mNetwork, "show ad '" + Unit + "'");
            Engine.Post(() =>
            {
                if (!Disposed)
                {
                    onShown();
                }
            });
            return true;
        }

        public void Dispose()
        {
            Disposed = true;
            Loaded = false;
            AdStandIn.Log(mNetwork, "ad '" + Unit + "' disposed");
        }
    }

    // Audience Network's interstitial and rewarded video: a placement's one ad, Register and Dispose.
    public abstract class AudienceNetworkAd
    {
        private readonly string mNetwork;
        internal readonly string mPlacementId;
        internal readonly StandInAd mAd;

        protected AudienceNetworkAd(string network, string placementId)
        {
            mNetwork = network;
            mPlacementId = placementId;
            mAd = new StandInAd(network);
        }

        public void Register(GameObject gameObject)
        {
            AdStandIn.Log(mNetwork, "placement '" + mPlacementId + "' registered to " + (gameObject != null ? gameObject.name : "nothing"));
        }

        public void Dispose()
        {
            mAd.Dispose();
        }
    }

    // AdMob's interstitial and rewarded video: the one ad, its events and IsLoaded. Shown, the ad raises
    // OnAdOpening, then what the subclass adds, then OnAdClosed.
    public abstract class AdMobAd
    {
        private readonly string mNetwork;
        internal readonly StandInAd mAd;

        protected AdMobAd(string network)
        {
            mNetwork = network;
            mAd = new StandInAd(network);
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        internal void Load(AdRequest request, string adUnitId)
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

        internal void Show(Action opened)
        {
            mAd.Show(() =>
            {
                OnAdOpening?.Invoke(this, EventArgs.Empty);
                opened?.Invoke();
                AdStandIn.Log(mNetwork, "closed");
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }
    }
}
