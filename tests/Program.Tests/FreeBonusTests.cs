using PureMVC.Patterns;
using Xunit;

// The free bonus on the shared game. Its bonus list (saved as "free_bonus_new") and its intervals (the
// remote config's FreeBonusConfigStr) come from the server, which sends neither here: the test puts one
// diamond bonus and the intervals in place and makes the proxy anew, as the sign-up callback does, then
// takes them back. The side button shows only from the eighth business on, so the window is opened the
// way that button opens it.
[Collection("Game")]
public class FreeBonusTests
{
    private readonly GameFixture mGame;

    public FreeBonusTests(GameFixture game)
    {
        mGame = game;
    }

    // ok_button shows an ad (the stand-in completes it): the 5 diamonds bonus_number tells are added,
    // the day's count of bonuses goes up and the window closes.
    [Fact]
    public void AnAdAddsTheBonus()
    {
        Assert.True(mGame.Booted);
        UserDataManager user = Singleton<UserDataManager>.Instance;
        RemoteConfig config = user.mRemoteConfig;
        try
        {
            Singleton<CommonNativaDataManager>.Instance.FreeBonusNew = "[{\"id\":1,\"name\":\"diamond\",\"weight\":1,\"number\":5,\"time_hour\":0}]";
            user.mRemoteConfig = new RemoteConfig { FreeBonusConfigStr = "{\"update_interval_minute\":0,\"show_interval_hour\":1,\"mutiple_max_get_reward_times\":10}" };
            Facade.Instance.RegisterProxy(new FreeBonusProxy());
            GameUIUtils.OnShowWindow(WindowID.WindowID_FreeBonus);
            Host.Step();
            Assert.True(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_FreeBonus));
            Assert.Contains("  bonus_number: x5", Host.Show());

            int diamonds = user.GetUserDiamond();
            int times = user.FreeBonusLog.Times;
            Assert.Equal("clicked ok_button", Host.Run("click ok_button"));
            Assert.Equal(diamonds + 5, user.GetUserDiamond());
            Assert.Equal(times + 1, user.FreeBonusLog.Times);
            Assert.Contains("\"ObtainFreeTimes\":1", Singleton<NativeDataManager>.Instance.FreeBonusSaveModel);
            Assert.False(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_FreeBonus));
        }
        finally
        {
            Singleton<CommonNativaDataManager>.Instance.FreeBonusNew = string.Empty;
            user.mRemoteConfig = config;
            Facade.Instance.RegisterProxy(new FreeBonusProxy());
        }
    }
}
