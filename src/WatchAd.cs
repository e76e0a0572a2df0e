/*
 * Shows the watch-ad tutorial; clicking its frame closes the guide, marking it shown, and then
 * sends two ad-related notifications.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class WatchAd : WindowMediator
{
	public new const string NAME = "WatchAd";

	private Dictionary<string, GameObject> allObjects;

	public WatchAd () : base (NAME)
	{
	}

	public override void OnRegister ()
	{
		// Passes "WatchAD" here rather than this mediator's NAME.
		WindowBridgeView view = ShowCommonGuideWindow (WindowID.WindowID_WatchADGuide, "WatchAD");
		ViewComponent = view.gameObject;
		allObjects = GameUIUtils.CollectAllGameObjects (view.gameObject);
		InitView ();
	}

	private void InitView ()
	{
		GameObject _Frame = allObjects ["frame"];
		UIEventListener.Get (_Frame).onClick = ClickFrameBuy;

	}

	private void ClickFrameBuy (GameObject obj)
	{
		SoundManager.Instance.playButtonClip ();
		GuideManager.Instance.CloseGuideView (WindowID.WindowID_WatchADGuide);

		// The guide is closed before the notifications go out. A guide their handlers request is
		// therefore not blocked by this one still being current.
		Facade.Instance.SendNotification ("cmd_watch_ad_guide_show_ad");
		Facade.Instance.SendNotification ("cmd_ad_view_show_guide");
	}
}
