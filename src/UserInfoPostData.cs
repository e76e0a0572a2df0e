/// <summary>
/// Profile request body pairing an action string with an EventUserInfo payload.
/// </summary>
public class UserInfoPostData : BasePostData
{
    public string action;
    public EventUserInfo user;
}
