/// <summary>
/// Base request body; every post-data class here inherits these three fields.
/// </summary>
public class BasePostData
{
    public string client_name;
    public string client_version;
    public long timestamp;
}
