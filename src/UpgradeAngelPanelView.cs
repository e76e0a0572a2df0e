/*
 * Fills a grid with upgrade items built from UpgradeProxy's angel list, rebuilding it on each
 * ShowAngelPanel call. It forwards buy confirmations to the item whose name matches an id. Items
 * are named by their view model id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using PureMVC.Interfaces;
using PureMVC.Patterns;

public class UpgradeAngelPanelView {

	private UIGrid uiGrid;
	private UIScrollView uiScrollview;
	/// <summary>
	/// Items are appended on every rebuild and never removed, so this list can hold items whose
	/// objects were already destroyed.
	/// </summary>
	private List<GameObject> angelItemList = new List<GameObject>();

	public UpgradeAngelPanelView (UIGrid uiGrid,UIScrollView uiScrollview){
		this.uiGrid = uiGrid;
		this.uiScrollview = uiScrollview;
	}

	public void ShowAngelPanel(){
		NGUITools.DestroyChildren(uiGrid.transform);

		ShowAngelView();

		uiScrollview.ResetPosition ();
		uiGrid.repositionNow = true;
	}
    //显示天使投资
    private void ShowAngelView()
    {
        UpgradeProxy upgradeProxy = Facade.Instance.RetrieveProxy("UpgradeProxy") as UpgradeProxy;
        List<UpgradeAngelViewModel> angelList = upgradeProxy.GetShowUpgradeAngelViewList();

        foreach (var item in angelList)
        {
            GameObject go =  NGUITools.AddChild(uiGrid.gameObject, ResourceUtils.LoadPrefabs("item/upgrade_item"));
            go.name = item.id.ToString();
            go.GetComponent<UpgradeItem>().Init<UpgradeAngelViewModel>(item);
            angelItemList.Add(go);
        }
        
           
    }
    /// <summary>
    /// Confrims to buy item.
    /// </summary>
	public void ConfrimToBuyItem(string id)
	{
		foreach (var itme in this.angelItemList)
		{
			// Destroyed Unity objects compare equal to null, so this skips cells left over from
			// earlier rebuilds.
			if (itme == null)
				continue;

			// Only the first item whose name equals the id receives the buy call.
			if (id.Equals(itme.name))
			{
                UpgradeItem upgradeItem = itme.GetComponent<UpgradeItem>();
                upgradeItem.HandleUpgradeBuyAngel();
				break;
			}
		}
	}
}
