/*
 * Serializable show counts and last-shown times, kept separately for two display cases.
 */
using System;

[Serializable]
public class ShowDailyBuySaveModel
{
	public int NotEnoughShowTimes;

	public DateTime NotEnoughLastShowTime;

	public int NoActionShowTimes;

	public DateTime NoActionLastShowTime;
}
