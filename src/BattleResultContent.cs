/// <summary>
/// Server response wrapper carrying a battle result payload in its data field.
/// </summary>
public class BattleResultContent: ServerDataBaseContent
{
	public BattleResultData data;
}
