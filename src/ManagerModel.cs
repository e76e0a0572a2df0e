/// <summary>
/// The kinds of managers in data/&lt;level&gt;/manager, as its type and price_type columns number
/// them (the same values as ManagerProxy.ManagerType and ManagerProxy.PrizeType).
/// </summary>
public class ManagerModel
{
    public enum ManagerType
    {
        AutoRun = 1,
        Cheaper = 2,
        BothCheaperAndSecond = 3
    }

    public enum PriceType
    {
        USD = 1,
        Angel = 2
    }
}
