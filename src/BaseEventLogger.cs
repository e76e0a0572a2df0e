/// <summary>
/// One analytics back-end. EventLogger implements it too and hands every call on to each back-end
/// it creates (UmengEventLogger, GAEventLogger, FacebookLogger).
/// </summary>
public interface BaseEventLogger
{
    void Init(string key);

    void buyDiamond(double price, int count);

    void buyProps(string item, int count, double price);

    string getDeviceInfo();

    void LogEventByMap(string eventName, string key, string value);

    void LogEventTotal(string eventName, string key, string value);

    void LogEventValue(string eventName, string key, string value, int number);

    void LogEventValueByMap(string eventName, string key, string value, int number);

    void LogProgressEvent(string eventName, int progressStatus, string world, string level, int progressValue);

    void payProp(double price, string name, int count);

    void rewardDiamond(int count, int source);

    void signIn(string userId);

    void signOut();

    void startLevel(string level);

    void finishLevel(string level);

    void unlockItem(string item);
}
