using System.Collections.Generic;

/// <summary>
/// One rank band of an event's reward table: players ranked from UpperRank to FloorRank (the
/// smaller number is UpperRank) get every reward of RewardList. Filled from order, upper_rank,
/// floor_rank and reward (NetworkPaser.ParseEventRewardConfig).
/// </summary>
public class EventRewardConfigModel
{
    public int Order;

    public int UpperRank;

    public int FloorRank;

    public List<EventRewardModel> RewardList = new List<EventRewardModel>();
}
