using System.Collections.Generic;
using Umeng;

/// <summary>
/// Analytics back-end on the Umeng SDK: counted events carry the value as their label, map events
/// carry key=value, value events add the number Umeng sums; purchases, item buys, bonuses, levels
/// and sign-in go to Umeng's own game calls.
/// </summary>
public class UmengEventLogger : BaseEventLogger
{
    // The store the game is published in, as Umeng's channel.
    private const string CHANNEL_ID = "GooglePlay";
    private const string UNLOCK_ITEM_EVENT = "unlock_item";

    public UmengEventLogger()
    {

    }

    public void Init(string key)
    {
        GA.StartWithAppKeyAndChannelId(key, CHANNEL_ID);
    }

    public void buyDiamond(double price, int count)
    {
        GA.Pay(price, count);
    }

    public void buyProps(string item, int count, double price)
    {
        GA.Buy(item, count, price);
    }

    public string getDeviceInfo()
    {
        return GA.GetDeviceInfo();
    }

    public void LogEventByMap(string eventName, string key, string value)
    {
        GA.Event(eventName, Attributes(key, value));
    }

    public void LogEventTotal(string eventName, string key, string value)
    {
        GA.Event(eventName, value);
    }

    public void LogEventValue(string eventName, string key, string value, int number)
    {
        GA.Event(eventName, Attributes(key, value), number);
    }

    public void LogEventValueByMap(string eventName, string key, string value, int number)
    {
        GA.Event(eventName, Attributes(key, value), number);
    }

    public void LogProgressEvent(string eventName, int progressStatus, string world, string level, int progressValue)
    {
        var attributes = new Dictionary<string, string>();
        attributes.Add("status", progressStatus.ToString());
        attributes.Add("world", world);
        attributes.Add("level", level);
        GA.Event(eventName, attributes, progressValue);
    }

    public void payProp(double price, string name, int count)
    {
        GA.Pay(price, name, count, price);
    }

    public void rewardDiamond(int count, int source)
    {
        GA.Bonus(count, source);
    }

    public void signIn(string userId)
    {
        GA.ProfileSignIn(userId);
    }

    public void signOut()
    {
        GA.ProfileSignOff();
    }

    public void startLevel(string level)
    {
        GA.StartLevel(level);
    }

    public void finishLevel(string level)
    {
        GA.FinishLevel(level);
    }

    public void unlockItem(string item)
    {
        GA.Event(UNLOCK_ITEM_EVENT, item);
    }

    private static Dictionary<string, string> Attributes(string key, string value)
    {
        var attributes = new Dictionary<string, string>();
        attributes.Add(key ?? "action", value ?? string.Empty);
        return attributes;
    }
}
