/*
 * Shows the offer window for offline earnings. It learns the earned amount from the
 * cmd_offline_money notification, and either button then opens the earned money window. Buying
 * spends 10 diamonds, logs the purchase, sends cmd_five_money_key and credits the player. Closing
 * sends cmd_double_money_key and credits nothing here. With too few diamonds, the buy button opens
 * the diamond shop instead.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;

public class AdBuyFiveEarningsMediator : WindowMediator
{
	public new const string NAME = "AdBuyFiveEarningsMediator";
	private GameObject _MonoView;
	private Dictionary<string, GameObject> allObjects;
	/// <summary>
	/// Set only by cmd_offline_money; both button handlers read it.
	/// </summary>
	private BigNumber mProduct;
	private int costDiamond = 10;

	public AdBuyFiveEarningsMediator() : base(NAME)
	{
	}

	public override void OnRegister()
	{
		WindowBridgeView winView = ShowCommonWindow (WindowID.WindowID_AdBuyFiveEarnings, "WelcomeBuyEarningsPanel");
		_MonoView = winView.gameObject;
		ViewComponent = _MonoView;
		allObjects = GameUIUtils.CollectAllGameObjects(_MonoView);
		InitControl ();
		Singleton<EventLogger>.Instance.LogEventByMap ("display_offline_x5_maps", "action", "x5 page show");
		Singleton<EventLogger>.Instance.LogEventTotal ("display_offline_x5_total", "action", "x5 page show");
	}

	private void InitControl(){
		GameObject buyToMatchProfit = allObjects ["buy_button"];
		UIEventListener.Get (buyToMatchProfit).onClick = GetFiveEarnings;

		GameObject back = allObjects ["backwards_button"];
		UIEventListener.Get (back).onClick = CloseWindow;
	}

	public override IEnumerable<string> ListNotificationInterests
	{
		get
		{
			return new List<string>(){ 
				"cmd_offline_money"
			};
		}
	}

	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
		case "cmd_offline_money":
			BigNumber number = (BigNumber)notification.Body;
			mProduct = new BigNumber ();
			mProduct.set (number);
			break;
		}
	}


	private void GetFiveEarnings(GameObject obj)
	{
		Singleton<SoundManager> .Instance.playShopClip ();
		// Both the balance check and VerifyDiamond must pass before anything is spent.
		if (Singleton<UserDataManager> .Instance.GetUserDiamond () >= costDiamond && Singleton<UserDataManager> .Instance.VerifyDiamond ()) {
			Singleton<EventLogger>.Instance.LogEventByMap ("display_offline_x5_maps", "action", "buy x5 success");
			Singleton<EventLogger>.Instance.LogEventTotal ("display_offline_x5_total", "action", "buy x5 success");

			Singleton<UserDataManager> .Instance.MinusUserDiamond ("buy_x5_earning", costDiamond);

			GameUIUtils.OnShowWindow (WindowID.WindowID_EarnedMoney);
			// The amount is sent out before AddUserMoney calls Times on it.
			Facade.Instance.SendNotification ("cmd_five_money_key",mProduct);

			Singleton<UserDataManager>.Instance.AddUserMoney (mProduct.Times (3));
			GameUIUtils.OnCloseWindow (WindowID.WindowID_AdBuyFiveEarnings);
		} else {
			ShopUtil.ShowShopMediator (ShopConst.ShopOpenSource.Diamond, true);
		}

	}

	private void CloseWindow(GameObject obj)
	{
		Singleton<SoundManager>.Instance.playButtonClip();
		GameUIUtils.OnShowWindow (WindowID.WindowID_EarnedMoney);
		// Closing still opens the earned window, but under the double money key, and this handler
		// credits no money.
		Facade.Instance.SendNotification ("cmd_double_money_key",mProduct);
		GameUIUtils.OnCloseWindow (WindowID.WindowID_AdBuyFiveEarnings);
	}
}
