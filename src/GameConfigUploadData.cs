/*
 * Serializable request body pairing a user id with a config version number.
 */
using LitJson;

public class GameConfigUploadData : Serialize
{
    public int userId;
    public int version;
}
