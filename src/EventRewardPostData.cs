/// <summary>
/// Adds only event_id to the shared base request fields.
/// </summary>
public class EventRewardPostData : BasePostData
{
    public string event_id;
}
