/// <summary>
/// User data plus identity fields; userId defaults to -1 and the device strings to empty.
/// </summary>
public class SendUserDataContent : UserDataContent
{
	public int idType;
	public int userId = -1;
	public string deviceId = string.Empty;
	public string oldHardid = string.Empty;
}
