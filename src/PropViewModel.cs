/*
 * Describes one shop prop. SplitTime parses its duration text, and InstantCash is recomputed from
 * that duration on each read.
 */
using UnityEngine;
using System;

public class PropViewModel {
	public PropViewModel() {
	}

	public int id;
	public int type;
	public string describe;
	public int time;
	public int rate;
	public int price;
	public double angelBonus;
	public double dollar;
	private BigNumber instantCash;
	public bool isPermanent;
	private TimeUnit timeUnit;

	public BigNumber InstantCash {
		get {
			UpdateInstanCash ();
			return instantCash;
		}
		set {
			instantCash = value;
		}
	}

	public override string ToString ()
	{
		return String.Format ("id:{0},type:{1},des:{2}", id, type, describe);
	}

	/// <summary>
	/// The input is split on CHAR_RELATE_SPLIT. A permanent marker sets isPermanent, and a number
	/// followed by an hour or day unit sets time and timeUnit. Any other shape changes nothing.
	/// </summary>
	public void SplitTime(string timeStr) {
		string[] times = timeStr.Split (ConvertUtil.CHAR_RELATE_SPLIT);
		if (times [0].Equals (Props.PERMANENT_STRING)) {
			isPermanent = true;
		} else if(times.Length == 2){
			time = ConvertUtil.Str2Int(times[0]);
			if (times[1].Equals(Props.HOUR)) {
				timeUnit = TimeUnit.Hour;
			} else if (times[1].Equals(Props.DAY)) {
				timeUnit = TimeUnit.Day;
			}
		}
	}

	public void UpdateInstanCash() {
		if (instantCash == null) {
			instantCash = new BigNumber ();
		}
		// With an Invalid unit the cash keeps its current value, so a value set through
		// InstantCash survives reads only in that case.
		switch (timeUnit) {
		case TimeUnit.Invalid:
			break;
		case TimeUnit.Day:
			instantCash.set (CalculateMoneyUtil.GetEarnedNumberByDays (time));
			break;
		case TimeUnit.Hour:
			instantCash.set (CalculateMoneyUtil.GetEarnedNumberByHours (time));
			break;
		}
	}

	public enum TimeUnit {
		Invalid = 0, Hour = 1, Day = 2
	}

	/// <summary>
	/// Default states: the sunglasses are inactive with rate 3, and the bird is inactive with no
	/// bonus.
	/// </summary>
	public class SungelassModel {
		public bool isActive = false;
		public int rate = 3;
	}

	public class TwtBirdModel {
		public bool isActive = false;
		public double angelBonus = 0;
	}
}
