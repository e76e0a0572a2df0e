using UnityEngine;
using GoogleMobileAds.Api;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using U2;

public class AdmobInterstitialAd : AdBase
{
    private string adUnitId;
    private InterstitialAd interstitialAd;
    private bool rewardBasedEventHandlersSet = false;
    private AdBase.HandleResult mResult = null;
    public AdmobInterstitialAd()
        : base()
    {
    }

    public override AdId GetId()
    {
        return AdId.ADMOB_INTERSTITIAL;
    }

    public override String GetName()
    {
        return "ADMOB_INTERSITIAL";
    }

    public override void Init()
    {
        init(false);
    }

    private void init(bool reload)
    {
        if (reload)
        {
            interstitialAd = new InterstitialAd(GetNextPlacementId());
        }
        else
        {
            interstitialAd = new InterstitialAd(SwitchPlacementId());
        }

        CheckResetPlayCount();
        AdRequest request = new AdRequest.Builder()
            .AddKeyword("game")
            .Build();
        if (!rewardBasedEventHandlersSet)
        {
            interstitialAd.OnAdLoaded += HandleInterstitialAdLoaded;
            interstitialAd.OnAdFailedToLoad += HandleInterstitialAdFailedToLoad;
            interstitialAd.OnAdOpening += HandleInterstitialAdOpened;
            interstitialAd.OnAdClosed += HandleInterstitialAdClosed;
            interstitialAd.OnAdLeavingApplication += HandleInterstitialAdLeftApplication;
            rewardBasedEventHandlersSet = true;
        }
        // Load an interstitial ad
        interstitialAd.LoadAd(request);
        Order = 5;
        mResult = null;
        Debugger.Log("dorvivan admobInter init!!"+GetCurrentPlacementId());
    }

    private void RequestNewAd()
    {
        if (interstitialAd != null)
        {
            interstitialAd.Destroy();
            rewardBasedEventHandlersSet = false;
            Init();
        }
    }

    IEnumerator ReloadAd(bool reload)
    {
        yield return new WaitForSeconds(WaitTime);
        if (interstitialAd != null)
        {
            interstitialAd.Destroy();
        }
        rewardBasedEventHandlersSet = false;
        init(reload);
    }

    public static string GetAndroidAdMobID()
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver");

        AndroidJavaObject secure = new AndroidJavaObject("android.provider.Settings$Secure");
        string deviceId = secure.CallStatic<string>("getString", contentResolver, "android_id");
        return AdmobInterstitialAd.Md5Sum(deviceId).ToUpper();
    }

    public static string Md5Sum(string strToEncrypt)
    {
        UTF8Encoding ue = new UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);

        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        // Convert the hash bytes to a string (base 16)
        string hashString = "";

        for (int i = 0; i < hashBytes.Length; i++)
        {
            hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
    }

    #region HandleInterstitialAd Callback routines
    public void HandleInterstitialAdLoaded(object sender, EventArgs args)
    {
        Debugger.Log("admobInter OnAdLoaded !!!!");
    }

    public void HandleInterstitialAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debugger.Log("admobInter OnAdFailedToLoad!!!!  " + args.Message);
        UnityMainThreadDispatcher.Instance().Enqueue(ReloadAd(true));
    }

    public void HandleInterstitialAdOpened(object sender, EventArgs args)
    {
        Debugger.Log("admobInter OnAdOpening!!!!");
    }

    public void HandleInterstitialAdClosed(object sender, EventArgs args)
    {
        Debugger.Log("admobInter OnAdClosed!!!!");
        UnityMainThreadDispatcher.Instance().Enqueue(() =>
        {
            HandleShowResult();
        });
    }

    public void HandleInterstitialAdLeftApplication(object sender, EventArgs args)
    {
        Debugger.Log("admobInter OnAdLeavingApplication!!!!");
    }
    #endregion

    #region Override Region
    public override AdResultReason CanShow(String placementId)
    {
        if (placementId != GetCurrentPlacementId())
            return AdResultReason.eIsloading_Other;
        else if (interstitialAd != null && interstitialAd.IsLoaded())
            return AdResultReason.eReady;
        else
            return AdResultReason.eloadFailed;
    }

    public override void ShowAds(AdBase.HandleResult result)
    {
        mResult = result;
        interstitialAd.Show();
    }

    private void HandleShowResult()
    {
        if (mResult != null)
        {
            mResult(AdResult.AD_SUCCESS, GetName(), GetCurrentPlacementId());
            mResult = null;
        }
        RequestNewAd();
    }
    #endregion

    public override String GetDefaultAds()
    {
        String strId = string.Empty;
        return strId;
    }

    public override String GetDefaultPlacementId()
    {
        return GetDefaultAds();
    }
}
