/*
 * Holds the enum that names which shop tab opens, plus four integer prop-type codes.
 */
using UnityEngine;

public class ShopConst {
	#region enum
	public enum ShopOpenSource{
		Props,
		Diamond,
	}
	#endregion

	public const int BOOST_TYPE = 1;
	public const int INSTANT_MONEY_TYPE = 2;
	public const int PERMANENT_RATE_BONUS_TYPE = 3;
	public const int ANGEL_BONUS_TYPE = 4;

	
}
