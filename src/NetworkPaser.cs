/*
 * Turns the server's JSON replies about events, leaderboards, rewards and user profiles into
 * client models using LitJson. Each public method parses the raw string once with
 * JsonMapper.ToObject and passes JsonData nodes to private helpers. The helpers copy a field only
 * when its key is present, so absent keys leave the model's defaults. The helpers have no try
 * block of their own, so a cast or parse error climbs to the public method, which logs it with
 * Debug.LogError and returns whatever it had built so far. Claims, reward queries and event reward
 * configs all read their reward arrays through ParseRewardList.
 */
using System;
using System.Globalization;
using LitJson;
using UnityEngine;
using System.Linq;
using Network.Extensions;
using System.Collections.Generic;
public class NetworkPaser
{
    /// <summary>
    /// Returns at most two entries, the current event first and the finished event second. The
    /// index alone does not say which one an entry is: a reply with only finished_event puts it at
    /// index 0, and a reply with neither key gives an empty list.
    /// </summary>
    public static List<EventInfoModel> ParseEventInfoList(string json)
    {
        var list = new List<EventInfoModel>(2);
        try
        {
            var jsonData = JsonMapper.ToObject(json);
            if (jsonData.ContainsKey("current_event"))
            {
                var jsonDataCurrentEvent = jsonData["current_event"];
                list.Add(ParseEventInfo(jsonDataCurrentEvent));
            }
            if (jsonData.ContainsKey("finished_event"))
            {
                var jsonDataFinishEvent = jsonData["finished_event"];
                // If the current event parsed but this one throws, the catch leaves a one-entry
                // list, because Add only runs after ParseEventInfo has returned.
                list.Add(ParseEventInfo(jsonDataFinishEvent));
            }
        }
        catch (Exception e)
        {
            var error = e != null ? e.Message + "\n" + e.StackTrace : "No Exception";
            Debug.LogError(error);
        }
        return list;
    }

    /// <summary>
    /// Fields are read in the order top_list, nearby_list, total_player_count,
    /// last_update_timestamp. An error in one skips everything after it, so a malformed count
    /// leaves lastUpdateTime at its default.
    /// </summary>
    public static EventLeaderboard ParseEventLeaderboard(string json)
    {
        var result = new EventLeaderboard();
        try
        {
            var jsonData = JsonMapper.ToObject(json);
            if (jsonData.ContainsKey("top_list"))
            {
                var data = jsonData["top_list"];
                // One bad entry in the array throws out of ParseEventLeaderboardList before the
                // assignment below, so top_list keeps its default instead of holding a partial
                // list.
                var list = ParseEventLeaderboardList(data);
                result.top_list = list;
            }
            if (jsonData.ContainsKey("nearby_list"))
            {
                var data = jsonData["nearby_list"];
                var list = ParseEventLeaderboardList(data);
                result.nearby_list = list;
            }
            if (jsonData.ContainsKey("total_player_count"))
            {
                // Going through ToString and then long.Parse accepts both JSON integers and
                // numeric strings: 1200 and "1200" both give 1200. A fractional value fails
                // long.Parse with FormatException.
                long count = long.Parse(jsonData["total_player_count"].ToString());
                result.totalPlayCount = count;
            }
            if (jsonData.ContainsKey("last_update_timestamp"))
            {
                var lastUpdateTime = long.Parse(jsonData["last_update_timestamp"].ToString());
                result.lastUpdateTime = lastUpdateTime;
            }
        }
        catch (Exception e)
        {
            var error = e != null ? e.Message + "\n" + e.StackTrace : "No Exception";
            Debug.LogError(error);
        }
        return result;
    }

    public static EventRecordModel ParseEventRecordModel(string json)
    {
        var item = new EventRecordModel();
        try
        {
            var jsonData = JsonMapper.ToObject(json);
            if (jsonData.ContainsKey("is_new_high_score"))
            {
                // The explicit bool cast needs a JSON boolean. A quoted "true" throws
                // InvalidCastException, and every later field of the record then keeps its
                // default.
                var isNew = (bool)jsonData["is_new_high_score"];
                item.IsNewRecord = isNew;
            }
            if (jsonData.ContainsKey("user_record"))
            {
                var userRecord = jsonData["user_record"];
                if (userRecord.ContainsKey("event_id"))
                {
                    item.EventId = (string)userRecord["event_id"];
                }
                if (userRecord.ContainsKey("user_id"))
                {
                    item.UserId = (string)userRecord["user_id"];
                }
                // The score arrives as two strings. A score_number_part of "12.5" with a
                // score_unit_part of "3" builds BigNumber(12.5, 3), and a missing unit part builds
                // BigNumber(12.5, 0). A number part sent as a JSON number instead of a string
                // fails the string cast.
                if (userRecord.ContainsKey("score_number_part"))
                {
                    var scoreNumberString = (string)userRecord["score_number_part"];
                    int scoreUnitPart = 0;
                    double scoreNumberPart = double.Parse(scoreNumberString, CultureInfo.InvariantCulture);
                    if (userRecord.ContainsKey("score_unit_part"))
                    {
                        var scoreUnitString = (string)userRecord["score_unit_part"];
                        scoreUnitPart = int.Parse(scoreUnitString);
                    }
                    item.Score = new BigNumber(scoreNumberPart, scoreUnitPart);
                }
            }
        }
        catch (Exception e)
        {
            var error = e != null ? e.Message + "\n" + e.StackTrace : "No Exception";
            Debug.LogError(error);
        }
        return item;
    }

    public static EventClaimRewardModel ParseClaimRewardModel(string json)
    {
        var model = new EventClaimRewardModel();
        try
        {
            var jsonData = JsonMapper.ToObject(json);
            // Rewards are parsed before event_id and rank, so a malformed rank still returns the
            // model with its Rewards list filled.
            model.Rewards = ParseEventRewardJson(jsonData);
            if (jsonData.ContainsKey("event_id"))
            {
                var eventId = (string)jsonData["event_id"];
                model.EventId = eventId;
            }
            if (jsonData.ContainsKey("rank"))
            {
                // The int cast needs a value that LitJson stored as an int. A rank beyond int
                // range, or one with a fraction, throws InvalidCastException.
                var rank = (int)jsonData["rank"];
                model.Rank = rank;
            }
        }
        catch (Exception e)
        {
            var error = e != null ? e.Message + "\n" + e.StackTrace : "No Exception";
            Debug.LogError(error);
        }
        return model;
    }

    public static List<EventRewardModel> ParseEventReward(string json)
    {
        // Because the result starts as an empty list, a failed parse returns an empty list and not
        // null.
        var result = new List<EventRewardModel>(3);
        try
        {
            var jsonData = JsonMapper.ToObject(json);
            result = ParseEventRewardJson(jsonData);
        }
        catch (Exception e)
        {
            var error = e != null ? e.Message + "\n" + e.StackTrace : "No Exception";
            Debug.LogError(error);
        }
        return result;
    }

    private static List<EventRewardModel> ParseEventRewardJson(JsonData json)
    {
        var result = new List<EventRewardModel>(3);
        // Without a "reward" key the result is an empty list. Errors are not caught here and
        // surface in the calling public method.
        if (json.ContainsKey("reward"))
        {
            var jsonReward = json["reward"];
            result = ParseRewardList(jsonReward);
        }
        return result;
    }

    public static string ParseUserInfo(string json)
    {
        var name = string.Empty;
        try
        {
            var jsonData = JsonMapper.ToObject(json);
            if (jsonData.ContainsKey("user"))
            {
                var user = jsonData["user"];
                if (user.ContainsKey("sns_profile"))
                {
                    var sns_profile = (string)user["sns_profile"];
                    // sns_profile holds a JSON document encoded as a string, so it is parsed a
                    // second time: {"user":{"sns_profile":"{\"name\":\"Player1\"}"}} returns
                    // "Player1". A missing key at any depth, or an sns_profile sent as an object
                    // rather than a string, returns string.Empty.
                    var profile = JsonMapper.ToObject(sns_profile);

                    if (profile.ContainsKey("name"))
                    {
                        name = (string)profile["name"];
                    }
                }
            }
        }
        catch (Exception e)
        {
            var error = e != null ? e.Message + "\n" + e.StackTrace : "No Exception";
            Debug.LogError(error);
        }
        return name;
    }

    private static List<EventLeaderboardItem> ParseEventLeaderboardList(JsonData jsonData)
    {
        // A non-array node yields an empty list. The capacity of 10 is only a starting size, not a
        // cap.
        var list = new List<EventLeaderboardItem>(10);
        if (jsonData.IsArray)
        {
            var count = jsonData.Count;
            for (int i = 0; i < count; i++)
            {
                var item = jsonData[i];
                list.Add(ParseEventLeaderboardItem(item));
            }
        }
        return list;
    }

    private static EventLeaderboardItem ParseEventLeaderboardItem(JsonData jsonData)
    {
        var item = new EventLeaderboardItem();
        if (jsonData.ContainsKey("user_id"))
        {
            var user_id = (string)jsonData["user_id"];
            item.user_id = user_id;
        }

        // Without user_name, the display name is built from user_id. An id of "1234567890" becomes
        // "User_" plus its last seven characters, "User_4567890", while an id of seven characters
        // or fewer, such as "abc123", is used unchanged.
        var user_name = string.Empty;
        if (jsonData.ContainsKey("user_name"))
        {
            user_name = (string)jsonData["user_name"];
        }
        else
        {
            user_name = item.user_id;
            if (user_name.Length > 7)
            {
                user_name = "User_" + user_name.Substring(Math.Max(0, user_name.Length - 7), 7);
            }
        }

        item.user_name = user_name;

        if (jsonData.ContainsKey("picture_url"))
        {
            var picture_url = (string)jsonData["picture_url"];
            item.picture_url = picture_url;
        }
        if (jsonData.ContainsKey("reward_desc"))
        {
            var reward_desc = (string)jsonData["reward_desc"];
            item.reward_desc = reward_desc;
        }
        if (jsonData.ContainsKey("rank"))
        {
            var rank = (int)jsonData["rank"];
            item.rank = rank;
        }
        // Uses the same two-string score format as ParseEventRecordModel, with the unit part
        // defaulting to 0.
        if (jsonData.ContainsKey("score_number_part"))
        {
            var scoreNumberString = (string)jsonData["score_number_part"];
            int scoreUnitPart = 0;
            double scoreNumberPart = double.Parse(scoreNumberString, CultureInfo.InvariantCulture);
            if (jsonData.ContainsKey("score_unit_part"))
            {
                var scoreUnitString = (string)jsonData["score_unit_part"];
                scoreUnitPart = int.Parse(scoreUnitString);
            }
            item.score = new BigNumber(scoreNumberPart, scoreUnitPart);
        }
        return item;
    }

    /// <summary>
    /// Overload of the public ParseEventReward(string). The compiler picks this one for JsonData
    /// arguments, as in ParseRewardList.
    /// </summary>
    private static EventRewardModel ParseEventReward(JsonData jsonData)
    {
        var item = new EventRewardModel();
        var data = jsonData;
        if (data.ContainsKey("reward_type"))
        {
            var reward_type = (string)data["reward_type"];
            item.RewardType = reward_type;
        }
        if (data.ContainsKey("reward_detail"))
        {
            var reward_detail = (string)data["reward_detail"];
            item.RewardDetail = reward_detail;
        }
        return item;
    }

    /// <summary>
    /// Reads one rank band of the reward table: order, upper_rank and floor_rank as ints, stored as
    /// sent, plus its reward array through ParseRewardList.
    /// </summary>
    private static EventRewardConfigModel ParseEventRewardConfig(JsonData jsonData)
    {
        var item = new EventRewardConfigModel();
        if (jsonData.ContainsKey("order"))
        {
            var order = (int)jsonData["order"];
            item.Order = order;
        }
        if (jsonData.ContainsKey("upper_rank"))
        {
            var upper_rank = (int)jsonData["upper_rank"];
            item.UpperRank = upper_rank;
        }
        if (jsonData.ContainsKey("floor_rank"))
        {
            var floor_rank = (int)jsonData["floor_rank"];
            item.FloorRank = floor_rank;
        }
        if (jsonData.ContainsKey("reward"))
        {
            var reward_list = jsonData["reward"];
            item.RewardList = ParseRewardList(reward_list);
        }
        return item;
    }

    private static List<EventRewardModel> ParseRewardList(JsonData jsonData)
    {
        var list = new List<EventRewardModel>(10);
        // Non-array input yields an empty list; otherwise each element becomes one
        // EventRewardModel, in array order.
        if (jsonData.IsArray)
        {
            var count = jsonData.Count;
            for (int i = 0; i < count; i++)
            {
                list.Add(ParseEventReward(jsonData[i]));
            }
        }
        return list;
    }

    private static EventInfoModel ParseEventInfo(JsonData jsonData)
    {
        var item = new EventInfoModel();
        var data = jsonData;

        if (data.ContainsKey("event_id"))
        {
            var event_id = (string)data["event_id"];
            item.event_id = event_id;
        }
        if (data.ContainsKey("title"))
        {
            var title = (string)data["title"];
            item.title = title;
        }
        if (data.ContainsKey("desc"))
        {
            var desc = (string)data["desc"];
            item.desc = desc;
        }
        if (data.ContainsKey("status"))
        {
            var status = (string)data["status"];
            item.status = status;
        }

        // RewardConfigs is set only when both reward_config and reward_list exist. A reward_list
        // that is not an array still sets it, to an empty list.
        if (data.ContainsKey("reward_config"))
        {
            var rewardConfig = data["reward_config"];
            if (rewardConfig.ContainsKey("reward_list"))
            {
                var rewardList = rewardConfig["reward_list"];
                var list = new List<EventRewardConfigModel>(10);
                if (rewardList.IsArray)
                {
                    var count = rewardList.Count;
                    for (int i = 0; i < count; i++)
                    {
                        list.Add(ParseEventRewardConfig(rewardList[i]));
                    }
                }
                item.RewardConfigs = list;
            }
        }

        if (data.ContainsKey("start_timestamp"))
        {
            // These long casts need JSON numbers, so a quoted timestamp throws
            // InvalidCastException, unlike the leaderboard timestamp. Since the throw escapes to
            // ParseEventInfoList before its Add, the whole event is dropped.
            var start_timestamp = (long)data["start_timestamp"];
            item.start_timestamp = start_timestamp;
        }
        if (data.ContainsKey("deadline_timestamp"))
        {
            var deadline_timestamp = (long)data["deadline_timestamp"];
            item.deadline_timestamp = deadline_timestamp;
        }
        return item;
    }
}
