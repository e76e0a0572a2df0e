/// <summary>
/// The download-reward offer (DownloadRewardManager), from the remote config or UserDataManager's
/// defaults, saved as JSON: shown after minTime to maxTime, todayTimes times a day, for diamond
/// diamonds, when enable is set.
/// </summary>
public class DownloadRewardModel
{
    public bool enable;
    public int minTime;
    public int maxTime;
    public int todayTimes;
    public int diamond;
}
