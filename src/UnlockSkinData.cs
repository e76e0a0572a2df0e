/*
 * Serializable record carrying a single skin id.
 */
using LitJson;

public class UnlockSkinData : Serialize
{
    public int skinId;
}
