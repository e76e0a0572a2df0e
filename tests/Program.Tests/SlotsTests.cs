using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

// The slots and the interstitials, played in the example as a child process. DailyBonus_Button opens the
// slots once a day for a player with an angel claim behind (AngelTests' save, no diamonds); the gold wheel
// (on in the remote config's switches) follows the free spin from the fourth day after install. An
// interstitial shows as the ad stand-in's console line "... interstitial] show ad"; the tracker gets its
// records every 60 s.
public class SlotsTests
{
    // On the fourth day, the free spin shows an ad, turns the wheel and adds the diamonds it lands on;
    // collecting them turns to the gold wheel. The harmless mistake: its paid spin goes to billing, which
    // answers unpaid: no diamonds, and back_icon closes the slots.
    [Fact]
    public void FreeSpinAddsDiamondsThenTheGoldWheelWhosePaidSpinIsUnpaid()
    {
        string dir = AngelTests.Prepare(0);
        try
        {
            ExampleProcess.SetPref(dir, "key_first_install_time", "string", (DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 3 * 24 * 3600).ToString());
            string run = ExampleProcess.Run(dir, "wait 1\nclick DailyBonus_Button\nshow\nclick free_spin_button\nwait 7\nshow\nclick slots_awards_mask\nwait 0.5\nshow\n"
                + "click gold_spin_button\nwait 7\nshow\nclick back_icon\nshow\nquit\n");
            string[] shows = run.Split("\nwaited ").Skip(1).ToArray();
            Assert.Contains("[WindowID_Slots] slotsPanel\n  free_slots_1_label: x1\n", shows[0]);
            Assert.Contains("  free_slots_6_label: x20\n", shows[0]);
            int won = int.Parse(Regex.Match(shows[1], @"  slots_awards_label: x(\d+)\n").Groups[1].Value);
            Assert.Contains(won, new[] { 1, 2, 3, 5, 10, 20 });
            Assert.Contains("  diamond_count: " + won + "\n", shows[1]);
            Assert.Contains("[WindowID_Slots] slotsPanel\n  gold_slots_1_label: x5\n", shows[2]);
            Assert.Contains("  gold_spin_label: Spin for $0.99\n  countdown_label: Next free spin in ", shows[2]);
            Assert.Contains("purchase of com.obvabex.tbc.slotsspin failed", shows[2]);
            Assert.Contains("[WindowID_Slots] slotsPanel\n  gold_slots_1_label: x5\n", shows[3]);
            Assert.Contains("  diamond_count: " + won + "\n", shows[3]);
            Assert.DoesNotContain("[WindowID_Slots]", shows[3].Substring(shows[3].IndexOf("clicked back_icon")));
            Assert.DoesNotContain("interstitial] show ad", run);
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

    // Before the fourth day, collecting the free spin's diamonds closes the slots, with no interstitial;
    // closing the free wheel with its close button shows one.
    [Fact]
    public void BeforeTheFourthDayCollectingClosesTheSlotsAndTheCloseButtonShowsAnInterstitial()
    {
        string dir = AngelTests.Prepare(0);
        string closeDir = AngelTests.Prepare(0);
        try
        {
            string run = ExampleProcess.Run(dir, "wait 1\nclick DailyBonus_Button\nclick free_spin_button\nwait 7\nclick slots_awards_mask\nwait 0.5\nshow\nquit\n");
            Assert.Contains("clicked slots_awards_mask\n", run);
            Assert.DoesNotContain("[WindowID_Slots]", run.Substring(run.IndexOf("clicked slots_awards_mask")));
            Assert.DoesNotContain("interstitial] show ad", run);

            string closed = ExampleProcess.Run(closeDir, "wait 1\nclick DailyBonus_Button\nclick free_back_icon\nwait 0.5\nshow\nquit\n");
            Assert.Contains("interstitial] show ad", closed.Substring(closed.IndexOf("clicked DailyBonus_Button")));
            Assert.DoesNotContain("[WindowID_Slots]", closed.Substring(closed.IndexOf("clicked free_back_icon")));
        }
        finally
        {
            Directory.Delete(dir, true);
            Directory.Delete(closeDir, true);
        }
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
