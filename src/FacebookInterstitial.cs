/*
 * Wraps an Audience Network interstitial as an AdBase network that is enabled by default. Init
 * picks a placement (the next one after a load error, otherwise SwitchPlacementId), wires
 * callbacks, starts loading and stamps lastLoadTime. A load error schedules ReloadAd, which after
 * WaitTime disposes the ad, calls Init again and adjusts play counts. Closing the ad always
 * reports AD_SUCCESS to the stored callback and then reloads.
 */
using System.Collections;
using System.Collections.Generic;
using AudienceNetwork;
using U2;
using UnityEngine;


public class FacebookInterstitial : AdBase
{
	private const string mPlacementId = "YOUR_PLACEMENT_ID";
	private InterstitialAd interstitialAd;
	HandleResult mResult;
	private bool isLoaded;
	private bool isReload;
	private long lastLoadTime;
	private bool isShow = false;

	public FacebookInterstitial()
	{
		Enable = true;
	}

	public override AdId GetId()
	{
		return AdId.FACEBOOK_INTERSTITAL;
	}

	public override string GetName()
	{
		return "FACEBOOK_INTERSTITAL";
	}

	public override string GetDefaultAds()
	{
		string appid = string.Empty;
		return appid;
	}

	public override string GetDefaultPlacementId()
	{
		return GetDefaultAds();
	}


	public override void Init()
	{
		if (isReload)
		{
			//===slect a new place and sdk。
			interstitialAd = new InterstitialAd(GetNextPlacementId());
			isReload = false;
		}
		else
		{
			interstitialAd = new InterstitialAd(SwitchPlacementId());
		}

		interstitialAd.Register(GameManager.Instance.gameObject);

		// Set delegates to get notified on changes or when the user interacts with the ad.
		interstitialAd.InterstitialAdDidLoad = delegate ()
		{
			Debugger.Log("Interstitial ad loaded.");
			isLoaded = true;
		};
		interstitialAd.InterstitialAdDidFailWithError = delegate (string error)
		{
			Debugger.Log("Interstitial ad failed to load with error: " + error);
			isReload = true;
			GameManager.Instance.StartCoroutine(ReloadAd());
		};
		interstitialAd.InterstitialAdWillLogImpression = delegate ()
		{
			Debugger.Log("Interstitial ad logged impression.");
		};
		interstitialAd.InterstitialAdDidClick = delegate ()
		{
			Debugger.Log("Interstitial ad clicked.");
		};
		interstitialAd.InterstitialAdDidClose = delegate ()
		{
			// Any close counts as success. HandleAdResult ignores it when no show callback is
			// pending.
			HandleAdResult(AdResult.AD_SUCCESS);
			isShow = false;
			Debugger.Log("Interstitial ad closed");
		};

		// Initiate the request to load the ad.
		interstitialAd.LoadAd();
		lastLoadTime = TimeUtils.GetCurrentUTSeconds();
		Debug.Log("facebookInter init!!");
	}

	public override AdResultReason CanShow(string placesmentId)
	{
		if (placesmentId != GetCurrentPlacementId())
		{
			return AdResultReason.eIsloading_Other;
		}
		if (isLoaded)
		{
			return AdResultReason.eReady;
		}
		return AdResultReason.eIsloading;
	}

	public override void ShowAds(HandleResult result)
	{
		interstitialAd.Show();
		// Cleared on show, so CanShow reports eIsloading until the reload finishes loading.
		isLoaded = false;
		isShow = true;
		mResult = result;
	}

	IEnumerator ReloadAd()
	{
		yield return new WaitForSeconds(WaitTime);
		interstitialAd.Dispose();
		Init();
		ReducePlayCount();
		CheckResetPlayCount();
	}

	void HandleAdResult(AdResult result)
	{
		// Clearing mResult means only the first close per show reaches the caller and starts one
		// reload.
		if (mResult != null)
		{
			mResult(result, this.GetName(), GetCurrentPlacementId());
			mResult = null;
			GameManager.Instance.StartCoroutine(ReloadAd());
		}
	}
}
