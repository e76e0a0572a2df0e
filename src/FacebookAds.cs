/*
 * Wraps an Audience Network rewarded video as an AdBase network that loads one ad at a time and
 * reports at most one result per show. Init builds the ad for a placement, hooks its callbacks and
 * starts loading. A load error or a finished show schedules ReloadAd, which waits WaitTime,
 * disposes the ad and calls Init again. After a load error Init moves to the next placement;
 * otherwise it takes SwitchPlacementId. ShowAds stores the caller's callback, and HandleShowResult
 * hands it a single result.
 */
using System.Collections;
using System.Collections.Generic;
using AudienceNetwork;
using U2;
using UnityEngine;


public class FacebookAds : AdBase
{
	private const string mPlacementId = "VID_HD_9_16_39S_APP_INSTALL#YOUR_PLACEMENT_ID";
	private RewardedVideoAd rewardedVideoAd;
	HandleResult mResult;
	private bool isLoaded;
	private bool isReload;
	private bool isFirst;
	private bool isCompleted;

	public FacebookAds()
	{
		Enable = false;
	}

	public override AdId GetId()
	{
		return AdId.FACEBOOK_ADS;
	}

	public override string GetName()
	{
		return "FACEBOOK";
	}

	public override string GetDefaultAds()
	{
		string appid = string.Empty;
		return appid;
	}

	public override string GetDefaultPlacementId()
	{
		return GetDefaultAds ();
		
	}


	public override void Init()
	{
		Debug.Log("FacebookAds Init!!!!!!!!!!");
		if (isReload)
		{
			//===slect a new place and sdk。
			rewardedVideoAd = new RewardedVideoAd(GetNextPlacementId());
			Singleton<EventLogger>.Instance.LogEventTotal("ad_placementid", GetCurrentPlacementId(), "load");
			isReload = false;
		}
		else
		{
			rewardedVideoAd = new RewardedVideoAd(SwitchPlacementId());
		}

		rewardedVideoAd.Register(GameManager.Instance.gameObject);

		// Set delegates to get notified on changes or when the user interacts with the ad.
		rewardedVideoAd.RewardedVideoAdDidLoad = delegate ()
		{
			isLoaded = true;
		};
		rewardedVideoAd.RewardedVideoAdDidFailWithError = delegate (string error)
		{
			Debugger.Log("FacebookAds RewardedVideo ad failed to load with error: " + error);
			isReload = true;
			GameManager.Instance.StartCoroutine(ReloadAd());
			Singleton<EventLogger>.Instance.LogEventTotal("ad_placementid", GetCurrentPlacementId(), "failed_" + error);
		};
		rewardedVideoAd.RewardedVideoAdDidFail = delegate ()
		{
			Debugger.Log("FacebookAds RewardedVideoAdDidFail.");
			// Reports failure at once. Because HandleShowResult then clears mResult, the later
			// close callback reports nothing more.
			HandleShowResult(AdResult.AD_FAILED);
		};
		rewardedVideoAd.RewardedVideoAdComplete = delegate ()
		{
			isCompleted = true;
		};
		rewardedVideoAd.RewardedVideoAdDidClose = delegate ()
		{
			Debugger.Log("FacebookAds RewardedVideoAdDidClose.");
			// isCompleted is cleared in ShowAds, so a close without the completion callback counts
			// as AD_FAILED.
			HandleShowResult(isCompleted ? AdResult.AD_SUCCESS : AdResult.AD_FAILED);
		};

		// Initiate the request to load the ad.
		rewardedVideoAd.LoadAd();
	}


	IEnumerator ReloadAd()
	{
		yield return new WaitForSeconds(WaitTime);
		rewardedVideoAd.Dispose();
		Init();
		ReducePlayCount();
		CheckResetPlayCount();
	}

	public override AdResultReason CanShow(string placesmentId)
	{
		// Only the currently loaded placement can be ready; any other ID returns eIsloading_Other.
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
		isCompleted = false;
		rewardedVideoAd.Show();
		// Cleared on show, so CanShow answers eIsloading until the reload's load callback fires.
		isLoaded = false;
		mResult = result;
		Singleton<EventLogger>.Instance.LogEventTotal("ad_placementid", GetCurrentPlacementId(), "display ");
	}


	void HandleShowResult(AdResult result)
	{
		// The null check plus clearing means only the first result per show reaches the caller and
		// starts one reload.
		if (mResult != null)
		{
			mResult(result, this.GetName(), GetCurrentPlacementId());
			mResult = null;
			GameManager.Instance.StartCoroutine(ReloadAd());
		}
	}

}
