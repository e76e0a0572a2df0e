/*
 * Keeps the current daily offer and decides when to show an offer and which one. Construction
 * reads display limits from remote config, the saved offer or the remote offer list, and the saved
 * show counters. CheckDailyBuy moves to the next offer once a day has passed since purchase or
 * activation. ShouldShowDailyBuyMediator rate-limits the NotEnoughDiamond and NoAction triggers.
 * UpdateNotEnoughModel and UpdateNoActionModel record a show and switch mode. That mode makes
 * GetDailyOffer step ahead in the list and makes the DailyOffer setter ignore assignments until
 * ChangeCurrentTypeToNormal. Offer and counters are saved as JSON through CommonNativaDataManager.
 */
using System;
using System.Collections.Generic;
using PureMVC.Patterns;


public class DailyBuyProxy : Proxy
{
    public new const string NAME = "DailyBuyProxy";

    public enum ShowDailyBuyType
    {
        NotEnoughDiamond = 1,
        NoAction = 2,
        Normal = 3
    }

    /// <summary>
    /// OrderID of the offer chosen when nothing is saved; also the pivot in GetNextID's ordering.
    /// </summary>
    private const int REFRENCE_OFFER_ID = 2;

    private DailyBuyModel dailyOffer;

    /// <summary>
    ///  保存获取到的Daily_Offer数据
    /// </summary>
    private List<DailyBuyModel> dailyOfferList;

    private ShowDailyBuySaveModel showDailyBuySaveModel;

    private ShowDailyOfferLimitation dailyOfferLimitation;


    private int testOfferPos = -1;

    private ShowDailyBuyType currentDailyOfferType = ShowDailyBuyType.Normal;


    public DailyBuyProxy()
        : base(DailyBuyProxy.NAME)
    {
        InitLimitation();
        InitDailyOffer();
        InitShowDailyBuyModel();
    }

    private void InitLimitation()
    {
        string strShowDailyOfferLimitation = string.Empty;
        // If reading the remote string throws, the error is logged and the defaults below are used
        // (3 shows, 420 seconds apart).
        try
        {
            strShowDailyOfferLimitation = Singleton<UserDataManager>.Instance.mRemoteConfig.ShowDailyBuyLimitationStr;
            UnityEngine.Debug.Log("InitLimitation + " + strShowDailyOfferLimitation);
        }
        catch (Exception ex)
        {
            UnityEngine.Debug.Log(ex.Message);
        }
        if (string.IsNullOrEmpty(strShowDailyOfferLimitation))
        {
            dailyOfferLimitation = new ShowDailyOfferLimitation();
        }
        else
        {
            dailyOfferLimitation = LitJson.JsonMapper.ToObject<ShowDailyOfferLimitation>(strShowDailyOfferLimitation);
        }
    }

    private void InitShowDailyBuyModel()
    {
        string strShowDailyBuy = Singleton<CommonNativaDataManager>.Instance.ShowDailyBuyModel;
        if (!string.IsNullOrEmpty(strShowDailyBuy))
        {
            showDailyBuySaveModel = LitJson.JsonMapper.ToObject<ShowDailyBuySaveModel>(strShowDailyBuy);
        }
        else
        {
            showDailyBuySaveModel = new ShowDailyBuySaveModel();
        }
    }

    private void InitDailyOffer()
    {
        dailyOfferList = new List<DailyBuyModel>();
        string strDaily = Singleton<CommonNativaDataManager>.Instance.DailyOffer;

        if (!string.IsNullOrEmpty(strDaily))
        {
            // A saved offer takes priority; the remote entry with OrderID 2 is used only when
            // nothing was saved.
            dailyOffer = LitJson.JsonMapper.ToObject<DailyBuyModel>(strDaily);
        }
        //Firebase 上获取的Daily_offer数据信息
        RemoteConfig config = Singleton<UserDataManager>.Instance.mRemoteConfig;
        try
        {
            RemoteConfig.DailyOffer[] offerItems = config.mDailyOffer;
            // If mDailyOffer is null, this foreach throws; the catch logs it and dailyOffer keeps
            // whatever was loaded, possibly null.
            foreach (RemoteConfig.DailyOffer offer in offerItems)
            {
                dailyOfferList.Add(new DailyBuyModel(offer));
            }
            if (dailyOffer == null)
            {
                // No break, so if several entries have OrderID 2, the last one wins.
                foreach (DailyBuyModel dailyBuyModel in dailyOfferList)
                {
                    if (dailyBuyModel.OrderID == REFRENCE_OFFER_ID)
                    {
                        dailyOffer = dailyBuyModel;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            U2.Debugger.LogError(ex.ToString());
        }
        // Writing back through the setter saves the chosen offer, or an empty string when there is
        // none. This works at startup because the mode field starts as Normal.
        DailyOffer = dailyOffer;
    }


    /// <summary>
    /// 计算Daily_Offer所在表格的下一个表格。
    /// 1、判断之前是否购买过19.99Specical_Offer
    /// 如果没有购买过。返回下一个offer的排序标识
    /// </summary>
    /// <param name="currentID"></param>
    /// <returns></returns>
    private int GetNextID(int currentID)
    {
        // Treats OrderIDs as positions 0..Count-1 and returns the next one in a fixed cycle. With
        // 5 offers, when IsBuy19_99DailyOffer is true: 2→3→4→1→0→2. Otherwise: 2→1→0→3→4→2.
        int nextID = currentID;
        if (Singleton<CommonNativaDataManager>.Instance.IsBuy19_99DailyOffer)
        {
            if (currentID == dailyOfferList.Count - 1)
            {
                nextID = 1;
            }
            else if (currentID == 0)
            {
                nextID = 2;
            }
            else if (currentID < REFRENCE_OFFER_ID)
            {
                nextID--;
            }
            else
            {
                nextID++;
            }
        }
        else
        {
            if (currentID == dailyOfferList.Count - 1)
            {
                nextID = 2;
            }
            else if (currentID == 0)
            {
                nextID = 3;
            }
            else if (currentID > REFRENCE_OFFER_ID)
            {
                nextID += 1;
            }
            else
            {
                nextID -= 1;
            }
        }
        return nextID;
    }

    private DailyBuyModel GetCurrentModel(int currentID)
    {
        // Falls back to the current offer when no entry has that OrderID, e.g. when the list is
        // empty.
        DailyBuyModel model = dailyOffer;
        foreach (DailyBuyModel dailyBuyModel in dailyOfferList)
        {
            if (currentID == dailyBuyModel.OrderID)
            {
                model = dailyBuyModel;
                break;
            }
        }
        return model;
    }

    /// <summary>
    /// 当offer计时结束，并且没有购买时，刷新下一个Daily_Offer
    /// </summary>
    /// <returns></returns>
    private DailyBuyModel NextDailyOffer()
    {
        int currentID = dailyOffer.OrderID;
        int nextID = GetNextID(currentID);
        return GetCurrentModel(nextID);
    }

    /// <summary>
    /// 不够钱无法购买时
    /// </summary>
    /// <returns></returns>
    private DailyBuyModel GetNotEnoughModel()
    {
        // With NotEnoughShowTimes = 3 the loop steps twice, giving the offer two places after the
        // stored one. A count of 0 or 1 gives the stored offer's own ID.
        int currentID = dailyOffer.OrderID;
        //钻石不够购买时，根据不足NotEnoughShowTimes 的次数 来获取下一个Daily_Buy ID
        for (int i = 0; i < (showDailyBuySaveModel.NotEnoughShowTimes - 1); i++)
        {
            currentID = GetNextID(currentID);
        }
        return GetCurrentModel(currentID);
    }



    /// <summary>
    /// 没有操作时
    /// </summary>
    /// <returns></returns>
    private DailyBuyModel GetNoActionModel()
    {
        // Same stepping as GetNotEnoughModel, driven by NoActionShowTimes instead.
        int currentID = dailyOffer.OrderID;
        //没有操作时，根据NoActionShowTimes 的次数 来获取下一个Daily_Buy ID
        for (int i = 0; i < (showDailyBuySaveModel.NoActionShowTimes - 1); i++)
        {
            currentID = GetNextID(currentID);
        }
        return GetCurrentModel(currentID);
    }

    public DailyBuyModel DailyOffer
    {
        set
        {
            //如果是NotEnough或者NoAction时,只缓存到内存
            if (currentDailyOfferType != ShowDailyBuyType.Normal)
            {
                return;
            }
            if (value == null)
            {
                Singleton<CommonNativaDataManager>.Instance.DailyOffer = string.Empty;
            }
            else
            {
                Singleton<CommonNativaDataManager>.Instance.DailyOffer = LitJson.JsonMapper.ToJson(value);
            }
            dailyOffer = value;
        }
    }

    public void ChangeCurrentTypeToNormal()
    {
        currentDailyOfferType = ShowDailyBuyType.Normal;
    }

    /// <summary>
    /// Only Normal mode returns the stored offer. The other modes return a stepped-ahead offer
    /// without changing the stored one.
    /// </summary>
    public DailyBuyModel GetDailyOffer()
    {
        switch (currentDailyOfferType)
        {
            case ShowDailyBuyType.NoAction:
                return GetNoActionModel();
            case ShowDailyBuyType.NotEnoughDiamond:
                return GetNotEnoughModel();
            case ShowDailyBuyType.Normal:
            default:
                return dailyOffer;
        }
    }

    public long ActiveTime
    {
        get
        {
            // Throws NullReferenceException when no offer is loaded.
            return dailyOffer.activeTime;
        }
    }

    public int TestOfferPos
    {
        set
        {
            testOfferPos = value;
        }
    }

    /// <summary>
    /// 计算是否需要刷新offer
    /// </summary>
    /// <returns></returns>
    public bool CheckDailyBuy()
    {
        // Returns whether an offer may be shown. It is false when there is no offer, on the first
        // launch (UserOpenGameTimes ≤ 1), or within a day after a purchase.
        if (dailyOffer == null)
        {
            return false;
        }
        if (Singleton<UserDataManager>.Instance.UserOpenGameTimes <= 1)
        {
            return false;
        }
        if (dailyOffer.isBuy)
        {
            DateTime buyTime = TimeUtils.ConvertUTCSecondToDateTime(dailyOffer.buyTime);
            // Days == 0 means less than 24 hours since buyTime, not the same calendar day. A buy
            // at 23:00 checked at 08:00 the next day is 9 h later, so the offer stays hidden.
            bool isShowToday = (DateTime.Now.Subtract(buyTime).Days == 0);
            if (isShowToday)
            {
                return false;
            }
            else
            {
                // This writes the field directly, so this branch does not save the new offer to
                // native data, unlike the branch below.
                dailyOffer = NextDailyOffer();
            }
        }
        else
        {
            long activeTime = dailyOffer.activeTime;
            // An activeTime of 0 means the offer was never shown, so it is kept.
            if (activeTime != 0)
            {
                DateTime activeDate = TimeUtils.ConvertUTCSecondToDateTime(activeTime);

                bool isActiveToday = (DateTime.Now.Subtract(activeDate).Days == 0);
                if (!isActiveToday)
                {
                    // Goes through the setter, so outside Normal mode the replacement is ignored.
                    DailyOffer = NextDailyOffer();
                }
            }
        }
        return true;
    }

    /// <summary>
    /// 判断是否需要弹出Mediator
    /// 注意client不够 与 无操作的逻辑判断需分开
    /// </summary>
    /// <param name="dailyBuyType"></param>
    /// <returns></returns>
    public bool ShouldShowDailyBuyMediator(ShowDailyBuyType dailyBuyType)
    {
        if (dailyOffer == null)
        {
            return false;
        }
        bool shouldShow = false;
        switch (dailyBuyType)
        {
            case ShowDailyBuyType.NotEnoughDiamond:
                // More than a day since the last show resets the counter and allows a show. Within
                // the day, both conditions are needed: the interval (default 420 s) has passed and
                // the count is below the maximum (default 3). A show 5 minutes ago therefore
                // blocks another.
                bool isNotEnoughShowToday = (DateTime.Now.Subtract(showDailyBuySaveModel.NotEnoughLastShowTime).Days == 0);
                if (!isNotEnoughShowToday)
                {
                    shouldShow = true;
                    showDailyBuySaveModel.NotEnoughShowTimes = 0;
                }
                else if (DateTime.Now.Subtract(showDailyBuySaveModel.NotEnoughLastShowTime).TotalSeconds > dailyOfferLimitation.not_enough_show_interval
                    && showDailyBuySaveModel.NotEnoughShowTimes < dailyOfferLimitation.not_enough_max_times)
                {
                    shouldShow = true;
                }
                break;
            case ShowDailyBuyType.NoAction:
                bool isNoActionShowToday = (DateTime.Now.Subtract(showDailyBuySaveModel.NoActionLastShowTime).Days == 0);
                if (!isNoActionShowToday)
                {
                    shouldShow = true;
                    showDailyBuySaveModel.NoActionShowTimes = 0;
                }
                else if (DateTime.Now.Subtract(showDailyBuySaveModel.NoActionLastShowTime).TotalSeconds > dailyOfferLimitation.no_action_show_interval
                    && showDailyBuySaveModel.NoActionShowTimes < dailyOfferLimitation.no_action_max_times)
                {
                    shouldShow = true;
                }
                break;
            default:
                break;
        }

        // Saved on every call, including any counter reset above.
        Singleton<CommonNativaDataManager>.Instance.ShowDailyBuyModel = LitJson.JsonMapper.ToJson(showDailyBuySaveModel);

        return shouldShow;
    }

    public void UpdateNotEnoughModel()
    {
        // Records one show. The mode switch below makes GetDailyOffer step ahead by the new count
        // and makes DailyOffer assignments be ignored until ChangeCurrentTypeToNormal.
        showDailyBuySaveModel.NotEnoughShowTimes += 1;
        showDailyBuySaveModel.NotEnoughLastShowTime = DateTime.Now;
        Singleton<CommonNativaDataManager>.Instance.ShowDailyBuyModel = LitJson.JsonMapper.ToJson(showDailyBuySaveModel);
        currentDailyOfferType = ShowDailyBuyType.NotEnoughDiamond;
    }

    public void UpdateNoActionModel()
    {
        showDailyBuySaveModel.NoActionShowTimes += 1;
        showDailyBuySaveModel.NoActionLastShowTime = DateTime.Now;
        Singleton<CommonNativaDataManager>.Instance.ShowDailyBuyModel = LitJson.JsonMapper.ToJson(showDailyBuySaveModel);
        currentDailyOfferType = ShowDailyBuyType.NoAction;
    }



    /// <summary>
    /// Limits parsed from remote JSON, whose keys must match these field names. The intervals are
    /// seconds, compared with TotalSeconds.
    /// </summary>
    public class ShowDailyOfferLimitation
    {

        /// <summary>
        /// 钻石不够时，当天显示的最大次数
        /// </summary>
        public int not_enough_max_times = 3;

        /// <summary>
        /// 两次显示的间隔 7 MIN
        /// </summary>
        public int not_enough_show_interval = 60 * 7;

        /// <summary>
        /// offer 倒计时 时结束弹出最大次数
        /// </summary>
        public int no_action_max_times = 3;

        /// <summary>
        /// 两次显示的间隔 7 min
        /// </summary>
        public int no_action_show_interval = 60 * 7;
    }

}
