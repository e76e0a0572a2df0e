using System;
using PureMVC.Patterns;
using StandIns;
using Xunit;

// The props under the businesses (item/main_bottom_props_item rows: 0 skip 30 mins by ad, 1 half price
// by ad, 2.. skips for diamonds) and the ad-loading window, on the shared game. Where a test needs
// diamonds or money it gives them the game's way; it compares before and after, and puts the diamonds
// back. The skip pays only for businesses that run by themselves, so Wheat's manager is hired if none is.
[Collection("Game")]
public class BottomPropsTests
{
    private readonly GameFixture mGame;

    public BottomPropsTests(GameFixture game)
    {
        mGame = game;
    }

    // No ad (the stand-in reports no fill): half price opens the ad-loading window, which counts down,
    // says sorry and closes on its button. With ads again, the player taps until an ad comes while the
    // window waits: the window shows it and the prices are halved for 60 seconds.
    [Fact]
    public void WithNoAdTheLoadingWindowSaysSorryAndAnAdThatComesGivesTheReward()
    {
        Assert.True(mGame.Booted);
        AdStandIn.NoFill = true;
        try
        {
            UseUpLoadedAds();
            Assert.Equal("clicked 1/prop_button", Host.Run("click 1/prop_button"));
            Host.RunFor(1.1f);
            string screen = Host.Show();
            Assert.Contains("[WindowID_AdLoading] ad_loading\n  title: Good things are worth waiting for！\n  loading_label: 6", screen.Replace("\r", ""));
            Host.RunFor(7.5f);
            Assert.Contains("  title: Sorry，there is no ad available. Please try later", Host.Show());
            Assert.Equal("clicked button", Host.Run("click button"));
            Assert.False(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_AdLoading));
            Assert.Contains("  1/prop_button_label: Watch", Host.Show());
        }
        finally
        {
            AdStandIn.NoFill = false;
        }

        bool viaWindow = false;
        for (int i = 0; i < 40 && !Rows()[0].IsTmpCountOff; i++)
        {
            Host.Run("click 1/prop_button");
            viaWindow = UICenterMasterManager.Instance.IsShow(WindowID.WindowID_AdLoading);
            Host.RunFor(8.5f);
            if (UICenterMasterManager.Instance.IsShow(WindowID.WindowID_AdLoading)) Host.Run("click button");
        }
        Assert.True(Rows()[0].IsTmpCountOff);
        Assert.True(viaWindow);
        Assert.Contains("  Discount_button: 50% off", Host.Show());
        // The count goes on once a frame past each whole second: 61 steps of 1.05 s.
        Host.RunFor(65);
        Assert.False(Rows()[0].IsTmpCountOff);
        Assert.DoesNotContain("  Discount_button:", Host.Show());
        for (int i = 0; i < 120 && !RewardAdsManager.Instance.IsCanShow(); i++) Host.RunFor(5f);
        Assert.True(RewardAdsManager.Instance.IsCanShow());
    }

    // Skip 30 mins: an ad pays half an hour of profits (to the money's rounding) and starts the button's 3-minute cooldown.
    // Skip 1 hour: the confirm window shows the hour's cash; ok_button takes 5 diamonds and pays it.
    // The harmless mistake: Skip 4 hours (15 diamonds) with 14 opens the shop (or the daily offer) and takes nothing.
    [Fact]
    public void SkipPropsPayTheirHoursForAnAdOrForDiamonds()
    {
        Assert.True(mGame.Booted);
        UserDataManager user = Singleton<UserDataManager>.Instance;
        HireWheatManagerIfNone();
        for (int i = 0; i < 120 && !RewardAdsManager.Instance.IsCanShow(); i++) Host.RunFor(5f);
        Host.RunFor(1.1f);

        double cash = CalculateMoneyUtil.GetEarnedNumberByMinutes(30).ToRealNumber();
        Assert.True(cash > 0);
        double before = Money();
        Assert.Equal("clicked 0/prop_button", Host.Run("click 0/prop_button"));
        Host.RunFor(1.1f);
        Assert.InRange(Money() - before, cash * 0.99999, cash * 1.01);
        Assert.Matches(@"  0/prop_button_label: 00:0[23]:\d\d", Host.Show());
        Assert.Equal("0/prop_button is disabled", Host.Run("click 0/prop_button"));

        int diamonds = user.GetUserDiamond();
        user.AddUserDiamond("test", 19);
        try
        {
            Assert.Equal("clicked 2/prop_button", Host.Run("click 2/prop_button"));
            cash = CalculateMoneyUtil.GetEarnedNumberByMinutes(60).ToRealNumber();
            string screen = Host.Show();
            Assert.Contains("[WindowID_BottomConfirm] bottomConfirmPanel", screen);
            Assert.Contains("  des_label: Skip 1 hour", screen);
            Assert.Contains("  number_label: " + CalculateMoneyUtil.GetEarnedNumberByMinutes(60).ToStringNormal(true), screen);
            before = Money();
            Assert.Equal("clicked ok_button", Host.Run("click ok_button"));
            Assert.Equal(diamonds + 14, user.GetUserDiamond());
            Assert.InRange(Money() - before, cash * 0.99999, cash * 1.01);
            Assert.False(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_BottomConfirm));

            user.MinusUserDiamond("test", user.GetUserDiamond() - 14);
            before = Money();
            Assert.Equal("clicked 3/prop_button", Host.Run("click 3/prop_button"));
            Assert.Equal("clicked ok_button", Host.Run("click ok_button"));
            Assert.Equal(14, user.GetUserDiamond());
            Assert.InRange(Money() - before, 0, cash * 0.01);
            Assert.True(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_Shop) || UICenterMasterManager.Instance.IsShow(WindowID.WindowID_Daily_Buy));
        }
        finally
        {
            if (UICenterMasterManager.Instance.IsShow(WindowID.WindowID_BottomConfirm)) Host.Run("click back");
            if (UICenterMasterManager.Instance.IsShow(WindowID.WindowID_Shop)) GameUIUtils.OnCloseWindow(WindowID.WindowID_Shop);
            GameUIUtils.OnCloseWindow(WindowID.WindowID_Daily_Buy);
            if (user.GetUserDiamond() < diamonds) user.AddUserDiamond("test", diamonds - user.GetUserDiamond());
            else user.MinusUserDiamond("test", user.GetUserDiamond() - diamonds);
        }
    }

    // A restart within the skip ad's 3-minute cooldown keeps it, though the half price's ad was watched
    // over three hours before (that one is free again). In a game of its own.
    [Fact]
    public void SkipCooldownOutlastsARestart()
    {
        long now = TimeUtils.GetCurrentUTSeconds();
        string dir = ExampleProcess.NewDataDir(("key_showed_guide", "[0,1,2,3,4,5,6,7,13]"),
            ("3_bottom_watch_time", (now - 60).ToString()), ("3_product_count_off_time", (now - 4 * 3600).ToString()));
        try
        {
            ExampleProcess.Run(dir, "quit\n");
            string run = ExampleProcess.Run(dir, "show\nquit\n");
            Assert.Matches(@"  0/prop_button_label: 00:0[12]:\d\d\n", run);
            Assert.Contains("  1/prop_button_label: Watch\n", run);
        }
        finally
        {
            System.IO.Directory.Delete(dir, true);
        }
    }

    // Farmer Fred ($400, given) hired from Wheat's timer, as a player does, unless a business runs by itself.
    internal static void HireWheatManagerIfNone()
    {
        if (Rows().Exists(r => !r.Locked && r.IsAuto)) return;
        Singleton<UserDataManager>.Instance.AddUserMoney(new BigNumber(400));
        Facade.Instance.SendNotification("cmd_money_changed");
        Host.Run("click 0/time_content");
        Assert.Equal("clicked 1/hire", Host.Run("click 1/hire"));
        Host.Run("click close");
    }

    // With the ad stand-in at no fill, shows the ads already loaded until none is left to show.
    private static void UseUpLoadedAds()
    {
        for (int i = 0; i < 10 && RewardAdsManager.Instance.IsCanShow(); i++)
        {
            RewardAdsManager.Instance.ShowAd((result, name, placement) => { });
            Host.RunFor(2);
        }
        Host.RunFor(2);
        Assert.False(RewardAdsManager.Instance.IsCanShow());
    }

    private static System.Collections.Generic.List<UserProductModel> Rows()
    {
        return (Facade.Instance.RetrieveProxy("LoginProxy") as LoginProxy).UserProductList;
    }

    private static double Money()
    {
        return Singleton<UserDataManager>.Instance.GetUserMoney().ToRealNumber();
    }
}
