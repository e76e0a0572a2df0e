/*
 * Builds the list of bottom props for display from the user's saved prop models and works out how
 * long each ad-based prop must still wait. Skip props with a price of 0 and every product-off prop
 * are marked as ad props. Their remaining time in seconds comes from a saved watch timestamp
 * compared with the current time, and an expired timestamp is cleared. The class also builds the
 * purchase model for a prop and formats hour counts as text.
 */
using System.Collections.Generic;

public class BottomPropsController {

	/// <summary>
	/// Cooldowns in seconds: 180 for skip ads and 10800 for product-off ads.
	/// </summary>
	public const long THREE_MINUTES = 3 * 60;
	public const long THREE_HOURS = 3 * 60 * 60;

	public const int SkipType = 1;
	public const int ProductOffType = 2;

	private List<BottomPropModel> propModelList;
	List<BottomPropsViewModel> propsViewModelList;

	public BottomPropsController ()
	{

	}

	/// <summary>
	/// The source list is fetched once and cached. The result is one list instance that is cleared
	/// and refilled on each call, so a list returned earlier changes too.
	/// </summary>
	public List<BottomPropsViewModel> GetBottomPropsList ()
	{
		if (propModelList == null) {
			propModelList = Singleton<UserDataManager>.Instance.GetBottomPropModelList ();
		}

		if (propsViewModelList == null) {
			propsViewModelList = new List<BottomPropsViewModel> ();
		} else {
			propsViewModelList.Clear ();
		}

		foreach (BottomPropModel item in propModelList) {
			BottomPropsViewModel bottomProps = new BottomPropsViewModel ();
			bottomProps.id = item.id;
			bottomProps.name = item.name;
			bottomProps.time = item.time_hour;
			bottomProps.type = item.type;
			bottomProps.price = item.price;

			// A skip prop counts as an ad prop only when its price is 0. Types other than the two
			// constants keep isWatchAd false and AdLeftTime 0.
			switch (bottomProps.type) {
			case SkipType:
				if (item.price == 0) {
					bottomProps.isWatchAd = true;
					bottomProps.AdLeftTime = InitSkipLeftTime ();

				} else {
					bottomProps.isWatchAd = false;
				}
				break;
			case ProductOffType:
				bottomProps.isWatchAd = true;
				bottomProps.AdLeftTime = InitProductOffLeftTime ();
				break;
			default :
				break;
			}

			propsViewModelList.Add (bottomProps);
		}

		return propsViewModelList;
	}

	/// <summary>
	/// A stored watch time of 0 means no cooldown and gives 0. Otherwise, if the ad was watched 60
	/// seconds ago, elapsed is 60 and 120 seconds remain. Past 180 seconds the stored time is reset
	/// to 0.
	/// </summary>
	private long InitSkipLeftTime ()
	{
		long result = 0;
		if (Singleton<UserDataManager>.Instance.GetBottomWatchTime () != 0) {
			result = TimeUtils.GetCurrentUTSeconds () - Singleton<UserDataManager>.Instance.GetBottomWatchTime ();
			if (result > THREE_MINUTES) {
				result = 0;
				Singleton<UserDataManager>.Instance.SetBottomWatchTime (0);
			} else {
				result = THREE_MINUTES - result;
			}
		}
		return result;
	}

	private long InitProductOffLeftTime ()
	{
		long result = 0;
		// Same scheme as InitSkipLeftTime, but with a three-hour window kept in
		// ProductCountOffTime.
		if (Singleton<UserDataManager>.Instance.ProductCountOffTime != 0) {
			result = TimeUtils.GetCurrentUTSeconds () - Singleton<UserDataManager>.Instance.ProductCountOffTime;
			if (result > THREE_HOURS) {
				result = 0;
				Singleton<UserDataManager>.Instance.ProductCountOffTime = 0;
			} else {
				result = THREE_HOURS - result;
			}
		}
		return result;
	}

	public PropViewModel GetPropViewModel (BottomPropsViewModel propsViewModel, BigNumber currentMoney)
	{
		// The int cast drops the fractional part of time, so 0.5 hours becomes 0.
		return new PropViewModel () {
			price = propsViewModel.price,
			type = ShopConst.INSTANT_MONEY_TYPE,
			id = propsViewModel.id,
			time = (int)propsViewModel.time,
			InstantCash = currentMoney
		};
	}

	/// <summary>
	/// Under one hour gives minutes (0.5 gives "30 mins"), exactly one gives "1 hour", under 24
	/// gives whole hours (5 gives "5 hours"), 24 gives "1 day", and more gives whole days (60 gives
	/// "2 days").
	/// </summary>
	public string getTimeStr (double hours)
	{

		if (hours < 1) {
			return ((int)(hours * 60)).ToString ("#0", System.Globalization.CultureInfo.InvariantCulture) + " mins";
		} else if (hours == 1) {
			return 1 + " hour";
		} else {
			hours /= 24;

			if (hours < 1) {
				return (int)(hours * 24) + " hours";
			} else if (hours == 1) {
				return 1 + " day";
			} else {
				return (int)hours + " days";
			}
		}
	}
}
