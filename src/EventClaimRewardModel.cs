using System.Collections.Generic;

/// <summary>
/// The rewards the server grants for a finished event (NetworkPaser.ParseClaimRewardModel): the
/// event, the rank the player finished at and what that rank earns.
/// </summary>
public class EventClaimRewardModel
{
    public string EventId;

    public int Rank;

    public List<EventRewardModel> Rewards = new List<EventRewardModel>();
}
