/// <summary>
/// One row of an event leaderboard: the player, the description of their reward, their rank and their
/// score (the total money they earned in the event level).
/// </summary>
public class EventLeaderboardItem
{
    public string user_id;

    public string user_name;

    public string picture_url;

    public string reward_desc;

    public int rank;

    public BigNumber score = new BigNumber();
}
