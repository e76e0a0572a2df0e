/*
 * Fills one prop entry in the shop from a PropViewModel and handles its buy button. Init stores
 * the model and list position and loads three atlases. It also takes the buy helper from
 * ShopMediator and the sunglasses store price and id from ShopProxy before InitItem lays out the
 * entry by prop type. Props with a dollar price go through a store purchase. Others are paid in
 * diamonds through the buy helper, or open the diamond shop when the player cannot afford them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using PureMVC.Patterns;

public class ShopItem : MonoBehaviour {

	private Dictionary<string,GameObject> allObjects;
	private PropViewModel propViewModel;
	private UIAtlas _SlotsBgAtlas;
	private UIAtlas _ShopAtlas;
	private UIAtlas _BottomConfirmAtlas;

	private string sunglassesPrice;
	private string sunglassesId;

	private BuyPropsHelper buyPropsHelper;
	/// <summary>
	/// The list position picks the icon sprite number for instant cash and boost entries.
	/// </summary>
	private int currentPos;

	public void Init(PropViewModel propViewModel, int currentPos) {
		this.propViewModel = propViewModel;
		this.currentPos = currentPos;
		InitData ();
		InitItem ();
	}

	private void InitData() {
		allObjects = GameUIUtils.CollectAllGameObjects (gameObject);
		_SlotsBgAtlas = ResourceUtils.GetAtlas ("SlotsBGAtlas", true);
		_ShopAtlas = ResourceUtils.GetAtlas ("ShopAtlas", true);
		_BottomConfirmAtlas = ResourceUtils.GetAtlas ("BottomConfirmAtlas", true);
		buyPropsHelper = (Facade.Instance.RetrieveMediator (ShopMediator.NAME) as ShopMediator).buyPropsHelper;
		ShopProxy shopProxy = Facade.Instance.RetrieveProxy (ShopProxy.NAME) as ShopProxy;
		sunglassesPrice = shopProxy.SunglassPrice;
		sunglassesId = shopProxy.SungalssId;
	}

	private void InitItem() {
		UILabel Time_Label = allObjects ["Time_Label"].GetComponent<UILabel> ();
		UILabel Money_Label = allObjects ["Money_Label"].GetComponent<UILabel> ();
		UILabel Buy_Label = allObjects["Buy_Label"].GetComponent<UILabel>();
        // Shows the diamond price in a colored NGUI label; sunglasses hide this label in favor of
        // the store price.
        Buy_Label.text = String.Format("[294800FF]{0}[-]", propViewModel.price.ToString());
		UILabel Label_Title = allObjects["Label_Title"].GetComponent<UILabel>();
		Label_Title.text = propViewModel.describe;

		UISprite iconSprite = allObjects ["Icon"].gameObject.GetComponent<UISprite> ();
		UIEventListener.Get (allObjects ["Buy_Button"]).onClick = ClickPropItem;
		switch (propViewModel.type) {
		case Props.INSTANTCASH:
			iconSprite.atlas = _BottomConfirmAtlas;
			// Instant cash icons are offset by two, so position 0 shows Icon_2.
			iconSprite.spriteName = "Icon_" + (currentPos + 2);
			iconSprite.width = iconSprite.height = 70;
			// time is multiplied by 24 before GetTimeText, so 2 becomes 48.
			Label_Title.text = String.Format("Skip {0}", ShopUtil.GetTimeText(propViewModel.time * 24));
			Time_Label.text = String.Format("Get {0} worth of profits ${1} instantly.", ShopUtil.GetTimeText(propViewModel.time * 24), propViewModel.InstantCash.ToStringNormal(false));
			break;
		case Props.MONEYBOOST:
			iconSprite.atlas = _ShopAtlas;
			iconSprite.spriteName = "Shop_Icon_" + currentPos;
			iconSprite.width = 118;
			iconSprite.height = 70;
			Label_Title.text = String.Format("x{0} Boost", propViewModel.rate);
			Time_Label.text = String.Format("Apply permanent x{0} profit boost to this continent.", propViewModel.rate);
			break;
		case Props.SUNGLASSES:
			// Sunglasses are offered once and only on level 1; otherwise the entry is destroyed
			// and setup stops.
			if (Singleton<UserDataManager>.Instance.GetProSunglasses ().isActive || LevelManager.Instance.IsLevel_1() == false) {
				NGUITools.Destroy(gameObject);
				return;
			}
			iconSprite.atlas = _SlotsBgAtlas;
			iconSprite.spriteName = "Glesses";
			Label_Title.text = "Sunglasses";
			Time_Label.text = "Apply x5 profit boost to this continent.";
			UILabel Buy_Label_No_Diamond = allObjects["Buy_Label_No_Diamond"].GetComponent<UILabel>();
			Buy_Label_No_Diamond.gameObject.SetActive(true);
			Buy_Label.gameObject.SetActive(false);
			// Shows the store price from ShopProxy when there is one, otherwise the model's dollar
			// value after a dollar sign.
			if (String.IsNullOrEmpty(sunglassesPrice)){
				Buy_Label_No_Diamond.text = string.Format("[294800FF]$ {0}[-]", propViewModel.dollar.ToString());
			}else{
				Buy_Label_No_Diamond.text = string.Format("[294800FF]{0}[-]", sunglassesPrice);
			}
			break;
		case Props.TWTBIRD:
			// The bird follows the same rule: the entry is removed when the bird is already active
			// or the level is not level 1.
			if (Singleton<UserDataManager>.Instance.GetProTwtBird ().isActive || LevelManager.Instance.IsLevel_1() == false) {
				NGUITools.Destroy(gameObject);
				return;
			}
			iconSprite.atlas = _ShopAtlas;
			iconSprite.spriteName = "Twi";
			iconSprite.width = 136;
			iconSprite.height = 80;
			Label_Title.text = "Twt Bird";
			Time_Label.text = "Add permanently 7% angel bonus to this continent.";
			break;
		}
	}

	private void ClickPropItem(GameObject obj) {
		ShopMediator shopMediator = Facade.Instance.RetrieveMediator(ShopMediator.NAME) as ShopMediator;
		shopMediator.shouldShowDailyOffer = false;
		Singleton<EventLogger>.Instance.LogEventTotal("buy_props_total", "click", "click_" + propViewModel.describe + "_price_" + propViewModel.price);
		// Any nonzero dollar price starts a store purchase of the sunglasses product; with no
		// sunglasses id, nothing happens.
		if (propViewModel.dollar != 0) {
			if (!String.IsNullOrEmpty (sunglassesId)) {
				PlatfromHelper.Instance.PurchaseItem (sunglassesId, 0, PurchaseCallback);
			}
		}else if (buyPropsHelper.IsCanAfford (propViewModel.price)) {
			Singleton<SoundManager>.Instance.playShopClip ();
			buyPropsHelper.BuyPropsProducts (propViewModel, BuyPropsHelper.BuyPropsFrom.Shop);
			buyPropsHelper.ShowBuySuccessfulPanel (propViewModel);
		} else {
			Singleton<SoundManager>.Instance.playButtonClip ();
			// When the player is short of diamonds, the shop is opened with the Diamond source.
			ShopUtil.ShowShopMediator (ShopConst.ShopOpenSource.Diamond, true);
		}
	}

	private void PurchaseCallback (PlatfromHelper.PurchaseResult result,string productId)
	{
		switch(result) {
		case PlatfromHelper.PurchaseResult.ok:
			ShopProxy shopProxy = Facade.Instance.RetrieveProxy (ShopProxy.NAME) as ShopProxy;
			shopProxy.HasBuyItem = true;
            Singleton<SoundManager>.Instance.playShopClip();
			// The sunglasses are granted only when the returned id matches the stored sunglasses
			// id.
			if (productId.Equals (sunglassesId)) {
                buyPropsHelper.BuySunglasses(propViewModel, BuyPropsHelper.BuyPropsFrom.Shop, false);
				buyPropsHelper.ShowBuySuccessfulPanel (propViewModel);
			}
			break;
		case PlatfromHelper.PurchaseResult.cancel:
			Singleton<SoundManager>.Instance.playButtonClip ();
			break;
		}
	}
}
