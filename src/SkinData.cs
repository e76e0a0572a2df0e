/// <summary>
/// Serializable skin entry pairing a skin id with an unlock value.
/// </summary>
public class SkinData : Serialize
{
	public int id;
	public int unlock;
}
