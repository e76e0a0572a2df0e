/*
 * A level of the ad profit boost (data/watch_ad_bonus): its multiplier and its price in diamonds.
 */
public class AdBonusModel
{
    public int id;
    public int rate;
    public int diamond;
}
