using System;

/// <summary>
/// The free gold coins offer (LoginFreeGoldView shows its button, FreeGoldMediator plays the ad),
/// saved as JSON by UserDataManager.UpdateFreeGoldRecord. Time (UT seconds) is when the button was
/// last shown, which keeps six hours between two showings; Times counts the ads watched on the day
/// DayOfYear, and a new day starts the count again. A player can watch the ad MAX_TIMES_A_DAY times
/// a day: with six hours between showings the button comes at most four times a day.
/// </summary>
public class FreeGoldRecordModel
{
    private const int MAX_TIMES_A_DAY = 3;

    private int dayOfYear;

    public long Time;
    public int Times;

    public int DayOfYear
    {
        get { return dayOfYear; }
        set
        {
            // Moving the record to another day starts that day's count; 0 is a record not dated yet
            // (a new one, or one being read back, whatever order its fields come in).
            if (dayOfYear != 0 && value != dayOfYear)
            {
                Times = 0;
            }
            dayOfYear = value;
        }
    }

    public void AddTimes()
    {
        DayOfYear = DateTime.Now.DayOfYear;
        Times++;
    }

    public bool IsLeftTimes()
    {
        return dayOfYear != DateTime.Now.DayOfYear || Times < MAX_TIMES_A_DAY;
    }
}
