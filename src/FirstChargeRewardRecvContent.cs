/// <summary>
/// Serializable reply: code defaults to -1, plus a message, a key and reward data.
/// </summary>
public class FirstChargeRewardRecvContent : Serialize
{
    public int code = -1;
    public string message = string.Empty;
    public int key;
    public FirstChargeRewardRecvData data;
}
