/*
 * Serializable record of a coin count change; userId defaults to -1 and the string fields to
 * empty.
 */
using LitJson;

public class CoinChangeData : Serialize
{
	public int idType;
	public int type; //0增加元宝，1扣除元宝
	public int operateType; //操作类别
	public int num;
	public int userId = -1;
 	public string deviceId = string.Empty;
	public string business = string.Empty;
	public string oldHardid = string.Empty;
}
