/*
 * Shows a toast by queuing work on the Unity main thread, so callers on other threads can use it.
 * The queued work opens the toast window if needed and sends the text as a notification.
 */
using UnityEngine;

public class ToastUtil {
	public static void ShowToast(string Text)
	{

		UnityMainThreadDispatcher.Instance().Enqueue( () =>
		{
			if (!UICenterMasterManager.Instance.IsShow(WindowID.WindowID_DiamondToast))
			{
				GameUIUtils.OnShowWindow (WindowID.WindowID_DiamondToast);
			}
			PureMVC.Patterns.Facade.Instance.SendNotification("change_toast_text",Text);
		});

	}
}
