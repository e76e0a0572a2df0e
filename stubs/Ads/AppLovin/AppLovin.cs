// Stand-in for AppLovin's (legacy) Unity plugin, interstitials only. AppLovin reports what happens as a
// text message sent to the game object named by SetUnityAdListener, whose behaviours receive it in
// onAppLovinEventReceived(string) (delivered with GameObject.Find(name).SendMessage on the engine's main
// thread). PreloadInterstitial sends "LOADEDINTER" in the next frame, or "LOADINTERFAILED" when the ads
// stand-in is set to no fill (StandIns.AdStandIn.NoFill). ShowInterstitial of a preloaded interstitial
// sends "DISPLAYEDINTER" then "HIDDENINTER" in the next frame; it is then no longer preloaded.
using System;
using StandIns;
using UnityEngine;

public static class AppLovin
{
    public const string ListenerMethod = "onAppLovinEventReceived";

    private const string Network = "AppLovin";

    private static readonly StandInAd sInterstitial = new StandInAd(Network);
    private static string sSdkKey;
    private static string sListener;

    public static void SetSdkKey(string sdkKey)
    {
        AdStandIn.Log(Network, "SDK key '" + sdkKey + "'");
        sSdkKey = sdkKey;
    }

    public static void InitializeSdk()
    {
        AdStandIn.Log(Network, "SDK initialized");
    }

    public static void SetUnityAdListener(string gameObjectName)
    {
        AdStandIn.Log(Network, "messages go to game object '" + gameObjectName + "'");
        sListener = gameObjectName;
    }

    public static void PreloadInterstitial()
    {
        sInterstitial.Load("interstitial of " + sSdkKey,
            () => Send("LOADEDINTER"),
            error => Send("LOADINTERFAILED"));
    }

    public static bool HasPreloadedInterstitial()
    {
        return sInterstitial.Loaded;
    }

    public static void ShowInterstitial()
    {
        sInterstitial.Show(() =>
        {
            Send("DISPLAYEDINTER");
            Send("HIDDENINTER");
        });
    }

    // Runs on the main thread: the listener is looked up when the message goes out.
    private static void Send(string message)
    {
        GameObject listener = GameObject.Find(sListener);
        if (listener == null)
        {
            AdStandIn.Log(Network, "message " + message + " not delivered: no game object '" + sListener + "'");
            return;
        }
        AdStandIn.Log(Network, "message " + message + " to " + sListener + "." + ListenerMethod);
        listener.SendMessage(ListenerMethod, message);
    }
}
