/*
 * A manager of data/<level>/manager: the business it serves, its kind (ManagerModel.ManagerType), its price (in dollars or angels, prizeType) and its bonus.
 */
public class ManagerTableModel
{
    public int id;
    public string name;
    public int businessId;
    public int type;
    public int prizeType;
    public double originPrice;
    public int originPer;
    public BigNumber needMoney;
    public float bonus;
}
