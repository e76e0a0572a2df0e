/// <summary>
/// Plain data for one daily offer. It is built either from a remote-config DailyOffer entry or by
/// LitJson from saved JSON; the latter uses the parameterless constructor. The remote constructor
/// copies the config fields and starts with isBuy false and buyTime 0. OrderID is the key the proxy
/// uses to step between offers.
/// </summary>
public class DailyBuyModel
{
    public DailyBuyModel() { }

    /// <summary>
    /// 用远程配置上获取的数据来初始化
    /// </summary>
    /// <param name="remoteModel"></param>
    public DailyBuyModel(RemoteConfig.DailyOffer remoteModel)
    {
        productID = remoteModel.product_id;
        rate = remoteModel.rate_value;
        diamond = remoteModel.diamond;
        instantCashDay = remoteModel.instant_cash;
        incomeBoostRate = remoteModel.income_boost;
        sunglasses = remoteModel.sunglasses;
        twtBird = remoteModel.twt_bird;
        price = remoteModel.price;
        diamondBonus = remoteModel.reward_diamonds;
        cashBonus = remoteModel.reward_cash;

        discount = remoteModel.discount;
        primePrice = remoteModel.prime_price;
        OrderID = remoteModel.order_id;
        //额外的两个参数
        isBuy = false;
        buyTime = 0;
    }

    public string productID { get; set; }
    public int rate { get; set; }
    /// <summary>
    /// 买Daily Offer之前 同时购物获得的免费钻石
    /// </summary>
    public int diamond { get; set; }
    public int instantCashDay { get; set; }
    public int incomeBoostRate { get; set; }
    public int sunglasses { get; set; }
    public int twtBird { get; set; }

    public string price { get; set; }
    /// <summary>
    /// 买Daily Offer之后 买对应商品 额外获得的奖励
    /// </summary>
    public int diamondBonus { get; set; }
    public int cashBonus { get; set; }

    public bool isBuy { get; set; }
    public long buyTime { get; set; }

    /// <summary>
    /// Unix seconds at which the offer window was first opened; 0 means never shown, which
    /// CheckDailyBuy treats as not yet expired.
    /// </summary>
    public long activeTime { get; set; }

    public string discount { get; set; }
    public string primePrice { get; set; }
    public int OrderID { get; set; }
}
