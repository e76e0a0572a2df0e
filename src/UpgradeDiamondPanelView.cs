/*
 * Lists the diamond-priced props from ShopProxy as cells in a grid and handles their buy buttons.
 * The constructor loads two atlases, the prop list and a BuyPropsHelper. ShowDiamondPanel clears
 * and rebuilds the cells and raises shouldShowDailyOffer when the player has fewer than 50
 * diamonds. Each cell is named by its index in the prop list, and a buy click walks up from the
 * button to that cell to find the prop. Buying goes through BuyPropsHelper when the player can
 * afford it; otherwise the shop window opens.
 */
using System.Collections.Generic;
using UnityEngine;

using PureMVC.Interfaces;
using PureMVC.Patterns;

public class UpgradeDiamondPanelView {

	private UIGrid uiGrid;
	private UIScrollView uiScrollview;
	private List<PropViewModel> propModelList;
	public BuyPropsHelper buyPropsHelper;

	private UIAtlas slotsBgAtlas;
	private UIAtlas _ShopAtlas;
	/// <summary>
	/// Set true by ShowDiamondPanel when diamonds are under 50, and cleared by any buy click.
	/// </summary>
	public bool shouldShowDailyOffer = false;

	/// <summary>
	/// Running counts per prop type, used to pick icon sprites in list order.
	/// </summary>
	private int currentBoostPos = 0;
	private int currentCashPos = 0;

	private PropViewModel currentClickPropModel;

	public UpgradeDiamondPanelView (UIGrid uiGrid,UIScrollView uiScrollview){
		this.uiGrid = uiGrid;
		this.uiScrollview = uiScrollview;
		InitData ();
	}

	private void InitData(){
		this.slotsBgAtlas    = ResourceUtils.GetAtlas("MainAtlas");
		this._ShopAtlas = ResourceUtils.GetAtlas("ShopAtlas");
		ShopProxy shopProxy =  Facade.Instance.RetrieveProxy("ShopProxy") as ShopProxy;
		buyPropsHelper = new BuyPropsHelper();
		propModelList = shopProxy.PropViewList;
	}

	public void ShowDiamondPanel(){
		NGUITools.DestroyChildren(uiGrid.transform);

		ShowDiamondView();

		uiScrollview.ResetPosition ();
		uiGrid.repositionNow = true;

		//每日优惠卡片判定
		if(Singleton<UserDataManager>.Instance.GetUserDiamond()<50){
			shouldShowDailyOffer = true;
		}
	}

	private void ShowDiamondView(){
		// Reset so each rebuild numbers icons from the start: the first boost gets "Shop_Icon_0"
		// and the first cash prop gets "Icon_2".
		currentBoostPos = 0;
		currentCashPos = 0;
		for (int i = 0, length = propModelList.Count; i < length; i++) {
			PropViewModel item = propModelList [i];
			GameObject newItem = NGUITools.AddChild(uiGrid.gameObject,ResourceUtils.LoadPrefabs("item/upgrade_item"));
			// Index into propModelList, parsed back by ClickDiamondItem; cells removed later leave
			// the other cells' indices intact.
			newItem.name = i.ToString();
			InitDiamondGridItem (newItem, item);
		}
	}

	private void InitDiamondGridItem(GameObject currentItem,PropViewModel propViewModel){
		GameObject m_Property = currentItem.transform.Find("bg/props").gameObject;
		m_Property.SetActive(true);
		UISprite buyBt = currentItem.transform.Find("bg/is_locked").gameObject.GetComponent<UISprite>();
		buyBt.spriteName = "upgrade_buy_button";
		buyBt.GetComponent<UIButton>().enabled = true;
		// The click handler sits on the buy button at bg/is_locked, two levels under the cell
		// root.
		UIEventListener.Get(buyBt.gameObject).onClick = this.ClickDiamondItem;

		UISprite m_Icon = currentItem.transform.Find("bg/icon").gameObject.GetComponent<UISprite>();
		m_Icon.width = 148;
		m_Icon.height = 88;

		UILabel m_Title = currentItem.transform.Find("bg/props/props_name").gameObject.GetComponent<UILabel>();
		UILabel m_Description = currentItem.transform.Find("bg/props/props_content").gameObject.GetComponent<UILabel>();
		UILabel m_Price = currentItem.transform.Find("bg/props/props_money").gameObject.GetComponent<UILabel>();
		// The diamond price label replaces the money label for these cells.
		m_Price.gameObject.SetActive(false);
		UILabel m_DiamondPrice = currentItem.transform.Find("bg/diamond").gameObject.GetComponent<UILabel>();
		m_DiamondPrice.gameObject.SetActive(true);

		switch (propViewModel.type) {
		case Props.MONEYBOOST:///boost
			m_Icon.atlas = _ShopAtlas;
			m_Icon.spriteName = "Shop_Icon_" + currentBoostPos;
			m_Title.text = string.Format("x{0} Boost",propViewModel.rate);
			m_Description.text = string.Format("Apply permanent x{0} profit boost to this continent.",propViewModel.rate);
			currentBoostPos++;
			m_DiamondPrice.text = string.Format("cost & {0}",propViewModel.price.ToString());
			break;
		case Props.INSTANTCASH:
			m_Icon.atlas = ResourceUtils.GetAtlas("BottomConfirmAtlas");
			m_Icon.spriteName = "Icon_" + (currentCashPos+2);
            m_Icon.width = m_Icon.height = 100;
			m_Title.text = string.Format("Skip {0}", ShopUtil.GetTimeText(propViewModel.time*24));
			m_Description.text = string.Format("Get {0} worth of profits ${1} instantly.", ShopUtil.GetTimeText(propViewModel.time*24), propViewModel.InstantCash.ToStringNormal(false));
			currentCashPos++;
			m_DiamondPrice.text = string.Format("cost & {0}",propViewModel.price.ToString());
			break;
		case Props.TWTBIRD:
			// This prop's cell is removed when the prop is already active or when IsLevel_1 is
			// false.
			if (Singleton<UserDataManager>.Instance.GetProTwtBird().isActive || !LevelManager.Instance.IsLevel_1()) {
				NGUITools.Destroy(currentItem);
				return;
			}
			m_Icon.atlas = this.slotsBgAtlas;
			m_Icon.spriteName = "Twi";
			// angelBonus is a fraction: 0.1 shows as "+10%", and the int cast truncates, so 0.125
			// shows "+12%".
			m_Title.text = "+"+(int)(propViewModel.angelBonus * 100) +"% Angel bonus";
			m_Description.text = "+"+(int)(propViewModel.angelBonus * 100) +"% Angel bonus pernamently";
			m_DiamondPrice.text = "cost & "+propViewModel.price.ToString();
			break;
		case Props.SUNGLASSES:
			if (Singleton<UserDataManager>.Instance.GetProSunglasses().isActive || !LevelManager.Instance.IsLevel_1()) {
				NGUITools.Destroy(currentItem);
				return;
			}
			m_Icon.atlas =this.slotsBgAtlas ;
			m_Icon.spriteName = "Glesses";
			m_Title.text = "x" + propViewModel.rate + " profit";
			m_Description.text = "x" + propViewModel.rate + " profit of all industries pernamently";
			break;
		}
	}

	private void ClickDiamondItem(GameObject obj){

		shouldShowDailyOffer = false;
		// is_locked's parent is bg, and bg's parent is the cell, whose name is the prop index.
		int currentIndex = int.Parse (obj.transform.parent.parent.name);
		currentClickPropModel = propModelList [currentIndex];

        #region 打点，测试用
        Singleton<EventLogger>.Instance.LogEventTotal("buy_props_total", "click", "click_" + currentClickPropModel.describe + "_price_" + currentClickPropModel.price);
        #endregion

        // When affordable, the purchase is applied and the success panel shows; otherwise the
        // diamond shop opens.
        if (buyPropsHelper.IsCanAfford(currentClickPropModel.price)){
			Singleton<SoundManager>.Instance.playShopClip();
            buyPropsHelper.BuyPropsProducts(currentClickPropModel, BuyPropsHelper.BuyPropsFrom.Shop);
			buyPropsHelper.ShowBuySuccessfulPanel(currentClickPropModel);
        }
        else{
			Singleton<SoundManager>.Instance.playButtonClip();
			ShopUtil.ShowShopMediator(ShopConst.ShopOpenSource.Diamond,true);
		}
	}

}
