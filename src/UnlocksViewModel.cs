/*
 * Data for one unlocks row: reached count, achievement total, and the next achievement's target
 * name, multiplier text and threshold.
 */
using UnityEngine;

public class UnlocksViewModel {
	public UnlocksViewModel(){}
	public int id {get;set;}
	public int number {get;set;}
	public int target {get;set;}
	public float progress {get;set;}
	public string nextEffectName {get;set;}
	public string nextProfit {get;set;}
	public long nextNeedNumber {get;set;}
	public bool isAllUnlocked { get; set; }
}
