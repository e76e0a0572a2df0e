using Xunit;

// The free gold button on the shared game. It shows after a day since install (the test dates the
// install back two days, then puts it back: three would turn on the ads-only mode for good), six hours
// after its last showing, and three minutes into the game.
[Collection("Game")]
public class FreeGoldTests
{
    private readonly GameFixture mGame;

    public FreeGoldTests(GameFixture game)
    {
        mGame = game;
    }

    // FreeGoldButton opens the window; RewardedBtn shows an ad (the stand-in completes it): two gold
    // coins, a watch counted for the day, and the window and the button close.
    [Fact]
    public void AnAdGivesTwoGoldCoins()
    {
        Assert.True(mGame.Booted);
        UserDataManager user = Singleton<UserDataManager>.Instance;
        long installed = user.getFirstInstallTime();
        FreeGoldRecordModel record = user.GetFreeGoldRecord();
        try
        {
            user.setFirstInstallTime(TimeUtils.GetCurrentUTSeconds() - 2 * 24 * 3600);
            record.Time = 0;
            user.UpdateFreeGoldRecord(record);
            for (int i = 0; i < 200 && Host.FindActive("FreeGoldButton") == null; i++) Host.RunFor(1f);
            Assert.Contains("  FreeGoldButton: Free gold", Host.Show());
            int gold = Singleton<CommonNativaDataManager>.Instance.GoldCoinAmount;
            int times = user.GetFreeGoldRecord().Times;

            Assert.Equal("clicked FreeGoldButton", Host.Run("click FreeGoldButton"));
            Assert.True(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_FreeGold));
            Assert.Null(Host.FindActive("FreeGoldButton"));
            Assert.Equal("clicked RewardedBtn", Host.Run("click RewardedBtn"));
            Assert.Equal(gold + 2, Singleton<CommonNativaDataManager>.Instance.GoldCoinAmount);
            Assert.Equal(times + 1, user.GetFreeGoldRecord().Times);
            Assert.False(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_FreeGold));
            Assert.Contains("  GoldCoinTxt: " + (gold + 2), Host.Show());
        }
        finally
        {
            user.setFirstInstallTime(installed);
        }
    }
}
