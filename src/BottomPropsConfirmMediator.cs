/*
 * Shows a confirmation window for buying one bottom prop, then either buys it or sends the player
 * to the diamond shop. OnRegister opens the window and binds its buttons. The prop to show arrives
 * later through the "cmd_buttom_confirm" notification, which stores the view model and refreshes
 * the icon, name and cash amount. The cash amount computed in UpdateUI is kept in currentMoney and
 * handed to the purchase when OK is clicked, so the notification must arrive before the OK button
 * is used. Both buttons close the window when done.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class BottomPropsConfirmMediator : WindowMediator
{
	#region consts.
	/// <summary>
	/// The new keyword hides the base class constant, so this mediator registers under its own
	/// name.
	/// </summary>
	public new const string NAME = "BottomPropsConfirmMediator";
	#endregion

	#region property
	private GameObject _Monoview = null;

	//all the gameObjects inside _Monoview.
	private Dictionary<string, GameObject> allObjects;

	//des for bottom props.
	private UILabel desLabel;

	//money for bottom props
	private UILabel moneyLabel;

	private UISprite rockectSprite;
	private UIAtlas bottomConfirmAtlas;

	private BottomPropsViewModel propsViewModel;

	private BottomPropsController bottomPropsController;

	private BuyPropsHelper buyPropsHelper;

	/// <summary>
	/// Cash reward shown in the window. UpdateUI fills it and ClickOkButton passes it into the
	/// purchase as instant cash.
	/// </summary>
	private BigNumber currentMoney = new BigNumber ();
	#endregion

	public BottomPropsConfirmMediator () : base (NAME)
	{
	}

	public override void OnRegister ()
	{
		WindowBridgeView bridgeView = ShowCommonWindow (WindowID.WindowID_BottomConfirm, "bottomConfirmPanel");
		_Monoview = bridgeView.gameObject;
		ViewComponent = _Monoview;

		// Collected after the window is shown, so that InitControl can look up its children by
		// name.
		allObjects = GameUIUtils.CollectAllGameObjects (_Monoview);

		InitData ();
		InitControl ();
	}

	private void InitData ()
	{
		bottomPropsController = new BottomPropsController ();

		bottomConfirmAtlas = ResourceUtils.GetAtlas ("BottomConfirmAtlas");

		buyPropsHelper = new BuyPropsHelper ();
	}

	private void InitControl ()
	{
		GameObject closeBtnObj = allObjects ["back"];
		UIEventListener.Get (closeBtnObj).onClick = ClickCloseWindow;

		//diamond button
		GameObject okBtnObj = allObjects ["ok_button"];
		UIEventListener.Get (okBtnObj).onClick = ClickOkButton;

		desLabel = allObjects ["des_label"].GetComponent<UILabel> ();
		moneyLabel = allObjects ["number_label"].GetComponent<UILabel> ();
		rockectSprite = allObjects ["rockets"].GetComponent<UISprite> ();
	}

	#region click even handler
	private void ClickCloseWindow (GameObject obj)
	{
		Singleton<SoundManager>.Instance.playButtonClip ();
		CloseWindow ();
	}

	private void ClickOkButton (GameObject obj)
	{
		ShopUtil shopUtil = new ShopUtil ();
		// The purchase model is built before the affordability check, whatever the outcome.
		PropViewModel propViewModel = bottomPropsController.GetPropViewModel (
			                              propsViewModel,
			                              currentMoney);
		Singleton<EventLogger>.Instance.LogEventTotal (
			"buy_props_total", 
			"click",
			"click_" + propsViewModel.name + "_price_" + propsViewModel.price);

		// Affordability is judged on the prop price alone. In both branches the window closes
		// afterwards.
		if (buyPropsHelper.IsCanAfford (propsViewModel.price)) {

			Singleton<SoundManager>.Instance.playShopClip ();
			buyPropsHelper.BuyPropsProducts (propViewModel, BuyPropsHelper.BuyPropsFrom.BottomProps);

		} else {

			Singleton<SoundManager>.Instance.playButtonClip ();
			ShopUtil.ShowShopMediator (ShopConst.ShopOpenSource.Diamond,true);
		}

		CloseWindow ();
	}

	#endregion launch on need.


	/// <summary>
	/// Lists the notification interests.
	/// </summary>
	/// <value>The list notification interests.</value>
	public override IEnumerable<string> ListNotificationInterests {
		get {
			return new List<string> () { "cmd_buttom_confirm" };
		}
	}

	/// <summary>
	/// Handles the notification.
	/// </summary>
	/// <param name="notification">Notification.</param>
	public override void HandleNotification (INotification notification)
	{
		switch (notification.Name) {
		case "cmd_buttom_confirm":
			// Stores the prop for later use by ClickOkButton. The cast assumes the body is a
			// BottomPropsViewModel.
			propsViewModel = (BottomPropsViewModel)notification.Body;
			UpdateUI ();
			break;
		default:
			break;
		}
	}

	private void UpdateUI ()
	{
		rockectSprite.atlas = bottomConfirmAtlas;
		// Sprite names follow the prop id, e.g. id 3 gives "Icon_3" in the confirm atlas.
		rockectSprite.spriteName = "Icon_" + propsViewModel.id;

		desLabel.text = propsViewModel.name;
		// time is in hours, so 60 * time gives minutes; for time 0.5 the earnings of 30 minutes
		// are shown. The long cast drops any fraction of a minute.
		currentMoney.set (CalculateMoneyUtil.GetEarnedNumberByMinutes ((long)(60 * (propsViewModel.time))));
		moneyLabel.text = currentMoney.ToStringNormal (true);
	}

	private void CloseWindow ()
	{
		GameUIUtils.OnCloseWindow (WindowID.WindowID_BottomConfirm);
	}


}
