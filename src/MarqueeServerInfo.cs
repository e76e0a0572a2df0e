/// <summary>
/// Server response wrapper whose data holds a single string value, empty by default.
/// </summary>
public class MarqueeServerInfo : ServerDataBaseContent
{
    public MarqueeInfo data;
}
public class MarqueeInfo
{
    public string value = string.Empty;
}
