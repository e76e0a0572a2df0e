/*
 * An upgrade the player has bought, as it is saved: its id and its business.
 */
public class UserUpgradeModel
{
    public int id;
    public int bussinessId;
}
