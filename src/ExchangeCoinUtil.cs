/*
 * Prices the gold coin exchange, which grows geometrically with the number of exchanges already
 * made. It also changes the gold coin balance, counts money-bought exchanges and notifies
 * listeners.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class ExchangeCoinUtil
{
    public const int BoostProductNum = 10;

    public static BigNumber GetCurrentExchangeMoney()
    {
        int exchangedTimes = Singleton<NativeDataManager>.Instance.ExChangeCoinTimes;
        BigNumber exchangedStart = Singleton<UserDataManager>.Instance.GetExchangedStart();
        float exchangedStartNumber = (float)exchangedStart.number;
        int exchangedStartPer = exchangedStart.per;

        BigNumber exchangedTotal = Singleton<UserDataManager>.Instance.GetExchangedTotal();
        double exchangedTotalNumber = (float)exchangedTotal.number;
        int exchangedTotalPer = exchangedTotal.per;

        // price number = start * total^times and per = start.per + total.per * times. For example,
        // start (2, 3), total (1.5, 1) and 2 exchanges give number 4.5 and per 5.
        double number = exchangedStartNumber * System.Math.Pow(exchangedTotalNumber, exchangedTimes);
        int per = exchangedStartPer + exchangedTotalPer * exchangedTimes;
        return new BigNumber(number, per);
    }

    public static void ChangeGoldCoins(int coinsNum, bool isUseMoney = false)
    {
        // Only positive, money-bought changes advance the exchange count that drives the next
        // price.
        if (coinsNum > 0 && isUseMoney) {
            Singleton<NativeDataManager>.Instance.ExChangeCoinTimes++;
        }

        if (coinsNum < 0) {
            Singleton<EventLogger>.Instance.LogEventTotal("use_goldboost_total", "action", "use");
        }

        Singleton<CommonNativaDataManager>.Instance.GoldCoinAmount += coinsNum;
        Facade.Instance.SendNotification("cmd_gold_coin_changed");
    }

    public static bool IsGoldEnough()
    {
        // Gold counts as enough when the balance is at least BoostProductNum, which is 10 coins.
        return Singleton<CommonNativaDataManager>.Instance.GoldCoinAmount >= BoostProductNum;
    }
}
