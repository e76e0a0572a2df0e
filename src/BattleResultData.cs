/// <summary>
/// Plain integer fields of a battle result: coin, room, user and two day values.
/// </summary>
public class BattleResultData
{
	public int coin;
	public int roomId;
	public int userId;
	public int dayLimit;
	public int dayNum;
}
