/// <summary>
/// Saved slot state: last free-spin date, gold use, first-open flag.
/// </summary>
public class SlotsStateModel
{
    public int signInYear;
    public int signInDay;
    public int openSlotsInDay;
    public bool isGoldUsed;
    public bool isFirstSignIn = true;
}
