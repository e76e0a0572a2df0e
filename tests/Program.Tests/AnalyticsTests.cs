using System;
using System.IO;
using System.Linq;
using StandIns;
using Xunit;

// The tracker, the feature switches and the daily progress logs, in the example as a child process on a
// fresh data folder.
public class AnalyticsTests
{
    // The first start signs up; the second configures the tracker with the user id and, on its minute's
    // flush, the first-launch and channel records reach the server's stand-in. The speed-up side button
    // (shown on level 1 once the ad guide was) follows the switches: on by the local defaults, which the
    // remote config's switches don't name.
    [Fact]
    public void TrackerRecordsReachTheServerAndSwitchesDecideTheSideButtons()
    {
        string dataDir = Path.Combine(Path.GetTempPath(), "game-analytics-" + Guid.NewGuid().ToString("N"));
        try
        {
            ExampleProcess.Run(dataDir, "quit\n");
            ExampleProcess.SetPref(dataDir, "key_showed_guide", "string", "[9]");
            string second = ExampleProcess.Run(dataDir, "wait 61\nshow\nquit\n");
            Assert.Contains("  SpeedUp_Button: Speed up\n", second);
            string userId = (string)ExampleProcess.Prefs(dataDir)["user_id"]["value"];
            GameServerData data = ServerStandIn.Server.Data;
            lock (data)
            {
                string[] events = data.TrackerRecords.Select(r => r["record"]).Where(r => (string)r["user_id"] == userId)
                    .Select(r => (string)r["event_name"]).ToArray();
                Assert.Equal(new[] { "first_launch", "channel_confirm" }, events);
            }

            // A player who first started 30 days ago watches an ad: its record's stay_time counts those
            // 30 days in milliseconds.
            ExampleProcess.SetPref(dataDir, "init_time", "string", DateTime.UtcNow.AddDays(-30).ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'"));
            Assert.Contains("clicked 0/prop_button_label", ExampleProcess.Run(dataDir, "click 0/prop_button_label\nwait 61\nquit\n"));
            lock (data)
            {
                long stay = data.TrackerRecords.Select(r => r["record"]).Where(r => (string)r["user_id"] == userId && (string)r["event_name"] == "video_imp")
                    .Select(r => (long)r["stay_time"]).Single();
                Assert.InRange(stay, 30L * 24 * 3600 * 1000, 30L * 24 * 3600 * 1000 + 600000);
            }

            // The remote config's switches (data/remote_config.json) replace a saved config: the ad
            // props it turns on show, and speed_up, which it leaves out, keeps its default.
            ExampleProcess.SetPref(dataDir, "switch_function_config", "string", "{\"speed_up\":false}");
            string third = ExampleProcess.Run(dataDir, "wait 2\nshow\nquit\n");
            Assert.Contains("[WindowID_Login] main_layer", third);
            Assert.Contains("  SpeedUp_Button: Speed up\n", third);
            Assert.Contains("  0/prop_title: ", third);
        }
        finally
        {
            if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
        }
    }

    // The money and industry progress is logged once a day, with the days since the install: a player
    // installed 5 days ago, last logged 3 days ago, gets 5 logged at this start and none at the next.
    [Fact]
    public void ProgressIsLoggedOnceADayWithTheDaysSinceInstall()
    {
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        string dataDir = ExampleProcess.NewDataDir(("key_first_install_time", (now - 5 * 86400).ToString()),
            ("3_last_log_product_time", (now - 3 * 86400).ToString()));
        try
        {
            Assert.Contains("[Umeng] event money_progress {result=5_0}", ExampleProcess.Run(dataDir, "quit\n"));
            Assert.DoesNotContain("money_progress", ExampleProcess.Run(dataDir, "quit\n"));
        }
        finally
        {
            Directory.Delete(dataDir, true);
        }
    }
}
