/*
 * A shop prop of data/prop_buy: its kind (Props), how long it lasts, its rate, its price in diamonds or dollars and the platform it is not sold on.
 */
public class PropModel
{
    public int id;
    public int type;
    public string describe;
    public string time;
    public int rate;
    public int angelBonus;
    public int price;
    public double dollar;
    public string platform;
}
