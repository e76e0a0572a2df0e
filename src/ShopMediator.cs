/*
 * Drives the main shop window. OnRegister opens the panel and points the static openSourceChanged
 * delegate at this instance. It then reads the prop and diamond lists from ShopProxy, binds the
 * tab and button handlers, fills the table for the starting source and slides the panel up. Both
 * tabs share one UITable: each load destroys its children, instantiates one prefab per model and
 * lays them out after a fixed update. Closing goes through CloseShop, which may open the daily-buy
 * offer, and the back button also forwards props collected by buyPropsHelper to the props
 * animation window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;


public class ShopMediator : WindowMediator
{
	public new const string NAME = "ShopMediator";
	/// <summary>
	/// currentOpenSource records the tab on screen so a tap on the active tab can be ignored.
	/// mOpenSource is the tab OnRegister loads; it keeps its default (Props, the first enum member)
	/// until openSourceChanged sets it.
	/// </summary>
	private ShopConst.ShopOpenSource currentOpenSource;
	private const float minUpdateInterval = 3f;

	private GameObject _MonoView;

	private Dictionary<string, GameObject> allObjects;
	private UITable mUITable;
	private UIGrid mSpecialItemView;
	private UIScrollView _Scrollview;
	private GameObject _LimitOfferItem;
	private SlotsProxy slotsProxy;
	/// <summary>
	/// InitData sets this to false when the user holds 50 or more diamonds, which stops CloseShop
	/// from offering the daily buy.
	/// </summary>
	public bool shouldShowDailyOffer = true;
	private List<PropViewModel> propModelList;
	private List<DiamondViewModel> diamondModelList;
	List<DiamondItem> diamondItemList = new List<DiamondItem>();

	private GameObject tabPropsBg;

	public delegate void openSourceChangedEventHandler(ShopConst.ShopOpenSource openSource);
	/// <summary>
	/// Being static lets ShopUtil switch tabs without holding a mediator. OnRegister reassigns it,
	/// so it targets the most recently registered instance, and invoking it while it is still null
	/// throws NullReferenceException.
	/// </summary>
	public static openSourceChangedEventHandler openSourceChanged;
    private ShopConst.ShopOpenSource mOpenSource ;

    public BuyPropsHelper buyPropsHelper;
	
	public ShopMediator() : base(NAME)
	{
	}
	
	public override void OnRegister()
	{
		//Register the shop scene win
		WindowBridgeView winBridgeView = ShowCommonWindow (WindowID.WindowID_Shop, "ShopPanel");

		_MonoView =winBridgeView.gameObject;
		ViewComponent = _MonoView;
		allObjects = GameUIUtils.CollectAllGameObjects (_MonoView);

		openSourceChanged = new openSourceChangedEventHandler(OnOpenSourceChanged);
		InitData ();
		InitControl ();
		BindControl ();        
        // Passing a null sender skips the same-tab guard in LoadDiamondData and LoadPropData, so
        // the list always loads and no click sound plays.
        ShowDataByOpenSouce(mOpenSource);
		PlayShowAnim();

		Singleton<CommonNativaDataManager>.Instance.ShopOpenTotalNumber = Singleton<CommonNativaDataManager>.Instance.ShopOpenTotalNumber + 1;

		FacebookLogger.OpenShop("shop");
    }
	
	private void PlayShowAnim()
	{
		float delay = 0f;
		float duraction = 0.3f;		
		
		// Begin is given a one-second duration, but duration and delay are overwritten below, so
		// the slide up from 1280 units below lasts 0.3 s.
		var animPos = UITweener.Begin<TweenPosition>(_MonoView, 1f, delay);		
		animPos.from = new Vector3 (0, -1280, 0);
		animPos.to = new Vector3 (0, 0, 0);
		animPos.enabled = true;
		animPos.style = UITweener.Style.Once;
		animPos.duration = duraction;
		animPos.delay = delay;
		animPos.PlayForward();
		
		// When the slide finishes, the table is laid out again on the dispatcher's coroutine
		// runner; _LimitOfferItem is assigned in BindControl, which runs before this.
		EventDelegate.Add(animPos.onFinished , () => {			
			if(_LimitOfferItem != null)
			{
				UnityMainThreadDispatcher.Instance().StartCoroutine(Reposition());
			}
		});		
	}
    
    private void OnOpenSourceChanged(ShopConst.ShopOpenSource openSource)
	{
        mOpenSource = openSource;
	
		ShowDataByOpenSouce(openSource);
	}
	
	private void ShowDataByOpenSouce(ShopConst.ShopOpenSource openSource)
	{
		switch (openSource)
		{
			case ShopConst.ShopOpenSource.Diamond:
				LoadDiamondData(null);
				
				break;
			case ShopConst.ShopOpenSource.Props:
				LoadPropData(null);
				break;
		}
	}

    private void InitData()
    {
        slotsProxy = new SlotsProxy();
        
		buyPropsHelper = new BuyPropsHelper();
		ShopProxy shopProxy = Facade.Instance.RetrieveProxy(ShopProxy.NAME) as ShopProxy;
		propModelList = shopProxy.PropViewList;
		diamondModelList = shopProxy.DiamondViewModelList;
		// With 50 or more diamonds, closing the shop never opens the daily-buy offer.
		if(Singleton<UserDataManager>.Instance.GetUserDiamond() >= 50)
		{
			shouldShowDailyOffer = false;
		}
    }
	
	private void InitControl()
	{
		mUITable = allObjects ["Table"].GetComponent<UITable> ();
		_Scrollview = allObjects ["ScrollView"].GetComponent<UIScrollView>();
		tabPropsBg = allObjects ["tab1_bg"];
		mSpecialItemView = allObjects ["inner_items_list"].GetComponent<UIGrid>();

    }
	
	private void BindControl()
	{
		GameObject back = allObjects ["Backwards_Button"];
		UIEventListener.Get (back).onClick = CloseWindows;
		
		GameObject tab_Diamond = allObjects ["Tab_Diamond"];
		UIEventListener.Get (tab_Diamond).onClick = LoadDiamondData;
		
		GameObject dailyBonus = allObjects ["DailyBonus_Button"];
		// Visibility is decided once, at registration, and is not refreshed while the window stays
		// open.
		dailyBonus.SetActive (ShouldShowSlots ());
		UIEventListener.Get (dailyBonus).onClick = ShowDaily;
		
		GameObject tab_Props = allObjects ["Tab_Props"];
		UIEventListener.Get (tab_Props).onClick = LoadPropData;
		
		_LimitOfferItem = allObjects ["big_package"];
		_LimitOfferItem.GetComponent<LimitOfferItem> ().Init(_Scrollview);
	}

	/// <summary>
	/// Returns false whenever the turntable switch is off. If the last sign-in was today (same year
	/// and day of year), it also returns false once the gold spin is used or when gold slots or the
	/// gold turntable are unavailable. Example: with the turntable on and a sign-in on an earlier
	/// day, it returns true even when isGoldUsed is set.
	/// </summary>
	private bool ShouldShowSlots()
	{
		SlotsStateModel currentState = Singleton<UserDataManager> .Instance .GetSlotsState ();

		if(!Singleton<SwitchersManager>.Instance.ShouldShowTurntable)
		{
			return false;
		}
		if(currentState.signInYear == DateTime.Now.Year)
		{
			if(currentState.signInDay == DateTime.Now.DayOfYear)
			{
				if( currentState.isGoldUsed || !slotsProxy.ShouldShowGoldSlots() || !Singleton<SwitchersManager>.Instance.ShouldShowGoldTurntable){
					return false;
				}
			}
		}
		return true;
	}
	
	public override IEnumerable<String> ListNotificationInterests {
		get {
			return new List<String>{
				"cmd_auto_fresh",
				"cmd_update_product_list",
				"direct_buy"
			};
		}
	}
	
	public override void HandleNotification (INotification notification)
	{		
		switch (notification.Name) {
		case "cmd_auto_fresh":
			break;
		case "cmd_update_product_list":
			// This rebuilds the props list even if the diamond tab was showing, and LoadPropData
			// switches currentOpenSource to Props.
			NGUITools.DestroyChildren(mUITable.transform);
			LoadPropData(null);
			
			break;
		case "direct_buy":
			// Acts as a tap on the first diamond item. diamondItemList is filled only by
			// LoadDiamondData, so it must have run first or index 0 throws
			// ArgumentOutOfRangeException.
			diamondItemList[0].ClickDiamondItem(null);
			break;
		}
	}
	
	private void LoadDiamondData(GameObject obj)
	{
		// A non-null obj means a tab click: clicking the tab already shown does nothing, and only
		// clicks play the sound. Calls with null always reload.
		if(obj != null)
		{
			if(currentOpenSource == ShopConst.ShopOpenSource.Diamond)
			{
				return;
			}
			Singleton<SoundManager>.Instance.playButtonClip();
		}
		
		currentOpenSource = ShopConst.ShopOpenSource.Diamond;
		
	    TweenPosition tweenPosition = tabPropsBg.GetComponent<TweenPosition> ();
	    // Plays the tab background tween forward for the diamond tab; LoadPropData plays the same
	    // tween in reverse.
	    tweenPosition.PlayForward ();
		NGUITools.DestroyChildren(mUITable.transform);
		// Cleared together with the destroyed rows, so the position of each entry in
		// diamondItemList matches its row name.
		diamondItemList.Clear();
		for(int i = 0;i < diamondModelList.Count ; i++)
		{
			GameObject diamondButton = NGUITools.AddChild(mUITable.gameObject, ResourceUtils.LoadPrefabs("item/shop_Diamond_Item", false));
			diamondButton.name = i.ToString();
			diamondButton.GetComponent<DiamondItem> ().Init (diamondModelList[i]);
			diamondItemList.Add(diamondButton.GetComponent<DiamondItem> ());
		}

		// Reposition waits one fixed update before laying out, so the table is arranged after this
		// frame's destroyed children are gone.
		_MonoView.GetComponent<WindowBridgeView> ().StartCoroutine (Reposition ());
	}
	
	private void LoadPropData(GameObject obj)
	{
		if(obj != null)
		{
			if(currentOpenSource == ShopConst.ShopOpenSource.Props)
			{
				return;
			}
			Singleton<SoundManager>.Instance.playButtonClip();
		}
		
		currentOpenSource = ShopConst.ShopOpenSource.Props;

	    TweenPosition tweenPosition = tabPropsBg.GetComponent<TweenPosition> ();
	    tweenPosition.PlayReverse ();
		NGUITools.DestroyChildren(mUITable.transform);
        int upgradeIndex = 0;
        int permentIndex = 0;
		foreach(PropViewModel propViewModel in propModelList)
		{
			GameObject	prop_itemObj = NGUITools.AddChild(mUITable.gameObject, ResourceUtils.LoadPrefabs("item/shop_Item", false));
			// The row is named by its list position; IndexOf searches linearly, and a duplicate
			// entry gets the index of its first occurrence.
			prop_itemObj.name = propModelList.IndexOf(propViewModel).ToString();

            // Index counts each type separately. Types [MONEYBOOST, INSTANTCASH, MONEYBOOST] give
            // indexes 0, 0, 1, and any other type gets 0.
            int index = 0;
            if (propViewModel.type == Props.MONEYBOOST)
            {
                index = permentIndex;
                permentIndex++;
            }
            else if (propViewModel.type == Props.INSTANTCASH)
            {
                index = upgradeIndex;
                upgradeIndex++;
            }

            prop_itemObj.GetComponent<ShopItem> ().Init (propViewModel,index);
		} 
		
		_MonoView.GetComponent<WindowBridgeView> ().StartCoroutine (Reposition ());
	}	
	
	private IEnumerator Reposition()
	{
		yield return new WaitForFixedUpdate ();		
		_Scrollview.ResetPosition ();
		mUITable.Reposition ();
		// Setting repositionNow asks UITable to lay out once more on its next update, in addition
		// to the immediate call.
		mUITable.repositionNow = true;
	}
	

	private void ShowDaily(GameObject obj)
    {
        Singleton<SoundManager>.Instance.playButtonClip();
		CloseShop();
		GameUIUtils.OnShowWindow (WindowID.WindowID_Slots);
	}
	
	private void CloseWindows(GameObject obj)
	{
		ShopProxy shopProxy = (Facade.Instance.RetrieveProxy(ShopProxy.NAME) as ShopProxy);
		
		Singleton<SoundManager>.Instance.playButtonClip();
		CloseShop();
		// buyPropsHelper is created fresh in InitData at each registration; when it holds worn
		// props, the animation window opens if needed and receives that list.
		if(buyPropsHelper.WearPropsList.Count > 0)
		{
			if(!GameUIUtils.IsShowWindow(WindowID.WindowID_PropsAnim))
			{
				GameUIUtils.OnShowWindow(WindowID.WindowID_PropsAnim);
			}
			SendNotification("cmd_show_props_animation" ,  buyPropsHelper.WearPropsList);
		}
	}
	
	private void CloseShop()
	{
		GameUIUtils.OnCloseWindow (WindowID.WindowID_Shop);
		DailyBuyProxy dailyProxy = Facade.Instance.RetrieveProxy (DailyBuyProxy.NAME) as DailyBuyProxy;
		// The daily-buy window opens only if the user had fewer than 50 diamonds at registration,
		// the proxy allows the NoAction case and the window is not already showing; its model is
		// updated before the window opens.
		if(shouldShowDailyOffer && dailyProxy.ShouldShowDailyBuyMediator(DailyBuyProxy.ShowDailyBuyType.NoAction) 
		   && !GameUIUtils.IsShowWindow(WindowID.WindowID_Daily_Buy))
		{
			dailyProxy.UpdateNoActionModel();
			GameUIUtils.OnShowWindow(WindowID.WindowID_Daily_Buy);
		}
	}	
}
