/*
 * Guide window that points the player to the adventure screen. OnRegister collects the named
 * children and the current guide id. It wires the event button to close this guide and open the
 * adventure window. It also shows a "new" badge when the adventure event manager reports an active
 * event with new content. The "cmd_show_adventure_guide" notification switches the window to a
 * second state. In that state the arrow and event button are hidden, and a click on the mask only
 * closes the guide.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class AdventureGuide : WindowMediator {
	public new const string NAME = "AdventureGuide";

	private Dictionary<string, GameObject> allObjects;
	private GuideID currentID;

	private GameObject _ClickFrame;
	private UILabel _AdventureGuideLabel;

	private UIAtlas _GuideAtlas;

	private string guideText_1;
	private string guideText_2;

	private GameObject _MenuAdventureGuide;
	private GameObject _MainAdventureGuide;

	public AdventureGuide():base(NAME){
	}

	public override void OnRegister(){
		
		var go = ShowCommonGuideWindow (WindowID.WindowID_AdventureGuide, NAME);
		ViewComponent = go.gameObject;
		allObjects = GameUIUtils.CollectAllGameObjects(go.gameObject);
		currentID = Singleton<GuideManager>.Instance.CurrentGuideID;


		InitView ();
	}



	private void InitView(){
		_MainAdventureGuide = allObjects ["main_adventure_guide"];
		_GuideAtlas = ResourceUtils.GetAtlas ("GuideAtlas", true);
	
		_ClickFrame = allObjects["adventure_event"];
		UIEventListener.Get (_ClickFrame).onClick = CLickEvent;

		GameObject new_spritebg = allObjects ["new_spritebg"];
		// Both flags must be true to show the badge. This code only turns the badge on and never
		// hides it, so it keeps whatever state the prefab gave it otherwise.
		if (Singleton<AdventureEventManager>.Instance.BeginEventActiv && Singleton<AdventureEventManager>.Instance.HadNewEvent) {
			new_spritebg.SetActive (true);
		}
	}

	/// <summary>
	/// PureMVC delivers to HandleNotification only the names listed here, so the default branch
	/// below is reached only if this list grows.
	/// </summary>
	public override System.Collections.Generic.IEnumerable<string> ListNotificationInterests{
		get {
			return new List<string> () {
				"cmd_show_adventure_guide"
			};
		}
	}

	public override void HandleNotification(PureMVC.Interfaces.INotification notification){
		switch (notification.Name) {
		case "cmd_show_adventure_guide":
			ShowGuideInAdvView ();
			break;
		default:
			break;
		}
	}

	private void ShowGuideInAdvView(){
		GameObject adventure_arrow = allObjects ["adventure_arrow"];
		adventure_arrow.SetActive (false);

		GameObject adventure_event = allObjects ["adventure_event"];
		adventure_event.SetActive (false);

		// Assigning to onClick replaces any earlier handler on the mask rather than adding a
		// second one.
		UIEventListener.Get (allObjects ["adventure_mask"]).onClick = ClickMask;
	}

	private void CLickEvent(GameObject obj){
		Singleton<SoundManager>.Instance.playButtonClip ();
		Singleton<GuideManager> .Instance.CloseGuideView (WindowID.WindowID_AdventureGuide);
		GameUIUtils.OnShowWindow (WindowID.WindowID_Adventure);
	}

	private void ClickMask(GameObject obj){
		Singleton<SoundManager>.Instance.playButtonClip ();
		Singleton<GuideManager> .Instance.CloseGuideView (WindowID.WindowID_AdventureGuide);
	}
}
