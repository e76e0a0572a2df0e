/// <summary>
/// User data payload: game data, arena and skin arrays, integer counters, and firstCharge
/// defaulting to 1.
/// </summary>
public class RecvUserDataContent
{
	public RecvGameDataContent gamedata;
	public ServerUserArenaItemData[] arenaData;
    public SkinData[] skinData;
    public int boxTimeOver;
    public int videoTimeOver;
    public int levelLimit;
    public int boxTime;
    public int firstCharge = 1;
}
