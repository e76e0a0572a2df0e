/*
 * Decides on app entry whether the user was away long enough to see the welcome panel. More than
 * 90 seconds since the stored exit time opens the panel after a short delay. A shorter positive
 * gap credits offline earnings directly and clears the exit time.
 */
using UnityEngine;
using System.Globalization;
using System.Collections;

public class OfflineUtil {
	private const long minOffilineInterval = 90;
	private const long One_Hours = 3600;

	public static void IsShouldShowWelcomePanel () {
		long lastExitTime = Singleton<UserDataManager>.Instance.GetUserLastExitTime();
		long currentTime = TimeUtils.GetCurrentUTSeconds ();
		long timeInterval = currentTime - lastExitTime;
		// A zero exit time means none is stored. That case, like IsHasAuto returning false, only
		// clears the stored time.
		if (lastExitTime != 0 && Singleton<UserDataManager>.Instance.IsHasAuto ()) {
			if (timeInterval > minOffilineInterval) {
				// An already open welcome window is closed first, so the delayed show opens it
				// anew.
				if (GameUIUtils.IsShowWindow (WindowID.WindowID_Welcome)) {
					GameUIUtils.OnCloseWindow (WindowID.WindowID_Welcome);
				}
				double showHours;
				if (timeInterval < One_Hours) {
					// Below one hour the division is done in floating point, so 1800 s gives 0.5.
					// From one hour up it is integer division, so 7300 s gives 2.
					showHours = timeInterval * 1.0f / One_Hours;
				} else {
					showHours = timeInterval / One_Hours;
				}
				Singleton<EventLogger>.Instance.LogEventTotal ("time_next_enter", "action", showHours.ToString ("#,0", CultureInfo.InvariantCulture));
				GameManager.Instance.StartCoroutine (ShowWelcome ());
			}
			else
			{
					if(timeInterval > 0)
					{
						AddOfflineMoneyToUser (timeInterval);
					}
				Singleton<UserDataManager>.Instance.ClearUserExitTime ();
			}
		} else {
			Singleton<UserDataManager>.Instance.ClearUserExitTime ();
		}
	}

	public static IEnumerator ShowWelcome () {
		yield return new WaitForSeconds (0.5f);
		GameUIUtils.OnShowWindow (WindowID.WindowID_Welcome);
	}
	private static void AddOfflineMoneyToUser(long timeInterval)
	{
		BigNumber earnedMoney = new BigNumber();
		earnedMoney.set(CalculateMoneyUtil.GetEarnedNumberBySeconds(timeInterval));
		Singleton<UserDataManager>.Instance.AddUserMoney(earnedMoney);
		PureMVC.Patterns.Facade.Instance.SendNotification("cmd_money_changed");
	}
}
