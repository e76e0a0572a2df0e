/// <summary>
/// Serializable user snapshot: currency counts, a new-user value, skin ids defaulting to -1, and
/// arena and skin data.
/// </summary>
public class UserDataContent : Serialize
{
	public int coin;
	public int diamond;
    public int isNewUser;
	public int currentSkinId = -1;
	public int currentResSkinId = -1;
	public int finalScore;

	public ServerUserArenaData arenaData;
	public SkinData[] skinData;
}
