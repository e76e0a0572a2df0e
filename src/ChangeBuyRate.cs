/*
 * Guide step whose only interaction is a click on the frame. The click plays the button sound,
 * sends "cmd_click_buy_rate" and closes this guide window.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class ChangeBuyRate : WindowMediator {
	public new const string NAME = "ChangeBuyRate";
	private Dictionary<string, GameObject> allObjects;

	public ChangeBuyRate():base(NAME){
	}

	public override void OnRegister(){
		var go = ShowCommonGuideWindow (WindowID.WindowID_ChangeBuyRate, NAME);
		ViewComponent = go.gameObject;

		allObjects = GameUIUtils.CollectAllGameObjects(go.gameObject);
		InitView ();
	}


	void InitView(){
		GameObject clickFrame = allObjects["frame"];
		UIEventListener.Get (clickFrame).onClick = ClickFrameBuy;
	}

	void ClickFrameBuy(GameObject obj){
		Singleton<SoundManager>.Instance.playButtonClip ();
		PureMVC.Patterns.Facade.Instance.SendNotification ("cmd_click_buy_rate");
		// The notification is handled synchronously before this close, so its handlers run while
		// the guide is still open.
		Singleton<GuideManager>.Instance.CloseGuideView (WindowID.WindowID_ChangeBuyRate);
	}



}
