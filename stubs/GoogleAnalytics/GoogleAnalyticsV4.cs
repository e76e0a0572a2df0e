// Stand-in for the Google Analytics plugin for Unity (GoogleAnalyticsV4): the calls GAEventLogger makes,
// on one shared instance. There is no Google Analytics service here: each call writes one line to the
// console with what it was handed.
using System;

public class GoogleAnalyticsV4
{
    private static readonly GoogleAnalyticsV4 sInstance = new GoogleAnalyticsV4();

    private bool mSessionStarted;

    public static GoogleAnalyticsV4 getInstance()
    {
        return sInstance;
    }

    public void StartSession()
    {
        mSessionStarted = true;
        Log("session started");
    }

    // The user id sent with the hits that follow; null sends none.
    public void SetUserIDOverride(string userId)
    {
        Log(userId == null ? "user id cleared" : "user id " + userId);
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Log("event " + eventCategory + " / " + eventAction + " / " + eventLabel + " value " + value);
    }

    private void Log(string text)
    {
        Console.WriteLine("[GoogleAnalytics] " + text + (mSessionStarted ? "" : " (no session)"));
    }
}
