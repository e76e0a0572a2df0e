/*
 * Builds the priority-ordered list of interstitial placements and tracks how many plays each
 * placement has left. The constructor creates two network wrappers, then SortList does the setup.
 * It reads the stored or bundled JSON config, restores or resets persisted play counts, parses
 * placements, and gives each network its app ID, wait times and matching placements.
 * InterstitialAdsManager reads the resulting lists and calls the count methods as ads play. Only
 * ReducePlaceMentCount writes counts back to storage.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class InterstitialAdConfig
{
	private const int DEFAULT_ORDER = 5;
	private const string SDK_CONFIG = "sdk_config";
	private const string PLACEMENT_CONFIG = "placement_config";
	private const string APP_ID = "app_id";
	
	private List<AdBase> mAdsList;
	private List<PlacementConfig> mAdConfig;
	private int mQueueResetInerval;
	private int mCapResetInerval;

	private Dictionary<string, int> mPlacementCount;

	public InterstitialAdConfig()
	{
		mAdConfig = new List<PlacementConfig>();
		mAdsList = new List<AdBase>();
		AdBase mAdsBase ;
		
		mAdsBase = new FacebookInterstitial();
		mAdsList.Add(mAdsBase);


		mAdsBase = new AdmobInterstitialAd();
		mAdsList.Add(mAdsBase);

		

		mPlacementCount = new Dictionary<string, int>();

		SortList();
	}

	public int QueueResetInterval
	{
		get
		{
			// The config holds minutes. Example: 5 becomes 300 seconds.
			return mQueueResetInerval * 60;
		}
	}
	public int CapResetInterval
	{
		get
		{
			// Already in seconds, because SortList converts the configured hours.
			return mCapResetInerval;
		}
	}

	public List<PlacementConfig> GetPlaceMentConfigs()
	{
		return mAdConfig;
	}


	public int GetPlaceMentCount(string placementId)
	{
		if (mPlacementCount.ContainsKey(placementId))
		{
			return mPlacementCount[placementId];
		}
		// Unknown placements report one play left, so they pass the above-zero check.
		return 1; //默认没有
	}


	public void ReducePlaceMentCount(string placementId)
	{
		if (mPlacementCount.ContainsKey(placementId))
		{
			int count = mPlacementCount[placementId];
			// There is no floor at zero; callers only test for a count above zero. The whole
			// dictionary is then rewritten to storage as JSON.
			count--;
			mPlacementCount[placementId] = count;
			Singleton<CommonNativaDataManager>.Instance.QueueInterstitialAdTime = JsonMapper.ToJson(mPlacementCount);
		}
	}
	public void ResetPlaceMentCount(string placementId)
	{
		if (mPlacementCount.ContainsKey(placementId))
		{
			// Sets two plays regardless of the configured count, and only in memory. Storage is
			// updated on the next ReducePlaceMentCount.
			mPlacementCount[placementId] = 2;
		}
	}

	private void clearData()
	{
		mAdConfig.Clear();
		for (int i = 0; i < mAdsList.Count; i++)
		{
			// Clearing the networks' lists keeps a rebuild from adding placements twice.
			mAdsList[i].mConfig.Clear();
		}
	}

	public List<AdBase> GetList()
	{
		return mAdsList;
	}


	private List<PlacementConfig> SortList()
	{
		string config = Singleton<CommonNativaDataManager>.Instance.InterstitialSDKConfig;
		int queueLoadInterval = 10;
		int queueOverInterval = 120;
		try
		{
			// An empty stored config falls back to the bundled resource.
			if (config == null || config == string.Empty)
			{
				TextAsset configAsset = Resources.Load("data/interstitial_android") as TextAsset;
				config = configAsset.text;
			}

			if (config != null && config != string.Empty)
			{
				JsonData data = JsonMapper.ToObject(config);
				placement_config adsPlacementConfigs = null;
				try
				{
					adsPlacementConfigs = JsonMapper.ToObject<placement_config>(data[PLACEMENT_CONFIG].ToJson());
				}
				catch (Exception ex)
				{
				}

				// If the placement section failed to parse, the placements and the interval
				// settings below both come from the bundled resource instead.
				if (adsPlacementConfigs == null)
				{
					TextAsset configAsset = Resources.Load("data/interstitial_android") as TextAsset;

					
					config = configAsset.text;
					data = JsonMapper.ToObject(config);
					adsPlacementConfigs = JsonMapper.ToObject<placement_config>(data[PLACEMENT_CONFIG].ToJson());
				}

				if (JsonDataContainsKey(data, "queue_reset_interval"))
				{
					mQueueResetInerval = (int)data["queue_reset_interval"];
				}
				if (JsonDataContainsKey(data, "cap_reset_interval"))
				{
					mCapResetInerval = (int)data["cap_reset_interval"];
					// The config gives hours. Example: 24 becomes 86400 seconds.
					mCapResetInerval = mCapResetInerval * 60 * 60;
				}

				//==当前queue间隔时间的读取
				if (JsonDataContainsKey(data, "queue_load_interval"))
				{
					queueLoadInterval = (int)data["queue_load_interval"];
				}

				//==两次广告播出的时间间隔 s。
				if (JsonDataContainsKey(data, "queue_over_interval"))
				{
					queueOverInterval = (int)data["queue_over_interval"];
				}



				string resetTimestampString = Singleton<CommonNativaDataManager>.Instance.ResetInterstitialCapTime;
				long resetTimestamp = 0;
				if (resetTimestampString != null && resetTimestampString != string.Empty)
				{
					resetTimestamp = Convert.ToInt64(Convert.ToDecimal(resetTimestampString));
				}

				// Counts reset once the cap window has passed. Example: with 86400 seconds, a
				// reset at 100000 and now 190000, the gap is 90000, so counts clear and the stamp
				// moves to now. With no stored stamp the gap is the whole current time, so counts
				// reset.
				if (TimeUtils.GetCurrentUTSeconds() - resetTimestamp > mCapResetInerval)
				{
					mPlacementCount.Clear();
					Singleton<CommonNativaDataManager>.Instance.QueueInterstitialAdTime = string.Empty;
					Singleton<CommonNativaDataManager>.Instance.ResetInterstitialCapTime = TimeUtils.GetCurrentUTSeconds().ToString();
				}
				else
				{
					string playString = Singleton<CommonNativaDataManager>.Instance.QueueInterstitialAdTime;
					if (playString != null && playString != string.Empty)
					{
						mPlacementCount = JsonMapper.ToObject<Dictionary<string, int>>(playString);
					}
				}

				clearData();


				// Each entry reads name#placementId#count; entries with fewer parts are skipped. A
				// count already restored from storage wins over the configured one. Order falls by
				// one per entry starting from 5, so the first entry ranks highest and the
				// descending sort keeps file order.
				for (int i = 0, imax = adsPlacementConfigs.global.Length; i < imax; i++)
				{
					string temCfg = adsPlacementConfigs.global[i];
					string[] globals = temCfg.Split('#');
					if (globals.Length < 3)
					{
						continue;
					}
					PlacementConfig placement = new PlacementConfig();
					placement.Name = globals[0];
					placement.PlacementId = globals[1];
					placement.Count = Convert.ToInt32(Convert.ToDecimal(globals[2]));

					if (!mPlacementCount.ContainsKey(placement.PlacementId))
					{
						mPlacementCount[placement.PlacementId] = placement.Count;
					}
					placement.PlayCount = mPlacementCount[placement.PlacementId];
					placement.Order = DEFAULT_ORDER - i;
					mAdConfig.Add(placement);
				}
				mAdConfig.Sort((PlacementConfig a, PlacementConfig b) =>
				{
					return b.Order - a.Order;
				});


				// Every network gets the wait times. A network whose name matches placements is
				// enabled and collects them. Its Order comes from the last match, which after the
				// descending sort is its lowest-ranked placement.
				foreach (AdBase adBase in mAdsList)
				{
					if (JsonDataContainsKey(data[SDK_CONFIG], adBase.GetName()))
					{
						adBase.AdsId = data[SDK_CONFIG][adBase.GetName()][APP_ID].ToString();
					}
					adBase.NextWaitTime = queueOverInterval;
					adBase.QueueWaitTime = queueLoadInterval;

					foreach (PlacementConfig placement in mAdConfig)
					{
						if (placement.Name == adBase.GetName())
						{
							adBase.Order = placement.Order;
							adBase.Enable = true;
							adBase.mConfig.Add(placement);
						}
					}
				}
			}
		}
		catch (Exception ex)
		{
			Debug.Log(ex.Message);
		}
		// Sorting again here keeps the list ordered even when an exception cut the build short.
		mAdConfig.Sort((PlacementConfig a, PlacementConfig b) =>
		{
			return b.Order - a.Order;
		});


		return mAdConfig;
	}


	private static bool JsonDataContainsKey(JsonData data, string key)
	{
		bool contains = false;
		// Returns false for null or non-object nodes. Objects are checked through the IDictionary
		// view that JsonData provides.
		if (data == null)
		{
			return contains;
		}
		if (!data.IsObject)
		{
			return contains;
		}
		System.Collections.IDictionary dictionary = data;
		if (dictionary == null)
		{
			return contains;
		}
		if (dictionary.Contains(key))
		{
			contains = true;
		}
		return contains;
	}

	/// <summary>
	/// Matches the placement_config JSON node, whose global array holds the name#placementId#count
	/// strings.
	/// </summary>
	public class placement_config
	{
		public string[] global;
	}

}
