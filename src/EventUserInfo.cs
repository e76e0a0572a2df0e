/// <summary>
/// The profile fields sent with an update_user request (UserInfoPostData.user); written to JSON
/// with LitJson, so the field is named as the server's key.
/// </summary>
public class EventUserInfo
{
    public string user_name;
}
