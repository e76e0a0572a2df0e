/*
 * Shows the limited-time offer banner at the top of the shop's scroll view, or hides it and shifts
 * the list up. Init keeps the scroll view and collects the child objects. InitView shows the
 * banner only when remote config lists limited products and the banner was never bought. The
 * countdown runs to the next local midnight, and Update refreshes it each frame from Time.time. A
 * successful purchase grants money for some days and a boost, hides the banner and records the
 * purchase.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using PureMVC.Patterns;

public class LimitOfferItem : MonoBehaviour {
	private const string LIMITED_TYPE = "1";
	private const string X3_BOOST_ID = "1";
	/// <summary>
	/// One day in seconds, the full length of both countdown bars.
	/// </summary>
	private const long TOTAL_TIME = 24 * 60 * 60;
	private Dictionary<string, GameObject> allObjects;
	private bool isShowLimitedOffer = false;
	private UILabel _EndTimeLabel;
	private RemoteConfig.ProductTemplate productTemplate;
	private double leftTime = 0;
	private double startTime = 0;
	private UIScrollView _ScrollView;

	public void Init(UIScrollView _ScrollView) {
		this._ScrollView = _ScrollView;
		InitData ();
		this.InitView ();
	}

	private void Update() {
		if (isShowLimitedOffer) {
			// Game time elapsed since InitBanner is subtracted from the seconds that were left at
			// that moment.
			double intervaltime = Time.time - startTime;
			_EndTimeLabel.text = TimeUtils.GetRemainTimeString ((leftTime - intervaltime));
		}
	}
		
	private void InitData() {
		allObjects = GameUIUtils.CollectAllGameObjects(gameObject);
	}

	private void InitView() {
		if (Singleton<UserDataManager>.Instance.mRemoteConfig != null && Singleton<UserDataManager>.Instance.mRemoteConfig.mLimitedProducts != null && !Singleton<UserDataManager>.Instance.HasbuyBanner()) {
			InitBanner ();
		} else {
			MissBanner (true);
		}

	}

	private void InitBanner(){
		isShowLimitedOffer = true;
		_EndTimeLabel = allObjects ["Limit_Time"].GetComponent<UILabel>();
		RemoteConfig.ProductTemplate[] limitedProducts = Singleton<UserDataManager>.Instance.mRemoteConfig.mLimitedProducts;
		// The first template whose product_type is "1" is taken; if there is none, the banner is
		// hidden.
		foreach (RemoteConfig.ProductTemplate tempTemplate in limitedProducts) {
			if (tempTemplate.product_type.Equals(LIMITED_TYPE)) {
				productTemplate = tempTemplate;
				break;
			}
		}
		if (productTemplate != null) {
			DateTime now = DateTime.Now;
			// Parsing tomorrow's short date gives tomorrow at midnight, so leftTime is the seconds
			// until then: at 18:00 it is 21600, which fills both bars to 0.25.
			DateTime daypplus =  DateTime.Parse(now.AddDays(1).ToShortDateString());

			TimeSpan ts = daypplus-now;
			leftTime = ts.TotalSeconds;
			startTime = Time.time;
			_EndTimeLabel.text = TimeUtils.GetTimeFormat(leftTime);
			UILabel price_1 = allObjects["price_1"].GetComponent<UILabel>();
			price_1.text = productTemplate.price;
			UILabel PriceLabel = allObjects["price_2"].GetComponent<UILabel>();
			UILabel diamondAwardsLabel = allObjects["diamond_awards_label"].GetComponent<UILabel>();
			diamondAwardsLabel.text = "x" + productTemplate.reward_diamonds;
			UISprite timeSlider = allObjects ["TimeSlider"].GetComponent<UISprite>();
			timeSlider.fillAmount =(float)leftTime / TOTAL_TIME;
			UITexture timeTexture = allObjects ["TimeTexture"].GetComponent<UITexture>();
			timeTexture.fillAmount = (float)leftTime / TOTAL_TIME;

			UISprite bigPackageSprite = allObjects["big_package"].GetComponent<UISprite>();
			if(Singleton<UserDataManager>.Instance.IsPadScreen()){
				bigPackageSprite.spriteName = "Ipad_Shop_Card";
			}

			GameObject buyButton = allObjects["buy_package_button"];


			UILabel instant_cash_label = allObjects["instant_cash_label"].GetComponent<UILabel>();
			// reward_money is a count of days, shown as "Skip 1 Day" or "Skip 3 Days".
			if(productTemplate.reward_money > 1){
				instant_cash_label.text = string.Format("Skip {0} Days", productTemplate.reward_money);
			}else{
				instant_cash_label.text = string.Format("Skip {0} Day", productTemplate.reward_money);
			}

			UILabel income_boost_label = allObjects["income_boost_label"].GetComponent<UILabel>();
			income_boost_label.text = string.Format("x{0} Boost", productTemplate.time);

			UIEventListener.Get (allObjects ["big_package"]).onClick = ClickBanner;
		}else{
			MissBanner (true);
		}
	}

	private void MissBanner(bool isInit){
		isShowLimitedOffer = false;
		// Hiding leaves the object in place but transparent, then raises the scroll view: to 340
		// on first setup and to 500 after a purchase.
		gameObject.GetComponent<UISprite>().bottomAnchor.absolute = -150;

		gameObject.GetComponent<UISprite>().color = Color.clear;
		UIPanel clipPanel = _ScrollView.gameObject.GetComponent<UIPanel>();
		if (isInit) {
			_ScrollView.transform.localPosition = new Vector3 (0, 340, 0);
		} else {
			_ScrollView.transform.localPosition = new Vector3 (0, 500, 0);
		}
		clipPanel.topAnchor.absolute = -20;
		StartCoroutine(UIGridAndUIScrollViewSort());
	}

	private void ClickBanner(GameObject obj) {
		ShopMediator shopMediator = Facade.Instance.RetrieveMediator(ShopMediator.NAME) as ShopMediator;
		shopMediator.shouldShowDailyOffer = false;
		Singleton<EventLogger>.Instance.LogEventTotal("buy_limited_offer", "action", "click");
		PlatfromHelper.Instance.PurchaseItem(productTemplate.product_id, productTemplate.reward_diamonds, PurchaseCallback);

	}

	/// <summary>
	/// Repositions the table under the scroll view's first child, then resets the scroll position
	/// now and again on the next frame.
	/// </summary>
	public IEnumerator UIGridAndUIScrollViewSort(){
		_ScrollView.transform.GetChild(0).GetComponent<UITable>().Reposition();
		_ScrollView.ResetPosition();
		yield return null;
		_ScrollView.ResetPosition();
		yield return null;
	}


	private void PurchaseCallback (PlatfromHelper.PurchaseResult result,string id)
	{
		switch(result) {
		case PlatfromHelper.PurchaseResult.ok:
			ShopProxy shopProxy = Facade.Instance.RetrieveProxy (ShopProxy.NAME) as ShopProxy;
			shopProxy.HasBuyItem = true;
			Singleton<SoundManager>.Instance.playShopClip ();
			// Rewards are granted only for this offer's product id; other successful ids only set
			// HasBuyItem and play the sound.
			if (productTemplate != null && id.Equals(productTemplate.product_id)) {
				string tempPrice = productTemplate.price;
				tempPrice = tempPrice.Replace ("$", string.Empty);
				Singleton<EventLogger>.Instance.LogEventTotal ("buy_diamond_total", "success", productTemplate.product_id);
				BigNumber moneyReward = new BigNumber();
				// The money reward equals the earnings for reward_money days, and
				// productTemplate.time is passed as the rate of boost id "1".
				moneyReward.set(CalculateMoneyUtil.GetEarnedNumberByDays(productTemplate.reward_money));
				Singleton<UserDataManager>.Instance.AddUserMoney(moneyReward);	
				Facade.Instance.SendNotification (RemoteConfig.EVENT_MONEY_CHANGE);
				shopProxy.AddNewBoost (X3_BOOST_ID, productTemplate.time);
				MissBanner (false);
				// Stored through setHasBuyBanner; InitView checks HasbuyBanner before it shows the
				// banner.
				Singleton<UserDataManager>.Instance.setHasBuyBanner (true);
				Singleton<EventLogger>.Instance.LogEventTotal("buy_limited_offer", "action", "buy_success");
			}
			break;
		case PlatfromHelper.PurchaseResult.cancel:
			Singleton<SoundManager>.Instance.playButtonClip ();
			break;
		}
	}
		
}
