/*
 * Tracks which tutorial guides the player has already seen and opens at most one guide window at a
 * time. Init loads every guide model, drops those listed in the persisted JSON list of shown IDs
 * and opens the first pending forced guide. ShowGuideView sets the current guide and opens its
 * window. Guide mediators later call CloseGuideView, which records the current guide as shown,
 * saves the list and clears the current guide so the next ShowGuideView can succeed. Guides appear
 * only on level 1 and not on pad screens.
 */
using System;
using System.Collections.Generic;

public class GuideManager : Singleton<GuideManager>
{
	/// <summary>
	/// CheckNewGuide scans guide IDs 0 to 6.
	/// </summary>
	private const int TOTAL_FORCE_NEW_USER_GUIDE = 7;

	/// <summary>
	/// Guides not yet shown, keyed by guide ID.
	/// </summary>
	private Dictionary<int,GuideModel> unShownGuideDic = new Dictionary<int,GuideModel>();
	/// <summary>
	/// IDs already shown, in the order they were recorded. It stays null until Init runs, and Init
	/// uses that to run only once.
	/// </summary>
	private List<int> showedGuideList;

	/// <summary>
	/// InVaild means no guide is open; ShowGuideView refuses to open another guide until this is
	/// reset.
	/// </summary>
	private GuideID currentGuideID = GuideID.InVaild;

	public void Init ()
	{
		// A second call returns here because InitShowedGuideList has already created the list.
		if (showedGuideList != null)
			return;  

		List<GuideModel> guideList = ModelManager.Instance.GetGuideModels ();
		foreach (GuideModel model in guideList) {
			// Dictionary.Add throws if two guide models share an ID.
			unShownGuideDic.Add (model.ID, model);
		}

		InitShowedGuideList ();
	
		// Removes every already-shown ID; saved IDs with no matching model are ignored.
		if (showedGuideList != null && showedGuideList.Count > 0) {
			foreach (int id in showedGuideList) {
				if (unShownGuideDic.ContainsKey (id)) {
					unShownGuideDic.Remove (id);
				}
			}
		}

		CheckNewGuide ();
	}

	/// <summary>
	/// A missing or empty saved string gives an empty list; otherwise the string is parsed as a
	/// JSON integer array such as [0,1,2].
	/// </summary>
	private void InitShowedGuideList ()
	{
		string showedGuide = CommonNativaDataManager.Instance.ShowedGuide;
		if (string.IsNullOrEmpty (showedGuide)) {
			showedGuideList = new List<int> ();
		} else {
			showedGuideList = LitJson.JsonMapper.ToObject<List<int>> (showedGuide);
		}
	}

	public List<int> ShowedGuideList {
		get {
			return showedGuideList;
		}
	}

	/// <summary>
	/// Opens the lowest-numbered pending guide among IDs 0 to 6. Example: with 0 and 1 recorded as
	/// shown and 2 pending, only ShowGuideView(2) is called.
	/// </summary>
	public void CheckNewGuide ()
	{
		for (int i = 0; i < TOTAL_FORCE_NEW_USER_GUIDE; i++) {
			if (unShownGuideDic.ContainsKey (i)) {
				ShowGuideView (i);
				break;
			}
		}
	}

	public GuideID CurrentGuideID {
		get {
			return currentGuideID;
		}
	}

	public void ShowGuideView (int guideID)
	{
		if (!LevelManager.Instance.IsLevel_1 () || currentGuideID != GuideID.InVaild)
			return;
		if (UserDataManager.Instance.IsPadScreen ()) {
			return;
		}


		// The four first-product steps, both buy-first-product steps and BuyManager open with no
		// pending or popup check. The remaining cases need the guide still pending and, except
		// AdventureAfricaGuide, no popup already open. The angel guides and GoldsGuide also need
		// their switcher flag, and unlisted IDs leave the current guide unchanged.
		switch ((GuideID)guideID) {
		case GuideID.FirstProductClick:
		case GuideID.FirstProductClickAgain1:
		case GuideID.FirstProductClickAgain2:
		case GuideID.FirstProductClickAgain3:
			currentGuideID = (GuideID)guideID;
			GameUIUtils.OnShowWindow (WindowID.WindowID_FirstProductClick);
			break;

		case GuideID.BuyFirstProduct:
		case GuideID.BuyFirstProductAgain:
			currentGuideID = (GuideID)guideID;
			GameUIUtils.OnShowWindow (WindowID.WindowID_BuyFirstProduct);
			break;
		case GuideID.BuyManager:
			currentGuideID = (GuideID)guideID;
			GameUIUtils.OnShowWindow (WindowID.WindowID_BuyManager);
			break;
		case GuideID.BuySecondProduct:
			if (!GameUIUtils.HasPopupWindow ()) {
				if (IsUnShownDicContainsKey (GuideID.BuySecondProduct)) {
					currentGuideID = (GuideID)guideID;
					GameUIUtils.OnShowWindow (WindowID.WindowID_BuySecondProduct);
				}
			}
			break;
		case GuideID.ChangeBuyRate:
			if (!GameUIUtils.HasPopupWindow ()) {
				if (IsUnShownDicContainsKey (GuideID.ChangeBuyRate)) {
					currentGuideID = (GuideID)guideID;
					GameUIUtils.OnShowWindow (WindowID.WindowID_ChangeBuyRate);
				}
			}
			break;
		case GuideID.WatchAD:
			if (!GameUIUtils.HasPopupWindow ()) {
				if (IsUnShownDicContainsKey (GuideID.WatchAD)) {
					currentGuideID = (GuideID)guideID;
					GameUIUtils.OnShowWindow (WindowID.WindowID_WatchADGuide);
				}
			}
			break;
		case GuideID.Achievement:
			if (!GameUIUtils.HasPopupWindow ()) {
				if (IsUnShownDicContainsKey (GuideID.Achievement)) {
					currentGuideID = (GuideID)guideID;
					GameUIUtils.OnShowWindow (WindowID.WindowID_AchievementGuide);
				}
			}
			break;
		case GuideID.MainLayerFirstAngelGuide:
			if (!GameUIUtils.HasPopupWindow ()) {
				if (IsUnShownDicContainsKey (GuideID.MainLayerFirstAngelGuide) && SwitchersManager.Instance.ShouldShowAngelGuide) {
					currentGuideID = (GuideID)guideID;
					GameUIUtils.OnShowWindow (WindowID.WindowID_MainLayerAngelGuide);
				}
			}
			break;
		case GuideID.MainLayerSecondAngelGuide:
			if (!GameUIUtils.HasPopupWindow ()) {
				if (IsUnShownDicContainsKey (GuideID.MainLayerSecondAngelGuide) && SwitchersManager.Instance.ShouldShowAngelGuide) {
					currentGuideID = (GuideID)guideID;
					GameUIUtils.OnShowWindow (WindowID.WindowID_MainLayerAngelGuide);
				}
			}
			break;
		case GuideID.AdventureAfricaGuide:
			if (IsUnShownDicContainsKey (GuideID.AdventureAfricaGuide)) {
				currentGuideID = (GuideID)guideID;
				GameUIUtils.OnShowWindow (WindowID.WindowID_AdventureGuide);
			}
			break;
		case GuideID.SlotsGuide:
			if (!GameUIUtils.HasPopupWindow ()) {
				if (IsUnShownDicContainsKey (GuideID.SlotsGuide)) {
					currentGuideID = (GuideID)guideID;
					GameUIUtils.OnShowWindow (WindowID.WindowID_SlotsGuide);
				}
			}
			break;
		case GuideID.GoldsGuide:
			if (!GameUIUtils.HasPopupWindow ()) {
				if (IsUnShownDicContainsKey (GuideID.GoldsGuide) && SwitchersManager.Instance.ShouldShowOverGlid) {
					currentGuideID = (GuideID)guideID;
					GameUIUtils.OnShowWindow (WindowID.WindowID_MainLayerGoldGuide);
				}
			}
			break;
		case GuideID.CashExpressGuide:
			if (!GameUIUtils.HasPopupWindow ()) {
				if (IsUnShownDicContainsKey (GuideID.CashExpressGuide)) {
					currentGuideID = (GuideID)guideID;
					GameUIUtils.OnShowWindow (WindowID.WindowID_CashExpressGuide);
				}
			}
			break;
		}
	}

	/// <summary>
	/// Besides testing, a true result sets currentGuideID, so the ID is already current before the
	/// caller assigns it.
	/// </summary>
	private bool IsUnShownDicContainsKey (GuideID guideID)
	{
		if (unShownGuideDic.ContainsKey ((int)guideID)) {
			currentGuideID = guideID;
			return true;
		}
		return false;
	}

	/// <summary>
	/// AddShowedGuide must run before the reset below because it reads currentGuideID. The guide is
	/// recorded even if its window was not open.
	/// </summary>
	public void CloseGuideView (WindowID windowID)
	{
		if (GameUIUtils.IsShowWindow (windowID)) {
			GameUIUtils.OnCloseWindow (windowID);
		}
		AddShowedGuide ();
		currentGuideID = GuideID.InVaild;
	}

	private void AddShowedGuide ()
	{
		RemoveGuide (currentGuideID);
	}

	/// <summary>
	/// Marks a guide as shown without touching any window. An ID already in the list is not added
	/// or saved again. Relies on Init having created showedGuideList.
	/// </summary>
	public void RemoveGuide (GuideID guide)
	{
		int guideID = (int)guide;
		if (!showedGuideList.Contains (guideID)) {
			showedGuideList.Add (guideID);
			SaveShowedGuideList ();
		}
		if (unShownGuideDic.ContainsKey (guideID)) {
			unShownGuideDic.Remove (guideID);
		}
	}

	private void SaveShowedGuideList ()
	{
		if (showedGuideList != null) {
			// Persists the list as JSON, e.g. [0,1,2], which InitShowedGuideList parses on the
			// next start.
			CommonNativaDataManager.Instance.ShowedGuide = LitJson.JsonMapper.ToJson (showedGuideList);
		}
	}

}
