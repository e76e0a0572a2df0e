/// <summary>
/// Holds the reward type strings that EventRewardItem switches on.
/// </summary>
public class RewardConst
{
    public const string DIAMOND = "diamond";
    public const string FASHION_DRESS = "fashion_dress";
    public const string BADGE = "badge";
}
