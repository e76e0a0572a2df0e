/// <summary>
/// The game's bridge to the native side of the platform it runs on (AndroidHelper on the Android build):
/// the game service (sign-up, time, diamond log), the store page, feedback, local notifications and the
/// device's facts. init must come first.
/// </summary>
public interface IHelperBase
{
    void init();

    void signUp();

    void signUpWithUserId(string userId);

    void syncTime();

    bool isGoogleServiceAvailable();

    void rateUsOnGooglePlay();

    void feedback();

    string getDeviceId();

    void startNotificationService(string title, string content, int notificationID, long timeInterval);

    void stopNotificationService();

    int getEnterAppcationTime();

    string getChannelName();

    void updateDiamond(string actionJsonStr);

    void reportAppFlyer(string mediaSource);

    string GetVersionName();
}
