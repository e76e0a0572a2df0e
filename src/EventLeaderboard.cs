using System.Collections.Generic;

/// <summary>
/// An event's leaderboard as the server sends it (NetworkPaser.ParseEventLeaderboard): the top
/// players, the players ranked around this one, how many play, and when the server last ranked
/// them (milliseconds since 1970, UTC). Lists the answer leaves out stay empty.
/// </summary>
public class EventLeaderboard
{
    public List<EventLeaderboardItem> top_list = new List<EventLeaderboardItem>();

    public List<EventLeaderboardItem> nearby_list = new List<EventLeaderboardItem>();

    public long totalPlayCount;

    public long lastUpdateTime;
}
