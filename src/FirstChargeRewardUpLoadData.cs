/*
 * Serializable request body that carries only a user id.
 */
using LitJson;

public class FirstChargeRewardUpLoadData : Serialize
{
    public int userId;
}
