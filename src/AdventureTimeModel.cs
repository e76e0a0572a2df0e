/// <summary>
/// Holds a start time and two flags for timer and Africa activity.
/// </summary>
public class AdventureTimeModel
{
    public long startTime;

    public bool isTimerActive;

    public bool isAfricaActive;
}
