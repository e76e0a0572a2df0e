using System.Globalization;

/// <summary>
/// Analytics back-end on Google Analytics: every call becomes one GA event, the event name as its
/// category, the key as its action, the value as its label and the number (0 when there is none)
/// as its value; sign-in sets the user id sent with later hits.
/// </summary>
public class GAEventLogger : BaseEventLogger
{
    public GAEventLogger()
    {

    }

    public void Init(string key)
    {
        GoogleAnalyticsV4.getInstance().StartSession();
    }

    public void buyDiamond(double price, int count)
    {
        LogEvent("buy_diamond", "price", Number(price), count);
    }

    public void buyProps(string item, int count, double price)
    {
        LogEvent("buy_props", item, Number(price), count);
    }

    /// <summary>
    /// Google Analytics keeps no device description; EventLogger reads Umeng's.
    /// </summary>
    public string getDeviceInfo()
    {
        return string.Empty;
    }

    public void LogEventByMap(string eventName, string key, string value)
    {
        LogEvent(eventName, key, value, 0);
    }

    public void LogEventTotal(string eventName, string key, string value)
    {
        LogEvent(eventName, key, value, 0);
    }

    public void LogEventValue(string eventName, string key, string value, int number)
    {
        LogEvent(eventName, key, value, number);
    }

    public void LogEventValueByMap(string eventName, string key, string value, int number)
    {
        LogEvent(eventName, key, value, number);
    }

    public void LogProgressEvent(string eventName, int progressStatus, string world, string level, int progressValue)
    {
        LogEvent(eventName, world + "/" + level, "status_" + progressStatus, progressValue);
    }

    public void payProp(double price, string name, int count)
    {
        LogEvent("pay_prop", name, Number(price), count);
    }

    public void rewardDiamond(int count, int source)
    {
        LogEvent("reward_diamond", "source", source.ToString(), count);
    }

    public void signIn(string userId)
    {
        GoogleAnalyticsV4.getInstance().SetUserIDOverride(userId);
    }

    public void signOut()
    {
        GoogleAnalyticsV4.getInstance().SetUserIDOverride(null);
    }

    public void startLevel(string level)
    {
        LogEvent("level", "start", level, 0);
    }

    public void finishLevel(string level)
    {
        LogEvent("level", "finish", level, 0);
    }

    public void unlockItem(string item)
    {
        LogEvent("unlock_item", "item", item, 0);
    }

    private static void LogEvent(string category, string action, string label, long value)
    {
        if (string.IsNullOrEmpty(action))
        {
            action = "action";
        }
        GoogleAnalyticsV4.getInstance().LogEvent(category, action, label, value);
    }

    private static string Number(double value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }
}
