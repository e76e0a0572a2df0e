/*
 * Holds the free bonus configuration and the player's saved progress, and decides when the bonus
 * may be offered. In multiple mode the constructor loads reward entries from native storage and
 * timing limits from remote config, then builds a weighted list of entry ids. In single mode it
 * loads only an interval and a claim cap. Progress lives in a FreeBonusSaveModel, saved to native
 * storage as JSON after each update. The daily claim count resets when the stored claim date is
 * not today. ShouldShowFreeBonus gates on unlock, config, daily cap and elapsed time.
 */
using PureMVC.Patterns;
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class FreeBonusProxy : Proxy
{
	public new const string NAME = "FreeBonusProxy";

	private Dictionary <int, FreeBonusNew> freeBonusNewDic;
	/// <summary>
	/// -1 means no entry drawn; FreeBonusNewModel draws lazily and UpdateCurrentID resets the
	/// value.
	/// </summary>
	private int currentID = -1;
	private FreeBonusConfig freeBonusConfig;
	private SingelFreeBonusConfig singelFreeBonusConfig;
	private FreeBonusSaveModel freeBonusSaveModel;
	/// <summary>
	/// Stays 0 when the config is missing, so IsInRewardsTimes is false (0 claims &gt;= 0).
	/// </summary>
	private int maxGetRewardsTimes;
	List<RandomUtil.RandomObject> randomList ;

	public FreeBonusProxy () : base (NAME)
	{
		if (!Singleton<SwitchersManager>.Instance.ShouldShowSingleFreeBonus)
			InitMutipleFreeBounsData ();
		else
			InitSingleFreeBonus ();
		freeBonusSaveModel = new FreeBonusSaveModel ();
		string saveModelJson = Singleton<NativeDataManager>.Instance.FreeBonusSaveModel;
		if (!string.IsNullOrEmpty (saveModelJson)) {
			freeBonusSaveModel = JsonMapper.ToObject<FreeBonusSaveModel> (saveModelJson);
			// This reset changes memory only; it reaches storage the next time an update method
			// saves.
			if (freeBonusSaveModel.LastObtainTime.Date != DateTime.Now.Date) {
				freeBonusSaveModel.ObtainFreeTimes = 0;
				freeBonusSaveModel.LastObtainTime = DateTime.Now;
			}
		}
	}

	private void InitSingleFreeBonus ()
	{
		string freeBonusConfigJsonStr = string.Empty;
		if (Singleton<UserDataManager>.Instance.mRemoteConfig != null)
			freeBonusConfigJsonStr = Singleton<UserDataManager>.Instance.mRemoteConfig.FreeBonusConfigSingleStr;

		if (!string.IsNullOrEmpty (freeBonusConfigJsonStr)) {
			singelFreeBonusConfig = JsonMapper.ToObject<SingelFreeBonusConfig> (freeBonusConfigJsonStr);
			maxGetRewardsTimes = singelFreeBonusConfig.singel_max_get_reward_times;
		}
	}

	/// <summary>
	/// Config minutes to seconds, e.g. 30 gives 1800.
	/// </summary>
	public long SingelLongTimeInterval ()
	{
		return ConvertToSecond ((float)singelFreeBonusConfig.singel_free_bonus_interval, TimeUnit.Minute);
	}

	private void InitMutipleFreeBounsData()
	{
		string freeBonusJsonStr = Singleton<CommonNativaDataManager>.Instance.FreeBonusNew ;
		Debug.Log("freeBonusStr : " + freeBonusJsonStr);
		string freeBonusConfigJsonStr = string.Empty;
		if (Singleton<UserDataManager>.Instance.mRemoteConfig != null){
			freeBonusConfigJsonStr = Singleton<UserDataManager>.Instance.mRemoteConfig.FreeBonusConfigStr;
			Debug.Log("freeBonusConfigStr : " + freeBonusConfigJsonStr);
		}
		if (!string.IsNullOrEmpty (freeBonusJsonStr)) {
			Debug.Log("FreeBonusNew InitInitInitInitInitInit ");
			freeBonusNewDic = new Dictionary<int, FreeBonusNew> ();
			FreeBonusNew[] jsonModel = JsonMapper.ToObject<FreeBonusNew[]> (freeBonusJsonStr);
			foreach (var item in jsonModel) {
				// Assigning through the indexer means a duplicate id keeps the later entry instead
				// of throwing.
				freeBonusNewDic [item.id] = item;
			}
		}
		if (!string.IsNullOrEmpty (freeBonusConfigJsonStr)) {
			Debug.Log("FreeBonusConfig InitInitInitInitInitInit ");
			freeBonusConfig = JsonMapper.ToObject<FreeBonusConfig> (freeBonusConfigJsonStr);
			Debug.Log("FreeBonusConfig InitInitInitInitInitInit " + freeBonusConfig.show_interval_hour);
			maxGetRewardsTimes = freeBonusConfig.mutiple_max_get_reward_times;
		}
		if (null != freeBonusNewDic) {
			randomList = new List<RandomUtil.RandomObject> ();
			foreach (FreeBonusNew item in freeBonusNewDic.Values) {
				// Each entry's weight is paired with its id for the weighted draw.
				randomList.Add (new RandomUtil.RandomObject(item.weight,item.id));
			}
		}
	}

	public bool ShouldShowFreeBonus(List<UserProductModel> productModelList,int buyRate)
	{
		// The list must be long enough for this index, or the indexer throws.
		if (productModelList[GameConsts.SHOW_FREE_BONUS_POSITION].Locked)
			return false;

		if (null == freeBonusNewDic 
		    || null == freeBonusConfig)
			return false;
		if (!IsInRewardsTimes)
			return false;

		// Both values are in seconds despite the names, matching the UTC-seconds clock compared
		// below.
		long updateIntervalInMinute = ConvertToSecond ((float)freeBonusConfig.update_interval_minute, TimeUnit.Minute);
		long showIntervalInHour = ConvertToSecond ((float)freeBonusConfig.show_interval_hour, TimeUnit.Hour); 
		// Before any show GetThisShowTime returns 0, so the check passes at once; e.g. last show
		// at 1000, unwatched, with a 30-minute update interval gives 2800.
		if (TimeUtils.GetCurrentUTSeconds () >= freeBonusSaveModel.GetThisShowTime (updateIntervalInMinute,showIntervalInHour))
		{
			if(freeBonusSaveModel.IsWatch)
			{
				// Clearing the flag makes the update interval apply again until the next watch,
				// and it is saved right away.
				freeBonusSaveModel.IsWatch = false;
				Singleton<NativeDataManager>.Instance.FreeBonusSaveModel = JsonMapper.ToJson(freeBonusSaveModel);
			}

			return true;
		}
		return false;
	}

	public bool IsInRewardsTimes
	{
		get
		{
			if (freeBonusSaveModel.ObtainFreeTimes >= maxGetRewardsTimes)
				return false;
			return true;
		}
	}

	public void UpdateCurrentID()
	{
		currentID = -1;
	}

	public FreeBonusNew FreeBonusNewModel
	{
		get
		{		
			if (currentID < 0)
				currentID = RandomUtil.GetRandomNumberByWeight (randomList);
			// The draw is cached, so repeated reads return the same entry until UpdateCurrentID;
			// an id missing from the dictionary makes the indexer throw.
			return freeBonusNewDic [currentID];
		}
	}
	public FreeBonusModel FreeBonusModel
	{
		get
		{
            // Copies the remote list, and falls back to the local list if reading the remote one
            // throws, e.g. when it is null. The last instant-cash entry wins; with none, a new
            // default model is returned.
            List<FreeBonusModel> tmpFreeBonusList;
            FreeBonusModel tmpFreeBonus = new FreeBonusModel();
            try
            {
                tmpFreeBonusList = new List<FreeBonusModel>(Singleton<UserDataManager>.Instance.mRemoteConfig.mFreeBonus);
            }
            catch (Exception exception)
            {
                U2.Debugger.Log(exception.Message);
                tmpFreeBonusList = Singleton<ModelManager>.Instance.GetFreeBonusList();
            }

            foreach (var bonus in tmpFreeBonusList)
            {
                if (bonus.type == FreeBonusConst.InstantCashType)
                {
                    tmpFreeBonus = bonus;
                }
            }

            return  tmpFreeBonus;
		}
	}

	/// <summary>
	/// Fractions are truncated, e.g. 1.5 hours gives 5400; an unmatched unit gives 0.
	/// </summary>
	private long ConvertToSecond(float time, TimeUnit unit)
	{
		long tmpTime = 0;
		switch (unit){
		case TimeUnit.Hour:
			tmpTime = (long)(time * 60* 60);
			break;
		case TimeUnit.Minute:
			tmpTime = (long)(time * 60);
			break;
		};

		return tmpTime;
	}

	public void UpdateShowTime()
	{
		freeBonusSaveModel.LastShowTime = TimeUtils.GetCurrentUTSeconds ();
		Singleton<NativeDataManager>.Instance.FreeBonusSaveModel = JsonMapper.ToJson (freeBonusSaveModel);
	}

	public void UpdateHasWatch()
	{
		freeBonusSaveModel.IsWatch = true;
		Singleton<NativeDataManager>.Instance.FreeBonusSaveModel = JsonMapper.ToJson (freeBonusSaveModel);
	}

	public void UpdateObtainFreeBonusTimes()
	{
		// Stores the local time, which the constructor's daily reset compares by date.
		freeBonusSaveModel.ObtainFreeTimes += 1;
		freeBonusSaveModel.LastObtainTime = DateTime.Now;
		Singleton<NativeDataManager>.Instance.FreeBonusSaveModel = JsonMapper.ToJson (freeBonusSaveModel);
	}

	public void AddInstantCash(BigNumber instantCash)
	{
		Singleton<UserDataManager> .Instance. AddUserMoney (instantCash);
		Facade.Instance.SendNotification ("cmd_money_changed");
		Singleton<UserDataManager>.Instance.AddFreeBonusSuccessTimes ();
	}

	/// <summary>
	/// Gold is credited through ExchangeCoinUtil rather than UserDataManager.
	/// </summary>
	public void AddGold(int goldNum)
	{
		ExchangeCoinUtil.ChangeGoldCoins (goldNum);
	}

	public void AddDiamond(int diamondNum)
	{
		Singleton<UserDataManager>.Instance.AddUserDiamond ("freeBonus",diamondNum);
	}

	/// <summary>
	/// LitJson maps these fields by name, so renaming one stops it being read from the config JSON.
	/// </summary>
	public class FreeBonusConfig
	{
		public double update_interval_minute;
		public double show_interval_hour;
		public int mutiple_max_get_reward_times;
	}

	public class SingelFreeBonusConfig
	{
		public double singel_free_bonus_interval;
		public int singel_max_get_reward_times;
	}
	public class FreeBonusNew{
		public int id;
		public string name;
		public int weight;
		public int number;
		public double time_hour;
	}

	enum TimeUnit{
		Minute,
		Hour,
	};
}
