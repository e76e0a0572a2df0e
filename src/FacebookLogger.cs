using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// Analytics back-end on Facebook App Events, plus the static helpers the game calls for the
/// standard Facebook events (level achieved, tutorial completed, achievement unlocked, credits
/// spent, content viewed) and for purchases. The SDK itself is initialized by FacebookPlugin, so
/// Init has nothing to do. Revenue is logged once, by LogPurchase; buyDiamond logs only the
/// diamonds bought.
/// </summary>
public class FacebookLogger : BaseEventLogger
{
    // Facebook's standard event and parameter names.
    private const string EVENT_ACHIEVED_LEVEL = "fb_mobile_level_achieved";
    private const string EVENT_COMPLETED_TUTORIAL = "fb_mobile_tutorial_completion";
    private const string EVENT_UNLOCKED_ACHIEVEMENT = "fb_mobile_achievement_unlocked";
    private const string EVENT_SPENT_CREDITS = "fb_mobile_spent_credits";
    private const string EVENT_VIEWED_CONTENT = "fb_mobile_content_view";
    private const string PARAM_LEVEL = "fb_level";
    private const string PARAM_SUCCESS = "fb_success";
    private const string PARAM_CONTENT_ID = "fb_content_id";
    private const string PARAM_CONTENT_TYPE = "fb_content_type";
    private const string PARAM_DESCRIPTION = "fb_description";
    private const string PARAM_NUM_ITEMS = "fb_num_items";

    // The game's own events.
    private const string EVENT_COIN_GOLD = "coin_gold";
    private const string EVENT_SCORE_REACH_LIMIT = "event_score_reach_limit";
    private const string PARAM_EVENT_ID = "event_id";

    public FacebookLogger()
    {

    }

    #region static helpers

    /// <summary>
    /// Gold coins spent on a boost.
    /// </summary>
    public static void CoinGold(string type)
    {
        var parameters = new Dictionary<string, object>();
        parameters.Add(PARAM_CONTENT_TYPE, type);
        FB.LogAppEvent(EVENT_COIN_GOLD, null, parameters);
    }

    /// <summary>
    /// The player's score of an adventure event was posted to the leaderboard.
    /// </summary>
    public static void EventScoreReachLimit(string eventId)
    {
        var parameters = new Dictionary<string, object>();
        parameters.Add(PARAM_EVENT_ID, eventId);
        FB.LogAppEvent(EVENT_SCORE_REACH_LIMIT, null, parameters);
    }

    public static void LogAchievedLevelEvent(string level)
    {
        var parameters = new Dictionary<string, object>();
        parameters.Add(PARAM_LEVEL, level);
        FB.LogAppEvent(EVENT_ACHIEVED_LEVEL, null, parameters);
    }

    public static void LogCompletedTutorialEvent(string contentId, bool success)
    {
        var parameters = new Dictionary<string, object>();
        parameters.Add(PARAM_CONTENT_ID, contentId);
        parameters.Add(PARAM_SUCCESS, success ? 1 : 0);
        FB.LogAppEvent(EVENT_COMPLETED_TUTORIAL, null, parameters);
    }

    public static void LogPurchase(string productId, double price, string currency, double diamonds)
    {
        var parameters = new Dictionary<string, object>();
        parameters.Add(PARAM_CONTENT_ID, productId);
        parameters.Add(PARAM_NUM_ITEMS, diamonds);
        FB.LogPurchase((float)price, currency, parameters);
    }

    public static void LogUnlockedAchievementEvent(string description)
    {
        var parameters = new Dictionary<string, object>();
        parameters.Add(PARAM_DESCRIPTION, description);
        FB.LogAppEvent(EVENT_UNLOCKED_ACHIEVEMENT, null, parameters);
    }

    public static void OpenShop(string contentType)
    {
        var parameters = new Dictionary<string, object>();
        parameters.Add(PARAM_CONTENT_TYPE, contentType);
        FB.LogAppEvent(EVENT_VIEWED_CONTENT, null, parameters);
    }

    public static void SpendDiamond(string reason, int diamond)
    {
        var parameters = new Dictionary<string, object>();
        parameters.Add(PARAM_CONTENT_TYPE, reason);
        FB.LogAppEvent(EVENT_SPENT_CREDITS, diamond, parameters);
    }

    #endregion

    #region BaseEventLogger

    public void Init(string key)
    {

    }

    public void buyDiamond(double price, int count)
    {
        var parameters = new Dictionary<string, object>();
        parameters.Add(PARAM_NUM_ITEMS, count);
        FB.LogAppEvent("buy_diamond", null, parameters);
    }

    public void buyProps(string item, int count, double price)
    {
        var parameters = new Dictionary<string, object>();
        parameters.Add(PARAM_CONTENT_ID, item);
        parameters.Add(PARAM_NUM_ITEMS, count);
        FB.LogAppEvent("buy_props", (float)price, parameters);
    }

    /// <summary>
    /// Facebook keeps no device description; EventLogger reads Umeng's.
    /// </summary>
    public string getDeviceInfo()
    {
        return string.Empty;
    }

    public void LogEventByMap(string eventName, string key, string value)
    {
        FB.LogAppEvent(eventName, null, Parameters(key, value));
    }

    public void LogEventTotal(string eventName, string key, string value)
    {
        FB.LogAppEvent(eventName, null, Parameters(key, value));
    }

    public void LogEventValue(string eventName, string key, string value, int number)
    {
        FB.LogAppEvent(eventName, number, Parameters(key, value));
    }

    public void LogEventValueByMap(string eventName, string key, string value, int number)
    {
        FB.LogAppEvent(eventName, number, Parameters(key, value));
    }

    public void LogProgressEvent(string eventName, int progressStatus, string world, string level, int progressValue)
    {
        var parameters = new Dictionary<string, object>();
        parameters.Add("status", progressStatus);
        parameters.Add("world", world);
        parameters.Add(PARAM_LEVEL, level);
        FB.LogAppEvent(eventName, progressValue, parameters);
    }

    public void payProp(double price, string name, int count)
    {
        var parameters = new Dictionary<string, object>();
        parameters.Add(PARAM_CONTENT_ID, name);
        parameters.Add(PARAM_NUM_ITEMS, count);
        FB.LogAppEvent("pay_prop", (float)price, parameters);
    }

    public void rewardDiamond(int count, int source)
    {
        var parameters = new Dictionary<string, object>();
        parameters.Add("source", source);
        FB.LogAppEvent("reward_diamond", count, parameters);
    }

    public void signIn(string userId)
    {
        FB.LogAppEvent("sign_in", null, null);
    }

    public void signOut()
    {
        FB.LogAppEvent("sign_out", null, null);
    }

    public void startLevel(string level)
    {
        var parameters = new Dictionary<string, object>();
        parameters.Add(PARAM_LEVEL, level);
        FB.LogAppEvent("start_level", null, parameters);
    }

    public void finishLevel(string level)
    {
        var parameters = new Dictionary<string, object>();
        parameters.Add(PARAM_LEVEL, level);
        FB.LogAppEvent("finish_level", null, parameters);
    }

    public void unlockItem(string item)
    {
        var parameters = new Dictionary<string, object>();
        parameters.Add(PARAM_CONTENT_ID, item);
        FB.LogAppEvent("unlock_item", null, parameters);
    }

    #endregion

    private static Dictionary<string, object> Parameters(string key, string value)
    {
        var parameters = new Dictionary<string, object>();
        parameters.Add(key ?? "action", value);
        return parameters;
    }
}
