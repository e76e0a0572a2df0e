/*
 * Fills one diamond-pack entry in the shop from a DiamondViewModel and starts the store purchase
 * when its buy button is clicked. Init must run first: it stores the model, collects the child
 * objects by name, then sets the icon, title, price, discount text and popular flag. The store
 * reports back through PurchaseCallback, which plays a sound and, on success, marks the shop proxy
 * as having a purchase.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using PureMVC.Patterns;

public class DiamondItem : MonoBehaviour {
	private const String PRICE_MOST_POPULAR= "$9.99";
	private Dictionary<string,GameObject> allObjects;
	private DiamondViewModel diamondViewModel;

	public void Init(DiamondViewModel diamondViewModel) {
		this.diamondViewModel = diamondViewModel;
		InitData ();
		InitItem ();
	}

	private void InitData() {
		allObjects = GameUIUtils.CollectAllGameObjects (gameObject);
	}

	private void InitItem() {
		// The game object's own name is read as a number and picks the icon sprite, so an object
		// named 3 shows Diamond_3.
		int id = ConvertUtil.Str2Int (name);
		UISprite iconSprite = allObjects ["Icon"].gameObject.GetComponent<UISprite> ();
		iconSprite.spriteName = "Diamond_" + id.ToString ();


	    UILabel titleLabel = allObjects["Title_Label"].gameObject.GetComponent<UILabel>();
		titleLabel.text = string.Format("{0} Diamonds", diamondViewModel.number);
		// With no discount the description label stays blank, so the title is moved to y = 0.
		if(string.IsNullOrEmpty(diamondViewModel.discount)){
			Vector3 tempVec3 = titleLabel.transform.localPosition;
			tempVec3.y = 0;
			titleLabel.transform.localPosition = tempVec3;
		}

		UILabel priceLabel = allObjects ["Label"].GetComponent<UILabel>();
		priceLabel.text = diamondViewModel.price;
		UILabel descLabel = allObjects["Desc_Label"].GetComponent<UILabel>();
		descLabel.text = diamondViewModel.discount;
		UIEventListener.Get (allObjects ["Buy_Button"].gameObject).onClick = ClickDiamondItem;
		if (diamondViewModel.price.Equals (PRICE_MOST_POPULAR)) {
			GameObject popularObj = allObjects["PermanentFlag"];
			popularObj.SetActive (true);
		}
	}

	public void ClickDiamondItem(GameObject obj) {
		ShopMediator shopMediator = Facade.Instance.RetrieveMediator(ShopMediator.NAME) as ShopMediator;
		shopMediator.shouldShowDailyOffer = false;
		PlatfromHelper.Instance.PurchaseItem(diamondViewModel.id,diamondViewModel.number,PurchaseCallback);
	}


	private void PurchaseCallback(PlatfromHelper.PurchaseResult result,string id) {
		switch(result) {
		case PlatfromHelper.PurchaseResult.ok:
			Singleton<SoundManager>.Instance.playShopClip ();
			ShopProxy shopProxy = Facade.Instance.RetrieveProxy (ShopProxy.NAME) as ShopProxy;
			shopProxy.HasBuyItem = true;
			// The success event is logged only when the returned product id matches this pack.
			if (id.Equals (diamondViewModel.id)) {
				string tempprice = diamondViewModel.price;
				tempprice = tempprice.Replace ("$", string.Empty);
				Singleton<EventLogger>.Instance.LogEventTotal("buy_diamond_total", "success", diamondViewModel.number.ToString());
			}
			break;
		case PlatfromHelper.PurchaseResult.cancel:
			Singleton<SoundManager>.Instance.playButtonClip ();
			break;
		}
	}
}
