/*
 * A PureMVC window mediator for the "MultiplierPanel_ios" permanent profit-boost shop. It reads
 * three boost offers from ShopProxy, writes their prices and rates to three buttons and the
 * header, and wires every button to one purchase handler. A purchase goes through BuyPropsHelper
 * when the diamonds cover the price and otherwise opens the diamond shop. On close, a daily-buy
 * offer may follow if the user neither had 50 or more diamonds on opening nor pressed a buy
 * button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;



public class MultiplierMediator : WindowMediator
{
	public const string NAME = "MultiplierMediator";

	GameObject _MonoView;

	private List<PropViewModel> propModelList;
	private BuyPropsHelper buyPropsHelper;

	/// <summary>
	/// This list holds the three buy buttons so they share one click handler.
	/// </summary>
	List<GameObject> Button = new List<GameObject>();

    GameObject _DiamondLabelOne;
    GameObject _DiamondLabelTwo;
    GameObject _DiamondLabelThree;
    GameObject _ButtonOne;
    GameObject _ButtonTwo;
    GameObject _ButtonThree;

    PropViewModel currentClickPropModel;
    Dictionary<string, GameObject> allObjects;

    /// <summary>
    /// This flag starts true. It is cleared on opening when diamonds are 50 or more, and on any
    /// buy-button press. CloseWindow reads it.
    /// </summary>
    bool shouldShowDailyOffer = true;

    public MultiplierMediator() : base(NAME)
    {
    }

    public override void OnRegister()
    {
        WindowBridgeView mWindowBridge = ShowCommonWindow(WindowID.WindowID_Multiplier, "MultiplierPanel_ios");
        _MonoView = mWindowBridge.gameObject;
        ViewComponent = _MonoView;

		allObjects = GameUIUtils.CollectAllGameObjects (_MonoView);

        InitControl();

        Singleton<EventLogger>.Instance.LogEventTotal ("display_allboost_page_total", "result", "display");
        Singleton<EventLogger>.Instance.LogEventByMap ("display_allboost_page_maps", "result", "display");

        if (Singleton<UserDataManager>.Instance.GetUserDiamond() >= 50)
        {
            shouldShowDailyOffer = false;
        }
    }

	/// <summary>
	/// The offer list must have at least three entries, because InitIOSButtonState reads index 2.
	/// The header text set here is later overwritten with the three-rate version.
	/// </summary>
	void InitControl(){

		GameObject _backwards = allObjects ["backwards"];
		UIEventListener.Get (_backwards).onClick = CloseWindow;

        _ButtonOne = allObjects["button_1"];
        _ButtonTwo = allObjects["button_2"];



		buyPropsHelper = new BuyPropsHelper ();
		ShopProxy shopProxy = Facade.Instance.RetrieveProxy ("ShopProxy") as ShopProxy;
		propModelList = shopProxy.PropViewList;

        _DiamondLabelOne = allObjects["diamond_label_1"];
        _DiamondLabelTwo = allObjects["diamond_label_2"];

        _DiamondLabelOne.GetComponent<UILabel>().text = "& " + propModelList[0].price.ToString();
        _DiamondLabelTwo.GetComponent<UILabel>().text = "& " + propModelList[1].price.ToString();

        _ButtonOne.transform.Find("add_label").GetComponent<UILabel>().text = "x " + propModelList[0].rate.ToString();
        _ButtonTwo.transform.Find("add_label").GetComponent<UILabel>().text = "x " + propModelList[1].rate.ToString();
        allObjects ["top_label"].GetComponent<UILabel> ().text = string.Format ("Apply permonent x{0}(x{1}) profit boost to this continent.", propModelList [0].rate, propModelList [1].rate);
        InitIOSButtonState();
	}

	/// <summary>
	/// boostId indexes propModelList. The click is logged with the offer's describe value and
	/// price. An affordable offer is bought and confirmed. Otherwise the diamond shop opens.
	/// </summary>
	void BuyIncomeBoost(int boostId){
		currentClickPropModel = propModelList [boostId];	

		Singleton<EventLogger>.Instance.LogEventTotal("buy_props_total","click","click_" + currentClickPropModel.describe + "_price_" + currentClickPropModel.price);
		if(buyPropsHelper.IsCanAfford(currentClickPropModel.price)){
			Singleton<SoundManager>.Instance.playShopClip();
			buyPropsHelper.BuyPropsProducts(currentClickPropModel,BuyPropsHelper.BuyPropsFrom.Multiplier);

			buyPropsHelper.ShowBuySuccessfulPanel (currentClickPropModel);
	
		}else{
			Singleton<SoundManager>.Instance.playButtonClip();
			ShopUtil.ShowShopMediator(ShopConst.ShopOpenSource.Diamond , true);

		}

	}

    /// <summary>
    /// The button's object name selects the offer, so "button_2" buys index 1. The daily offer is
    /// suppressed even when the purchase fails.
    /// </summary>
    void BuyPernamentlyIncomeBoost(GameObject obj)
    {
        shouldShowDailyOffer = false;
        if (obj.name.Equals("button_1"))
        {
            BuyIncomeBoost(0);
        }
        if (obj.name.Equals("button_2"))
        {
            BuyIncomeBoost(1);
        }
        if (obj.name.Equals("button_3"))
        {
            BuyIncomeBoost(2);
        }

    }

    /// <summary>
    /// This must run after InitControl has set _ButtonOne and _ButtonTwo, which are added to the
    /// list here.
    /// </summary>
    void InitIOSButtonState()
    {
        _ButtonThree = allObjects["button_3"];
        _DiamondLabelThree = allObjects["diamond_label_3"];

        _DiamondLabelThree.GetComponent<UILabel>().text = "& " + propModelList[2].price.ToString();
        _ButtonThree.transform.Find("add_label").GetComponent<UILabel>().text = "x " + propModelList[2].rate.ToString();
        allObjects ["top_label"].GetComponent<UILabel> ().text = string.Format ("Apply permonent x{0}(x{1},x{2}) profit boost to this continent.", propModelList [0].rate, propModelList [1].rate, propModelList [2].rate);

        Button.Add(_ButtonOne);
        Button.Add(_ButtonTwo);
        Button.Add(_ButtonThree);
        for (int i = 0; i < Button.Count; i++)
        {

            UIEventListener.Get(Button[i]).onClick = BuyPernamentlyIncomeBoost;
        }

    }


	/// <summary>
	/// The multiplier window closes first. The daily-buy window then opens only if the flag is
	/// still set, the proxy allows a NoAction showing, and it is not already open. Its model is
	/// updated before it is shown.
	/// </summary>
	void CloseWindow (GameObject obj)
	{
        Singleton<SoundManager>.Instance.playButtonClip();
		GameUIUtils.OnCloseWindow(WindowID.WindowID_Multiplier);
        DailyBuyProxy proxy = Facade.Instance.RetrieveProxy("DailyBuyProxy") as DailyBuyProxy;
        if (shouldShowDailyOffer
            && proxy.ShouldShowDailyBuyMediator(DailyBuyProxy.ShowDailyBuyType.NoAction)
           && !GameUIUtils.IsShowWindow(WindowID.WindowID_Daily_Buy))
        {
            proxy.UpdateNoActionModel();
            GameUIUtils.OnShowWindow(WindowID.WindowID_Daily_Buy);
        }
	}


}
