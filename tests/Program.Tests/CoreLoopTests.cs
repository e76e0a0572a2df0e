using System;
using System.Collections.Generic;
using System.IO;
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
    // of Wheat for their cost, and its unit milestone (25) doubles its speed. A rate the money can't pay
    // buys nothing. In a game of its own: a new player with $1,000 and no manager.
    [Fact]
    public void BuyingUnitsAtTheBuyRateUpdatesTheRowAndReachesItsMilestone()
    {
        string dataDir = ExampleProcess.NewDataDir(("key_showed_guide", "[0,1,2,3,4,5,6,7,13]"),
            ("3_user_money", LitJson.JsonMapper.ToJson(new BigNumber(1000))));
        try
        {
            string[] screens = ExampleProcess.Run(dataDir, "click buy_sprite\nclick buy_sprite\nclick 0/buttom_content\nshow\n"
                + "click buy_sprite\nwait 1.1\nshow\nclick 0/buttom_content\nwait 0.2\nshow\nclick buy_sprite\nclick buy_sprite\nshow\nquit\n").Replace("\r", "").Split("\n[WindowID_Login]");

            // The harmless mistake: x100 (Wheat's hundred cost $49,526.85) with $1,000.
            Assert.Contains("  buy_number: x100\n", screens[1]);
            Assert.Contains("  0/buy_money: $49,526.85\n", screens[1]);
            Assert.Contains("  money: $1,000.00\n", screens[1]);
            Assert.Contains("  0/icon_number: 1\n", screens[1]);

            // MAX: the 43 units the money pays for, past the milestone.
            Assert.Contains("  buy_number: xMAX\n", screens[2]);
            Assert.Contains("  0/buy_number: x43\n  0/buy_money: $991.11\n", screens[2]);
            Assert.Contains("  money: $8.89\n", screens[3]);
            Assert.Contains("  0/icon_number: 44\n", screens[3]);
            Assert.Contains("  0/product_number: $44.00\n", screens[3]);
            Assert.Contains("  Titte: 25 Wheat\n  Description: speed of Wheat x2\n", screens[3]);

            // After MAX comes x1, then x10 again, which is kept.
            Assert.Contains("  buy_number: x10\n", screens[4]);
            Assert.Equal(10, (int)ExampleProcess.Prefs(dataDir)["3_user_buy_rate"]["value"]);
        }
        finally
        {
            Directory.Delete(dataDir, true);
        }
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
