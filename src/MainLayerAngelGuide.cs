/*
 * Shows one of two angel tutorial steps, chosen by the guide ID current in GuideManager when the
 * window registers. The first step shows a dialog and an arrow, and clicking the frame closes the
 * guide and opens the angel panel. The second shows another dialog and closes on a mask click.
 * Both display the current angel amount.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class MainLayerAngelGuide : WindowMediator
{
	public new const string NAME = "MainLayerAngelGuide";

	private Dictionary<string, GameObject> allObjects;
	private GuideID currentID;

	public MainLayerAngelGuide () : base (NAME)
	{
	}

	public override void OnRegister ()
	{
		WindowBridgeView view = ShowCommonGuideWindow (WindowID.WindowID_MainLayerAngelGuide, NAME);
		ViewComponent = view.gameObject;
		allObjects = GameUIUtils.CollectAllGameObjects (view.gameObject);
		// InitData must run before InitView, which branches on the guide ID it stores.
		InitData ();
		InitView ();
	}

	private void InitData ()
	{
		currentID = GuideManager.Instance.CurrentGuideID;
	}

	private void InitView ()
	{
		UILabel _AngelNumber = allObjects ["angel_number_label"].GetComponent<UILabel> ();
		// Formats the current angel amount with ToAngelString(1, true).
		_AngelNumber.text = AngelManager.Instance.GetCurrentAngel ().ToAngelString (1, true);
		// Any other guide ID shows neither dialog and wires no click handler.
		switch (currentID) {
		case GuideID.MainLayerFirstAngelGuide:
			GameObject dialog_1 = allObjects ["dialog_1"];
			dialog_1.SetActive (true);

			GameObject arrow_1 = allObjects ["arrow_1"];
			arrow_1.SetActive (true);

			GameObject _Frame = allObjects ["frame"];
			UIEventListener.Get (_Frame).onClick = ShowAngelView;
			break;
		case GuideID.MainLayerSecondAngelGuide:
			GameObject dialog_2 = allObjects ["dialog_2"];
			dialog_2.SetActive (true);
			GameObject _Mask = allObjects ["angel_mask"];
			UIEventListener.Get (_Mask).onClick = ClickSecondMask;
			break;
		}
	}

	private void ShowAngelView (GameObject obj)
	{
		SoundManager.Instance.playButtonClip ();

		// Closing first records the guide as shown and clears GuideManager's current guide before
		// the angel panel opens.
		GuideManager.Instance.CloseGuideView (WindowID.WindowID_MainLayerAngelGuide);
		GameUIUtils.OnShowWindow (WindowID.WindowID_AnglePanel);
	}

	private void ClickSecondMask (GameObject obj)
	{
		SoundManager.Instance.playButtonClip ();

		GuideManager.Instance.CloseGuideView (WindowID.WindowID_MainLayerAngelGuide);
	}

}
