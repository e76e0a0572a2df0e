/*
 * An angel upgrade of data/<level>/upgrade_angel: its kind, the business it helps, its profit and its price in angels.
 */
public class UpgradeAngelModel
{
    public int id;
    public int BussinessID;
    public int type;
    public int profit;
    public double originPrice;
    public int unit;
    public BigNumber price;
}
