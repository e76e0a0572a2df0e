using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

// The slots and the interstitials, on the shared game. The slots are opened the way DailyBonus_Button
// opens them (LoginSlotsView.ShowDaily: GameUIUtils.OnShowWindow(WindowID_Slots)), since that button
// shows only once the seventh and eighth businesses are bought or angels claimed. An interstitial shows
// as the ad stand-in's console line "... interstitial] show ad"; the tracker gets its records every 60 s.
[Collection("Game")]
public class SlotsTests
{
    private readonly GameFixture mGame;

    public SlotsTests(GameFixture game)
    {
        mGame = game;
    }

    // The free spin shows an ad, turns the wheel and adds the diamonds it lands on; collecting them
    // closes the slots, with no interstitial. The harmless mistake: opened again the same day, the slots offer no
    // free spin but the paid one, whose purchase billing answers unpaid: no diamonds.
    [Fact]
    public void FreeSpinOnceADayAddsDiamondsAndThePaidSpinIsUnpaid()
    {
        Assert.True(mGame.Booted);
        UserDataManager user = Singleton<UserDataManager>.Instance;
        for (int i = 0; i < 120 && !RewardAdsManager.Instance.IsCanShow(); i++) Host.RunFor(5f);
        GameUIUtils.OnShowWindow(WindowID.WindowID_Slots);
        Host.Step();
        string screen = Host.Show();
        Assert.Contains("[WindowID_Slots] slotsPanel", screen);
        Assert.Contains("  free_slots_6_label: x20", screen);

        int diamonds = user.GetUserDiamond();
        Assert.Equal("clicked free_spin_button", Host.Run("click free_spin_button"));
        Host.RunFor(7f);
        string award = Host.Show().Split('\n').Single(l => l.StartsWith("  slots_awards_label: x")).Trim();
        int won = int.Parse(award.Substring("slots_awards_label: x".Length));
        Assert.Contains(won, new[] { 1, 2, 3, 5, 10, 20 });
        Assert.Equal(diamonds + won, user.GetUserDiamond());
        Host.RunFor(1.1f);
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            Assert.Equal("clicked slots_awards_mask", Host.Run("click slots_awards_mask"));
            Host.RunFor(0.5f);
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.False(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_Slots));
        Assert.DoesNotContain("interstitial] show ad", log.ToString());

        Host.RunFor(1.1f);
        GameUIUtils.OnShowWindow(WindowID.WindowID_Slots);
        Host.Step();
        Assert.Equal("no active object named free_spin_button", Host.Run("click free_spin_button"));
        screen = Host.Show();
        Assert.Contains("  gold_spin_label: Spin for $0.99", screen);
        Assert.Contains("  countdown_label: Next free spin in ", screen);
        Console.SetOut(log = new StringWriter());
        try
        {
            Assert.Equal("clicked gold_spin_button", Host.Run("click gold_spin_button"));
            Host.RunFor(7f);
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("Purchase failed: com.obvabex.tbc.slotsspin", log.ToString());
        Assert.Equal(diamonds + won, user.GetUserDiamond());
        Assert.DoesNotContain("  slots_awards_label:", Host.Show());
        Assert.Equal("clicked back_icon", Host.Run("click back_icon"));
        Assert.False(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_Slots));
        user.MinusUserDiamond("test", won);
    }

    // Closing the welcome window shows an interstitial, which the tracker gets. The tracker is set up
    // only on a start that knows the player's user id, so this runs the example as a child process: a
    // first start hires Wheat's manager (401 taps, Farmer Fred) and quits; the exit time saved is moved
    // two minutes back, as if two minutes had passed; the second start shows the welcome window.
    [Fact]
    public void ClosingTheWelcomeWindowShowsAnInterstitialThatTheTrackerGets()
    {
        string dataDir = Path.Combine(Path.GetTempPath(), "game-welcome-" + Guid.NewGuid().ToString("N"));
        try
        {
            var play = new StringBuilder();
            for (int i = 0; i < 401; i++) play.Append("click 0/icon_parent\nwait 1.1\n");
            Assert.Contains("clicked 1/hire", ExampleProcess.Run(dataDir, play + "click 0/time_content\nclick 1/hire\nquit\n"));
            OfflineEarningsTests.MoveExitTimeBack(dataDir, 120);
            string user = (string)ExampleProcess.Prefs(dataDir)["user_id"]["value"];

            string run = ExampleProcess.Run(dataDir, "wait 1\nshow\nclick Backwards_Button\nwait 65\nquit\n");
            Assert.Contains("[WindowID_Welcome] WelcomePanel", run);
            Assert.Contains("clicked Backwards_Button", run);
            Assert.Contains("interstitial] show ad", run);
            for (int i = 0; i < 100 && InterstitialRecords(user) == 0; i++) System.Threading.Thread.Sleep(50);
            Assert.Equal(1, InterstitialRecords(user));
        }
        finally
        {
            if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
        }
    }

    private static int InterstitialRecords(string user)
    {
        lock (ServerStandIn.Server.Data)
        {
            return ServerStandIn.Server.Data.TrackerRecords.Count(r => (string)r["record"]["event_name"] == "interstitial_imp" && (string)r["record"]["user_id"] == user);
        }
    }
}
