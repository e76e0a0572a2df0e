using System;
using System.IO;
using PureMVC.Patterns;
using Xunit;

// The gold exchange and the cash express on the shared game. Money and diamonds are given the game's
// way (AddUserMoney + "cmd_money_changed", AddUserDiamond) and spent by the jobs themselves; the shop
// (no prefab here) is only asked for, which the console tells.
[Collection("Game")]
public class ExchangeGoldTests
{
    private readonly GameFixture mGame;

    public ExchangeGoldTests(GameFixture game)
    {
        mGame = game;
    }

    private static UserDataManager User => Singleton<UserDataManager>.Instance;

    private static int Gold() => Singleton<CommonNativaDataManager>.Instance.GoldCoinAmount;

    private static string Click(string name)
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            Assert.Equal("clicked " + name, Host.Run("click " + name));
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    private static string Shown(BigNumber price)
    {
        return System.Text.RegularExpressions.Regex.Replace(price.ToStringNormalWithDiffLine(true), @"\s*\n\s*", " ");
    }

    private static void SpendDiamondsTo(int left)
    {
        if (User.GetUserDiamond() > left) User.MinusUserDiamond("test", User.GetUserDiamond() - left);
    }

    // Need-gold's yes_button opens the exchange. Too little money: Item_1_button is disabled. With the
    // price in hand it takes it for 5 coins and the next price is dearer; Item_2_button takes 25 diamonds
    // for 5 coins, and with too few opens the shop (or the daily offer) and takes nothing.
    [Fact]
    public void MoneyAndDiamondsBuyGoldCoins()
    {
        Assert.True(mGame.Booted);
        if (Gold() >= ExchangeCoinUtil.BoostProductNum) ExchangeCoinUtil.ChangeGoldCoins(-Gold());
        Assert.Equal("clicked OvergildBtn", Host.Run("click OvergildBtn"));
        Assert.Equal("clicked yes_button", Host.Run("click yes_button"));
        Assert.True(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_ExchangeGoldCoin));
        BigNumber price = ExchangeCoinUtil.GetCurrentExchangeMoney();
        Assert.Contains("  DesLabel_1: " + Shown(price), Host.Show());
        Assert.False(User.GetUserMoney().isBiggerThan(price));
        int gold = Gold();
        Assert.Equal("Item_1_button is disabled", Host.Run("click Item_1_button"));
        Assert.Equal(gold, Gold());

        User.AddUserMoney(price);
        User.AddUserMoney(new BigNumber(1000));
        Facade.Instance.SendNotification("cmd_money_changed");
        Assert.Equal("clicked BackBtn", Host.Run("click BackBtn"));
        Host.Run("click OvergildBtn");
        Host.Run("click yes_button");
        double money = User.GetUserMoney().ToRealNumber();
        Click("Item_1_button");
        Assert.Equal(gold + 5, Gold());
        Assert.InRange(User.GetUserMoney().ToRealNumber(), 0, money - price.ToRealNumber() * 0.999);
        BigNumber next = ExchangeCoinUtil.GetCurrentExchangeMoney();
        Assert.True(next.isBiggerThan(price));
        string screen = Host.Show();
        Assert.Contains("  GoldCoinTxt: " + (gold + 5), screen);
        Assert.Contains("  DesLabel_1: " + Shown(next), screen);

        int diamonds = User.GetUserDiamond();
        User.AddUserDiamond("test", 25);
        Click("Item_2_button");
        Assert.Equal(gold + 10, Gold());
        Assert.Equal(diamonds, User.GetUserDiamond());
        SpendDiamondsTo(24);
        diamonds = User.GetUserDiamond();
        Click("Item_2_button");
        Assert.True(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_Shop) || UICenterMasterManager.Instance.IsShow(WindowID.WindowID_Daily_Buy));
        GameUIUtils.OnCloseWindow(WindowID.WindowID_Shop);
        GameUIUtils.OnCloseWindow(WindowID.WindowID_Daily_Buy);
        Assert.Equal(gold + 10, Gold());
        Assert.Equal(diamonds, User.GetUserDiamond());
        Assert.Equal("clicked BackBtn", Host.Run("click BackBtn"));
        Assert.False(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_ExchangeGoldCoin));
        User.MinusUserMoney(new BigNumber(1000));
    }

    // The side CashExpress_Button (shown on level 1 once its guide is shown). No charges: it opens the
    // window, whose Buy_button with too few diamonds opens the shop (or the daily offer); with 150 it buys 10 charges.
    // A tap with charges pays the profits of three hours at once and uses one.
    [Fact]
    public void CashExpressBuysChargesAndPaysThreeHours()
    {
        Assert.True(mGame.Booted);
        Singleton<GuideManager>.Instance.RemoveGuide(GuideID.CashExpressGuide);
        Host.RunFor(1.1f);
        var proxy = Facade.Instance.RetrieveProxy(CashExpressProxy.NAME) as CashExpressProxy;
        while (proxy.CashExpressFrequency > 0) proxy.MinusFrequency();
        Host.RunFor(1.1f);
        Assert.Contains("  CashExpress_Button/Claim_number_label: 0", Host.Show());

        Assert.Equal("clicked CashExpress_Button", Host.Run("click CashExpress_Button"));
        Assert.True(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_CashExpress));
        string screen = Host.Show();
        Assert.Contains("  Cash_number: x10", screen);
        Assert.Contains("  Diamond_label: 150", screen);
        SpendDiamondsTo(149);
        int diamonds = User.GetUserDiamond();
        Click("Buy_button");
        Assert.True(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_Shop) || UICenterMasterManager.Instance.IsShow(WindowID.WindowID_Daily_Buy));
        GameUIUtils.OnCloseWindow(WindowID.WindowID_Shop);
        GameUIUtils.OnCloseWindow(WindowID.WindowID_Daily_Buy);
        Assert.Equal(diamonds, User.GetUserDiamond());
        Assert.Equal(0, proxy.CashExpressFrequency);

        User.AddUserDiamond("test", 150);
        Host.Run("click CashExpress_Button");
        Click("Buy_button");
        Assert.Equal(diamonds, User.GetUserDiamond());
        Assert.Equal(10, proxy.CashExpressFrequency);
        Assert.False(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_CashExpress));

        double hours = CalculateMoneyUtil.GetEarnedNumberByHours(3).ToRealNumber();
        double money = User.GetUserMoney().ToRealNumber();
        Click("CashExpress_Button");
        Assert.InRange(User.GetUserMoney().ToRealNumber() - money, hours * 0.999, hours * 1.01 + 1000);
        Assert.Equal(9, proxy.CashExpressFrequency);
        Host.RunFor(1.1f);
        Assert.Contains("  CashExpress_Button/Claim_number_label: 9", Host.Show());
        Assert.False(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_CashExpress));
        User.MinusUserMoney(new BigNumber(User.GetUserMoney().ToRealNumber() - money));
        while (proxy.CashExpressFrequency > 0) proxy.MinusFrequency();
    }

    // Unlocking Cattle Ranch on level 1 brings the cash express guide (16) once no pop-up is open. A tap on
    // the button as the unlock pop-up closes is a plain tap (no charges: the window opens); the guide's
    // tap then gives its 3 charges, once. In a game of its own.
    [Fact]
    public void CashExpressGuideGivesThreeChargesOnce()
    {
        string dir = ExampleProcess.NewDataDir(("key_showed_guide", "[0,1,2,3,4,5,6,7,8,9,10,11,12,13,14,15]"),
            ("3_user_money", LitJson.JsonMapper.ToJson(new BigNumber(1e9))));
        try
        {
            string run = ExampleProcess.Run(dir, "click 6/lock_bg\nwait 1\nclick bg\nclick CashExpress_Button\nshow\nclick Backwards\n"
                + "wait 2\nshow\nclick CashExpress_Button\nwait 1\nshow\nquit\n");
            Assert.Contains("clicked CashExpress_Button\n[WindowID_CashExpress] CashExpressPanel\n", run);
            Assert.Contains("waited 2s\n[WindowID_CashExpressGuide] CashExpressGuide\n", run);
            Assert.Contains("  CashExpress_Button/Claim_number_label: 3\n", run.Substring(run.LastIndexOf("waited 1s")));
            Assert.Equal("[0,1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16]", (string)ExampleProcess.Prefs(dir)["key_showed_guide"]["value"]);
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }
}
