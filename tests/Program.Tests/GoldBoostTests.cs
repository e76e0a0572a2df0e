using System.Collections.Generic;
using PureMVC.Patterns;
using Xunit;

// The top bar's gold button, tapped on the shared game. Where the test needs gold coins it gives them
// the way the game's free-gold reward does: ExchangeCoinUtil.ChangeGoldCoins (which also sends
// "cmd_gold_coin_changed"); it compares before and after, whatever the other tests did first.
[Collection("Game")]
public class GoldBoostTests
{
    private readonly GameFixture mGame;

    public GoldBoostTests(GameFixture game)
    {
        mGame = game;
    }

    private static int Gold()
    {
        return Singleton<CommonNativaDataManager>.Instance.GoldCoinAmount;
    }

    // Too few gold coins: the gold button opens the need-gold window and takes nothing; "No" closes it.
    // With enough, it shows the unboosted rows' GoldBoost buttons; a tap takes 10 coins, boosts that
    // business's profit for good, hides the buttons and opens the after-gold window, which names the
    // business and closes by itself.
    [Fact]
    public void GoldBoostTakesTenCoinsAndBoostsTheBusiness()
    {
        Assert.True(mGame.Booted);
        // Spent down first if another test left enough, as a boost spends them.
        if (Gold() >= ExchangeCoinUtil.BoostProductNum) ExchangeCoinUtil.ChangeGoldCoins(-Gold());
        int gold = Gold();
        Assert.Equal("clicked OvergildBtn", Host.Run("click OvergildBtn"));
        Assert.True(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_NeedGoldCoins));
        Assert.Equal(gold, Gold());
        Assert.DoesNotContain("/GoldBoost:", Host.Show());
        Assert.Equal("clicked no_button", Host.Run("click no_button"));
        Assert.False(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_NeedGoldCoins));

        ExchangeCoinUtil.ChangeGoldCoins(ExchangeCoinUtil.BoostProductNum + 5 - gold, false);
        Host.Step();
        gold = Gold();
        Assert.Contains("  GoldCoinTxt: " + gold + "\n", Host.Show().Replace("\r", "") + "\n");

        var loginProxy = Facade.Instance.RetrieveProxy("LoginProxy") as LoginProxy;
        List<UserProductModel> rows = loginProxy.UserProductList;
        List<int> boosted = Singleton<UserDataManager>.Instance.GetGoldItemList();
        int i = rows.FindIndex(p => !p.Locked && !boosted.Contains(rows.IndexOf(p)));
        Assert.True(i >= 0);
        double profit = CalculateMoneyUtil.GetBoostedMoney(rows[i].CalculateProductProfit()).ToRealNumber();

        Assert.Equal("clicked OvergildBtn", Host.Run("click OvergildBtn"));
        Assert.Contains("  " + i + "/GoldBoost: Gold boost", Host.Show());
        Assert.Equal("clicked " + i + "/GoldBoost", Host.Run("click " + i + "/GoldBoost"));
        Assert.Equal(gold - ExchangeCoinUtil.BoostProductNum, Gold());
        Assert.Contains(i, Singleton<UserDataManager>.Instance.GetGoldItemList());
        Assert.True(CalculateMoneyUtil.GetBoostedMoney(rows[i].CalculateProductProfit()).ToRealNumber() > profit);
        Assert.True(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_AfterGold));
        string screen = Host.Show();
        Assert.Contains("  Product_label: " + rows[i].name, screen);
        Assert.Contains("  GoldCoinTxt: " + Gold(), screen);
        Assert.DoesNotContain("/GoldBoost:", screen);

        Host.RunFor(2.5f);
        Assert.False(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_AfterGold));
    }
}
