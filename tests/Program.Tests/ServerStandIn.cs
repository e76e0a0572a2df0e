using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text.Json.Nodes;
using StandIns;
using Xunit;

// The game server's stand-in, started in this process before any test code runs, with events of its
// own: Music Festival ongoing, Space Race finished. Every run of the game in the tests (the shared one
// and the example's child processes, which inherit the settings) talks to it, never to the addresses
// the code names.
internal static class ServerStandIn
{
    public static GameServer Server;

    [ModuleInitializer]
    internal static void Start()
    {
        long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        long day = 24L * 3600 * 1000;
        string tiers = "{\"reward_list\":[{\"order\":1,\"upper_rank\":1,\"floor_rank\":3,\"reward\":[{\"reward_type\":\"diamond\",\"reward_detail\":\"100\"},{\"reward_type\":\"badge\",\"reward_detail\":\"music_badge_1\"}]},"
            + "{\"order\":2,\"upper_rank\":4,\"floor_rank\":100,\"reward\":[{\"reward_type\":\"diamond\",\"reward_detail\":\"20\"}]}]}";
        string events = Path.Combine(Path.GetTempPath(), "game-server-events-" + Guid.NewGuid().ToString("N") + ".json");
        File.WriteAllText(events, "[{\"event_id\":\"music_1\",\"title\":\"Music Festival\",\"desc\":\"Play\",\"start_timestamp\":" + (now - day)
            + ",\"deadline_timestamp\":" + (now + 7 * day) + ",\"reward_config\":" + tiers + "},"
            + "{\"event_id\":\"space_1\",\"title\":\"Space Race\",\"desc\":\"Fly\",\"start_timestamp\":" + (now - 8 * day)
            + ",\"deadline_timestamp\":" + (now - day) + ",\"reward_config\":" + tiers.Replace("music", "space") + "}]");

        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Server = new GameServer(port, GameEvents.Load(events), TextWriter.Null);
        File.Delete(events);
        Server.Start();
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", Server.Address);
        Environment.SetEnvironmentVariable("TRACKER_URL", Server.Address);
    }
}

[Collection("Game")]
public class ServerTests
{
    // Once the game service has answered the first start with a user id, the game asks for the event
    // feed and keeps the events it read (key_event_save_model).
    [Fact]
    public void EventFeedComesIntoTheGamesEventModels()
    {
        string dataDir = Path.Combine(Path.GetTempPath(), "game-server-" + Guid.NewGuid().ToString("N"));
        try
        {
            ExampleProcess.Run(dataDir, "wait 1\nquit\n");

            JsonNode prefs = JsonNode.Parse(File.ReadAllText(Path.Combine(dataDir, "playerprefs.json")));
            var events = LitJson.JsonMapper.ToObject<List<AdventureEventModel>>((string)prefs["key_event_save_model"]["value"]);
            AdventureEventModel music = events.Single(e => e.ID == "music_1");
            Assert.Equal("Music Festival", music.name);
            Assert.True(music.BeginEventActiv);
            Assert.Equal(2, music.RewardConfigs.Count);
            Assert.True(events.Single(e => e.ID == "space_1").FinishEventActiv);
        }
        finally
        {
            if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
        }
    }

    [Fact]
    public void ScoresOfTwoPlayersComeBackAsALeaderboardInRankOrder()
    {
        NetworkManager network = Singleton<NetworkManager>.Instance;
        network.PostEventData("player-ann", "music_1", 2.5f, 3);
        Host.RunFor(0.1f);
        network.PostEventData("player-bob", "music_1", 7f, 4);
        Host.RunFor(0.1f);

        network.Leaderboard("player-ann", "music_1", Singleton<AdventureEventManager>.Instance.UpdateLeaderboard);
        Host.RunFor(0.1f);

        // The top two: a child process that plays the event (SignInTests) scores far less on the same server.
        List<EventLeaderboardItem> top = Singleton<AdventureEventManager>.Instance.TopList.Take(2).ToList();
        Assert.Equal(new[] { "player-bob", "player-ann" }, top.Select(i => i.user_id));
        Assert.Equal(new[] { 1, 2 }, top.Select(i => i.rank));
        Assert.Equal(4, top[0].score.per);
    }

    [Fact]
    public void SecondRewardClaimGetsTheAlreadyGotAnswer()
    {
        NetworkManager network = Singleton<NetworkManager>.Instance;
        network.PostEventData("player-cid", "space_1", 1.5f, 2);
        Host.RunFor(0.1f);
        var rewards = new List<string>();
        var failures = new List<ErrorState>();

        for (int i = 0; i < 2; i++)
        {
            network.ClaimEventReward("player-cid", "space_1", text => rewards.Add(text), (state, msg) => failures.Add(state));
            Host.RunFor(0.1f);
        }

        List<EventRewardModel> reward = NetworkPaser.ParseEventReward(Assert.Single(rewards));
        Assert.Equal(new[] { "diamond", "badge" }, reward.Select(r => r.RewardType));
        Assert.Equal(new[] { ErrorState.BONUS_ALREADY_GOT_ERROR }, failures);
    }
}
