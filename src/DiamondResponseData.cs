/// <summary>
/// Purchase reply shape: a result flag plus the user's diamond count.
/// </summary>
public class DiamondResponseData
{
    public bool result;
    public UserContent user;
    public class UserContent
    {
        public int diamond;
    }
}
