/*
 * Converts between Unix-epoch seconds and DateTime and formats second counts as clock strings. The
 * same-day check builds on ConvertUTCSecondToDateTime.
 */
using System;
using UnityEngine;

public class TimeUtils
{
	public const int SeceondType = 99;
	public const int MinuteType = 0X0C;
	public const int HourType = 0X2C;
	public const int DayType = 0x16;

	//秒级时间戳 10
	public static long GetCurrentUTSeconds ()
	{
		// The epoch DateTime has Unspecified kind, and subtraction ignores kind, so the result is
		// whole seconds since 1970 UTC with the fraction truncated.
		long timestamp = (long)(DateTime.UtcNow.Subtract (new DateTime (1970, 1, 1))).TotalSeconds;
		return timestamp;
	}

	public static string GetTimeFormat (double _time)
	{
		if (_time < 0) {
			_time = 0;
		}
		TimeSpan t = TimeSpan.FromSeconds (_time);

		// Days fold into hours, so 90061 seconds gives "25:01:01".
		string answer = string.Format ("{0:D2}:{1:D2}:{2:D2}", t.Days * 24 + t.Hours, t.Minutes, t.Seconds);
		return answer;
	}

	//<summary>
	//大于小时，显示XX:XX:XX；小于一个小时，显示XX:XX
	//<summary>
	public static string GetRemainTimeString (double _time)
	{
		TimeSpan t = TimeSpan.FromSeconds (_time);
		string answer = string.Empty;
		// 3599 seconds gives "59:59", while 3600 gives "01:00:00".
		if (t.Days > 0 || t.Hours > 0) {
			answer = string.Format ("{0:D2}:{1:D2}:{2:D2}", t.Days * 24 + t.Hours, t.Minutes, t.Seconds);
		} else {
			answer = string.Format ("{0:D2}:{1:D2}", t.Minutes, t.Seconds);
		}

		return answer;
	}

	public static string getTime (double _time)
	{
		TimeSpan t = TimeSpan.FromSeconds (_time);
		// Hours are dropped, so 3661 seconds gives "01:01".
		string answer = string.Format ("{0:D2}:{1:D2}", t.Minutes, t.Seconds);
		return answer;
	}

	/// <summary>
	/// 判断是不是同一天
	/// </summary>
	/// <returns><c>true</c>, if same day was ised, <c>false</c> otherwise.</returns>
	/// <param name="day1">Day1.</param>
	/// <param name="day2">Day2.</param>
	public static bool isSameDay (double day1, double day2)
	{
		// ToLocalTime treats the Unspecified result as UTC, so both stamps are compared as local
		// calendar dates.
		DateTime t1 = ConvertUTCSecondToDateTime ((long)day1).ToLocalTime ().Date;
		DateTime t2 = ConvertUTCSecondToDateTime ((long)day2).ToLocalTime ().Date;
		int dayDiff = (t2 - t1).Days;

		if (dayDiff == 0) {
			return true;
		}
		return false;
	}

	// 判断2个时间变种相隔多少天
	public static int DaysDiff(double day1, double day2)
	{
		TimeSpan t1 = TimeSpan.FromSeconds(day1);
		TimeSpan t2 = TimeSpan.FromSeconds(day2);
		// Counts whole 24-hour spans, not calendar days: 0 and 86399 give 0 even though they may
		// fall on different dates.
		int dayDiff = (t2 - t1).Days;
		return dayDiff;
	}

	public static DateTime ConvertUTCSecondToDateTime (long utcSeconds)
	{

		DateTime utcDateTime = new DateTime (1970, 1, 1).AddSeconds ((double)utcSeconds);
		return utcDateTime;
	}

	public static long GetCurrentUTCMilliSeconds ()
	{
		DateTime time_now = TimeZone.CurrentTimeZone.ToLocalTime(DateTime.Now);   //本地时间
		// Both sides are shifted into local time so the offset cancels. This leaves milliseconds
		// since the Unix epoch when the local offset for 1970 equals today's.
		DateTime time_utc = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));  //UTC时间
		return (long)(time_now - time_utc).TotalMilliseconds;
	}
}
