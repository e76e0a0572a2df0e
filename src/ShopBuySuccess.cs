/*
 * Shows the purchase-confirmation window for a bought prop. On registration it opens the common
 * window, collects its child objects by name, loads four atlases and wires both the back and yes
 * buttons to close the window. The icon and caption stay as the prefab has them until a
 * "cmd_init_shop_success" notification delivers a PropViewModel, which picks them by prop type.
 * InitData must run before InitView, because InitView assigns the cached atlases.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class ShopBuySuccess : WindowMediator
{
	public new const string NAME = "ShopBuySuccess";
	
	private GameObject _MonoView;
	
	private Dictionary<string, GameObject> allObjects;
	private UIAtlas slotsBgAtlas;
	private UIAtlas _ShopAtlas;
	private UIAtlas _IconAtlas;
	private UIAtlas _BottomConfirmAtlas;
	public ShopBuySuccess() : base(NAME)
	{
		
	}
	
	public override void OnRegister()
	{
		WindowBridgeView winBridgeView = ShowCommonWindow (WindowID.WindowID_ShopBuySuccess, "BuyPanel_1");
		
		_MonoView =winBridgeView.gameObject;
		ViewComponent = _MonoView;		
		// allObjects is keyed by GameObject name and is indexed directly below, so a renamed child
		// in the panel makes the lookup throw KeyNotFoundException.
		allObjects = GameUIUtils.CollectAllGameObjects (_MonoView);
		InitData ();
		InitControl ();
	}

	private void InitData()
	{
		slotsBgAtlas = ResourceUtils.GetAtlas("SlotsBGAtlas", true);
		_ShopAtlas = ResourceUtils.GetAtlas("ShopAtlas", true);
		_BottomConfirmAtlas = ResourceUtils.GetAtlas ("BottomConfirmAtlas", true);
		_IconAtlas = ResourceUtils.GetAtlas ("IconBG", true);
		
	}


	
	public override IEnumerable<String> ListNotificationInterests {
		get {
			return new List<String>{
				"cmd_init_shop_success"
			};
		}
	}
	
	public override void HandleNotification (INotification notification)
	{
		
		switch (notification.Name) {
		case "cmd_init_shop_success":
			// The body must be a PropViewModel; the direct cast throws InvalidCastException for
			// any other payload.
			PropViewModel propViewModel = (PropViewModel)notification.Body;
			InitView(propViewModel);
			break;
		}
	}
	
	private void InitControl()
	{
		GameObject back = allObjects ["Backwards"];
		UIEventListener.Get (back).onClick = CloseWindows;
		
		GameObject yes_Button = allObjects ["Yes_Button"];
		UIEventListener.Get (yes_Button).onClick = CloseWindows;
	}

	private void InitView(PropViewModel propViewModel)
	{		 
		UISprite icon = allObjects ["prop_icon"].GetComponent<UISprite> ();
		UILabel descriptionText = allObjects ["top_label"].GetComponent<UILabel> ();
		var time = propViewModel.time;
		string timeText = string.Empty;
		if (time >= 24)
		{
			
			// Example: time 48 gives days 2 and "2 days"; time 30 gives days 1 and "1 day"; time 5
			// skips this branch and gives "5 hours".
			var days = HourToDay(time);
			if (days > 1)
			{
				timeText = days + " days";
			}
			else
			{
				timeText = days + " day";
			}
		}
		else
		{
			timeText = time + " hours";
		}

		// A type not listed here leaves the icon and label unchanged; TWTBIRD and SUNGLASSES set
		// no width or height, so they keep whatever size the sprite already had.
		switch (propViewModel.type) {
		case Props.MONEYBOOST:
			icon.atlas = _IconAtlas;
			icon.spriteName = "Shop_Icon_0";
			icon.width = 310;
			icon.height = 184;
			descriptionText.text = String.Format ("Permanently x{0} profit", propViewModel.rate);
			break;
		case Props.INSTANTCASH:
			icon.atlas = _BottomConfirmAtlas;
			icon.spriteName = "Icon_2";
			icon.width = 184;
			icon.height = 184;
			descriptionText.text = propViewModel.InstantCash.ToStringNormal(true);
			break;
		case Props.TWTBIRD:
			icon.atlas = _IconAtlas;
			icon.spriteName = "Twi";
			// angelBonus arrives as a fraction, because ShopProxy divides by 100, so 0.25 becomes
			// 25 and shows "+25%"; the int cast truncates, so a product of about 15.7 shows 15.
			descriptionText.text = "+"+(int)(propViewModel.angelBonus*100)+"% Angel bonus permanently";
			break;

		case Props.SUNGLASSES:
			icon.atlas = slotsBgAtlas;
			icon.spriteName = "Glesses";
			descriptionText.text = "x" + propViewModel.rate + " profit of all industries permanently";
			break;
        }
    }

	private int HourToDay(int hour)
	{
		// Integer division rounds down: 47 hours gives 1 and 23 gives 0.
		return hour / 24;
	}

    private void CloseWindows(GameObject obj)
    {
        Singleton<SoundManager>.Instance.playButtonClip();
		GameUIUtils.OnCloseWindow(WindowID.WindowID_ShopBuySuccess);
    }
}
