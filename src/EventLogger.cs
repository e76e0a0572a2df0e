/*
 * Fans analytics calls out to a fixed set of three loggers while itself implementing
 * BaseEventLogger, so callers use the single Singleton instance as if it were one logger. Init
 * must run first: it builds the loggers, initialises each with the same key and only then sets
 * mInit. Every method apart from GetLevelKey does nothing, or returns an empty string, until then.
 * Forwarding methods loop over the list in insertion order, except getDeviceInfo, which asks only
 * the first logger.
 */
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine;

public class EventLogger : Singleton<EventLogger>, BaseEventLogger
{
    /// <summary>
    /// False until Init has run to the end; if a logger's Init throws on the first call, the flag
    /// stays false and all logging stays off.
    /// </summary>
    private bool mInit;
    private List<BaseEventLogger> EventLoggers = new List<BaseEventLogger>(3);

    public EventLogger()
    {

    }

    public void Init(string key)
    {
        // Clearing first makes a repeated Init replace the loggers instead of appending a second
        // set, which would send every event twice.
        EventLoggers.Clear();

        UmengEventLogger uMeng = new UmengEventLogger();
        GAEventLogger ga = new GAEventLogger();
        FacebookLogger facebook = new FacebookLogger();

        EventLoggers.Add(uMeng);
        EventLoggers.Add(ga);
        EventLoggers.Add(facebook);

        foreach (var logger in EventLoggers)
        {
            logger.Init(key);
        }
        mInit = true;
    }
    //统计每天的情况
    public void ReportEveryDayInfo()
    {
        if (!mInit)
        {
            return;
        }
        // The last report time is stored as a string of seconds. An empty value leaves reportTime
        // at 0, which is never the same day as now, so the first report goes through.
        string timeString = Singleton<CommonNativaDataManager>.Instance.ReportLasTime;
        long reportTime = 0;
        if (!string.IsNullOrEmpty(timeString))
        {
            reportTime = ConvertUtil.Str2Long(timeString);
        }
        if (!TimeUtils.isSameDay(reportTime, TimeUtils.GetCurrentUTSeconds()))
        {

            // Nothing is sent on the install day itself, and ReportLasTime is only written inside
            // this branch, so every call on that day repeats the checks. The value sent is "True"
            // when no user id is stored and "False" otherwise.
            if (!TimeUtils.isSameDay(TimeUtils.GetCurrentUTSeconds(), Singleton<UserDataManager>.Instance.getFirstInstallTime()))
            {
                LogEventTotal(EventConst.EVERY_DAY, "user", string.IsNullOrEmpty(Singleton<UserDataManager>.Instance.GetUserId()).ToString());
                Singleton<CommonNativaDataManager>.Instance.ReportLasTime = TimeUtils.GetCurrentUTSeconds().ToString();
            }
        }
    }
    public void buyDiamond(double price, int count)
    {
        if (!mInit)
        {
            return;
        }
        foreach (var logger in EventLoggers)
        {
            logger.buyDiamond(price, count);
        }
    }

    public void buyProps(string item, int count, double price)
    {
        if (!mInit)
        {
            return;
        }
        foreach (var logger in EventLoggers)
        {
            logger.buyProps(item, count, price);
        }
    }
    public string getDeviceInfo()
    {
        if (!mInit)
        {
            return string.Empty;
        }
        // Index 0 is the first logger added in Init; only its answer is returned.
        return EventLoggers[0].getDeviceInfo();
    }
    /// <summary>
    /// Unlike the other members, this does not check mInit. Example: key "buy" on level_2 becomes
    /// "Africa_buy"; a level matching none of the four ids leaves the key unchanged.
    /// </summary>
    public string GetLevelKey(string key)
    {
        int level = LevelManager.Instance.GetCurrentLevel();
        if (level == LevelManager.LevelId.level_1)
        {
            key =  "North_America_" + key;
        }
        else if (level == LevelManager.LevelId.level_2)
        {
            key =  "Africa_" + key;
        }
        else if (level == LevelManager.LevelId.level_3)
        {
            key  = "Europe_" + key;
        }
        else if (level == LevelManager.LevelId.level_event)
        {
            key  = "Event_" + key;
        }
        return key;
    }
    public void LogEventByMap(string eventName, string key, string value)
    {
        if (!mInit)
        {
            return;
        }
        // An empty key becomes "action", the value of EventConst.ACTION. LogEventValueByMap below
        // does not do this and forwards its key as given.
        if (string.IsNullOrEmpty(key))
        {
            key = "action";
        }
        foreach (var logger in EventLoggers)
        {
            logger.LogEventByMap(eventName, key, value);
        }
    }
    public void LogEventTotal(string eventName, string key, string value)
    {
        if (!mInit)
        {
            return;
        }
        if (string.IsNullOrEmpty(key))
        {
            key = "action";
        }
        foreach (var logger in EventLoggers)
        {
            logger.LogEventTotal(eventName, key, value);
        }
    }

    public void LogEventValue(string eventName, string key, string value, int number)
    {
        if (!mInit)
        {
            return;
        }
        if (string.IsNullOrEmpty(key))
        {
            key = "action";
        }
        foreach (var logger in EventLoggers)
        {
            logger.LogEventValue(eventName, key, value, number);
        }
    }
    public void LogEventValueByMap(string eventName, string key, string value, int number)
    {
        if (!mInit)
        {
            return;
        }
        foreach (var logger in EventLoggers)
        {
            logger.LogEventValueByMap(eventName, key, value, number);
        }
    }

    /// <summary>
    /// Logs the first event by time.
    /// </summary>
    /// <param name="eventName">Event name.</param>
    /// <param name="isDay">If set to <c>true</c> day.</param>
    public void LogFirstEventByTime(string eventName, bool isDay)
    {
        if (!mInit)
        {
            return;
        }
        // Skipped entirely when no install time above zero is recorded.
        if (Singleton<UserDataManager>.Instance.getFirstInstallTime() > 0)
        {
            double secondsSinceInstall = TimeUtils.GetCurrentUTSeconds() - Singleton<UserDataManager>.Instance.getFirstInstallTime();
            // Elapsed seconds are rounded up to whole days: 90000 s is 1.04 days and reports "2d".
            // An empty key is passed, so LogEventTotal sends it under "action".
            int days = (int)Math.Ceiling(secondsSinceInstall / 60 / 60 / 24);
            if (isDay)
            {
                LogEventTotal(eventName, string.Empty, days.ToString() + "d");
            }
            else
            {
                if (days > 2)
                {
                    LogEventTotal(eventName, string.Empty, days.ToString() + "d");
                }
                else
                {
                    // Within the first two days the value is hours rounded up, then bumped to an
                    // even number: 5000 s gives 2 and "2h", while 10000 s gives 2.78, then 3, then
                    // "4h".
                    int hours = (int)Math.Ceiling(secondsSinceInstall / 60 / 60);
                    if (hours %2 != 0)
                    {
                        hours++;

                    }
                    LogEventTotal(eventName, string.Empty, hours.ToString() + "h");

                }
            }
        }
    }


    public void payProp(double price, string name, int count)
    {
        if (!mInit)
        {
            return;
        }
        foreach (var logger in EventLoggers)
        {
            logger.payProp(price, name, count);
        }
    }

    public void rewardDiamond(int count, int source)
    {
        if (!mInit)
        {
            return;
        }
        foreach (var logger in EventLoggers)
        {
            logger.rewardDiamond(count, source);
        }
    }

    public void signIn(string userId)
    {
        if (!mInit)
        {
            return;
        }
        foreach (var logger in EventLoggers)
        {
            logger.signIn(userId);
        }
    }

    public void signOut()
    {
        if (!mInit)
        {
            return;
        }
        foreach (var logger in EventLoggers)
        {
            logger.signOut();
        }
    }

    public void startLevel(string level)
    {
        if (!mInit)
        {
            return;
        }
        foreach (var logger in EventLoggers)
        {
            logger.startLevel( level);
        }
    }

    public void finishLevel(string level)
    {
        if (!mInit)
        {
            return;
        }
        foreach (var logger in EventLoggers)
        {
            logger.finishLevel(level);
        }
    }

    public void unlockItem(string item)
    {
        if (!mInit)
        {
            return;
        }
        foreach (var logger in EventLoggers)
        {
            logger.unlockItem(item);
        }
    }

    /// <summary>
    /// Logs the progress event.
    /// </summary>
    /// <param name="eventName">Event name.</param>
    /// <param name="progressStatus">Progress status.</param>
    /// <param name="world">World.</param>
    /// <param name="level">Level.</param>
    public void LogProgressEvent(string eventName, int progressStatus=EventConst.Progress_Start, string world = "", string level = "",int progressValue = 0)
    {
        if (!mInit)
        {
            return;
        }
        foreach (var logger in EventLoggers)
        {
            logger.LogProgressEvent(eventName, progressStatus, world, level,progressValue);
        }
    }
}
