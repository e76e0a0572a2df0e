/// <summary>
/// The speed-up offer (SpeedUpMediator): every ad watched adds four hours in which all businesses
/// run twice as fast (UserProductModel.TmpSpeed), up to twelve hours, the full bar of the window.
/// Saved as JSON in NativeDataManager.SpeedUpLength; EndTime (UT seconds) is when it runs out, so
/// the time goes on while the game is closed.
/// </summary>
public class SpeedUpModel
{
    private const long ONE_AD_LENGTH = 4 * 60 * 60;
    private const long MAX_LENGTH = 12 * 60 * 60;

    public long EndTime;

    /// <summary>
    /// Seconds of speed-up left, 0 when none.
    /// </summary>
    public long LeftTime
    {
        get
        {
            long left = EndTime - TimeUtils.GetCurrentUTSeconds();
            return left > 0 ? left : 0;
        }
    }

    public void AddSpeedUpLength()
    {
        long left = LeftTime + ONE_AD_LENGTH;
        if (left > MAX_LENGTH)
        {
            left = MAX_LENGTH;
        }
        EndTime = TimeUtils.GetCurrentUTSeconds() + left;
    }
}
