using System;
using UnityEngine;


public class AppLovinAds : AdBase
{
	private const String mPlacementId = "rewardedVideo";
	public bool showInfoLogs;
	public bool showDebugLogs;
    private AdBase.HandleResult mResult = null;
    public string iosGameID = "YOUR_IOS_GAME_ID";
    public string androidGameID = "YOUR_ANDROID_GAME_ID";
    public bool enableTestMode = true;
    public bool showWarningLogs = true;
    public bool showErrorLogs = true;
    public AppLovinAds()
        : base()
    {
        Order = 2;
    }

    public override AdId GetId()
    {
        return AdId.APPLOVING;
    }

    public override String GetName()
    {
        return "APPLOVIN";
    }

    public override void Init()
    {
        AppLovin.SetSdkKey(GetCurrentPlacementId());
		AppLovin.InitializeSdk();
		AppLovin.PreloadInterstitial();

    }

	public override AdResultReason CanShow(String placesmentId)
	{
        if (placesmentId != GetCurrentPlacementId())
            return AdResultReason.eIsloading_Other;
        else if (AppLovin.HasPreloadedInterstitial())
            return AdResultReason.eReady;
        else
            return AdResultReason.eIsloading;
	}

    public override String GetDefaultAds()
    {
        String strId = "YOUR_APPLOVIN_SDK_KEY";
        return strId;
    }

    public override String GetDefaultPlacementId()
    {
        return GetDefaultAds();
    }

	public override void ShowAds(AdBase.HandleResult result)
	{
        mResult = result;
        AppLovin.ShowInterstitial();
        CheckResetPlayCount();
	}

	public override void RegisterGameobject(UnityEngine.GameObject go)
	{
		AppLovin.SetUnityAdListener(go.name);
	}

	public override void HandleMsg(String ev)
	{
        Debug.Log("dorvivan   HandleMsg  " + ev);
        if (ev.Contains("DISPLAYEDINTER"))
        {
            Debug.Log("dorvivan   HandleMsg  " + ev);
            if (UnityMainThreadDispatcher.Instance() != null)
            {
                UnityMainThreadDispatcher.Instance().Enqueue(() =>
                {
                    handleSuccess();
                });
            }else
            {
                handleSuccess();
            }
            return;
        }
        if (ev.Contains("HIDDENINTER"))
        {
            AppLovin.PreloadInterstitial();
        }
        else if (ev.Contains("LOADEDINTER") || string.Equals(ev, "LOADINTERFAILED"))
        {
        }
    }

    private void handleSuccess()
    {
        if (mResult != null)
        {
            mResult(AdResult.AD_SUCCESS, GetName(), GetCurrentPlacementId());
            mResult = null;
        }
       
    }
}
