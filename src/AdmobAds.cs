using UnityEngine;
using GoogleMobileAds.Api;
using System;
using System.Security.Cryptography;
using System.Text;
using System.Collections.Generic;
using System.Collections;
using U2;

public class AdmobAds : AdBase
{
    private RewardBasedVideoAd rewardBasedVideo;
    private bool rewardBasedEventHandlersSet = false;
    private AdBase.HandleResult mResult = null;

    public AdmobAds()
        : base()
    {
        Order = 10;
    }

    public override AdId GetId()
    {
        return AdId.ADMOB;
    }

    public override String GetName()
    {
        return "ADMOB_MEDIATION";
    }

    public override String GetDefaultPlacementId()
    {
        return GetDefaultAds();
    }

    public override String GetDefaultAds()
    {
        String strId = string.Empty;
        return strId;
    }

    public override void Init()
    {
        rewardBasedVideo = RewardBasedVideoAd.Instance;

        AdRequest request = new AdRequest.Builder()
            .AddKeyword("game")
            .Build();

        rewardBasedVideo.LoadAd(request, GetCurrentPlacementId());

        if (!rewardBasedEventHandlersSet)
        {
            rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
            rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
            rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
            rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
            rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
            rewardBasedEventHandlersSet = true;
        }
        mResult = null;
    }

    public static string GetTestDevice()
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver");

        AndroidJavaObject secure = new AndroidJavaObject("android.provider.Settings$Secure");
        string deviceId = secure.CallStatic<string>("getString", contentResolver, "android_id");
        return AdmobAds.Md5Sum(deviceId).ToUpper();
    }

    private static string Md5Sum(string strToEncrypt)
    {
        UTF8Encoding ue = new UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);

        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        // Convert the hash bytes to a string (base 16)
        string hashString = "";

        for (int i = 0; i < hashBytes.Length; i++)
        {
            hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
    }

    #region HandleRewardBasedVideo Callback routines

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        Debugger.Log("Admob OnAdLoaded !!!!");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debugger.Log("Admob OnAdFailedToLoad!!!!  " + args.Message);
        Singleton<EventLogger>.Instance.LogEventTotal("ad_placementid", GetCurrentPlacementId(), "failed_" + args.Message);
        UnityMainThreadDispatcher.Instance().Enqueue(StartLoadAd());
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        Debugger.Log("admob OnAdOpening!!!!");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        Debugger.Log("admob OnAdStarted!!!!");
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        Debugger.Log("admob OnAdRewarded!!!!");
        UnityMainThreadDispatcher.Instance().Enqueue(() =>
        {
            HandleShowResult();
        });
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        Debugger.Log("admob OnAdClosed!!!!");

        AdRequest request = new AdRequest.Builder()
               .AddKeyword("game")
               .Build();

        rewardBasedVideo.LoadAd(request, SwitchPlacementId());
    }

    IEnumerator StartLoadAd()
    {
        yield return new WaitForSeconds(WaitTime);
        if (!rewardBasedVideo.IsLoaded())
        {
            AdRequest request = new AdRequest.Builder()
           .AddKeyword("game")
           .Build();
            rewardBasedVideo.LoadAd(request, GetNextPlacementId());
            CheckResetPlayCount();
        }
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        Debugger.Log("admob OnAdLeavingApplication!!!!");
    }
    #endregion
    #region overrideRegion
    public override AdResultReason CanShow(string placesmentId)
    {
        if (placesmentId != GetCurrentPlacementId())
            return AdResultReason.eIsloading_Other;
        else if (rewardBasedVideo.IsLoaded())
            return AdResultReason.eReady;
        else
            return AdResultReason.eloadFailed;
    }

    public override void ShowAds(AdBase.HandleResult result)
    {
        mResult = result;
        rewardBasedVideo.Show();

        Singleton<EventLogger>.Instance.LogEventTotal("ad_placementid", GetCurrentPlacementId(), "display " );

    }

    private void HandleShowResult()
    {
        if (mResult != null)
        {
            mResult(AdResult.AD_SUCCESS, GetName(), GetCurrentPlacementId());
            mResult = null;
        }
    }
    #endregion

}
