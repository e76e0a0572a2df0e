/// <summary>
/// How many times something happened on one day (DateTime.DayOfYear), for the daily analytics
/// counts; saved as JSON by UserDataManager.
/// </summary>
public class LogEventModel
{
    public int Day;
    public int Times;
}
