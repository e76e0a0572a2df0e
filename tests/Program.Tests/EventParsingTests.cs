using Xunit;

public class EventParsingTests
{
    [Fact]
    public void EventFeedParsesIntoTheEventModels()
    {
        string json = "{\"current_event\":{\"event_id\":\"e7\",\"title\":\"Music Festival\",\"desc\":\"Play\",\"status\":\"ongoing\","
            + "\"start_timestamp\":1700000000,\"deadline_timestamp\":1700086400,"
            + "\"reward_config\":{\"reward_list\":[{\"order\":1,\"upper_rank\":1,\"floor_rank\":3,"
            + "\"reward\":[{\"reward_type\":\"diamond\",\"reward_detail\":\"50\"},{\"reward_type\":\"badge\",\"reward_detail\":\"music1\"}]}]}}}";

        var events = NetworkPaser.ParseEventInfoList(json);

        Assert.Single(events);
        Assert.Equal("e7", events[0].event_id);
        Assert.Equal("Music Festival", events[0].title);
        Assert.Equal(1700086400L, events[0].deadline_timestamp);
        var tier = Assert.Single(events[0].RewardConfigs);
        Assert.Equal(3, tier.FloorRank);
        Assert.Equal(2, tier.RewardList.Count);
        Assert.Equal("badge", tier.RewardList[1].RewardType);
    }

    [Fact]
    public void LeaderboardKeepsRanksAndScores()
    {
        string json = "{\"top_list\":[{\"user_id\":\"u1\",\"user_name\":\"Ann\",\"rank\":1,\"score_number_part\":\"2.5\",\"score_unit_part\":\"3\"},"
            + "{\"user_id\":\"u2\",\"user_name\":\"Bob\",\"rank\":2,\"score_number_part\":\"7\",\"score_unit_part\":\"0\"}],"
            + "\"nearby_list\":[],\"total_player_count\":2,\"last_update_timestamp\":1700000000}";

        EventLeaderboard board = NetworkPaser.ParseEventLeaderboard(json);

        Assert.Equal(2, board.top_list.Count);
        Assert.Equal("Bob", board.top_list[1].user_name);
        Assert.Equal(2, board.top_list[1].rank);
        Assert.True(board.top_list[0].score.isBiggerThan(board.top_list[1].score));
        Assert.Equal(2L, board.totalPlayCount);
    }
}
