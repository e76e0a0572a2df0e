/*
 * Shows a test window with three offer sprites and a back button. Each sprite writes a fixed offer
 * position into DailyBuyProxy and then opens the daily buy window, and the back button closes the
 * test window. The proxy is looked up once at registration and shared by all three handlers.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Xml.Serialization;

public class IOSTestDailyOfferMediator : WindowMediator
{
	public new const string NAME = "IOSTestDailyOfferMediator";

	private GameObject _MonoView;
	private Dictionary<string, GameObject> allObjects;
	/// <summary>
	/// Fetched in OnRegister before InitView wires the click handlers that write to it.
	/// </summary>
	private DailyBuyProxy dailyBuyProxy;

	public IOSTestDailyOfferMediator () : base (NAME)
	{
	}

	public override void OnRegister ()
	{
		WindowBridgeView view = ShowCommonWindow (WindowID.WindowID_TestDailyOffer, "TestDailyOffer");

		_MonoView = view.gameObject;
		ViewComponent = _MonoView;

		allObjects = GameUIUtils.CollectAllGameObjects (_MonoView);

		dailyBuyProxy = Facade.Instance.RetrieveProxy ("DailyBuyProxy") as DailyBuyProxy;

		InitView ();
	}

	private void InitView ()
	{
		GameObject offer1 = allObjects ["Sprite_1"];
		UIEventListener.Get (offer1).onClick = ClickOffer1;

		GameObject offer2 = allObjects ["Sprite_2"];
		UIEventListener.Get (offer2).onClick = ClickOffer2;

		GameObject offer3 = allObjects ["Sprite_3"];
		UIEventListener.Get (offer3).onClick = ClickOffer3;

		GameObject _Backwards = allObjects ["Backwards"];
		UIEventListener.Get (_Backwards).onClick = CloseWindow;
	}

	/// <summary>
	/// Offer positions are 0, 2 and 4 for the first, second and third sprite. The position is
	/// written before the daily buy window is opened.
	/// </summary>
	private void ClickOffer1 (GameObject go)
	{
		SoundManager.Instance.playButtonClip ();

		dailyBuyProxy.TestOfferPos = 0;
		GameUIUtils.OnShowWindow (WindowID.WindowID_Daily_Buy);
	}

	private void ClickOffer2 (GameObject go)
	{
		SoundManager.Instance.playButtonClip ();

		dailyBuyProxy.TestOfferPos = 2;
		GameUIUtils.OnShowWindow (WindowID.WindowID_Daily_Buy);
	}


	private void ClickOffer3 (GameObject go)
	{
		SoundManager.Instance.playButtonClip ();

		dailyBuyProxy.TestOfferPos = 4;
		GameUIUtils.OnShowWindow (WindowID.WindowID_Daily_Buy);
	}


	/// <summary>
	/// Closes only this test window, without the click sound the offer handlers play.
	/// </summary>
	private void CloseWindow (GameObject go)
	{
		GameUIUtils.OnCloseWindow (WindowID.WindowID_TestDailyOffer);
	}

}
