/*
 * A PureMVC window mediator that opens the "DoubleMoneyPanel" window and shows a money amount
 * multiplied by 2 or 5. The multiplier depends on which notification arrives. Registration opens
 * the window, indexes its child objects by name and wires two buttons, and both buttons close the
 * window. Later notifications reuse that name index to find the money label.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;


public class EarnedMoneyMediator : WindowMediator
{
	public const string NAME = "EarnedMoneyMediator";

	GameObject _Monoview;

    Dictionary<string, GameObject> allObjects;

    BigNumber mProduct;

    public EarnedMoneyMediator() : base(NAME)
    {
		
    }

    public override void OnRegister()
    {
        WindowBridgeView mWindowBridge = ShowCommonWindow(WindowID.WindowID_EarnedMoney,"DoubleMoneyPanel");
        _Monoview = mWindowBridge.gameObject;
        ViewComponent = _Monoview;
		
		// Every later lookup ("backwards_button", "cool_button", "money_label") goes through this
		// name-to-object map, so a renamed child in the panel makes that lookup throw.
		allObjects = GameUIUtils.CollectAllGameObjects (_Monoview);

		initControl ();


    }

	void initControl(){
		GameObject _backwardsButton = allObjects ["backwards_button"];
		UIEventListener.Get (_backwardsButton).onClick = ClickCloseWindow;

		GameObject _coolButton = allObjects ["cool_button"];
		UIEventListener.Get (_coolButton).onClick = ClickCloseWindow;

	}

	void ClickCloseWindow (GameObject obj)
	{
		Singleton<SoundManager>.Instance.playButtonClip();
		CloseWindow ();
	}



	public override IEnumerable<string> ListNotificationInterests {
		get {
            return new List<string> () {
                "cmd_double_money_key",
                "cmd_five_money_key"
            };
        }
	}

	public override void HandleNotification (INotification notification)
    {
		// The label is fetched before the switch, so even a notification that is not handled needs
		// "money_label" to exist.
		UILabel _MoneyLabel = allObjects ["money_label"].GetComponent<UILabel> ();

		switch (notification.Name) {
		case "cmd_double_money_key":
                // The body must be a BigNumber or the cast throws. For example, a body of 150
                // becomes 300 under the double key and 750 under the five key before it is
                // formatted.
                mProduct = new BigNumber();
                mProduct.set((BigNumber)notification.Body);

                mProduct.Times(2);
                _MoneyLabel.text = mProduct.ToStringNormal();

			break;
		case "cmd_five_money_key":
                mProduct = new BigNumber();
                mProduct.set((BigNumber)notification.Body);
				
                mProduct.Times(5);
                _MoneyLabel.text = mProduct.ToStringNormal();

			break;
		default:

			break;
		}

	}





	void CloseWindow ()
	{
		GameUIUtils.OnCloseWindow(WindowID.WindowID_EarnedMoney);
	}


}
