/// <summary>
/// One row of an event leaderboard: the player, their rank and their score (the total money they
/// earned in the event level).
/// </summary>
public class EventLeaderboardItem
{
    public string user_id;

    public string user_name;

    public string picture_url;

    public int rank;

    public BigNumber score = new BigNumber();
}
