/// <summary>
/// Server response wrapper whose data field holds the received user data payload.
/// </summary>
public class SyncUserDataContent : ServerDataBaseContent
{
	public RecvUserDataContent data;
}
