using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using StandIns;
using Xunit;

// The timed event: its list and new-event window, its run and its end, in the example as a child process
// (it switches the level).
public class EventTests
{
    // A started player (an angel claim behind, saved 3_claim_times) has the event feed on the first start;
    // on the next one the new-event window announces the event, once, and the adventure window lists it.
    [Fact]
    public void OngoingEventIsAnnouncedOnceAndListed()
    {
        string dataDir = Started();
        try
        {
            ExampleProcess.Run(dataDir, "wait 1\nquit\n");
            string output = ExampleProcess.Run(dataDir, "show\nclick back_wards\nclick adventure_event\nclick title_with_event\nshow\nquit\n");
            string[] screens = output.Split("clicked title_with_event");
            Assert.Contains("[WindowID_EventView] EventViewPanel", screens[0]);
            Assert.Contains("  Event_Button: Event", screens[0]);
            Assert.Contains("  map_event_item(Clone)/description: Play", screens[1]);
            Assert.Contains("  map_event_item(Clone)/launch_button: Launch", screens[1]);
            Assert.DoesNotContain("[WindowID_EventView]", ExampleProcess.Run(dataDir, "show\nquit\n"));
        }
        finally
        {
            Directory.Delete(dataDir, true);
        }
    }

    // Launch, score uploads, leaderboard, tier rewards and the end, in the example as a child process
    // with a server stand-in of its own whose Music Festival ends ten seconds (wall clock, as both read
    // it) after the start: the commands after the end are typed once it has passed.
    [Fact]
    public void EventRunsFromLaunchToItsEnd()
    {
        string dataDir = Started();
        string events = Path.Combine(dataDir, "events.json");
        long deadline = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + 10000;
        File.WriteAllText(events, "[{\"event_id\":\"music_9\",\"title\":\"Music Festival\",\"desc\":\"Play\",\"start_timestamp\":0,\"deadline_timestamp\":" + deadline
            + ",\"reward_config\":{\"reward_list\":[{\"order\":1,\"upper_rank\":1,\"floor_rank\":3,\"reward\":[{\"reward_type\":\"diamond\",\"reward_detail\":\"100\"},"
            + "{\"reward_type\":\"badge\",\"reward_detail\":\"music_badge_1\"}]}]}}]");
        using (var server = new GameServer(ServerStandIn.FreePort(), GameEvents.Load(events), TextWriter.Null))
        {
            server.Start();
            using (Process game = ExampleProcess.Start(dataDir, ("GAME_SERVER_URL", server.Address)))
            {
                game.StandardInput.Write("wait 2\nclick Event_Button\nwait 3\nshow\nwait 31\nclick Rank_Button\nclick CloseBtn\nwait 1\nclick Rank_Button\nshow\n"
                    + "click RewardTiersBtn\nclick ViewRewardBtn\nshow\nclick CloseBtn\nclick CloseBtn\nwait 0.5\n");
                game.StandardInput.Flush();
                var sb = new StringBuilder();
                string line;
                while ((line = game.StandardOutput.ReadLine()) != null && line != "waited 0.5s") sb.AppendLine(line);
                string[] screens = sb.ToString().Split("waited ");
                Assert.Contains("  money: ♪", screens[2]);
                Assert.Contains("  1/unlock_name: Vinyl Stall", screens[2]);
                Assert.Equal(2, Regex.Matches(sb.ToString(), "PostEventData url:").Count);
                Assert.Single(server.Data.Scores["music_9"]);
                Assert.Contains("  MyRankItem(Clone)/PlayerName: ", screens[4]);
                Assert.Contains("  TitleLabel: Tier Rewards: Rank 1-3", screens[4]);
                Assert.Contains("  RewardItemNum: 100", screens[4]);

                Thread.Sleep((int)Math.Max(0, deadline + 1000 - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()));
                game.StandardInput.Write("wait 4\nshow\nquit\n");
                game.StandardInput.Close();
                string end = game.StandardOutput.ReadToEnd();
                Assert.True(game.WaitForExit(60000));
                Assert.Contains("[WindowID_UserReward] UserRewardPanel", end);
                Assert.Contains("  RankLabel: Rank :1", end);
                Assert.Contains("  ItemName: Badge", end);
                Assert.Contains("  diamond_count: 105", end);
                Assert.Contains("  1/unlock_name: Corn Farm", end);
            }
        }
        Directory.Delete(dataDir, true);
    }

    // A new data folder of a started player: guides seen, an angel claim behind.
    internal static string Started()
    {
        return ExampleProcess.NewDataDir(("key_showed_guide", "[0,1,2,3,4,5,6,7,13]"), ("3_claim_times", 1));
    }
}

// Harmless mistake, on the shared game: a claim of a reward already got (the stand-in's finished Space
// Race, claimed at the server before) meets the server's "already got" (956), and nothing is granted.
[Collection("Game")]
public class EventClaimTests
{
    [Fact]
    public void ClaimAlreadyGotGrantsNothing()
    {
        UserDataManager user = Singleton<UserDataManager>.Instance;
        CommonNativaDataManager common = Singleton<CommonNativaDataManager>.Instance;
        string badges = common.UserBadgeList;
        int diamonds = user.GetUserDiamond();
        ServerStandIn.Server.Data.PostScore("space_1", new ServerScore { UserId = user.GetUserId(), NumberPart = "1", UnitPart = "0", Number = 1 });
        ServerStandIn.Server.Data.Claim("space_1", user.GetUserId());
        Assert.Contains(Singleton<AdventureEventManager>.Instance.AdventureEventModelList, e => e.ID == "space_1" && e.FinishEventActiv);
        try
        {
            common.CurrentEventID = "space_1";
            Singleton<AdventureEventManager>.Instance.QueryUserReward();
            Host.RunFor(1f);
            Assert.Equal(diamonds, user.GetUserDiamond());
            Assert.Equal(badges, common.UserBadgeList);
            Assert.False(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_UserReward));
            Assert.Equal("space_1", common.CurrentEventID);
        }
        finally
        {
            common.CurrentEventID = string.Empty;
        }
    }
}

// A score upload from a device whose locale writes 12,5, on the shared game: the server reads the score
// the game sent.
[Collection("Game")]
public class EventScoreTests
{
    [Fact]
    public void ScoreUploadOnACommaLocaleReachesTheServer()
    {
        string user = Singleton<UserDataManager>.Instance.GetUserId();
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Singleton<NetworkManager>.Instance.PostEventData(user, "music_1", 12.5f, 1);
            Host.RunFor(1f);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
        Assert.Equal("12.500", ServerStandIn.Server.Data.Score("music_1", user)?.NumberPart);
    }
}
