using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using PureMVC.Patterns;
using Xunit;

// The manager and upgrade windows, driven as a player taps them. The game is shared with the other
// tests of the "Game" collection, so each test compares before and after. Where a test needs money it
// gives it the way the game's rewards do: UserDataManager.AddUserMoney, then "cmd_money_changed".
[Collection("Game")]
public class ManagerUpgradeTests
{
    private readonly GameFixture mGame;

    public ManagerUpgradeTests(GameFixture game)
    {
        mGame = game;
    }

    private static double Money()
    {
        return Singleton<UserDataManager>.Instance.GetUserMoney().ToRealNumber();
    }

    // A bound on what the businesses that run by themselves may earn in the frame a tap takes (a
    // round of each, with room for boosts), so that money checks hold whatever other tests hired.
    private static double AutoIncomeBound()
    {
        var loginProxy = Facade.Instance.RetrieveProxy("LoginProxy") as LoginProxy;
        double income = 0;
        foreach (UserProductModel p in loginProxy.UserProductList)
        {
            if (p.IsAuto && !p.Locked) income += 10 * p.CalculateProductProfit().ToRealNumber();
        }
        return income;
    }

    private static void GiveMoney(double amount)
    {
        Singleton<UserDataManager>.Instance.AddUserMoney(new BigNumber(amount));
        Facade.Instance.SendNotification("cmd_money_changed");
        Host.Step();
    }

    private static UserProductModel Business(int id)
    {
        var loginProxy = Facade.Instance.RetrieveProxy("LoginProxy") as LoginProxy;
        return loginProxy.UserProductList.Find(p => p.ID == id);
    }

    // The row's timer opens the manager window; a manager of a locked business or one the player
    // can't pay for is refused; Farmer Fred ($400) is hired: his price is taken and Wheat runs by
    // itself; Penny Fred (a cheaper-manager) makes Wheat's next unit 10% cheaper.
    [Fact]
    public void HiringAManagerTakesItsPriceAndRunsItsBusiness()
    {
        Assert.True(mGame.Booted);
        Assert.Equal("clicked 0/time_content", Host.Run("click 0/time_content"));
        Assert.True(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_Manager));
        string screen = Host.Show();
        Assert.Contains("[WindowID_Manager] managerPanel", screen);
        Assert.Contains("  1/name: Farmer Fred", screen);
        Assert.Contains("  1/money: 400", screen);

        var managers = (Facade.Instance.RetrieveProxy("ManagerProxy") as ManagerProxy).ManagerViewList;
        ManagerViewModel lockedOne = managers.Find(m => m.PrizeType == (int)ManagerModel.PriceType.USD && Business(m.BusinessId).Locked);
        double lockedPrice = lockedOne.Price.ToRealNumber();
        GiveMoney(Math.Max(0, lockedPrice + 400 + 10000 - Money()) + 1);

        // Refused: enough money, but its business is locked; and one that costs more than the player has.
        double before = Money();
        Assert.Equal(lockedOne.ID + "/hire is disabled", Host.Run("click " + lockedOne.ID + "/hire"));
        ManagerViewModel dearOne = managers.FindLast(m => m.PrizeType == (int)ManagerModel.PriceType.USD);
        Assert.True(dearOne.Price.ToRealNumber() > Money());
        Assert.Equal(dearOne.ID + "/hire is disabled", Host.Run("click " + dearOne.ID + "/hire"));
        Assert.InRange(Money(), before, before + AutoIncomeBound());
        Assert.Contains("  " + lockedOne.ID + "/name: " + lockedOne.Name, Host.Show());

        // Hired: $400 taken, the row leaves the window, Wheat runs by itself.
        UserProductModel wheat = Business(1);
        Assert.Equal("clicked 1/hire", Host.Run("click 1/hire"));
        Assert.InRange(Money(), before - 400, before - 400 + AutoIncomeBound());
        Assert.True(wheat.IsAuto);
        screen = Host.Show();
        Assert.DoesNotContain("  1/name: Farmer Fred", screen);
        Assert.Matches(new Regex(@"  0/time_content_txt: \S+ Auto\n"), screen.Replace("\r", "") + "\n");
        double hired = Money();
        Host.RunFor(5f);
        Assert.True(Money() > hired);

        // Penny Fred: Wheat's next unit costs 10% less.
        double cost = wheat.CostMoney.ToRealNumber();
        Assert.Equal("clicked 11/hire", Host.Run("click 11/hire"));
        Assert.Equal(cost * 0.9, wheat.CostMoney.ToRealNumber(), 2);

        Assert.Equal("clicked close", Host.Run("click close"));
        Assert.False(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_Manager));
    }

    // The menu's Upgrade entry opens the upgrade window; an upgrade dearer than the player's money
    // can't be bought; the first one on offer is bought: its price is taken, its business's profit
    // (every business's for id 99) is multiplied and the row's offer leaves the list.
    [Fact]
    public void BuyingACashUpgradeTakesItsPriceAndMultipliesProfit()
    {
        Assert.True(mGame.Booted);
        Assert.Equal("clicked menu", Host.Run("click menu"));
        Assert.True(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_Menu));
        Assert.Equal("clicked 1/name", Host.Run("click 1/name"));
        Assert.True(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_Upgrade));
        Assert.False(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_Menu));

        var upgradeProxy = Facade.Instance.RetrieveProxy(UpgradeProxy.NAME) as UpgradeProxy;
        var offers = new List<UpgradeViewModel>(upgradeProxy.GetShowUpgradeViewList());
        UpgradeViewModel first = offers[0];
        string screen = Host.Show();
        Assert.Contains("[WindowID_Upgrade] upgradePanel", screen);
        Assert.Contains("  0/description: " + first.description, screen);
        Assert.Contains("  0/money: $" + first.price.ToIntegerString(0, true), screen);

        // Too little money: the dearest row on the page is refused.
        int dear = offers.FindLastIndex(u => u.price.ToRealNumber() > Money());
        double before = Money();
        Assert.Equal(dear + "/is_locked is disabled", Host.Run("click " + dear + "/is_locked"));
        Assert.InRange(Money(), before, before + AutoIncomeBound());

        double price = first.price.ToRealNumber();
        GiveMoney(Math.Max(0, price - Money()) + 1);
        before = Money();
        var profits = new Dictionary<int, double>();
        var loginProxy = Facade.Instance.RetrieveProxy("LoginProxy") as LoginProxy;
        foreach (UserProductModel p in loginProxy.UserProductList) profits[p.ID] = p.Profit;

        Assert.Equal("clicked 0/is_locked", Host.Run("click 0/is_locked"));
        Assert.InRange(Money(), before - price, before - price + AutoIncomeBound());
        foreach (UserProductModel p in loginProxy.UserProductList)
        {
            bool upgraded = first.bussiness_id == 99 || first.bussiness_id == p.ID;
            Assert.Equal(profits[p.ID] * (upgraded ? first.profit : 1), p.Profit);
        }
        Assert.DoesNotContain(upgradeProxy.GetShowUpgradeViewList(), u => u.id == first.id);

        Assert.Equal("clicked close", Host.Run("click close"));
        Assert.False(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_Upgrade));
    }

    // The upgrade window's Diamonds tab lists the props with their diamond price. With one diamond too
    // few, Skip 1 day says so and offers the shop (or its daily deal); with enough, it takes its price and
    // shows the success window.
    [Fact]
    public void TheDiamondTabBuysAPropForDiamonds()
    {
        Assert.True(mGame.Booted);
        UserDataManager user = Singleton<UserDataManager>.Instance;
        int diamonds = user.GetUserDiamond();
        var props = (Facade.Instance.RetrieveProxy("ShopProxy") as ShopProxy).PropViewList;
        int skip = props.FindIndex(p => p.type == 2);
        int price = props[skip].price;
        Host.Run("click menu");
        Host.Run("click 1/name");
        Assert.Equal("clicked diamond_button", Host.Run("click diamond_button"));
        Assert.Matches(new Regex("  " + skip + "/props_name: Skip 1 day\n.*\n  " + skip + "/diamond: cost & " + price + "\n"), Host.Show().Replace("\r", ""));
        try
        {
            user.AddUserDiamond("test", price);
            user.MinusUserDiamond("test", user.GetUserDiamond() - price + 1);
            Assert.Equal("clicked " + skip + "/is_locked", Host.Run("click " + skip + "/is_locked"));
            Assert.Equal(price - 1, user.GetUserDiamond());
            Assert.Contains("[WindowID_DiamondToast] DiamondToast\n  label: Not enough diamonds!", Host.Show());
            Assert.True(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_Shop) || UICenterMasterManager.Instance.IsShow(WindowID.WindowID_Daily_Buy));

            user.AddUserDiamond("test", 1);
            Assert.Equal("clicked " + skip + "/is_locked", Host.Run("click " + skip + "/is_locked"));
            Assert.Equal(0, user.GetUserDiamond());
            Assert.Contains("[WindowID_ShopBuySuccess] BuyPanel_1", Host.Show());
        }
        finally
        {
            foreach (WindowID id in new[] { WindowID.WindowID_ShopBuySuccess, WindowID.WindowID_DiamondToast, WindowID.WindowID_Shop, WindowID.WindowID_Daily_Buy, WindowID.WindowID_Upgrade })
            {
                if (UICenterMasterManager.Instance.IsShow(id)) GameUIUtils.OnCloseWindow(id);
            }
            if (user.GetUserDiamond() < diamonds) user.AddUserDiamond("test", diamonds - user.GetUserDiamond());
            else user.MinusUserDiamond("test", user.GetUserDiamond() - diamonds);
        }
    }
}
