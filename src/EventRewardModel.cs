/// <summary>
/// One reward of an event (reward_type, reward_detail): diamonds, a badge or a suit
/// (RewardConst). For diamonds the detail is how many; for a badge or a suit it names the item.
/// </summary>
public class EventRewardModel
{
    public string RewardType;

    public string RewardDetail;

    /// <summary>
    /// How many the reward gives: the diamond count for diamonds (0 when the detail is not a
    /// number), one for a badge or a suit.
    /// </summary>
    public int RewardNumber
    {
        get
        {
            if (RewardType == RewardConst.DIAMOND)
            {
                int number;
                if (int.TryParse(RewardDetail, out number))
                {
                    return number;
                }
                return 0;
            }
            return 1;
        }
    }
}
