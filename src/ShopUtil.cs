/*
 * Opens the shop on a given tab, with a separate path for when the user lacks diamonds. On that
 * path a JSON model stored in CommonNativaDataManager decides whether to open the shop and trigger
 * a purchase at once. Otherwise a daily-buy offer or the shop itself appears, along with a diamond
 * toast. GetTimeText formats an hour count as days or hours.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using LitJson;

public class ShopUtil {

	public static void ShowShopMediator(ShopConst.ShopOpenSource openSource, bool isNotEnoughDiamond = false)
	{
		if(isNotEnoughDiamond)
		{
			string json = Singleton<CommonNativaDataManager>.Instance.DirectShowBuy;
			DirectShowBuyModel directShowBuyModel;
			// An empty stored string starts a fresh model instead of parsing.
			if(string.IsNullOrEmpty(json))
			{
				directShowBuyModel = new DirectShowBuyModel();
			}
			else
			{
				directShowBuyModel = JsonMapper.ToObject<DirectShowBuyModel>(Singleton<CommonNativaDataManager>.Instance.DirectShowBuy);
			}
			// When the check passes, the updated model is saved, the shop opens on the requested
			// tab and "direct_buy" makes ShopMediator tap its first diamond item, which exists
			// only if that tab loaded diamond items.
			if(directShowBuyModel.ShouldDirectShowBuy())
			{
				directShowBuyModel.UpdateTimeOfDay();
				Singleton<CommonNativaDataManager>.Instance.DirectShowBuy = JsonMapper.ToJson(directShowBuyModel); 
				if(!GameUIUtils.IsShowWindow(WindowID.WindowID_Shop))
				{
					GameUIUtils.OnShowWindow (WindowID.WindowID_Shop);
				}
				// Relies on openSourceChanged having been assigned by ShopMediator.OnRegister.
				ShopMediator.openSourceChanged(openSource);
				Facade.Instance.SendNotification ("direct_buy");
			}
			else
			{
				DailyBuyProxy dailyProxy = Facade.Instance.RetrieveProxy (DailyBuyProxy.NAME) as DailyBuyProxy;
				if(dailyProxy.ShouldShowDailyBuyMediator(DailyBuyProxy.ShowDailyBuyType.NotEnoughDiamond))
				{
					dailyProxy.UpdateNotEnoughModel();
					GameUIUtils.OnShowWindow(WindowID.WindowID_Daily_Buy);
				}
				else
				{
					if(!GameUIUtils.IsShowWindow(WindowID.WindowID_Shop))
					{
						GameUIUtils.OnShowWindow (WindowID.WindowID_Shop);
					}
					ShopMediator.openSourceChanged (openSource);
				}
				// The diamond toast is shown whichever window opened above.
				GameUIUtils.OnShowWindow(WindowID.WindowID_DiamondToast);
			}
		}
		else
		{
			if(!GameUIUtils.IsShowWindow(WindowID.WindowID_Shop))
			{
				GameUIUtils.OnShowWindow (WindowID.WindowID_Shop);
			}
			ShopMediator.openSourceChanged (openSource);
		}
	}

	public static string GetTimeText(int hour)
	{
		string strTime = string.Empty;
		// Examples: 48 gives "2 days", 24 and 47 give "1 day" because of rounding down, 1 gives "1
		// hour" and 0 gives "0 hours".
		if(hour >= 24)
		{
			
			var days = HourToDay(hour);
			if (days == 1)
			{
				strTime = "1 day";
			}
			else
			{
				strTime = days + " days";
			}
		}
		else
		{
			if(hour == 1)
			{
				strTime = "1 hour";
			}
			else
			{
				strTime = hour + " hours";
			}
		}
		
		return strTime;
	}	
	
	private static int HourToDay(int hour)
	{
		return hour / 24;
	}
}
