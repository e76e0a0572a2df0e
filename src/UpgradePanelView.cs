/*
 * Builds a grid of upgrade items from UpgradeProxy's current list and refreshes them on demand.
 * ShowUpgradePanel clears the grid and rebuilds it. UpdateAllItem asks each tracked item to update
 * itself.
 */
using System.Collections.Generic;
using UnityEngine;

using PureMVC.Interfaces;
using PureMVC.Patterns;

public class UpgradePanelView {

	private UIGrid _UIGrid;
	private UIScrollView uiScrollview;
	private List<UpgradeViewModel> upgradeModelList;

	/// <summary>
	/// Keyed by list index. A rebuild overwrites the same keys, and keys left from a longer earlier
	/// list keep destroyed objects, which UpdateAllItem skips through its null check.
	/// </summary>
	private Dictionary<string, GameObject> itemDic = new Dictionary<string, GameObject>();

	public UpgradePanelView (UIGrid uiGrid,UIScrollView uiScrollview){
		_UIGrid = uiGrid;
		this.uiScrollview = uiScrollview;
	}

	public void ShowUpgradePanel(){
		NGUITools.DestroyChildren(_UIGrid.transform);//destroy old items
		ShowUpgradeView();
		uiScrollview.ResetPosition();  
		_UIGrid.repositionNow = true;
	}

	private void ShowUpgradeView(){
		UpgradeProxy upgradeProxy = Facade.Instance.RetrieveProxy("UpgradeProxy") as UpgradeProxy;
		upgradeModelList = upgradeProxy.GetShowUpgradeViewList();
		for(int i =0; i < upgradeModelList.Count; i++){ 
			UpgradeViewModel item = upgradeModelList[i];
			GameObject newItem = NGUITools.AddChild(_UIGrid.gameObject,ResourceUtils.LoadPrefabs("item/upgrade_item"));
			newItem.name = i.ToString();
			newItem.GetComponent<UpgradeItem>().Init<UpgradeViewModel>(item);
			this.itemDic[newItem.name] = newItem;
		}
	}


	/// <summary>
	/// Updates the all item.
	/// </summary>
	public void UpdateAllItem()
	{
		foreach (GameObject item in this.itemDic.Values) {
			if (item != null) {
				item.GetComponent<UpgradeItem>().UpdateItem();
			}
		}
	}
}
