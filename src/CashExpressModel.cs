/// <summary>
/// The cash express offer (CashExpressProxy), from the remote config saved as JSON, or these
/// defaults: diamond diamonds buy frequency deliveries, each bringing time_hours hours of profits.
/// </summary>
public class CashExpressModel
{
    public int diamond = 150;
    public int frequency = 10;
    public int time_hours = 3;
}
