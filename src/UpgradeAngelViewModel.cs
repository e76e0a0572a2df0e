/*
 * Values for one angel upgrade cell, passed to UpgradeItem.Init by UpgradeAngelPanelView.
 */
using UnityEngine;
public class UpgradeAngelViewModel {
	public UpgradeAngelViewModel(){}	
	public int id  { get; set; }
	public string description { get; set; }
	public int profit  { get; set; }
	public BigNumber price  { get; set; }
	public bool islocked  { get; set; }
	public int type  { get; set; }
	public int bussinessID{ get; set;}
}
