/*
 * Opens the diamond toast window on registration and closes it when the background's alpha tween
 * finishes. Its text is not set at open time. It arrives later as the string body of a
 * CMD_CHANGE_TOAST_TEXT notification, which SetText writes left-aligned into the label found
 * during OnRegister.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Interfaces;
using System.Collections.Generic;

public class DiamondToastMediator : WindowMediator {
	private GameObject _MonoView;

	private Dictionary<string,GameObject> allObjects;

	public new const string NAME = "DiamondToastMediator";

	private UILabel label;

	public DiamondToastMediator() : base(NAME) {

	}

	public override void OnRegister() {
		WindowBridgeView mWindowBridgeView = ShowCommonWindow(WindowID.WindowID_DiamondToast, "DiamondToast");

		_MonoView = mWindowBridgeView.gameObject;
		base.ViewComponent = _MonoView;
		allObjects = GameUIUtils.CollectAllGameObjects (_MonoView);
		label = allObjects ["label"].GetComponent<UILabel>();

		TweenAlpha tweenAlpha = allObjects["money_not_enough_bg"].GetComponent<TweenAlpha>();
		// Hooking onFinished ties the toast's lifetime to the fade, and no other path here closes
		// it.
		EventDelegate.Add(tweenAlpha.onFinished, CloseToast);
	}

	private void SetText(string text) {
		label.text = text;
		label.alignment = NGUIText.Alignment.Left;
	}

	public override IEnumerable<string> ListNotificationInterests {
		get {
			var notifis = new List<string>();
			notifis.Add (NotifyConst.CMD_CHANGE_TOAST_TEXT);
			return notifis;
		}
	}

	public override void HandleNotification (INotification notification)
	{
		switch (notification.Name) {
		case NotifyConst.CMD_CHANGE_TOAST_TEXT:
			SetText ((string)notification.Body);
			break;
		}
	}

	private void CloseToast() {
		GameUIUtils.OnCloseWindow(WindowID.WindowID_DiamondToast);
	}
}
