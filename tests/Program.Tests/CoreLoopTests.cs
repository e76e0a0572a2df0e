using System;
using System.Collections.Generic;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

// The main screen's core loop, played by taps and waits on the shared game: run a business, unlock
// the next one, buy units at the buy rate. Each test compares before and after, so it holds whatever
// the other tests of the collection did first.
[Collection("Game")]
public class CoreLoopTests
{
    private readonly GameFixture mGame;

    public CoreLoopTests(GameFixture game)
    {
        mGame = game;
    }

    // A tap on a business's icon starts its run: the progress fills over its time, then the money grows
    // by its profit (boosted). A tap on a business already running starts nothing new.
    [Fact]
    public void TappingABusinessRunsItOnceAndPaysItsProfit()
    {
        Assert.True(mGame.Booted);
        WaitForManualRuns();
        int i = ManualRow();
        UserProductModel row = Rows()[i];
        double needTime = row.need_time * 1.0 / row.TmpSpeed;
        BigNumber boosted = CalculateMoneyUtil.GetBoostedMoney(row.CalculateProductProfit());
        double profit = boosted.ToRealNumber();
        Assert.Contains("  " + i + "/product_number: " + boosted.ToStringNormal(true) + "\n", Screen());
        double before = Money();

        Assert.Equal("clicked " + i + "/icon", Host.Run("click " + i + "/icon"));
        Assert.True(row.is_run);
        double runTime = row.run_time;
        Host.RunFor((float)needTime / 2);
        float fill = Host.FindActive(i + "/top_progress").GetComponent<UISprite>().fillAmount;
        Assert.InRange(fill, 0.3f, 0.7f);

        // The harmless mistake: the running business is tapped again (on its progress bar).
        Assert.Equal("clicked " + i + "/top_progress", Host.Run("click " + i + "/top_progress"));
        Assert.Equal(runTime, row.run_time);

        Host.RunFor((float)needTime / 2 + 0.2f);
        Assert.False(row.is_run);
        if (NoManagers())
        {
            Assert.Equal(before + profit, Money(), 6);
            Assert.Contains("  money: " + Singleton<UserDataManager>.Instance.GetUserMoney().ToStringWithOutUnits() + "\n", Screen());
        }
        else
        {
            Assert.True(Money() >= before + profit);
        }
    }

    // lock_item of a locked business unlocks it when the money is greater than its price: the money
    // goes down by the price and the row shows the business. Too little money changes nothing.
    [Fact]
    public void UnlockingABusinessCostsItsPriceAndOpensTheRow()
    {
        Assert.True(mGame.Booted);
        List<UserProductModel> rows = Rows();
        int i = rows.FindIndex(r => r.Locked);
        Assert.True(i > 0, "no locked business");

        // The harmless mistake: the dearest business, far beyond the money.
        int last = rows.Count - 1;
        if (rows[last].Locked && !Singleton<UserDataManager>.Instance.GetUserMoney().isBiggerThan(rows[last].CostMoney))
        {
            double moneyBefore = Money();
            Assert.Equal("clicked " + last + "/lock_item", Host.Run("click " + last + "/lock_item"));
            Assert.True(rows[last].Locked);
            Assert.Equal(moneyBefore, Money(), 6);
            Assert.Contains("  " + last + "/unlock_name: " + rows[last].name + "\n", Screen());
        }

        EarnMoreThan(() => rows[i].CostMoney);
        WaitForManualRuns();
        double price = rows[i].CostMoney.ToRealNumber();
        double before = Money();
        Assert.Equal("clicked " + i + "/lock_item", Host.Run("click " + i + "/lock_item"));
        Assert.False(rows[i].Locked);
        Assert.True(rows[i].Number >= 1);
        if (NoManagers()) Assert.Equal(before - price, Money(), 6);
        else Assert.True(Money() < before);

        Host.RunFor(0.2f);
        string screen = Screen();
        Assert.DoesNotContain("  " + i + "/unlock_name: ", screen);
        Assert.Contains("  " + i + "/icon_number: " + rows[i].Number + "\n", screen);
        Assert.Null(Host.FindActive(i + "/lock_item"));
    }

    // buy_sprite cycles the buy rate x1, x10, x100, MAX and keeps it; buttom_content buys that many units
    // for their cost; the row's labels follow, and unit milestones raise the business's speed or profit.
    // A rate the money can't pay buys nothing.
    [Fact]
    public void BuyingUnitsAtTheBuyRateUpdatesTheRowAndReachesMilestones()
    {
        Assert.True(mGame.Booted);
        LoginProxy login = Facade.Instance.RetrieveProxy("LoginProxy") as LoginProxy;
        var labels = new Dictionary<int, string> { { 1, "x1" }, { 10, "x10" }, { 100, "x100" }, { -1, "xMAX" } };
        var next = new Dictionary<int, int> { { 1, 10 }, { 10, 100 }, { 100, -1 }, { -1, 1 } };
        for (int tap = 0; tap < 4; tap++)
        {
            int expected = next[login.BuyRate];
            Assert.Equal("clicked buy_sprite", Host.Run("click buy_sprite"));
            Assert.Equal(expected, login.BuyRate);
            Assert.Equal(expected, Singleton<UserDataManager>.Instance.GetUserBuyRate());
            Assert.Equal(labels[expected], Host.LabelText(Host.FindActive("buy_number")));
        }

        int i = ManualRow();
        UserProductModel row = Rows()[i];

        // The harmless mistake: x100 when the money can't pay for a hundred.
        SetBuyRate(login, 100);
        if (!Singleton<UserDataManager>.Instance.GetUserMoney().isBiggerThan(row.CostMoney))
        {
            int units = row.Number;
            double moneyBefore = Money();
            Host.Run("click " + i + "/buttom_content");
            Assert.Equal(units, row.Number);
            Assert.Equal(moneyBefore, Money(), 6);
        }

        // x1: one unit for its cost.
        SetBuyRate(login, 1);
        EarnMoreThan(() => row.CostMoney);
        WaitForManualRuns();
        int before = row.Number;
        double cost = row.CostMoney.ToRealNumber();
        double money = Money();
        Assert.Equal("clicked " + i + "/buttom_content", Host.Run("click " + i + "/buttom_content"));
        Assert.Equal(before + 1, row.Number);
        if (NoManagers()) Assert.Equal(money - cost, Money(), 6);
        Host.RunFor(0.2f);
        string screen = Screen();
        Assert.Contains("  " + i + "/icon_number: " + row.Number + "\n", screen);
        Assert.Contains("  " + i + "/buy_money: " + row.CostMoney.ToStringWithOutUnits() + "\n", screen);
        Assert.Contains("  " + i + "/product_number: " + CalculateMoneyUtil.GetBoostedMoney(row.CalculateProductProfit()).ToStringNormal(true) + "\n", screen);

        // MAX, until the next unit milestone of the business: its speed or profit is multiplied.
        List<AchieveModel> milestones = Singleton<ModelManager>.Instance.GetProductAchievement(row.ID);
        int reached = row.mUserSaveData.unlock_index;
        Assert.True(reached + 1 < milestones.Count, "no milestone left");
        AchieveModel milestone = milestones[reached + 1];
        UserProductModel boosted = Rows()[milestone.effectBussinessId - 1];
        int speed = boosted.Speed;
        SetBuyRate(login, -1);
        for (int round = 0; round < 100 && row.Number < milestone.need_number; round++)
        {
            EarnMoreThan(() => row.CostMoney);
            Host.RunFor(1.1f);
            if (!Singleton<UserDataManager>.Instance.GetUserMoney().isBiggerThan(row.CostMoney)) continue;
            int units = row.Number;
            int buying = row.CostMoney.Tmp;
            Assert.Equal("clicked " + i + "/buttom_content", Host.Run("click " + i + "/buttom_content"));
            Assert.Equal(units + buying, row.Number);
        }
        Assert.True(row.Number >= milestone.need_number, "milestone " + milestone.need_number + " not reached");
        Assert.True(row.mUserSaveData.unlock_index > reached);
        // One MAX buy may pass more than one milestone; each that speeds the same business multiplies.
        int factor = 1;
        for (int m = reached + 1; m <= row.mUserSaveData.unlock_index; m++)
        {
            if (milestones[m].effectBussinessId == milestone.effectBussinessId && milestones[m].speed > 1) factor *= milestones[m].speed;
        }
        Assert.Equal(speed * factor, boosted.Speed);
        SetBuyRate(login, 1);
    }

    private static List<UserProductModel> Rows()
    {
        return (Facade.Instance.RetrieveProxy("LoginProxy") as LoginProxy).UserProductList;
    }

    // The first open business without a manager; if every open one has a manager, the next one unlocked.
    private static int ManualRow()
    {
        int i = Rows().FindIndex(r => !r.Locked && !r.IsAuto);
        if (i >= 0) return i;
        i = Rows().FindIndex(r => r.Locked);
        Assert.True(i > 0, "no business to run by hand");
        EarnMoreThan(() => Rows()[i].CostMoney);
        Host.Run("click " + i + "/lock_item");
        Assert.False(Rows()[i].Locked);
        return i;
    }

    private static double Money()
    {
        return Singleton<UserDataManager>.Instance.GetUserMoney().ToRealNumber();
    }

    private static bool NoManagers()
    {
        return !Rows().Exists(r => !r.Locked && r.IsAuto);
    }

    private static string Screen()
    {
        return Host.Show().Replace("\r", "") + "\n";
    }

    // Taps the buy rate until it is that one.
    private static void SetBuyRate(LoginProxy login, int rate)
    {
        for (int tap = 0; tap < 4 && login.BuyRate != rate; tap++) Host.Run("click buy_sprite");
        Assert.Equal(rate, login.BuyRate);
        Host.RunFor(1.1f);
    }

    // Lets the manual runs that are going end.
    private static void WaitForManualRuns()
    {
        for (int i = 0; i < 400 && Rows().Exists(r => !r.Locked && !r.IsAuto && r.is_run); i++) Host.RunFor(0.1f);
    }

    // Taps the open businesses and waits, as a player earns, until the money is greater than the amount.
    private static void EarnMoreThan(Func<BigNumber> amount)
    {
        for (int round = 0; round < 2000 && !Singleton<UserDataManager>.Instance.GetUserMoney().isBiggerThan(amount()); round++)
        {
            List<UserProductModel> rows = Rows();
            for (int i = 0; i < rows.Count; i++)
            {
                if (!rows[i].Locked && !rows[i].IsAuto && !rows[i].is_run) Host.Run("click " + i + "/icon");
            }
            Host.RunFor(0.5f);
        }
        Assert.True(Singleton<UserDataManager>.Instance.GetUserMoney().isBiggerThan(amount()), "could not earn " + amount().ToStringNormal(true));
    }
}
