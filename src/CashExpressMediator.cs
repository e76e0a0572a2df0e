/*
 * Window mediator for the cash express offer. On registration it opens the panel, indexes its
 * child objects by name, and fills the price and use-count labels from CashExpressProxy's model.
 * The buy button passes the purchase to the proxy and closes the window whether or not it went
 * through. The back button plays a click and closes.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;

public class CashExpressMediator : WindowMediator
{

	public new const string NAME = "CashExpressMediator";

	private GameObject _MonoView;
	private Dictionary<string, GameObject> allObjects;
	private CashExpressProxy cashExpressProxy;

	public CashExpressMediator() : base(NAME)
	{
	}

	public override void OnRegister()
	{
		WindowBridgeView windowBridgeview = ShowCommonWindow(WindowID.WindowID_CashExpress,"CashExpressPanel");
		_MonoView = windowBridgeview.gameObject;
		ViewComponent = _MonoView;

		// InitControl looks objects up through this map, so the panel needs objects named
		// Buy_button, Backwards, Diamond_label and Cash_number, or the indexer throws.
		allObjects = GameUIUtils.CollectAllGameObjects(_MonoView);
		cashExpressProxy = Facade.Instance.RetrieveProxy(CashExpressProxy.NAME) as CashExpressProxy;
		InitControl ();

	}

	private void InitControl()
	{
		GameObject buyButton = allObjects["Buy_button"];
		UIEventListener.Get (buyButton).onClick = BuyTenExpressNumber;

		GameObject backwards = allObjects["Backwards"];
		UIEventListener.Get (backwards).onClick = CloseCashView;

		UILabel diamondLabel = allObjects["Diamond_label"].GetComponent <UILabel>() ;
		diamondLabel.text = cashExpressProxy.CashExpressModel.diamond.ToString ();

		UILabel cashNumber = allObjects["Cash_number"].GetComponent<UILabel>();
		// Shows the uses granted per purchase with an x prefix, e.g. x10.
		cashNumber.text = "x" + cashExpressProxy.CashExpressModel.frequency.ToString ();
	}

	private void BuyTenExpressNumber(GameObject obj)
	{
		Singleton<EventLogger>.Instance.LogEventTotal ("buy_cash_express","action","click");
		cashExpressProxy.SetTenFrequency ();
		GameUIUtils.OnCloseWindow (WindowID.WindowID_CashExpress);
	}

	private void CloseCashView(GameObject obj)
	{
		Singleton<SoundManager>.Instance.playButtonClip();
		GameUIUtils.OnCloseWindow (WindowID.WindowID_CashExpress);
	}
}
