/*
 * Applies prop purchases and limited-sale bundles to the player's state. BuyPropsProducts logs
 * analytics through LogEvent, deducts diamonds and grants the effect picked by the prop type: an
 * income boost via ShopProxy, instant cash, or the bird's angel bonus. It then broadcasts a
 * product-list refresh. BuySunglasses and ApplyLimitSale grant items without deducting diamonds
 * and send their own notifications. Each sunglasses or bird grant is appended to the shared
 * WearPropsList. None of the purchase methods checks the balance; IsCanAfford answers that
 * separately.
 */
using PureMVC.Patterns;
using System.Collections.Generic;


public class BuyPropsHelper
{
    /// <summary>
    /// Purchase origin passed to LogEvent; only Shop, Upgrade and BottomProps add extra events, and
    /// every other value gets just the total and per-map events.
    /// </summary>
    public enum BuyPropsFrom
    {
        NONE = 1,
        Shop = 66,
        Upgrade = 77,
        BottomProps = 88,
        LimitedOffer = 99,
        TopPropsLabel = 111,
		Multiplier = 222
    };

    /// <summary>
    /// Items recorded in WearPropsList when granted.
    /// </summary>
    public enum WearProps
    {
        Sunglasses = 1,
        Bird = 2
    }

    /// <summary>
    /// Appended on every grant and never removed in this class, so a repeated grant adds a
    /// duplicate entry.
    /// </summary>
    private List<BuyPropsHelper.WearProps> wearPropsList = new List<BuyPropsHelper.WearProps>();
    public List<BuyPropsHelper.WearProps> WearPropsList
	{
		get
		{
			return wearPropsList;
		}
	}

	/// <summary>
	/// True only if the balance covers the price and VerifyDiamond passes; with balance 100 and
	/// price 150 the &amp;&amp; short-circuits and VerifyDiamond is never called.
	/// </summary>
	public bool IsCanAfford(int diamond)
	{
		return Singleton<UserDataManager>.Instance.GetUserDiamond() >= diamond && Singleton<UserDataManager> .Instance.VerifyDiamond();
	}

	/// <summary>
	/// Charges and grants per type without checking the balance; a type matching no case still gets
	/// logged and triggers the refresh but charges nothing.
	/// </summary>
	public void BuyPropsProducts(PropViewModel propViewModel, BuyPropsFrom where)
	{
		// Runs before the switch, so every call is logged whatever the type.
		LogEvent(propViewModel.describe, propViewModel.price, where);
		switch (propViewModel.type)
		{
		case ShopConst.BOOST_TYPE:
			// The transaction key embeds the prop id, e.g. id 3 gives buy_props_boost_3; the int
			// price is widened to long.
			Singleton<UserDataManager>.Instance.MinusUserDiamond(string.Format("buy_props_boost_{0}", propViewModel.id), (long)propViewModel.price);
			Singleton<EventLogger>.Instance.buyProps("income_boost", propViewModel.time, (long)propViewModel.price);
			ShopProxy shopProxy = Facade.Instance.RetrieveProxy(ShopProxy.NAME) as ShopProxy;
			// The boost is registered under the prop id as a string, with the prop's rate.
			shopProxy.AddNewBoost(propViewModel.id.ToString(), propViewModel.rate);
			break;
		case ShopConst.INSTANT_MONEY_TYPE:
			Singleton<UserDataManager>.Instance.MinusUserDiamond(string.Format("buy_props_instantMoney_{0}", propViewModel.id), (long)propViewModel.price);
			Singleton<EventLogger>.Instance.buyProps("instant_cash", 1, (long)propViewModel.price);
			// Passes the prop's time together with the instant-cash amount already held in the
			// view model.
			Singleton<AchieveWallUtil>.Instance.AddInstantCash(propViewModel.time, propViewModel.InstantCash);
			break;
		case ShopConst.ANGEL_BONUS_TYPE:
			Singleton<UserDataManager>.Instance.MinusUserDiamond(string.Format("buy_props_bird_{0}", propViewModel.id), (long)propViewModel.price);
			// The bird's angel bonus is narrowed to float before being applied.
			BuyTwiBird((float)propViewModel.angelBonus);
			break;
		}
		// Sent after any type, so product views refresh even when no case matched.
		Facade.Instance.SendNotification("cmd_update_product_list");
	}

	/// <summary>
	/// Opens the success window first, then sends the init notification carrying the purchased
	/// prop.
	/// </summary>
	public void ShowBuySuccessfulPanel(PropViewModel propViewModel)
	{
		GameUIUtils.OnShowWindow(WindowID.WindowID_ShopBuySuccess);
		Facade.Instance.SendNotification("cmd_init_shop_success", propViewModel);
	}

	/// <summary>
	/// Every purchase produces a total and a per-map event; e.g. describe "boost" with price 20
	/// gives buy_boost_price_20 for the total and buy_boost20 for the map.
	/// </summary>
	private void LogEvent(string description, int price, BuyPropsFrom where)
	{
		Singleton<EventLogger>.Instance.LogEventTotal("buy_props_total", "result", "buy_" + description + "_price_" + price);
		Singleton<EventLogger>.Instance.LogEventByMap("buy_props_maps", "result", "buy_" + description + price);
		// Separate ifs, but where holds one value, so at most one branch runs.
		if (where == BuyPropsFrom.Shop)
		{
			Singleton<EventLogger>.Instance.LogEventTotal("buy_props_from", "shop_result", "buy_ " + description + price);
		}
		if (where == BuyPropsFrom.Upgrade)
		{
			Singleton<EventLogger>.Instance.LogEventTotal("buy_props_from", "upgrade_result", "buy_ " + description + price);
		}
		if (where == BuyPropsFrom.BottomProps)
		{
			Singleton<EventLogger>.Instance.LogEventByMap("skip_time_bottom_maps", "result", "buy_" + description + price);
			Singleton<EventLogger>.Instance.LogEventTotal("skip_time_bottom_total", "result", "buy_" + description + price);
		}
	}

	/// <summary>
	/// Builds a fresh sunglasses model holding only the active flag and the offer's rate, then
	/// stores it; no diamonds are deducted here.
	/// </summary>
	public void BuySunglasses(PropViewModel propViewModel, BuyPropsFrom where, bool isInLimitSale = false)
	{
		PropViewModel.SungelassModel sungeelassModel = new PropViewModel.SungelassModel();
		sungeelassModel.isActive = true;
		sungeelassModel.rate = propViewModel.rate;
		Singleton<UserDataManager>.Instance.SetProSunglasses(sungeelassModel);
		wearPropsList.Add (WearProps.Sunglasses);
		Facade.Instance.SendNotification("cmd_update_product_list");
		// Sunglasses change the rate, so rate listeners are notified along with the product list.
		Facade.Instance.SendNotification("cmd_rate_changed");
		LogEvent(propViewModel.describe, propViewModel.price, where);
		// Logged with the prop's dollar price and a quantity of 1.
		Singleton<EventLogger>.Instance.payProp(propViewModel.dollar, "sunglasses", 1);
	}

	/// <summary>
	/// Stores an active bird model and also adds the bonus to the angel markup, so each call raises
	/// the markup again by that bonus.
	/// </summary>
	private void BuyTwiBird(float bonus)
	{
		PropViewModel.TwtBirdModel twtBirdModel = new PropViewModel.TwtBirdModel();
		twtBirdModel.isActive = true;
		twtBirdModel.angelBonus = bonus;
		Singleton<UserDataManager>.Instance.SetProTwtBird(twtBirdModel);
		Singleton<UserDataManager>.Instance.AddAngelMarkUp(bonus);
		wearPropsList.Add (WearProps.Bird);
	}

	/// <summary>
	/// Grants a limited-sale bundle: instant cash worth N days of earnings, passed with a time of
	/// N*24 (2 days gives 48). It also adds an income boost under the fixed id "1", and sunglasses
	/// and a bird when the offer includes them.
	/// </summary>
	public void ApplyLimitSale(DailyBuyViewModel limitSaleViewModel)
	{
		BigNumber cashLimit = new BigNumber() ;
		cashLimit.set(CalculateMoneyUtil.GetEarnedNumberByDays(limitSaleViewModel.instantCashDayCount));
		Singleton<AchieveWallUtil>.Instance.AddInstantCash(limitSaleViewModel.instantCashDayCount * 24, cashLimit);
		ShopProxy shopProxy = Facade.Instance.RetrieveProxy(ShopProxy.NAME) as ShopProxy;
		shopProxy.AddNewBoost("1", limitSaleViewModel.incomeBoostRate);
		if (limitSaleViewModel.hasSunglasses)
		{
			// Reuses the stored sunglasses model and only switches it on, keeping its stored rate,
			// unlike BuySunglasses, which builds a new model with the offer's rate.
			PropViewModel.SungelassModel sungeelassModel = Singleton<UserDataManager>.Instance.GetProSunglasses();
			sungeelassModel.isActive = true;
			Singleton<UserDataManager>.Instance.SetProSunglasses(sungeelassModel);
			wearPropsList.Add (WearProps.Sunglasses);
		}
		if (limitSaleViewModel.hasTwtBird)
		{
			// The bundle's bird always uses the fixed bonus 0.07.
			BuyTwiBird(0.07f);
		}
		Facade.Instance.SendNotification("cmd_update_product_list");
		// Diamond listeners are notified here too, alongside the product-list and rate updates.
		Facade.Instance.SendNotification("cmd_diamond_changed");
		Facade.Instance.SendNotification("cmd_rate_changed");
	}
}
