/*
 * Dialog that offers Facebook login. The login button disables itself and calls
 * FacebookManager.Login with a callback that confirms the reward and closes the dialog. The
 * success and fail notifications are handled separately. Success also confirms the reward, syncs
 * the name and closes. Failure re-enables the button. Cancel closes the dialog and opens the
 * name-change dialog when the name has not been confirmed.
 */
using PureMVC.Patterns;
using UnityEngine;
using System.Collections.Generic;

public class FacebookLoginMediator : WindowMediator
{
	public new const string NAME = "FacebookLoginMediator";
	private WindowBridgeView _BridgeView;
	private Dictionary<string, GameObject> allObjects;

	private UIButton loginBtn;
	private GameObject cancelBtn;
	private int rewardDiamondNumber = 20;

	public FacebookLoginMediator() : base(NAME)
	{
	}

	public override System.Collections.Generic.IEnumerable<string> ListNotificationInterests{
		get {
			return new List<string> () {
				"facebook_login_fail",
				"facebook_login_success"
			};
		}
	}

	public override void HandleNotification(PureMVC.Interfaces.INotification notification){
		switch (notification.Name) {
		case "facebook_login_fail":
			// Re-enabling the button lets the player try again after a failed login.
			loginBtn.enabled = true;
			break;
		case "facebook_login_success":
			Singleton<FacebookManager>.Instance.ConfirmLoginReward ();
			Singleton<NetworkManager> .Instance.SendNameSync ();
			CloseDialog ();
			break;
		default:
			break;
		}
	}

	public override void OnRegister()
	{
		_BridgeView = ShowCommonWindow (WindowID.WindowID_FacebookLogin, "FacebookLoginView");
		var go = _BridgeView.gameObject;
		ViewComponent = go;
		allObjects = GameUIUtils.CollectAllGameObjects(go);

		InitView ();
	}

	private void InitView()
	{
		loginBtn= allObjects["FacebookLoginBtn"].GetComponent<UIButton>();
		cancelBtn = allObjects["CancelBtn"];

		loginBtn.onClick.Clear();
		loginBtn.onClick.Add(new EventDelegate(SignWithFacebook));

		UIEventListener.Get (cancelBtn).onClick = CloseWindow;
	}

	private void CloseWindow(GameObject go){
		Singleton<SoundManager>.Instance.playButtonClip ();
		CloseDialog ();
		// Checked after the dialog is closed; the name-change window opens only while
		// HasComfirmName is false.
		if (!Singleton<CommonNativaDataManager>.Instance.HasComfirmName) {
			GameUIUtils.OnShowWindow (WindowID.WindowID_ChangeName);
		}
	}

	private void CloseDialog()
	{
		GameUIUtils.OnCloseWindow(WindowID.WindowID_FacebookLogin);
	}

	private void SignWithFacebook()
	{
		Singleton<SoundManager>.Instance.playButtonClip ();

		Debug.Log ("SignWithFacebook");
		// The button stays disabled until the fail notification re-enables it or the dialog
		// closes, which blocks repeat presses.
		loginBtn.enabled = false;
		Singleton<FacebookManager>.Instance.Login ((string resp) => {
			Singleton<FacebookManager>.Instance.ConfirmLoginReward ();
			CloseDialog ();
		});

		// This event is logged once Login returns, whatever the login's outcome.
		Singleton<EventLogger>.Instance.LogEventTotal("connect_facebook",
			"action",
			"dialog-click");
	}
}
