/*
 * Wraps the IronSource rewarded video agent as an AdBase network with Order 12. Init starts the
 * agent with the current ads ID and subscribes to its events. ShowAds shows the current placement
 * and keeps the caller's callback. A rewarded event reports AD_SUCCESS and a show failure reports
 * AD_FAILED, while ended and clicked events only log. HandleAdResult clears the callback after
 * use, so each show reports at most once.
 */
using U2;
using UnityEngine;


public class IronSourceAds : AdBase
{
	private const string PLACEMENT_ID_ANDROID = "TBC_RV_0";

	HandleResult adResult = null;




	public IronSourceAds()
	{
		Order = 12;
	}

	public override AdId GetId()
	{
		return AdId.IRON_SOURCE_ADS;
	}

	public override string GetName()
	{
		return "IRON_SOURCE_MEDIATION";
	}

	public override string GetDefaultPlacementId()
	{
		string placementId = string.Empty;
		return placementId;
	}

	public override string GetDefaultAds()
	{
		string appid = string.Empty;
		return appid;
	}



	public override void Init()
	{

		IronSource.Agent.init(GetCurrentAdsId());
		IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;
		IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
		IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;
		IronSourceEvents.onRewardedVideoAdClickedEvent += RewardedVideoAdClickedEvent;
	}


	void RewardedVideoAdRewardedEvent(IronSourcePlacement ssp)
	{
		Debug.Log("unity-script: I got RewardedVideoAdRewardedEvent, amount = " + ssp.getRewardAmount() + " name = " + ssp.getRewardName());
		// Success depends on the reward event, not on the ad ending.
		HandleAdResult(AdResult.AD_SUCCESS);
	}

	void RewardedVideoAdEndedEvent()
	{
		Debug.Log("unity-script: I got RewardedVideoAdEndedEvent");
	}

	void RewardedVideoAdShowFailedEvent(IronSourceError error)
	{
		Debug.Log("unity-script: I got RewardedVideoAdShowFailedEvent, code :  " + error.getCode() + ", description : " + error.getDescription());
		HandleAdResult(AdResult.AD_FAILED);
	}

	void RewardedVideoAdClickedEvent(IronSourcePlacement ssp)
	{
		Debug.Log("unity-script: I got RewardedVideoAdClickedEvent, name = " + ssp.getRewardName());
	}


	public override void ShowAds(HandleResult mResult)
	{
		Debug.Log("unity-script : Show Ad With placesmentId :" + GetCurrentPlacementId());
		IronSource.Agent.showRewardedVideo(GetCurrentPlacementId());
		adResult = mResult;
	}

	public override AdResultReason CanShow(string placesmentId)
	{
		if (placesmentId != GetCurrentPlacementId())
		{
			return AdResultReason.eIsloading_Other;
		}
		// Readiness comes from the agent, not from a local flag, but the ID must still match the
		// current placement.
		if(IronSource.Agent.isRewardedVideoAvailable())
		{
			return AdResultReason.eReady;
		}
		return AdResultReason.eIsloading;
	}

	void HandleAdResult(AdResult result)
	{
		if (adResult != null)
		{
			adResult(result, GetName(), GetCurrentPlacementId());
			adResult = null;
		}
	}



}
