/*
 * A number unit of data/units (million, billion ...): its index and its name.
 */
public class UnitsModel
{
    public int Id;
    public string Units;
}
