/*
 * Runs the gold-coin tutorial window in two dialogue steps and a final action. Clicking
 * "Begin_golds_guide" replaces the opening text. Clicking "guide_mask_2" switches to the usage
 * panel, grants 10 gold coins and shows a pointing hand. The gold button then sends a gold item
 * state update and closes the guide, which records it as shown in GuideManager.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class GoldGuideMediator : WindowMediator
{

	public new const string NAME = "GoldGuideMediator";
	private GameObject _MonoView;

	private Dictionary<string, GameObject> allObjects;
	private GameObject _UseGoldsGuide;
	private GameObject _BeginGoldsGuide;

	private GuideID currentID;
	private UILabel _GuideLabel;
	private UILabel _GuideIconText;

	/// <summary>
	/// Coins granted on the mask click, passed to ExchangeCoinUtil.ChangeGoldCoins together with
	/// false.
	/// </summary>
	private int AwardsTenGolds = 10;

	public GoldGuideMediator () : base (NAME)
	{
	}

	public override void OnRegister ()
	{
		WindowBridgeView view = ShowCommonGuideWindow (WindowID.WindowID_MainLayerGoldGuide, "MainLayerGoldGuide");


		_MonoView = view.gameObject;
		ViewComponent = _MonoView;

		allObjects = GameUIUtils.CollectAllGameObjects (_MonoView);
		currentID = GuideManager.Instance.CurrentGuideID;

		InitView ();
	}

	private void InitView ()
	{
		_UseGoldsGuide = allObjects ["Use_golds_guide"];
		_BeginGoldsGuide = allObjects ["Begin_golds_guide"];
		// This object and guide_mask_2 share ChangeGoldState, which branches on the GameObject
		// name, so renaming either object in the window changes which branch runs.
		UIEventListener.Get (_BeginGoldsGuide).onClick = ChangeGoldState;

		_GuideLabel = allObjects ["guide_label"].GetComponent<UILabel> ();
		_GuideIconText = allObjects ["GoldCoinTxt"].GetComponent<UILabel> ();

		// Shows the coin balance before any grant.
		_GuideIconText.text = CommonNativaDataManager.Instance.GoldCoinAmount.ToString ();

		_GuideLabel.text = "Hey! Let me tell you a recipe for adding value to your business!";

		GameObject _GuideMask = allObjects ["guide_mask_2"];
		UIEventListener.Get (_GuideMask).onClick = ChangeGoldState;

		GameObject _GoldButton = allObjects ["gold_button"];
		UIEventListener.Get (_GoldButton).onClick = PlantGoldView;
	}

	private void ChangeGoldState (GameObject obj)
	{
		SoundManager.Instance.playButtonClip ();

		if (obj.name.Equals ("Begin_golds_guide")) {
			_BeginGoldsGuide.SetActive (false);
			_GuideLabel.text = "You can use extra money to exchange Gold Coins. Every 10 Gold Coins can permanently increase X7.77 profit to one of your industries.";
		}
		// The mask click hides the intro even if it was not clicked first, shows the usage panel
		// and grants the coins. It then re-reads the balance so the label includes them.
		if (obj.name.Equals ("guide_mask_2")) {
			_BeginGoldsGuide.SetActive (false);
			_UseGoldsGuide.SetActive (true);

			ExchangeCoinUtil.ChangeGoldCoins (AwardsTenGolds, false);

			_GuideLabel.text = "As your first time, I send you 10 Gold Coins. TRY IT!";
			_GuideIconText.text = CommonNativaDataManager.Instance.GoldCoinAmount.ToString ();
			GameObject _Hand = allObjects ["guide_hand"];
			_Hand.SetActive (true);
		}
	}

	private void PlantGoldView (GameObject obj)
	{
		SoundManager.Instance.playButtonClip ();

		// The notification goes out before the guide closes.
		Facade.Instance.SendNotification ("cmd_update_gold_item_state");

		GuideManager.Instance.CloseGuideView (WindowID.WindowID_MainLayerGoldGuide);
	}
}
