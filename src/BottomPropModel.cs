/*
 * A prop of the bottom bar (data/bottom_prop): type 1 pays the profit of time_hour hours at once, type 2 lowers the prices for a while; price in diamonds.
 */
public class BottomPropModel
{
    public int id;
    public string name;
    public double time_hour;
    public int type;
    public int price;
}
