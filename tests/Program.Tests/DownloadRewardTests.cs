using System.Reflection;
using UnityEngine;
using Xunit;

// The free diamonds offer on the shared game. Its settings come from a saved config (here: on, shown now
// in game time, for five minutes, once a day, 5 diamonds) that the manager reads once, so the test starts the manager afresh, as
// a new start would; the offer needs an angel claim done before, which the test counts and takes back.
// The player's time away runs on the wall clock: the test dates the leave 91 seconds back.
[Collection("Game")]
public class DownloadRewardTests
{
    private readonly GameFixture mGame;

    public DownloadRewardTests(GameFixture game)
    {
        mGame = game;
    }

    private static void NewManager()
    {
        typeof(Singleton<DownloadRewardManager>).GetField("_Instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
    }

    // The downloadreward bubble opens the offer; ok_button shows the ad and closes it; the diamonds come
    // when the player comes back over 90 seconds later, and the bubble hides ("cmd_close_popup_icon").
    [Fact]
    public void DiamondsComeWhenThePlayerIsBack()
    {
        Assert.True(mGame.Booted);
        UserDataManager user = Singleton<UserDataManager>.Instance;
        int claims = user.GetClaimTimes();
        try
        {
            user.SetClaimTimes(claims + 1);
            int now = (int)Time.time + 1;
            user.SetDownloadRewardModel("{\"enable\":true,\"minTime\":" + now + ",\"maxTime\":" + now + ",\"todayTimes\":1,\"diamond\":5}");
            user.setDownloadRewardTimes(0);
            NewManager();
            Host.RunFor(2.1f);
            Assert.NotNull(Host.FindActive("downloadreward(Clone)"));
            Assert.Equal("clicked downloadreward(Clone)", Host.Run("click downloadreward(Clone)"));
            Assert.True(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_DownloadReward));
            Assert.Contains("  bonus_number: 5", Host.Show());

            int diamonds = user.GetUserDiamond();
            Assert.Equal("clicked ok_button", Host.Run("click ok_button"));
            Assert.False(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_DownloadReward));
            Assert.Equal(diamonds, user.GetUserDiamond());
            FieldInfo leave = typeof(DownloadRewardManager).GetField("LeaveTime", BindingFlags.Instance | BindingFlags.NonPublic);
            leave.SetValue(DownloadRewardManager.Instance, (long)leave.GetValue(DownloadRewardManager.Instance) - 91);
            Engine.SendToAll("OnApplicationPause", true);
            Engine.SendToAll("OnApplicationPause", false);
            Host.Step();
            Assert.Equal(diamonds + 5, user.GetUserDiamond());
            Assert.Null(Host.FindActive("downloadreward(Clone)"));
        }
        finally
        {
            user.SetClaimTimes(claims);
            user.SetDownloadRewardModel(string.Empty);
            NewManager();
        }
    }
}
