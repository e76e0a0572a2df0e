// Starts the game server's stand-in (GameServer) on 127.0.0.1, not part of the game:
//   dotnet run --project stubs/GameServer -- --port 5099 --events stubs/GameServer/events.json
// The port comes from --port or else the environment variable GAME_SERVER_PORT; the events file from
// --events, else GAME_SERVER_EVENTS, else the events.json beside the program. It answers until stopped
// (Ctrl+C) and writes a line for each request it answers.
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using StandIns;

string port = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
string events = Environment.GetEnvironmentVariable("GAME_SERVER_EVENTS") ?? Path.Combine(AppContext.BaseDirectory, "events.json");
for (int i = 0; i + 1 < args.Length; i += 2)
{
    if (args[i] == "--port") port = args[i + 1];
    else if (args[i] == "--events") events = args[i + 1];
}
int number;
if (!int.TryParse(port, NumberStyles.None, CultureInfo.InvariantCulture, out number) || number < 1 || number > 65535)
{
    Console.Error.WriteLine("usage: GameServer --port PORT [--events FILE]  (or GAME_SERVER_PORT, GAME_SERVER_EVENTS)");
    return 2;
}

var server = new GameServer(number, GameEvents.Load(events), Console.Out);
server.Start();
Console.WriteLine("[game server] listening on " + server.Address + ", events from " + Path.GetFullPath(events));
var stop = new ManualResetEventSlim();
Console.CancelKeyPress += (sender, e) =>
{
    e.Cancel = true;
    stop.Set();
};
stop.Wait();
server.Dispose();
return 0;
