using PureMVC.Patterns;
using Xunit;

// The free bonus on the shared game. Its bonus list (saved as "free_bonus_new" from the remote config)
// draws a bonus by weight: the test puts a list of one diamond bonus in place and makes the proxy anew,
// as the sign-up callback does, then puts the list back. The side button shows only from the eighth business on, so the window is opened the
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
        string list = Singleton<CommonNativaDataManager>.Instance.FreeBonusNew;
        try
        {
            Singleton<CommonNativaDataManager>.Instance.FreeBonusNew = "[{\"id\":1,\"name\":\"diamond\",\"weight\":1,\"number\":5,\"time_hour\":0}]";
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
            Singleton<CommonNativaDataManager>.Instance.FreeBonusNew = list;
            Facade.Instance.RegisterProxy(new FreeBonusProxy());
        }
    }
}
