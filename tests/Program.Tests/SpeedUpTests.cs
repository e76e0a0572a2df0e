using PureMVC.Patterns;
using Xunit;

// The side table's speed-up button, tapped on the shared game. On level 1 the button shows only once
// the ad guide (GuideID.WatchAD) counts as shown; the test marks it the way the ad boost panel does
// when its ad is watched. The speed-up's time left runs on the wall clock, so it compares before and
// after, whatever the other tests did first, and puts the time left back as it was at the end, as the
// other tests' timings assume normal speed.
[Collection("Game")]
public class SpeedUpTests
{
    private readonly GameFixture mGame;

    public SpeedUpTests(GameFixture game)
    {
        mGame = game;
    }

    // OK_button (or Add_hours_button, when time is left) shows an ad: four more hours, up to twelve,
    // on the window's countdown and the side button's label, and the businesses run twice as fast.
    [Fact]
    public void AdAddsFourHoursAndBusinessesRunFaster()
    {
        Assert.True(mGame.Booted);
        SpeedUpModel model = Singleton<UserDataManager>.Instance.SpeedUpModel;
        long endTime = model.EndTime;
        try
        {
            TapOkAndCheck();
        }
        finally
        {
            model.EndTime = endTime;
            Singleton<UserDataManager>.Instance.SpeedUpModel = model;
            Host.RunFor(1.1f);
        }
    }

    private static void TapOkAndCheck()
    {
        Singleton<GuideManager>.Instance.RemoveGuide(GuideID.WatchAD);
        Host.RunFor(1.1f);
        Assert.Equal("clicked SpeedUp_Button", Host.Run("click SpeedUp_Button"));
        Assert.True(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_SpeedUp));

        var loginProxy = Facade.Instance.RetrieveProxy("LoginProxy") as LoginProxy;
        UserProductModel row = loginProxy.UserProductList[0];
        double runTime = row.need_time * 1.0 / row.TmpSpeed;
        long left = Singleton<UserDataManager>.Instance.SpeedUpModel.LeftTime;
        string button = left == 0 ? "OK_button" : "Add_hours_button";
        Assert.Contains("  " + button + ": ", Host.Show());

        Assert.Equal("clicked " + button, Host.Run("click " + button));
        long expected = System.Math.Min(left + 4 * 60 * 60, 12 * 60 * 60);
        long now = Singleton<UserDataManager>.Instance.SpeedUpModel.LeftTime;
        Assert.InRange(now, expected - 5, expected);
        string screen = Host.Show();
        Assert.Contains("  Count_down_time: " + TimeUtils.GetTimeFormat(now), screen);
        Assert.DoesNotContain("  OK_button:", screen);
        if (left == 0) Assert.True(row.need_time * 1.0 / row.TmpSpeed < runTime);

        Host.RunFor(1.1f);
        now = Singleton<UserDataManager>.Instance.SpeedUpModel.LeftTime;
        Assert.Contains("  SpeedUp_Button/Time_label: " + TimeUtils.GetTimeFormat(now), Host.Show());
        Assert.Equal("clicked Backwards", Host.Run("click Backwards"));
        Assert.False(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_SpeedUp));
    }
}
