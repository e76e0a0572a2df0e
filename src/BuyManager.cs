/*
 * Guide step that hires the first manager. A click hides the mask, logs the step and sends the
 * manager-record and auto-run notifications with id 1. It then hides the "people" sprite and
 * tweens the manager sprite to a target that depends on the screen type. When the tween finishes,
 * a coroutine waits half a second, closes this guide and opens the BuySecondProduct guide. The
 * hand-off to the next step therefore runs through the tween's onFinished callback.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class BuyManager : WindowMediator {
	public new const string NAME = "BuyManager";

	/// <summary>
	/// Sent as the notification body to both the record-list and auto-run notifications.
	/// </summary>
	private const int MANAGER_ID = 1;
	private GameObject _MonoView;
	private Dictionary<string, GameObject> allObjects;
	private GameObject _ClickFrame;

	public BuyManager () : base(NAME)
	{
	}

	public override void OnRegister ()
	{
		var bridgeView = ShowCommonGuideWindow (WindowID.WindowID_BuyManager, NAME);

		_MonoView = bridgeView.gameObject;
		ViewComponent = _MonoView;
		allObjects = GameUIUtils.CollectAllGameObjects (_MonoView);

		InitView ();

	}

	private void InitView()
	{
		_ClickFrame = allObjects ["frame"];
		UISprite manager = allObjects ["manager"].GetComponent<UISprite> ();
		UISprite people = allObjects ["people"].GetComponent<UISprite> ();
		// Sprite name built from the current level, e.g. level 3 gives "4_3".
		people.spriteName = "4_" + LevelManager.Instance.GetCurrentLevel();
		Singleton<ResourceHelper>.Instance.SetSpriteByLevel(ref manager, "group51");

		UIEventListener.Get (_ClickFrame).onClick = ClickFrameBuy;
	}

	void ClickFrameBuy(GameObject obj){
		Singleton<SoundManager>.Instance.playShopClip ();
		GameObject mask = allObjects ["mask"];
		mask.SetActive (false);
		Singleton<EventLogger>.Instance.LogEventTotal ("guide_on_begin", string.Empty, "hire_manager");
		PureMVC.Patterns.Facade.Instance.SendNotification ("cmd_add_manager_record_list", MANAGER_ID);
		PureMVC.Patterns.Facade.Instance.SendNotification ("cmd_update_auto_run", MANAGER_ID);

		PlayManagerAmin ();

	}

	private void PlayManagerAmin(){
		allObjects ["people"].SetActive (false);
		GameObject manager = allObjects ["manager"];
		manager.SetActive (true);

		TweenPosition tween = manager.GetComponent<TweenPosition> ();
		if(Singleton<UserDataManager>.Instance.IsPadScreen()){
			tween.to = new Vector3 (-67f, 322f, 0);
		}else{
			tween.to = new Vector3 (340f, 380f, 0);
		}
			
		// The delay coroutine is started on the view's WindowBridgeView component, which hosts it.
		EventDelegate.Callback action = delegate {
			_MonoView.GetComponent<WindowBridgeView>().StartCoroutine(ShowGuide());
		};
			
		// EventDelegate.Add appends to onFinished, so the callback fires once the tween reaches
		// the target set above.
		EventDelegate.Add (tween.onFinished,action);
	}

	System.Collections.IEnumerator ShowGuide(){
		yield return new WaitForSeconds (0.5f);
		Singleton<GuideManager>.Instance.CloseGuideView (WindowID.WindowID_BuyManager);
		Singleton<GuideManager>.Instance.ShowGuideView ((int)GuideID.BuySecondProduct);
	}
}
