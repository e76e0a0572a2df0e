/// <summary>
/// The game's remote configuration as read with LitJson (JsonMapper.ToObject&lt;RemoteConfig&gt;):
/// every field is named as its JSON key. It ships as the data file data/remote_config.json, which
/// GameManager.Awake reads into UserDataManager.mRemoteConfig before the facade is made; where a part
/// is missing from it, the callers use their local data instead (the CSV free bonus and slots tables,
/// no switches).
/// </summary>
public class RemoteConfig
{
    /// <summary>
    /// Sent when a purchase added money to the player; the same notification as
    /// NotifyConst.CMD_MONEY_CHANGED, so the money display refreshes.
    /// </summary>
    public const string EVENT_MONEY_CHANGE = NotifyConst.CMD_MONEY_CHANGED;

    /// <summary>
    /// 每日优惠
    /// </summary>
    public DailyOffer[] mDailyOffer;

    /// <summary>
    /// 商店钻石商品
    /// </summary>
    public products[] mProducts;

    /// <summary>
    /// 限时促销
    /// </summary>
    public ProductTemplate[] mLimitedProducts;

    /// <summary>
    /// 穿戴道具（墨镜）
    /// </summary>
    public ProductTemplate[] mWearProducts;

    /// <summary>
    /// 转盘
    /// </summary>
    public ProductTemplate[] mDialProducts;

    public FreeBonusModel[] mFreeBonus;

    public SlotsModel[] mFreeTurnTable;

    public SlotsModel[] mMoneyTurnTable;

    /// <summary>
    /// 欧洲地图解锁
    /// </summary>
    public EuropeProduct EuropePrice;

    /// <summary>
    /// JSON text of the multiple free bonus settings (FreeBonusProxy.FreeBonusConfig)
    /// </summary>
    public string FreeBonusConfigStr;

    /// <summary>
    /// JSON text of the single free bonus settings (FreeBonusProxy.SingelFreeBonusConfig)
    /// </summary>
    public string FreeBonusConfigSingleStr;

    /// <summary>
    /// JSON text of when the daily offer may show (DailyBuyProxy)
    /// </summary>
    public string ShowDailyBuyLimitationStr;

    /// <summary>
    /// JSON text of the feature switches (SwitchersManager.FunctionOption), saved as switch_function_config
    /// </summary>
    public string SwitchFunctionConfigStr;

    /// <summary>
    /// JSON text of the multiple free bonus list (FreeBonusProxy.FreeBonusNew[]), saved as free_bonus_new
    /// </summary>
    public string FreeBonusNewStr;

    /// <summary>
    /// JSON text of the special offer's settings (SpecialOfferModel), saved as special_offer
    /// </summary>
    public string SpecialOfferStr;

    /// <summary>
    /// JSON text of the download reward offer (DownloadRewardModel), saved as download_reward_model
    /// </summary>
    public string DownloadRewardModelStr;

    public Switchers switchers;

    public User user;

    public class DailyOffer
    {
        public string product_id;
        public int order_id;
        public string price;
        public string prime_price;
        public string discount;
        public int rate_value;
        public int diamond;
        public int instant_cash;
        public int income_boost;
        public int sunglasses;
        public int twt_bird;
        public int reward_diamonds;
        public int reward_cash;
    }

    public class EuropeProduct
    {
        public string product_id;
        public string price;
        public int need_diamonds;
        public int reward_diamonds;
    }

    // Lower-case as its callers name it (CS8981 warns about such names).
#pragma warning disable CS8981
    public class products
#pragma warning restore CS8981
    {
        public string product_id;
        public string product_key;
        public string product_type;
        public string title;
        public string price;
        public string extra;
        public int reward_diamonds;
    }

    public class ProductTemplate
    {
        public string product_id;
        public string product_type;
        public string price;
        public int reward_diamonds;

        /// <summary>
        /// days of earnings given at once
        /// </summary>
        public int reward_money;

        /// <summary>
        /// the income boost rate given
        /// </summary>
        public int time;
    }

    /// <summary>
    /// One rewarded-video network's settings; UserDataManager.SetVideoAds stores them as JSON text.
    /// </summary>
    public class VideoAds
    {
    }

    public class Switchers
    {
        public bool isLady_user;
    }

    public class User
    {
        public int diamond;
    }
}
