/*
 * A cash upgrade of data/<level>/upgrade: the business it multiplies (99: all), its profit multiplier and its price.
 */
public class UpgradeModel
{
    public int id;
    public int bussinessId;
    public int type;
    public int profit;
    public double originPrize;
    public int originPer;
    public BigNumber price;
}
