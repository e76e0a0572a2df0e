using System;
using Xunit;

// The ad boost window on the shared game. It is opened the way the bottom bar's ad_sprite opens it
// (GameUIUtils.OnShowWindow(WindowID_WatchAd), as LoginBottomView.ShowAD does), since that bar shows only
// once the second business is bought. Where the test needs fewer diamonds it spends them the game's way,
// UserDataManager.MinusUserDiamond; it compares before and after, whatever the other tests did first.
[Collection("Game")]
public class AdBoostTests
{
    private readonly GameFixture mGame;

    public AdBoostTests(GameFixture game)
    {
        mGame = game;
    }

    // An ad (the stand-in completes it) adds 4 hours of boost up to the cap, which the window and the
    // bottom bar show. Too few diamonds for the next level: the boost button takes the not-enough path (the
    // shop, or the daily offer) and changes neither the diamonds nor the level.
    [Fact]
    public void AnAdAddsFourHoursAndTooFewDiamondsAskForTheShop()
    {
        Assert.True(mGame.Booted);
        UserDataManager user = Singleton<UserDataManager>.Instance;
        GameUIUtils.OnShowWindow(WindowID.WindowID_WatchAd);
        Host.Step();
        Assert.True(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_WatchAd));

        // If another test's no-fill left no ad loaded, the ad networks load again after their wait.
        for (int i = 0; i < 120 && !RewardAdsManager.Instance.IsCanShow(); i++) Host.RunFor(5f);
        Assert.True(RewardAdsManager.Instance.IsCanShow());
        long before = user.GetAdsRewardLength();
        string button = before == 0 ? "watch_buttonBG" : "add_hours_button";
        Assert.Equal("clicked " + button, Host.Run("click " + button));
        Host.RunFor(1.5f);
        long expected = Math.Min(before + AdWatchMediator.FourHours, new AdsRewardReceipt().maxAdTime);
        Assert.InRange(user.GetAdsRewardLength(), expected - 5, expected);
        string screen = Host.Show();
        Assert.Contains("  last_time: " + TimeUtils.GetTimeFormat(user.GetAdsRewardLength()), screen);
        Assert.Contains("  TV_show_profitNumber: x" + Singleton<NativeDataManager>.Instance.UserAdRate, screen);

        int price = Singleton<BuyController>.Instance.getAdBonusViewModel().diamond;
        Assert.True(price > 0);
        if (user.GetUserDiamond() >= price) user.MinusUserDiamond("test", user.GetUserDiamond() - price + 1);
        int diamonds = user.GetUserDiamond();
        int rate = Singleton<NativeDataManager>.Instance.UserAdRate;
        Assert.Equal("clicked add_boost_button", Host.Run("click add_boost_button"));
        Host.RunFor(1f);
        Assert.True(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_Shop) || UICenterMasterManager.Instance.IsShow(WindowID.WindowID_Daily_Buy));
        GameUIUtils.OnCloseWindow(WindowID.WindowID_Daily_Buy);
        GameUIUtils.OnCloseWindow(WindowID.WindowID_Shop);
        GameUIUtils.OnCloseWindow(WindowID.WindowID_Daily_Buy);
        Assert.Equal(diamonds, user.GetUserDiamond());
        Assert.Equal(rate, Singleton<NativeDataManager>.Instance.UserAdRate);

        Assert.Equal("clicked backwards", Host.Run("click backwards"));
        Assert.False(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_WatchAd));
    }
}
