using System;
using System.IO;
using System.Linq;
using Xunit;

// The shop and the income multiplier, played as a player does: the example as a child process on one
// data folder, started twice. Billing answers unpaid, so diamonds are had only by editing the save
// (playerprefs.json) between the two starts, as the tests edit saved times.
public class ShopTests
{
    // First start, 5 diamonds: the shop lists the remote config's packs; a pack and the limited offer go to
    // billing, unpaid, and grant nothing; a prop costing more than 5 diamonds takes the not-enough path the
    // code chooses (the shop's diamond tab and the first pack's purchase, or the daily offer). Second start,
    // 1000 diamonds: the multiplier's x3 (100) shows on the success window and the businesses' rate; the
    // bird (150) from the props tab shows, on closing the shop, the props animation.
    [Fact]
    public void PacksGoUnpaidAndDiamondsBuyBoostsAndTheBird()
    {
        string dataDir = Path.Combine(Path.GetTempPath(), "game-shop-" + Guid.NewGuid().ToString("N"));
        try
        {
            string first = ExampleProcess.Run(dataDir, "click diamond_display\nwait 1\nshow\nclick 2/Buy_Button\nclick big_package\nwait 1\n"
                + "click Tab_Props\nwait 1\nshow\nclick 0/Buy_Button\nwait 1\nshow\nquit\n");
            Assert.Contains("[WindowID_Shop] ShopPanel", first);
            Assert.Contains("  2/Title_Label: 1500 Diamonds\n  2/Desc_Label: +50% more\n  2/PermanentFlag: Most popular\n  2/Label: $9.99", first);
            Assert.Contains("purchase of com.obvabex.tbc.diamond1500 failed: PaymentDeclined", first);
            Assert.Contains("purchase of com.obvabex.tbc.limitedoffer failed: PaymentDeclined", first);
            Assert.Contains("  6/Label_Title: Twt Bird", first);
            string notEnough = first.Substring(first.LastIndexOf("clicked 0/Buy_Button"));
            Assert.True(notEnough.Contains("  0/Title_Label: 100 Diamonds") || notEnough.Contains("[WindowID_Daily_Buy] Daily_Buy"), notEnough);
            Assert.All(first.Split('\n').Where(l => l.StartsWith("  diamond_count: ")), l => Assert.Equal("  diamond_count: 5", l));

            ExampleProcess.SetPref(dataDir, "user_diamod_r1", "int", 1000);
            string second = ExampleProcess.Run(dataDir, "show\nclick income_boost\nshow\nclick button_1\nwait 1\nshow\nclick Yes_Button\nclick backwards\n"
                + "click diamond_display\nclick Tab_Props\nclick 6/Buy_Button\nwait 1\nshow\nclick Yes_Button\nclick Backwards_Button\nwait 0.5\nshow\nquit\n");
            Assert.Contains("  top_label: Apply permonent x3(x5,x10) profit boost to this continent.", second);
            Assert.Contains("[WindowID_ShopBuySuccess] BuyPanel_1\n  top_label: Permanently x3 profit", second);
            Assert.Contains("  top_label: +7% Angel bonus permanently", second);
            Assert.Equal(new[] { "$1.00", "$1.00", "$3.00", "$3.00", "$3.00" }, Shown(second, "  0/product_number: "));
            Assert.Equal(new[] { "0", "0", "x3", "x3", "x3" }, Shown(second, "  boost_rate: "));
            Assert.Equal(new[] { "1000", "1000", "900", "750", "750" }, Shown(second, "  diamond_count: "));
            Assert.Contains("[WindowID_PropsAnim] PropsAnimPanel", second);
        }
        finally
        {
            if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
        }
    }

    private static string[] Shown(string output, string label)
    {
        return output.Split('\n').Where(l => l.StartsWith(label)).Select(l => l.Substring(label.Length).TrimEnd('\r')).ToArray();
    }
}

// The receipt check on the shared game: with billing switched to paid (only the tests can), a diamond
// pack's purchase reaches PurchaseManager.ProcessPurchase, whose validator has no store key to check the
// receipt with and refuses it; the shop gets cancel and nothing is granted.
[Collection("Game")]
public class ReceiptCheckTests
{
    private readonly GameFixture mGame;

    public ReceiptCheckTests(GameFixture game)
    {
        mGame = game;
    }

    [Fact]
    public void APaidPurchaseWithAnUncheckableReceiptGrantsNothing()
    {
        Assert.True(mGame.Booted);
        int diamonds = Singleton<UserDataManager>.Instance.GetUserDiamond();
        Assert.Equal("clicked diamond_display", Host.Run("click diamond_display"));
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        UnityEngine.Purchasing.UnityPurchasing.Paid = true;
        try
        {
            Assert.Equal("clicked 0/Buy_Button", Host.Run("click 0/Buy_Button"));
            Host.RunFor(1f);
        }
        finally
        {
            UnityEngine.Purchasing.UnityPurchasing.Paid = false;
            Console.SetOut(console);
        }
        Assert.Contains("purchase of com.obvabex.tbc.diamond100: paid", log.ToString());
        Assert.Contains("receipt refused: no store key to check it with", log.ToString());
        Assert.False((PureMVC.Patterns.Facade.Instance.RetrieveProxy(ShopProxy.NAME) as ShopProxy).HasBuyItem);
        Assert.Equal(diamonds, Singleton<UserDataManager>.Instance.GetUserDiamond());
        Assert.Equal("clicked Backwards_Button", Host.Run("click Backwards_Button"));
        Assert.False(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_Shop));
    }
}
