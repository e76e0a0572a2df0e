/*
 * Caps direct purchase prompts per UTC day and holds them back until enough days have passed since
 * install.
 */
using UnityEngine;
using System;

public class DirectShowBuyModel {


	public long timeOfDay;
	public int times;

	public DirectShowBuyModel() {}

	public void UpdateTimeOfDay() {
		timeOfDay = DateTime.UtcNow.DayOfYear;
		times++;
	}

	public bool ShouldDirectShowBuy() {
		bool should = false;
		if(timeOfDay != System.DateTime.UtcNow.DayOfYear) {
			times = 0;
		}
		long intervalTime = TimeUtils.GetCurrentUTSeconds () - Singleton<UserDataManager>.Instance.getFirstInstallTime ();
		// Integer division gives whole days since install: 200000 seconds becomes 2, which passes
		// only if the start-day setting is under 2.
		if(times < Singleton<SwitchersManager>.Instance.DirectShowBuyTimes && intervalTime / 24/60/60 > Singleton<SwitchersManager>.Instance.StartDirectShowBuyDay) {
			 should = true;
		}
		return should;
	}
}
