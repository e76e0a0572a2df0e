/// <summary>
/// Serializable reward payload holding a skin id and a diamond count.
/// </summary>
public class FirstChargeRewardRecvData : Serialize
{
    public int skinId;
    public int diamond;
}
