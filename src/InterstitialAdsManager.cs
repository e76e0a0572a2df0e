/*
 * Chooses which interstitial network and placement plays, walking placements in config priority
 * order and matching them to networks by name. Init must run first: it builds InterstitialAdConfig
 * and initializes each network. IsCanShow caches a ready network in mCurrentId and otherwise polls
 * at most once per QUERY_TIME_INTNERVAL seconds. ShowAd first tries placements within their caps,
 * then tries again ignoring caps. A successful show records the placement, lowers its play counts
 * and logs a trace. HandleAdResult passes the result on once and clears mCurrentId, so the next
 * IsCanShow queries again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class InterstitialAdsManager : Singleton<InterstitialAdsManager>
{

	private List<PlacementConfig> mAdConfig;
	private List<AdBase> interstitialAdList = new List<AdBase>();
	private List<string> mShowPlacements ;

	private SendResult mSender;
	private float QUERY_TIME_INTNERVAL = 1f;
	private float queryTime;
	private AdId mCurrentId = AdId.INVAILD_ID;
	private InterstitialAdConfig adConfig;
	private Dictionary<string, AdResultReason> mFailedreason;


	private string mCurPlacementId = string.Empty;


	public AdId CurrentId
	{
		get
		{
			return mCurrentId;
		}
	}
	public void Init()
	{
		adConfig = new InterstitialAdConfig();
		mAdConfig = adConfig.GetPlaceMentConfigs();
		interstitialAdList = adConfig.GetList();
		mShowPlacements = new List<string>();
		mFailedreason = new Dictionary<string, AdResultReason>();
		for (int i = 0; i < interstitialAdList.Count; i++)
		{
			interstitialAdList[i].Init();
			interstitialAdList[i].RegisterGameobject(GameManager.Instance.gameObject);
		}
	}

	public bool IsCanShow()
	{
		// Once a ready ad has been found, this stays true until HandleAdResult clears it.
		if (mCurrentId != AdId.INVAILD_ID)
		{
			return true;
		}
		if (Time.time - queryTime < QUERY_TIME_INTNERVAL)
		{
			return false;
		}

		queryTime = Time.time;
		// With force true, the cap state is still computed but not enforced; only the network's
		// readiness decides.
		bool canShow = queryAdStatus(true);
		if (canShow)
		{
			return true;
		}
		mCurrentId = AdId.INVAILD_ID;
		return false;
	}

	private bool queryAdStatus(bool force)
	{
		int index = 0;
		foreach (PlacementConfig config in mAdConfig)
		{
			index++;
			foreach (AdBase mBase in interstitialAdList)
			{
				if (config.Name.Equals(mBase.GetName()))
				{	
					AdResultReason capReason = HasShowChange(config.PlacementId);
					if (force || capReason == AdResultReason.eReady)
					{

						AdResultReason reason = mBase.CanShow(config.PlacementId);
						if(reason == AdResultReason.eReady)
						{
							mCurrentId = mBase.GetId();
							mCurPlacementId = config.PlacementId;
							return true;
						}
						else
						{
							// Reasons are kept per placement for the trace built by
							// reportAdFailReason.
							mFailedreason[config.PlacementId] = reason;
						}
					}
					else
					{
						mFailedreason[config.PlacementId] = capReason;
					}
				}
			}
		}
		return false;
	}


	public void ResetPlayCount(string name)
	{

		foreach (PlacementConfig config in mAdConfig)
		{
			if (config.Name == name)
			{	
				adConfig.ResetPlaceMentCount(config.PlacementId);			
			}
		}
	}


	private AdResultReason HasShowChange(string placementId)
	{	
		AdResultReason reason;
		// During the first QueueResetInterval seconds after app start, each placement may play
		// once; after that the stored play count must be above zero. Example: with 5 minutes, an
		// ad in the first 300 seconds only needs a placement that has not been shown yet.
		if (isInQueueResetTime())
		{
			if (mShowPlacements.Contains(placementId))
			{
				reason = AdResultReason.eNocap_inTime;
			}
			else
			{		
				reason = AdResultReason.eReady;
			}
		}
		else
		{
			if (adConfig.GetPlaceMentCount(placementId) > 0)
			{
				reason = AdResultReason.eReady;
			}
			else
			{
				reason = AdResultReason.eNocap_incap;
			}
		}
		
		return reason;
	}

	private bool isInQueueResetTime()
	{
		// Time.time counts from app start, so with an interval of zero this is never true.
		return (Time.time - adConfig.QueueResetInterval) < 0;
	}

	public delegate void SendResult(AdResult result, string name);

	private void reportAdFailReason(int _index, string eventName, bool force = false)
	{
		if (_index >= mAdConfig.Count)
		{
			return;
		}
		//1、  	添加数组的下标  
		//2、是否在q时间内
		//3、当前失败的原因信息
		// 往前推进 
		StringBuilder res = new StringBuilder();
		// Trace format: the played index, y or n for the queue window, and that placement's
		// remaining count. Then each higher-priority placement down to index 0 follows with its
		// last failure reason, or error when none was recorded. Example: playing index 2 gives
		// 2/y/k/1-1/eIsloading/3-0/eNocap_inTime/1.
		string placementId = mAdConfig[_index].PlacementId;
		string inqueue = isInQueueResetTime() ? "y" : "n" ;
		res.Append(string.Format("{0}/{1}/k/{2}", _index.ToString(), inqueue, adConfig.GetPlaceMentCount(placementId)));
		int index = _index;
		index--;
		for (;index >= 0; index--)
		{
			placementId = mAdConfig[index].PlacementId;
			if (mFailedreason.ContainsKey(placementId))
			{
				
				res.Append(string.Format("-{0}/{1}/{2}", index.ToString(), mFailedreason[placementId], adConfig.GetPlaceMentCount(placementId)));
			}
			else
			{
				res.Append(string.Format("-{0}/{1}/{2}", index.ToString(), "error", adConfig.GetPlaceMentCount(placementId)));
			}
		}
		Singleton<EventLogger>.Instance.LogEventTotal(eventName, _index.ToString(), res.ToString());
	}

	public void ShowAd(SendResult sender)
	{
		bool res = false;
		res = (IsPlayed(sender));
		if (res)
		{
			return;
		}
		// The second pass ignores caps. If neither pass finds a ready ad, the sender is never
		// called.
		res = (IsPlayed(sender, true));
	}


	private bool IsPlayed(SendResult sender, bool force = false)
	{
		for (int i = 0, imax = mAdConfig.Count; i < imax; i++)
		{
			for (int j = 0, jmax = interstitialAdList.Count; j < jmax; j++)
			{
				if (mAdConfig[i].Name == interstitialAdList[j].GetName())
				{

					AdResultReason capReason = HasShowChange(mAdConfig[i].PlacementId);
					if (force || capReason == AdResultReason.eReady)
					{
						AdResultReason reason = interstitialAdList[j].CanShow(mAdConfig[i].PlacementId);
						if (reason == AdResultReason.eReady)
						{
							// Replaces any earlier sender, so only the latest caller gets the
							// result.
							mSender = sender;
							if (!mShowPlacements.Contains(mAdConfig[i].PlacementId))
							{
								mShowPlacements.Add(mAdConfig[i].PlacementId);
							}

							// Both the network's own count and the persisted placement count drop
							// before the ad shows.
							interstitialAdList[j].ReducePlayCount();
							adConfig.ReducePlaceMentCount(mAdConfig[i].PlacementId);
							reportAdFailReason(i, "interstitial_ad_trace");
							interstitialAdList[j].ShowAds(HandleAdResult);
							Singleton<EventLogger>.Instance.LogEventTotal("play_video_platform", "platform", interstitialAdList[j].GetName());
							AdReportUtil.ReportInterstitalGift(interstitialAdList[j], "tbc_interstitial");
							return true;
						}
					}
				}
			}
		}
		return false;
	}

	private void HandleAdResult(AdResult pResult, string name, string placementId)
	{
		if (mSender != null)
		{
			mSender(pResult, name);
			mSender = null;
		}
		mCurrentId = AdId.INVAILD_ID;
	}

	public void SendMsg(string msg)
	{
		for (int index = 0; index < interstitialAdList.Count; index++)
		{
			interstitialAdList[index].HandleMsg(msg);
		}
	}

}
