/// <summary>
/// The shop props of data/prop_buy: the type column (the cases BuyPropsHelper.BuyPropsProducts
/// applies: 1 boost, 2 instant cash, 4 bird; 3 sunglasses is bought with real money) and the words
/// of its time column, "&lt;n&gt;_hour", "&lt;n&gt;_day" or "permanent" (PropViewModel.SplitTime).
/// </summary>
public static class Props
{
    public const int MONEYBOOST = ShopConst.BOOST_TYPE;
    public const int INSTANTCASH = ShopConst.INSTANT_MONEY_TYPE;
    public const int SUNGLASSES = ShopConst.PERMANENT_RATE_BONUS_TYPE;
    public const int TWTBIRD = ShopConst.ANGEL_BONUS_TYPE;

    public const string PERMANENT_STRING = "permanent";
    public const string HOUR = "hour";
    public const string DAY = "day";
}
