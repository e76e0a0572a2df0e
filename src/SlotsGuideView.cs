/*
 * Shows the slots tutorial window. Its only wired control, the "DailyBonus_Button" object, closes
 * the guide and opens the slots window.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class SlotsGuideView : WindowMediator
{
	public new const string NAME = "SlotsGuideView";

	private Dictionary<string, GameObject> allObjects;
	private GuideID currentID;

	public SlotsGuideView () : base (NAME)
	{
	}

	public override void OnRegister ()
	{
		WindowBridgeView view = ShowCommonGuideWindow (WindowID.WindowID_SlotsGuide, NAME);
		ViewComponent = view.gameObject;
		allObjects = GameUIUtils.CollectAllGameObjects (view.gameObject);

		currentID = GuideManager.Instance.CurrentGuideID;

		InitControl ();
	}

	private void InitControl ()
	{
		UIEventListener.Get (allObjects ["DailyBonus_Button"]).onClick = CloseGuide;
	}

	private void CloseGuide (GameObject obj)
	{
		SoundManager.Instance.playButtonClip ();
		// The guide is recorded as shown in GuideManager before the slots window opens, so it is
		// not offered again.
		GuideManager.Instance.CloseGuideView (WindowID.WindowID_SlotsGuide);
		GameUIUtils.OnShowWindow (WindowID.WindowID_Slots);
	}
}
