/*
 * A business of data/<level>/taptap as written there: its first price and unit, its unit price and unit, its profit rate and its run time.
 */
public class ProductModel
{
    public string id;
    public string name;
    public string rate;
    public string single;
    public string single_unit;
    public string buy_fisrt;
    public string buy_fisrt_unit;
    public string need_time;
}
