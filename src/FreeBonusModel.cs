/*
 * A free bonus (data/free_bonus or the remote config): what it gives (type), how much, and the minutes until it shows again.
 */
public class FreeBonusModel
{
    public int id;
    public int type;
    public int number;
    public int time_minutes;
}
