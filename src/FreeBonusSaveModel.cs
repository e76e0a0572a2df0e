/*
 * Saved free bonus progress; GetThisShowTime computes when the bonus is next due.
 */
using System;
using System.Runtime;

[Serializable]
public class FreeBonusSaveModel
{ 
	public DateTime LastObtainTime ;
	public int ObtainFreeTimes;

	private long lastShowTime ;
	private long thisShowTime ;
	private bool isWatch;

	/// <summary>
	/// Returns 0 before the first show, otherwise last show plus the update interval, or plus the
	/// show interval once watched; e.g. 1000 + 3600 watched gives 4600.
	/// </summary>
	public long GetThisShowTime(long updateInterval,long showInterval)
	{
		if (lastShowTime == 0)
			return 0;
		if (!isWatch)
			thisShowTime = lastShowTime + updateInterval;
		else
			thisShowTime = lastShowTime + showInterval;

		return thisShowTime;
	}

	public long LastShowTime
	{
		get{ return lastShowTime;}
		set{ lastShowTime = value;}
	}

	public bool IsWatch
	{
		get{ return isWatch; }
		set{ isWatch = value;}
	}
}
