/*
 * Values for one upgrade cell, passed to UpgradeItem.Init by UpgradePanelView.
 */
using UnityEngine;
public class UpgradeViewModel {
	public UpgradeViewModel(){}	
	public int id  { get; set; }
	public string description { get; set; }
	public int bussiness_id  { get; set; }
	public int profit  { get; set; }
	public BigNumber price  { get; set; }
	public bool islocked  { get; set; }
	public int type  { get; set; }
}
