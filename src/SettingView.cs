/*
 * Opens the settings window and wires its buttons for click sound, background music and closing.
 * Each sound toggle has Off and Open children, and ChangeButtonSatus shows one of them from
 * SoundManager's current state, both at setup and after each click. Setup also fills labels with
 * the user id, app version and device model when those objects are found.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class SettingView : WindowMediator {

	public new const string NAME = "SettingView";

	private GameObject _MonoView;

	private Dictionary<string,GameObject> allObjects;

	public SettingView() : base(NAME){

	}

	public override void OnRegister(){
		WindowBridgeView mWindowBridgeView = ShowCommonWindow(WindowID.WindowID_Setting,"SettingPannel");
		_MonoView = mWindowBridgeView.gameObject;
		base.ViewComponent = _MonoView;
		allObjects = GameUIUtils.CollectAllGameObjects (_MonoView);
		InitControl ();
	}

	private void InitControl(){
		GameObject BtnSound = allObjects ["ButtonSound"];
		UIEventListener.Get (BtnSound).onClick = ChangeButtonSound;
		GameObject BtnBackground = allObjects ["Backgroud"];
		UIEventListener.Get (BtnBackground).onClick = ChangeBackGround;
		GameObject BtnCloseWind = allObjects["Backwards_Button"];
		UIEventListener.Get(BtnCloseWind).onClick = CloseWindows;

		bool bButtonOpen = Singleton<SoundManager>.Instance.ButtonMusicStatus;
		// The toggles start from the saved sound states rather than from a default.
		ChangeButtonSatus (BtnSound, bButtonOpen);
		bool bBgmOpen = Singleton<SoundManager>.Instance.BGMusicStatus;
		ChangeButtonSatus (BtnBackground, bBgmOpen);

		GameObject userIdLabelObj = allObjects["user_id_label"];
		if(userIdLabelObj != null){
			userIdLabelObj.GetComponent<UILabel>().text = Singleton<UserDataManager>.Instance.GetUserId();
		}
		GameObject versionLabelObj = allObjects["version_label"];
		if(versionLabelObj != null){
			versionLabelObj.GetComponent<UILabel>().text = PlatfromHelper.Instance.GetVersionName();
		}

		GameObject deviceLabelObj = allObjects["device_label"];
		if(deviceLabelObj != null){
			deviceLabelObj.GetComponent<UILabel>().text = SystemInfo.deviceModel;
		}
	}

	private void ChangeBackGround(GameObject obj){
		Singleton<SoundManager>.Instance.changeBgmOpen (true);
		Singleton<SoundManager>.Instance.playButtonClip ();
		// The state is read back after the change, so the toggle shows what SoundManager now
		// holds.
		ChangeButtonSatus (obj, Singleton<SoundManager>.Instance.BGMusicStatus);
	}

	private void ChangeButtonSound(GameObject obj){
		// The click plays before toggling and only when sound was on: turning sound off still
		// clicks, while turning it on is silent.
		if (Singleton<SoundManager>.Instance.ButtonMusicStatus) {
			Singleton<SoundManager>.Instance.playButtonClip ();
		}
		Singleton<SoundManager>.Instance.changeButtonSoundOpen ();
		ChangeButtonSatus (obj, Singleton<SoundManager>.Instance.ButtonMusicStatus);
	}

	/// <summary>
	/// Expects children named Off and Open under the button. Exactly one of them is active, and it
	/// is Open when isOpen is true.
	/// </summary>
	private void ChangeButtonSatus(GameObject obj, bool isOpen) {
		GameObject OffButton = obj.transform.Find ("Off").gameObject;
		GameObject OpenButton = obj.transform.Find ("Open").gameObject;
		OffButton.SetActive (!isOpen);
		OpenButton.SetActive (isOpen);
	}

	private void CloseWindows(GameObject obj){
		Singleton<SoundManager>.Instance.playButtonClip ();
		GameUIUtils.OnCloseWindow (WindowID.WindowID_Setting);
	}
}
