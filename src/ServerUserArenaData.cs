/// <summary>
/// Serializable arena data: one integer field plus the array of per-arena records.
/// </summary>
public class ServerUserArenaData : Serialize
{
	public int highFirstUnlock;
	public ServerUserArenaItemData[] list;
}
