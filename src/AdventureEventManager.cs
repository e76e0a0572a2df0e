/*
 * Keeps the adventure event list, the active event, its leaderboard and reward claiming in one
 * singleton. The constructor restores the event list from JSON cached in CommonNativaDataManager
 * and picks the active event. QueryEvent then fetches the server list, merges it into the cache
 * and requests the leaderboard for activeEventID. While the event level is played,
 * PostMoneyToServer sends the player's total money at most every 30 seconds unless forced. After
 * an event finishes, QueryUserReward claims its reward, and the success callback grants diamonds,
 * badges or dresses and opens the reward window; decoration models matched by event name supply
 * icons and sprite paths.
 */
using System.Collections.Generic;
using LitJson;
using PureMVC.Patterns;
using U2;
using UnityEngine;

public class AdventureEventManager : Singleton<AdventureEventManager>
{
	/// <summary>
	/// Cached events, newest first: new server events are inserted at index 0 and the list is
	/// trimmed to EVENT_MAX_LENGTH entries.
	/// </summary>
	private List<AdventureEventModel> adventureEventModelList;

	/// <summary>
	/// Decoration rows looked up by event_name to find icons, ids and level sprite folders for
	/// events.
	/// </summary>
	private static List<DecorationModel> _decorationModels;

	private EventLeaderboard eventLeaderboard;

	/// <summary>
	/// Index of the current user within nearby_list from the last leaderboard response; unchanged
	/// if the user is not in that list.
	/// </summary>
	private int myRankShowPos;

	/// <summary>
	/// Index of the current user within top_list from the last leaderboard response; unchanged if
	/// the user is not in that list.
	/// </summary>
	private int top50ShowPos;

	private List<EventRewardConfigModel> currentRewardList;

	/// <summary>
	/// In-memory copy of the new-event flag, written only through the HadNewEvent setter;
	/// UpdateEventList reads it to decide whether to reselect the active event.
	/// </summary>
	private bool hadNewEvent;

	private AdventureEventModel currentActiveEventModel;

	private string userID;

	/// <summary>
	/// Time.time of the last money post; 0 means nothing has been posted yet, which lets the first
	/// post through without waiting.
	/// </summary>
	private float lastPostTime;

	private const float POST_INTERVAL = 30f;

	/// <summary>
	/// ID of the event picked by UpdateActiveEventData; QueryLeaderboard sends nothing while it is
	/// empty.
	/// </summary>
	private string activeEventID = string.Empty;

	private int EVENT_MAX_LENGTH = 2;

	public AdventureEventManager()
	{
		if (this.adventureEventModelList != null)
		{
			return;
		}
		string adventureEventModelList = Singleton<CommonNativaDataManager>.Instance.AdventureEventModelList;
		if (!string.IsNullOrEmpty(adventureEventModelList))
		{
			this.adventureEventModelList = JsonMapper.ToObject<List<AdventureEventModel>>(adventureEventModelList);
			// Only the restored list is scanned here; an empty cache leaves no active event until
			// a server update marks a new one.
			UpdateActiveEventData();
		}
		else
		{
			this.adventureEventModelList = new List<AdventureEventModel>();
		}
		userID = Singleton<UserDataManager>.Instance.GetUserId();
		_decorationModels = Singleton<ModelManager>.Instance.GetDecorationModel;
	}

	public List<AdventureEventModel> AdventureEventModelList
	{
		get
		{
			return adventureEventModelList;
		}
	}

	public List<EventRewardConfigModel> CurrentRewardList
	{
		get
		{
			return currentRewardList;
		}
	}

	public string CurrentEventIconSprite
	{
		get
		{
			if (currentActiveEventModel != null)
			{
				foreach (DecorationModel item in _decorationModels)
				{
					if (item.event_name == currentActiveEventModel.name)
					{
						return item.event_icon;
					}
				}
			}
			return string.Empty;
		}
	}

	public int CurrentEventId
	{
		get
		{
			if (currentActiveEventModel != null)
			{
				foreach (DecorationModel item in _decorationModels)
				{
					if (item.event_name == currentActiveEventModel.name)
					{
						return item.id;
					}
				}
			}
			// Falls back to 1 when there is no active event or no decoration matches its name.
			return 1;
		}
	}

	public DecorationModel CurrentEventDecorationModel
	{
		get
		{
			if (currentActiveEventModel != null)
			{
				foreach (DecorationModel item in _decorationModels)
				{
					if (item.event_name == currentActiveEventModel.name)
					{
						return item;
					}
				}
			}
			return null;
		}
	}

	public DecorationModel GetDecorationModelByName(string eventName)
	{
		foreach (DecorationModel item in _decorationModels)
		{
			if (item.event_name == eventName)
			{
				return item;
			}
		}
		return null;
	}

	public bool HadNewEvent
	{
		get
		{
			// Reads the persisted flag rather than the field, so the value survives restarts; the
			// setter writes both.
			return Singleton<CommonNativaDataManager>.Instance.HadNewEvent;
		}
		set
		{
			hadNewEvent = value;
			Singleton<CommonNativaDataManager>.Instance.HadNewEvent = value;
		}
	}

	public bool BeginEventActiv => currentActiveEventModel != null && currentActiveEventModel.BeginEventActiv;

	public bool FinishEventActiv => currentActiveEventModel != null && currentActiveEventModel.FinishEventActiv;

	/// <summary>
	/// Builds the sprite path from the decoration id, e.g. id 2 and "Double_People" give
	/// "Level_2/Double_People"; the sprite is left unchanged when no decoration matches.
	/// </summary>
	public void SetLevelSprite(string eventNames, ref UISprite sprite, string spriteName)
	{
		DecorationModel decorationModelByName = GetDecorationModelByName(eventNames);
		if (decorationModelByName != null)
		{
			sprite.spriteName = $"Level_{decorationModelByName.id}/{spriteName}";
		}
	}

	/// <summary>
	/// Picks the first event in list order whose BeginEventActiv is true, which with newest-first
	/// ordering favours the newest running event, and stores its ID here and as CurrentEventID. If
	/// none is running, the previous selection stays.
	/// </summary>
	private void UpdateActiveEventData()
	{
		foreach (AdventureEventModel adventureEventModel in adventureEventModelList)
		{
			if (adventureEventModel.BeginEventActiv)
			{
				activeEventID = adventureEventModel.ID;
				Singleton<CommonNativaDataManager>.Instance.CurrentEventID = activeEventID;
				currentRewardList = adventureEventModel.RewardConfigs;
				currentActiveEventModel = adventureEventModel;
				break;
			}
		}
	}

	public void QueryEvent()
	{
		Debug.Log("TBCEvent : QueryEvent");
		userID = Singleton<UserDataManager>.Instance.GetUserId();
		Singleton<NetworkManager>.Instance.AllEvents(userID, UpdateEventList, UpdateEventFail);
		// Runs right after the events request is sent, using the activeEventID held at that
		// moment.
		QueryLeaderboard();
	}

	private void UpdateEventFail(ErrorState state, string failMsg)
	{
		Debug.Log("TBCEvent : " + failMsg);
	}

	private void UpdateEventList(string callbackStr)
	{
		Debug.Log("TBCEvent : " + callbackStr);
		List<EventInfoModel> eventInfos = NetworkPaser.ParseEventInfoList(callbackStr);
		if (eventInfos == null || eventInfos.Count == 0)
		{
			return;
		}
		// Each server event is matched by ID against the cache, and a match only refreshes its
		// reward configs. An unmatched event counts as new unless it starts earlier than a cached
		// event scanned before any match. E.g. with cache [B start 200, A start 100], a server
		// event starting 300 is inserted at the front, while one starting 150 is dropped.
		foreach (EventInfoModel item in eventInfos)
		{
			bool isNewEvent = true;
			foreach (AdventureEventModel adventureEventModel in adventureEventModelList)
			{
				if (adventureEventModel.ID == item.event_id)
				{
					adventureEventModel.RewardConfigs = item.RewardConfigs;
					isNewEvent = false;
					adventureEventModel.RewardConfigs = item.RewardConfigs;
					break;
				}
				if (item.start_timestamp < adventureEventModel.GetStartEventTime())
				{
					isNewEvent = false;
				}
			}
			if (isNewEvent)
			{
				adventureEventModelList.Insert(0, new AdventureEventModel(item));
				HadNewEvent = true;
				Singleton<CommonNativaDataManager>.Instance.HadShowNewEvent = false;
			}
		}
		// Keeps the first EVENT_MAX_LENGTH entries by removing from the end, e.g. [C, B, A]
		// becomes [C, B].
		if (adventureEventModelList.Count > EVENT_MAX_LENGTH)
		{
			for (int index = adventureEventModelList.Count - 1; index >= EVENT_MAX_LENGTH; index--)
			{
				adventureEventModelList.RemoveAt(index);
			}
		}
		if (hadNewEvent)
		{
			UpdateActiveEventData();
		}
		// The merged list is written back as JSON so the constructor can restore it on the next
		// run.
		Singleton<CommonNativaDataManager>.Instance.AdventureEventModelList = JsonMapper.ToJson(adventureEventModelList);
	}

	public void QueryLeaderboard()
	{
		if (!string.IsNullOrEmpty(activeEventID))
		{
			Singleton<NetworkManager>.Instance.Leaderboard(userID, activeEventID, UpdateLeaderboard, null);
		}
	}

	public void UpdateLeaderboard(string callbackStr)
	{
		eventLeaderboard = NetworkPaser.ParseEventLeaderboard(callbackStr);
		foreach (EventLeaderboardItem top in eventLeaderboard.top_list)
		{
			if (top.user_id.Equals(userID))
			{
				top50ShowPos = eventLeaderboard.top_list.IndexOf(top);
				break;
			}
		}
		foreach (EventLeaderboardItem item in eventLeaderboard.nearby_list)
		{
			if (item.user_id.Equals(userID))
			{
				myRankShowPos = eventLeaderboard.nearby_list.IndexOf(item);
				Singleton<CommonNativaDataManager>.Instance.EventRank = item.rank;
				break;
			}
		}
	}

	public List<EventLeaderboardItem> TopList
	{
		get
		{
			if (eventLeaderboard == null)
			{
				return null;
			}
			return eventLeaderboard.top_list;
		}
	}

	public List<EventLeaderboardItem> NearbyList
	{
		get
		{
			if (eventLeaderboard == null)
			{
				return null;
			}
			return eventLeaderboard.nearby_list;
		}
	}

	public int MyRankShowPos => myRankShowPos;

	public int Top50ShowPos => top50ShowPos;

	public void PostMoneyToServer(bool postDrectly)
	{
		// Posts only in the event level, and then only if forced, never posted, or 30 s have
		// passed; e.g. after a post at Time.time 40, unforced calls are skipped until 70.
		if (LevelManager.Instance.IsLevelEvent() && (postDrectly || Time.time - lastPostTime >= POST_INTERVAL || lastPostTime == 0f))
		{
			lastPostTime = Time.time;
			BigNumber totalMoney = Singleton<UserDataManager>.Instance.GetTotalMoney();
			Singleton<NetworkManager>.Instance.PostEventData(userID, activeEventID, (float)totalMoney.number, totalMoney.per, null, null);
			Singleton<CommonNativaDataManager>.Instance.SaveEventMaxPer(activeEventID, totalMoney.per);
			FacebookLogger.EventScoreReachLimit(activeEventID);
		}
	}

	public void QueryUserReward()
	{
		string currentEventID = Singleton<CommonNativaDataManager>.Instance.CurrentEventID;
		if (string.IsNullOrEmpty(currentEventID))
		{
			return;
		}
		// A claim is sent only when the stored CurrentEventID names a cached event that has
		// finished.
		foreach (AdventureEventModel adventureEventModel in adventureEventModelList)
		{
			if (adventureEventModel.ID.Equals(currentEventID) && adventureEventModel.FinishEventActiv)
			{
				Singleton<NetworkManager>.Instance.ClaimEventReward(userID, Singleton<CommonNativaDataManager>.Instance.CurrentEventID, QueryRewardSuccess, QueryRewardFail);
			}
		}
	}

	private void QueryRewardSuccess(string callbackStr)
	{
		Debugger.LogError(callbackStr);
		List<EventRewardModel> rewards = NetworkPaser.ParseEventReward(callbackStr);
		Singleton<NetworkManager>.Instance.Leaderboard(userID, activeEventID, UpdateLeaderboard, null);
		// Rewards of other types are not applied here but are still passed on in the reward
		// notification.
		foreach (EventRewardModel item in rewards)
		{
			switch (item.RewardType)
			{
			case "diamond":
				Singleton<UserDataManager>.Instance.AddUserDiamond("event_reward", item.RewardNumber);
				break;
			case "badge":
			{
				List<string> badges = new List<string>();
				if (!string.IsNullOrEmpty(Singleton<CommonNativaDataManager>.Instance.UserBadgeList))
				{
					// Badges and dresses are stored as JSON string lists: the stored list is read,
					// extended with RewardDetail and written back.
					badges = JsonMapper.ToObject<List<string>>(Singleton<CommonNativaDataManager>.Instance.UserBadgeList);
				}
				badges.Add(item.RewardDetail);
				Singleton<CommonNativaDataManager>.Instance.UserBadgeList = JsonMapper.ToJson(badges);
				break;
			}
			case "fashion_dress":
			{
				List<string> clothes = new List<string>();
				if (!string.IsNullOrEmpty(Singleton<CommonNativaDataManager>.Instance.UserClothList))
				{
					clothes = JsonMapper.ToObject<List<string>>(Singleton<CommonNativaDataManager>.Instance.UserClothList);
				}
				clothes.Add(item.RewardDetail);
				Singleton<CommonNativaDataManager>.Instance.UserClothList = JsonMapper.ToJson(clothes);
				break;
			}
			}
		}
		GameUIUtils.OnShowWindow(WindowID.WindowID_UserReward);
		Facade.Instance.SendNotification("user_reward_model", rewards);
		// Clearing the stored event ID makes later QueryUserReward calls return early, so the same
		// reward is not claimed again.
		Singleton<CommonNativaDataManager>.Instance.CurrentEventID = string.Empty;
	}

	private void QueryRewardFail(ErrorState state, string callbackStr)
	{
		Debugger.LogError(callbackStr);
	}
}
