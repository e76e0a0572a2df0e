using System;
using System.IO;
using System.Linq;
using Xunit;

// The daily offer and the special offer, played as a player does on a data folder of their own (the
// example as a child process), and the daily offer's test variant on the shared game.
public class OffersTests
{
    // The daily offer's button shows from the second start on. The special offer (as the remote config sets
    // it) opens on the fifth day after install and every third day after: the test moves the install five
    // days back, and marks the new player's guides as seen, since the offer waits until no pop-up is open. Second start:
    // the special offer opens, its button goes to billing (unpaid), the mask closes it once the text is
    // typed; the shop closed without a purchase opens the daily offer; so does DailyBuy_Button, and its
    // buy button goes to billing (unpaid), granting nothing. Third start, the same day: no special offer;
    // with the sunglasses owned, the daily offer gives their 2 bonus days on top of its 3 skipped days.
    [Fact]
    public void OffersOpenAndGoToBillingUnpaid()
    {
        string dataDir = Path.Combine(Path.GetTempPath(), "game-offers-" + Guid.NewGuid().ToString("N"));
        try
        {
            string first = ExampleProcess.Run(dataDir, "wait 1\nshow\nquit\n");
            Assert.DoesNotContain("  DailyBuy_Button: ", first);

            ExampleProcess.SetPref(dataDir, "key_first_install_time", "string", (DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 5 * 24 * 3600).ToString());
            ExampleProcess.SetPref(dataDir, "key_showed_guide", "string", "[0,4,6,7,8,9,10,11,12,13,14,15,16]");
            string second = ExampleProcess.Run(dataDir, "wait 4\nshow\nclick button\nwait 1\nclick mask\nwait 30\nshow\nclick mask\n"
                + "click diamond_display\nclick Backwards_Button\nshow\nclick Backwards_Button\nclick DailyBuy_Button\nclick buy_package_button\nwait 1\nshow\nquit\n");
            string[] shows = second.Split("waited").Skip(1).ToArray();
            Assert.StartsWith(" 4s\n[WindowID_SpecialOffer] SpecialOfferPanel\n  text: Hey", shows[0]);
            Assert.Contains("purchase of com.galtevel.tbc.diamond150 failed: PaymentDeclined", second);
            Assert.Contains("[WindowID_SpecialOffer]", shows[2]);
            Assert.Contains("clicked Backwards_Button\n[WindowID_Daily_Buy] Daily_Buy\n", shows[2]);
            Assert.DoesNotContain("[WindowID_SpecialOffer]", shows[3]);
            Assert.Contains("purchase of com.obvabex.tbc.dailydeal04 failed: PaymentDeclined", shows[2]);
            Assert.Contains("[WindowID_Daily_Buy] Daily_Buy\n  name_label: Sunglasses\n  name_label: Skip 3 days\n  name_label: x3 Boost\n", shows[3]);
            Assert.Contains("  discount_price: $19.99\n  origin_price: $39.99\n  button_label: Buy\n", shows[3]);
            Assert.Contains("  diamond_count: 5\n", shows[3]);

            ExampleProcess.SetPref(dataDir, "3_pro_sunglasses", "string", "{\"isActive\":true,\"rate\":3}");
            string third = ExampleProcess.Run(dataDir, "wait 5\nshow\nclick DailyBuy_Button\nshow\nquit\n");
            Assert.DoesNotContain("[WindowID_SpecialOffer]", third);
            Assert.Contains("  DailyBuy_Button: Daily offer", third);
            Assert.Contains("[WindowID_Daily_Buy] Daily_Buy\n  name_label: Skip 5 days\n  name_label: x3 Boost\n", third);
        }
        finally
        {
            if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
        }
    }
}

// With the remote switch isLady_user on, DailyBuy_Button opens the test variant, whose offers open the
// daily offer. The switch is set on the shared game's remote config and taken off again.
[Collection("Game")]
public class TestDailyOfferTests
{
    private readonly GameFixture mGame;

    public TestDailyOfferTests(GameFixture game)
    {
        mGame = game;
    }

    [Fact]
    public void TheRemoteSwitchShowsTheTestVariant()
    {
        Assert.True(mGame.Booted);
        RemoteConfig config = Singleton<UserDataManager>.Instance.mRemoteConfig;
        config.switchers = new RemoteConfig.Switchers { isLady_user = true };
        try
        {
            Host.RunFor(1.1f);
            Assert.Equal("clicked DailyBuy_Button", Host.Run("click DailyBuy_Button"));
            Assert.Contains("[WindowID_TestDailyOffer] TestDailyOffer\n  Sprite_1: Offer 1\n", Host.Show());
            Assert.Equal("clicked Sprite_2", Host.Run("click Sprite_2"));
            Assert.StartsWith("[WindowID_Daily_Buy] Daily_Buy\n", Host.Show());
            Host.Run("click Backwards_Button");
            Host.Run("click Backwards");
            Assert.False(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_TestDailyOffer));
            Assert.False(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_Daily_Buy));
        }
        finally
        {
            config.switchers = null;
            Host.RunFor(1.1f);
        }
    }
}
