using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using StandIns;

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

        Server = new GameServer(FreePort(), GameEvents.Load(events), TextWriter.Null);
        File.Delete(events);
        Server.Start();
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", Server.Address);
        Environment.SetEnvironmentVariable("TRACKER_URL", Server.Address);
    }

    // A port of this machine that no one listens on.
    internal static int FreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }
}
