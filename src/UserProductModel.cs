/*
 * Keeps one product's runtime economics on top of its saved UserSaveData; most properties read and
 * write straight through, so changes land in the save data. Buying goes through AddProductNumber
 * or InitProductNumeber, which call UpdateProductProfit to keep the saved cumulative output
 * (ProductNumber), next-unit price (CostNumber) and count in step. CalculateProductProfit and
 * CalculateProfitPerSec turn the output into income using angel, gold-item and speed-up state from
 * UserDataManager. CalculateCostNumber prices one unit, buyRate units or the most affordable
 * units. Several BigNumber fields are reused scratch objects, so returned values change on the
 * next call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
///<summary>
/// 用户每个产品数据模型
/// </summary>
public class UserProductModel
{
    public string name = string.Empty; //产品名字

    public UserSaveData mUserSaveData; //玩家数据

    //从表里取出来的running_time ，在计算在后台的收益要用到
    public double lasttime;

    public BigNumber buy_price; // 购买第一个的价格

    public BigNumber single_price; //单个收益

    public long rate;//价格指数上涨 x%

    /// <summary>
    /// Cached price, built lazily by CostMoney and refreshed only when UpdateCostNumber runs; it
    /// does not follow money, discount or count changes by itself.
    /// </summary>
    private BigNumber costMoney;

    private bool isTmpCountOff;//是否临时打折

    public bool is_run; //是否运行

    public double run_time;//运行（开始）的时间

    public double need_time;//产品总时间

    /// <summary>
    /// Scratch buffers reused across calls: CalculateProductProfit returns realProfit itself and
    /// CalculateProfitPerSec returns temPerSecNumber, so a caller that keeps a result must copy it.
    /// </summary>
    private BigNumber temPerSecNumber = new BigNumber();

    private BigNumber realProfit;

    private BigNumber tmpClaimNum;


    public UserProductModel()
    {
        mUserSaveData = new UserSaveData();

        tmpClaimNum = new BigNumber();

    }

    public bool Locked
    {
        get { return mUserSaveData.is_locked; }
        set
        {
            mUserSaveData.is_locked = value;
        }
    }

    public bool IsAuto
    {
        get { return mUserSaveData.is_auto; }
        set
        {  mUserSaveData.is_auto = value; }
    }

    public bool IsCheaper
    {
        get { return mUserSaveData.is_cheaper; }
        set
        {	 mUserSaveData.is_cheaper = value; }
    }

    public double CountOff
    {
        get { return mUserSaveData.countOff; }
        set { mUserSaveData.countOff = value; }
    }

    public bool IsShowSec
    {
        get { return mUserSaveData.isShowsec; }
        set { mUserSaveData.isShowsec = value; }
    }

    public int Number
    {
        get { return mUserSaveData.number; }
    }

    /// <summary>
    /// A negative amount is reported but still applied. UserDataManager receives the delta, not the
    /// total, after the save data has been updated.
    /// </summary>
    public void AddProductNumber(int number)
    {
        if (number < 0)
        {
            U2.Debugger.ReportException("AddProductNumber", null);
        }
        int totalNumber = mUserSaveData.number + number;
        UpdateProductProfit(totalNumber);
        Singleton<UserDataManager>.Instance.UpdateProductAllNumber(mUserSaveData.id, number);
    }

    /// <summary>
    /// Sets an absolute count without reporting anything to UserDataManager.
    /// </summary>
    public void InitProductNumeber(int num)
    {

        UpdateProductProfit(num);
    }

    public int ID
    {
        get { return mUserSaveData.id; }
        set { mUserSaveData.id = value; }
    }

    /// <summary>
    /// 总收益倍数;
    /// </summary>
    /// <value>The profit.</value>
    public double Profit
    {
        get
        {
            // The getter moves a value still held in m_profit into TotalProfit while TotalProfit
            // sits at its default 1, then resets m_profit. It also flips a negative total to
            // positive, so merely reading the property can change the saved data.
            if (mUserSaveData.m_profit != 1 && mUserSaveData.TotalProfit == 1)
            {
                mUserSaveData.TotalProfit = mUserSaveData.m_profit;
                mUserSaveData.m_profit = 1;

            }
            if (mUserSaveData.TotalProfit < 0)
            {
                mUserSaveData.TotalProfit = -mUserSaveData.TotalProfit;
            }
            return mUserSaveData.TotalProfit;
        }
        set { mUserSaveData.TotalProfit = value; }
    }

    public int Speed
    {
        get { return mUserSaveData.m_speed; }
        set { mUserSaveData.m_speed = value; }
    }

    /// <summary>
    /// 速度;
    /// </summary>
    public int TmpSpeed
    {
        get
        {
            // A speed below 1 counts as 1, and it is doubled while the global speed-up has time
            // left: m_speed 3 gives 6.
            int speed = mUserSaveData.m_speed;
            if (speed < 1) { speed = 1; }
            if (Singleton<UserDataManager>.Instance.SpeedUpModel.LeftTime > 0)
            {
                return speed * 2;
            }
            else
            { return speed; }
        }
    }


    /// <summary>
    /// 买入产品的价格;
    /// </summary>
    /// <value>The cost money.</value>
    public BigNumber CostMoney
    {
        get

        {
            if (costMoney == null)
            {
                UpdateCostNumber(Singleton<UserDataManager>.Instance.GetUserBuyRate());
            }
            return costMoney;
        }
        set { costMoney = value; }
    }

    /// <summary>
    /// holidayItem:下一个打折
    /// </summary>
    public bool IsTmpCountOff
    {
        get { return isTmpCountOff; }
        set { isTmpCountOff = value; }
    }

    /// <summary>
    /// 天使收益倍数.Rate the tmp profit.
    /// </summary>
    /// <value>The tmp profit.</value>
    public BigNumber CalculateProductProfit()
    {

        // The angel multiplier is claimed angels times markup, plus 1: 100 angels at a markup of
        // 0.02 gives 3.
        tmpClaimNum.set(Singleton<UserDataManager>.Instance.GetClaimedAngleNum())
            .Times(Singleton<UserDataManager>.Instance.GetAngelMarkUp())
            .Add(1); //比如是 1+0.03x0 ,基础1倍，3%一个是翻滚系数
        if (realProfit == null)
        {
            realProfit = new BigNumber();
        }
        // With no units built, the single-unit income stands in, so an unbought product still
        // shows a figure.
        if (mUserSaveData.number == 0)
        {
            realProfit.set(single_price);
        }
        else
        {
            realProfit.set(mUserSaveData.ProductNumber);
        }

        // Gold items are listed by ID - 1; a listed product earns 7.77 times as much.
        if (Singleton<UserDataManager>.Instance.GetGoldItemList().Contains(ID - 1))
        {
            realProfit.Times(7.77);
        }
        return realProfit.Times(tmpClaimNum);
    }

    public BigNumber CalculateProfitPerSec()
    {
        temPerSecNumber.set(CalculateProductProfit());

        // TmpSpeed / need_time divides as double: speed 2 with need_time 4 scales the cycle profit
        // by 0.5.
        return temPerSecNumber.Times(TmpSpeed / need_time);
    }

    public void UpdateCostNumber(int buyRate)
    {
        costMoney = CalculateCostNumber(buyRate);
    }


    /// <summary>
    /// Works on a copy of the saved CostNumber (the next unit's price), so the save data is not
    /// altered.
    /// </summary>
    private BigNumber CalculateCostNumber(int buyRate)
    {
        double rateDouble = 1 + rate * 0.01f;
        // 买入新产品的价格
        BigNumber tmpCostMoney = new BigNumber(mUserSaveData.CostNumber.number, mUserSaveData.CostNumber.per);
        if (IsCheaper)
        {
            // Discounts stack: CountOff 20 plus the temporary discount turns a price of 100 into
            // 100 × 0.8 × 0.5 = 40.
            tmpCostMoney.Times(1 - CountOff / 100);
        }
        if (isTmpCountOff)
        {
            tmpCostMoney.Times(0.5);
        }
        if (buyRate == LoginProxy.BUY_RATE_ONE)
        {
            return tmpCostMoney;
        }
        else if (buyRate < 0)
        {//买最大值
            // Adds successive unit prices while money strictly exceeds the running total;
            // tmpCostMoney keeps the last affordable total and Tmp its unit count. With price 100,
            // rate 10 and money 250, 210 fits (Tmp 2) but 331 does not. If even one unit is
            // unaffordable, the single price is returned and Tmp is not set.
            int number = 1;
            BigNumber totalMoney = Singleton<UserDataManager>.Instance.GetUserMoney();
            if (!tmpCostMoney.isBiggerThan(totalMoney))
            {
                BigNumber nextCost = new BigNumber(tmpCostMoney.number, tmpCostMoney.per);
                BigNumber totalCost = new BigNumber(tmpCostMoney.number, tmpCostMoney.per);
                nextCost.Times(rateDouble);//总金额
                totalCost.Add(nextCost);//总金额
                while (totalMoney.isBiggerThan(totalCost))
                {
                    tmpCostMoney.set(totalCost);
                    nextCost.Times(rateDouble);//总金额
                    number++;
                    totalCost.Add(nextCost);//总金额
                }
                tmpCostMoney.Tmp = number;
            }
        }
        else
        {
            // Geometric sum of buyRate unit prices: rate 10 and buyRate 10 give (1 - 1.1^10) / (1
            // - 1.1) ≈ 15.94, so a price of 100 becomes about 1594.
            double costFactor = (1 - Math.Pow(rateDouble, buyRate)) / (1 - rateDouble);
            tmpCostMoney.Times(costFactor);
        }
        return tmpCostMoney;
    }
    /// <summary>
    /// 进度条
    /// </summary>
    /// <returns></returns>
    public float GetNumberProgress()
    {
        float result = 0;
        //userSave.unlock_index从-1 开始
        List<AchieveModel> achievements = Singleton<ModelManager>.Instance.GetProductAchievement(ID);
        // unlock_index -1 means nothing is unlocked yet, so progress is measured toward the first
        // threshold. A value over 1 drops by one: 15 built against 10 shows 0.5.
        if (mUserSaveData.unlock_index == -1)
        {
            result = mUserSaveData.number * 1.0f / achievements[mUserSaveData.unlock_index + 1].need_number;
            if (result == 1.0f)
            {
                //在成就界面显示灰色而不是填满状态
                result = 0;
            }
            else if (result > 1)
            {
                result--;
            }
        }
        else if (mUserSaveData.unlock_index == achievements.Count - 1)
        {
            result = 1;
        }
        else
        {
            // Fraction between the reached and next thresholds: thresholds 25 and 50 with 30 built
            // give 5 / 25 = 0.2.
            result =
                ((mUserSaveData.number - achievements[mUserSaveData.unlock_index].need_number)
                * 1.0f) / ((achievements[mUserSaveData.unlock_index + 1].need_number - achievements[mUserSaveData.unlock_index].need_number));
            if (result == 1.0f)
            {
                //在成就界面显示灰色而不是填满状态
                result = 0;
            }
        }

        return result;
    }

    private void UpdateProductProfit(int totalNumber)
    {
        // rate is a percentage growth per unit: rate 7 gives about 1.07, where 0.01f is a float,
        // so the factor is not exact.
        double rateDouble = 1 + rate * 0.01f;
        if (mUserSaveData.number == 0)
        {
            // From zero, output is single_price × count and the next price is buy_price ×
            // r^(count-1). A count of 0 resets both to the base prices; buy_price 4 at rate 7 with
            // count 3 gives 4 × 1.07^2 ≈ 4.58.
            if (totalNumber == 0)
            {

                BigNumber tmp = new BigNumber().set(single_price).Times(1);
                mUserSaveData.ProductNumber.set(tmp);
                BigNumber cost = new BigNumber().set(buy_price).Times(Math.Pow(rateDouble, 0));
                mUserSaveData.CostNumber.set(cost);
            }
            else
            {
                BigNumber tmp = new BigNumber().set(single_price).Times(totalNumber);
                mUserSaveData.ProductNumber.set(tmp);
                BigNumber cost = new BigNumber().set(buy_price).Times(Math.Pow(rateDouble, totalNumber - 1));
                mUserSaveData.CostNumber.set(cost);
            }
        }
        else
        {
            // Later purchases apply only the delta: output grows by delta × single_price × Profit
            // and the price is multiplied by r^delta, e.g. 1.07^2 ≈ 1.145 for two more units.
            int number = totalNumber - mUserSaveData.number;
            if (number < 0)
            {
                Debug.LogError("error in set number!!!!!!");
            }
            else
            {
                BigNumber tmp = new BigNumber().set(single_price).Times(number * Profit);
                mUserSaveData.ProductNumber.Add(tmp);
                mUserSaveData.CostNumber.Times(Math.Pow(rateDouble, number));

            }
        }
        // The count is stored even when the delta was negative and output and price were left
        // unchanged.
        mUserSaveData.number = totalNumber;
    }
}
