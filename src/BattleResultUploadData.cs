/// <summary>
/// Serializable battle record with user, room and coin count; online defaults to 1, log to empty.
/// </summary>
public class BattleResultUploadData : Serialize
{
	public int userId;
	public int roomId;
	public int coinNum;
	public int online = 1;
	public string log = string.Empty;
}
