/// <summary>
/// Account-linking request body: an action, a network name and an auth token.
/// </summary>
public class SnsBindPostData : BasePostData
{
    public string action;
    public string sns_name;
    public string auth_token;
}
