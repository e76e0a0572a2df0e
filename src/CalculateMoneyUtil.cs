/*
 * Computes elapsed or offline earnings as BigNumber values. Each duration helper converts its
 * input to seconds. GetNumberBySecondsInterval then sums the earnings of products in the user's
 * main list that are automatic, unlocked and able to finish a cycle in the interval.
 * CalculateRealMoney scales each product's per-second profit by the shop boost, by the sunglasses
 * rate on level 1, and by the ad rate for the part of the interval covered by the ad reward
 * length. GetBoostedMoney applies a similar combined rate to a given amount.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class CalculateMoneyUtil
{
    private const long oneDaySeconds = 60 * 60 * 24;

    private const long oneHourSeconds = 60 * 60;

    private const long oneMinuteSeconds = 60;

    private const long oneSecond = 1;

    private const int boostIncomeRate = 2;

    /// <summary>
    /// Days become seconds in long arithmetic, so 2 days is 172800 seconds.
    /// </summary>
    public static BigNumber GetEarnedNumberByDays(long days)
    {
        return GetNumberBySecondsInterval(oneDaySeconds * days);
    }

    public static BigNumber GetEarnedNumberByHours(long hours)
    {
        return GetNumberBySecondsInterval(oneHourSeconds * hours);
    }

    public static BigNumber GetEarnedNumberByMinutes(long minutes)
    {
        return GetNumberBySecondsInterval(oneMinuteSeconds * minutes);
    }

    public static BigNumber GetEarnedNumberBySeconds(long seconds)
    {
        return GetNumberBySecondsInterval(seconds);
    }    

    /// <summary>
    /// The returned object is the shared static tmpRealMoney, so each call resets it and overwrites
    /// the previous result.
    /// </summary>
    public static BigNumber GetBoostedMoney(BigNumber money)
    {
        BigNumber rate = GetCurrentTotalRate();
        tmpRealMoney.set(money);
        // A rate of zero or less leaves the amount unchanged rather than zeroing it.
        if (rate.isBiggerThan(new BigNumber(0, 0))) {
            tmpRealMoney.Times(rate);
        }
        return tmpRealMoney;
    }

    private static BigNumber GetNumberBySecondsInterval(long timeInterval)
    {
        BigNumber intervalNumber = new BigNumber();
        foreach (UserProductModel userProductModels in Singleton<UserDataManager>.Instance.UserData.mainList) {
            // need_time / TmpSpeed is the cycle length. With need_time 60 and speed 2, the
            // interval must be at least 30 seconds, and a qualifying product is then paid for the
            // whole interval.
            if (userProductModels.IsAuto && !userProductModels.Locked && timeInterval >= (userProductModels.need_time / userProductModels.TmpSpeed)) {
                BigNumber realMoney = CalculateRealMoney(timeInterval, userProductModels.CalculateProfitPerSec());
                intervalNumber.Add(realMoney);
            }
        }

        return intervalNumber;
    }

    private static BigNumber CalculateRealMoney(long timeInterval, BigNumber profitPerSecond)
    {
        BigNumber realMoney = new BigNumber();
        // The length in seconds of the ad reward period; CalculateRealMoney splits the interval
        // around it.
        long AdsRewardLength = Singleton<UserDataManager>.Instance.GetAdsRewardLength();
        ShopProxy shopProxy = Facade.Instance.RetrieveProxy("ShopProxy") as ShopProxy;
        BigNumber extraRatio = new BigNumber(1, 0);

        if(shopProxy != null && shopProxy.BoostSaveModel != null)
            extraRatio = extraRatio.Times(shopProxy.BoostSaveModel.TotalRate);
        else
            extraRatio = new BigNumber(1, 0);

        if (Singleton<UserDataManager>.Instance.GetProSunglasses().isActive && LevelManager.Instance.IsLevel_1())
        {
            extraRatio = extraRatio.Times(Singleton<UserDataManager>.Instance.GetProSunglasses().rate);  
        }
        //看广告 翻倍
        if (AdsRewardLength == 0) {
            realMoney.set(profitPerSecond).Times(timeInterval).Times(extraRatio);
        } else if (timeInterval > AdsRewardLength) {
            // A copy is made so that multiplying by the ad rate leaves extraRatio intact for the
            // remainder.
            BigNumber adRatio = new BigNumber(extraRatio.number, extraRatio.per);
            adRatio.Times((float)Singleton<NativeDataManager>.Instance.UserAdRate);
            realMoney.Add(CalculateMoney(AdsRewardLength, profitPerSecond, adRatio));
            realMoney.Add(CalculateMoney(timeInterval - AdsRewardLength, profitPerSecond, extraRatio));
        } else {
            BigNumber adRatio = new BigNumber(extraRatio.number, extraRatio.per);
            adRatio = adRatio.Times((float)Singleton<NativeDataManager>.Instance.UserAdRate);
            realMoney.Add(CalculateMoney(timeInterval, profitPerSecond, adRatio));
        }
        return realMoney;
    }

    private static BigNumber CalculateMoney(long timeInterval, BigNumber profitPerSecond, BigNumber rate)
    {
        return new BigNumber().set(profitPerSecond).Times(timeInterval).Times(rate);
    }

    /// <summary>
    /// Uses the same split with an integer rate: bonusLength seconds earn profit times rate and the
    /// rest earn plain profit. If the bonus covers the whole interval, all of it is multiplied.
    /// </summary>
    private static BigNumber CalculateBonusMoney(long bonusLength, long timeInterval, int rate, BigNumber profitPerSecond)
    {
        BigNumber realMoney = new BigNumber();
        if (bonusLength >= timeInterval) {
            realMoney.set(profitPerSecond).Times(rate).Times(timeInterval);
        } else {
            BigNumber bonusMoney = new BigNumber();
            bonusMoney.set(profitPerSecond).Times(rate).Times(bonusLength);
            realMoney.Add(bonusMoney);
            BigNumber notBonusMoney = new BigNumber();
            notBonusMoney.set(profitPerSecond).Times(timeInterval - bonusLength);
            realMoney.Add(notBonusMoney);
        }
        return realMoney;
    }

    /// <summary>
    /// Multiplies 1 by the ad rate while an ad reward length is set, by the sunglasses rate on
    /// level 1, and by the shop boost. Each factor applies to the whole amount, unlike
    /// CalculateRealMoney, which applies the ad rate to only part of an interval.
    /// </summary>
    private static BigNumber GetCurrentTotalRate() {
        BigNumber totalRate = new BigNumber(1, 0);
        if (Singleton<UserDataManager>.Instance.GetAdsRewardLength() > 0) {
            totalRate = totalRate.Times((float)Singleton<NativeDataManager>.Instance.UserAdRate);
        }

        if(Singleton<UserDataManager>.Instance.GetProSunglasses().isActive && LevelManager.Instance.IsLevel_1())
        {
            totalRate = totalRate.Times(Singleton<UserDataManager>.Instance.GetProSunglasses().rate);  
        }

        ShopProxy shopProxy = Facade.Instance.RetrieveProxy("ShopProxy") as ShopProxy;
        if (shopProxy != null) {
            IncomeBoostSaveModel boostModel = shopProxy.BoostSaveModel;
            if (boostModel != null) {
                totalRate = totalRate.Times(boostModel.TotalRate);
            }
        }

        return totalRate;
    }

    /// <summary>
    /// Scratch value reused and returned by GetBoostedMoney.
    /// </summary>
    private static BigNumber tmpRealMoney = new BigNumber();
}
