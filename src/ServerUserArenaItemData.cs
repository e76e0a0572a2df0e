/// <summary>
/// Serializable per-arena record: an id, an unlock value, and integer score, kill, HP and game
/// counts, split into online and offline.
/// </summary>
public class ServerUserArenaItemData : Serialize
{
	public int arenaId;
	public int unlock;
	public int maxonlineScore;
	public int maxofflineScore;
	public int killonline;
	public int killoffline;
	public int killonlineover;
	public int killofflineover;
	public int maxHPonline;
	public int maxHPoffline;
	public int gameNumber;
}
