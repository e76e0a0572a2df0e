/*
 * Drives the first-product tutorial window. It frames the first product in the user's product
 * list, mirrors that product's icon state, count, profit and run progress, and reacts to clicks on
 * the frame. OnRegister opens the guide window, caches its child objects by name, reads the active
 * guide step from GuideManager and then builds the view. Each "cmd_auto_fresh" notification
 * refreshes the icon and, while the product runs, its progress bar. A click on an idle product
 * sends "cmd_first_product_guide_click" and advances the tutorial: the first step needs four
 * clicks before moving to the buy guide, and the later steps hand over after one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class FirstProductClick : WindowMediator
{

	/// <summary>
	/// Index into LoginProxy.UserProductList of the product the guide points at; every product
	/// lookup in this class uses it.
	/// </summary>
	private const int DEFAULT_GUIDE_PRODUCT_POSITION = 0;
	public new const string NAME = "FirstProductClick";

	/// <summary>
	/// Child objects of the window keyed by name, filled in OnRegister; a name missing from the
	/// window makes the indexer throw KeyNotFoundException.
	/// </summary>
	private Dictionary<string, GameObject> allObjects;
	private GameObject _MonoView;
	private const float FULL_PROGRESS_TIME = 0.3f;
	private GuideID currentID;
	private GameObject _ClickFrame;
	private UISprite _IconRound;
	private UILabel _GuideLabel;
	private UILabel _IconNumberLabel;
	private UISprite _IconNumBgSprite;
	/// <summary>
	/// HandleNotification reads this field. UpdateIconRound assigns it, and it runs from InitView
	/// and again at the start of each notification, so the field is set before use.
	/// </summary>
	private LoginProxy loginProxy;
	private UISprite _ProgressSprite;
	private UILabel _ProgressLabel;
	private bool isFullProgress;
	private List<UserProductModel> productModels;

	public FirstProductClick () : base (NAME)
	{
	}

	/// <summary>
	/// The window must exist before its children are collected. InitData must precede InitView
	/// because the label text is chosen from the guide ID that InitData stores.
	/// </summary>
	public override void OnRegister ()
	{
		WindowBridgeView view = ShowCommonGuideWindow (WindowID.WindowID_FirstProductClick, NAME);

		ViewComponent = view.gameObject;
		_MonoView = view.gameObject;

		allObjects = GameUIUtils.CollectAllGameObjects (_MonoView);

		InitData ();
		InitView ();
	}

	private void InitData ()
	{
		currentID = GuideManager.Instance.CurrentGuideID;
		// Click counter for the first guide step; ClickFrame moves on to the buy guide when it
		// reaches 4.
		firstClickTimes = 0;
	}

	public override IEnumerable<string> ListNotificationInterests {
		get {
			List<string> notiList = new List<string> ();
			notiList.Add ("cmd_auto_fresh");
			return notiList;
		}
	}

	public override void HandleNotification (INotification notification)
	{
		switch (notification.Name) {
		case "cmd_auto_fresh":
			// UpdateIconRound runs first because it re-fetches loginProxy, which the is_run check
			// below dereferences.
			UpdateIconRound ();
			if (loginProxy.UserProductList [DEFAULT_GUIDE_PRODUCT_POSITION].is_run) {
				UpdateProgress (loginProxy.UserProductList [DEFAULT_GUIDE_PRODUCT_POSITION]);
			}
			break;
		}
	}


	/// <summary>
	/// Re-reads the proxy each time. The round icon becomes "icon_button2" when the product is
	/// running or automated and "icon_button" otherwise. The count label, count progress and
	/// boosted profit label are filled from the same product. Nothing changes if the proxy is not
	/// registered.
	/// </summary>
	private void UpdateIconRound ()
	{
		loginProxy = Facade.Instance.RetrieveProxy ("LoginProxy") as LoginProxy;

		if (loginProxy != null) {
			bool isRunOrAuto = loginProxy.UserProductList [DEFAULT_GUIDE_PRODUCT_POSITION].is_run || loginProxy.UserProductList [DEFAULT_GUIDE_PRODUCT_POSITION].IsAuto;
			if (isRunOrAuto) {
				ResourceHelper.Instance.SetSpriteByLevel (ref _IconRound, "icon_button2");
			} else {
				ResourceHelper.Instance.SetSpriteByLevel (ref _IconRound, "icon_button");
			}

			_IconNumberLabel.text = loginProxy.UserProductList [DEFAULT_GUIDE_PRODUCT_POSITION].Number.ToString ();
			_IconNumBgSprite.fillAmount = loginProxy.UserProductList [DEFAULT_GUIDE_PRODUCT_POSITION].GetNumberProgress ();
			_ProgressLabel.text = CalculateMoneyUtil.GetBoostedMoney (loginProxy.UserProductList [DEFAULT_GUIDE_PRODUCT_POSITION].CalculateProductProfit ()).ToStringNormal (true);

		}
	}

	/// <summary>
	/// Fills the top bar with the fraction of the current run cycle that has elapsed. Example:
	/// need_time 3 and TmpSpeed 2 give a cycle of 1.5 s, so 0.75 s after run_time the bar is at
	/// 0.5.
	/// </summary>
	private void UpdateProgress (UserProductModel userProductModel)
	{
		// Multiplying by 1.0 makes the division floating-point.
		double waitTime = (userProductModel.need_time * 1.0 / userProductModel.TmpSpeed);
		double realTime = UnityEngine.Time.time - userProductModel.run_time;

		// A run_time later than the current time counts as no progress rather than a negative
		// fill.
		if (realTime < 0) {
			realTime = 0;
		}

		// Once the cycle time has passed, or when the product is not running, the bar shows empty.
		if (realTime < waitTime) {
			_ProgressSprite.fillAmount = userProductModel.is_run ? (float)(realTime / waitTime) : 0;
		} else {
			_ProgressSprite.fillAmount = 0;
		}
	}

	private void InitView ()
	{
		// On pad screens the widget is shrunk to 65% and moved to a fixed position.
		if (UserDataManager.Instance.IsPadScreen ()) {
			GameObject widget = allObjects ["widget"];
			widget.transform.localScale = new Vector3 (0.65f, 0.65f, 1);
			widget.transform.localPosition = new Vector3 (-219, 144.33f, 0);
		}

		_ClickFrame = allObjects ["frame"];
		UIEventListener.Get (_ClickFrame).onClick = ClickFrame;
		_GuideLabel = allObjects ["guide_label"].GetComponent<UILabel> ();

		_IconRound = allObjects ["frame_bg"].GetComponent<UISprite> ();
		_IconNumberLabel = allObjects ["icon_number"].GetComponent<UILabel> ();
		_IconNumBgSprite = allObjects ["icon_progress"].GetComponent<UISprite> ();
		_ProgressLabel = allObjects ["product_number"].GetComponent<UILabel> ();
		_ProgressSprite = allObjects ["top_progress"].GetComponent<UISprite> ();

		UISprite _Icon = allObjects ["icon"].GetComponent<UISprite> ();
		// The sprite name depends on the current level, e.g. level 1 gives "Level_1/group_1".
		_Icon.spriteName = "Level_" + LevelManager.Instance.GetCurrentLevel () + "/group_1";

		_ProgressSprite.fillAmount = 0;

		// Fills the icon, count and profit, and assigns loginProxy.
		UpdateIconRound ();

		// Guide IDs other than these four keep the label's existing text.
		switch (currentID) {
		case GuideID.FirstProductClick:
			_GuideLabel.text = "Hi, I’m your assistant. The first step is always the hardest. Start with Wheat! Click here to make money.";
			break;
		case GuideID.FirstProductClickAgain1:
			_GuideLabel.text = "Now enjoy the new change!";
			break;
		case GuideID.FirstProductClickAgain2:
			_GuideLabel.text = "One more click!";
			break;
		case GuideID.FirstProductClickAgain3:
			_GuideLabel.text = "Keep going!";
			break;
		}
	}

	private int firstClickTimes;

	/// <summary>
	/// Uses its own proxy lookup rather than the field. A click while the product is already
	/// running only refreshes the progress bar, so it neither counts as a guide click nor advances
	/// the tutorial.
	/// </summary>
	private void ClickFrame (GameObject obj)
	{
		LoginProxy loginProxy = Facade.Instance.RetrieveProxy ("LoginProxy") as LoginProxy;

		if (loginProxy.UserProductList == null) {
			return;
		}

		if (loginProxy.UserProductList [DEFAULT_GUIDE_PRODUCT_POSITION].is_run) {
			UpdateProgress (loginProxy.UserProductList [DEFAULT_GUIDE_PRODUCT_POSITION]);
			return;
		}

		Facade.Instance.SendNotification ("cmd_first_product_guide_click", true);

		SoundManager.Instance.playButtonClip ();

		// The later steps close this window before asking for the next guide.
		// GuideManager.ShowGuideView does nothing while a guide is current, and CloseGuideView
		// clears the current guide and records the step as shown.
		switch (currentID) {
		case GuideID.FirstProductClick:
			firstClickTimes++;
			EventLogger.Instance.LogEventTotal ("guide_on_begin", string.Empty, "click_wheat_" + firstClickTimes);

			// Only the fourth click schedules the switch, so further clicks during the one-second
			// delay do not schedule it again; they are still logged as click_wheat_5 and onward.
			if (firstClickTimes == 4) {
				_MonoView.GetComponent<WindowBridgeView> ().StartCoroutine (ShowBuy ());
			}

			break;
		case GuideID.FirstProductClickAgain1:
			EventLogger.Instance.LogEventTotal ("guide_on_begin", string.Empty, "click_wheat_5");
			GuideManager.Instance.CloseGuideView (WindowID.WindowID_FirstProductClick);
			GuideManager.Instance.ShowGuideView ((int)GuideID.BuyFirstProductAgain);
			break;
		case GuideID.FirstProductClickAgain2:
			EventLogger.Instance.LogEventTotal ("guide_on_begin", string.Empty, "click_wheat_6");
			GuideManager.Instance.CloseGuideView (WindowID.WindowID_FirstProductClick);
			GuideManager.Instance.ShowGuideView ((int)GuideID.BuySecondProduct);
			break;
		case GuideID.FirstProductClickAgain3:
			EventLogger.Instance.LogEventTotal ("guide_on_begin", string.Empty, "click_wheat_7");
			GuideManager.Instance.CloseGuideView (WindowID.WindowID_FirstProductClick);
			GuideManager.Instance.ShowGuideView ((int)GuideID.BuyManager);
			break;
		}
	}

	/// <summary>
	/// Waits one second, then closes this guide (marking it shown) and opens the BuyFirstProduct
	/// guide.
	/// </summary>
	private IEnumerator ShowBuy ()
	{
		yield return new WaitForSeconds (1);

		GuideManager.Instance.CloseGuideView (WindowID.WindowID_FirstProductClick);
		GuideManager.Instance.ShowGuideView ((int)GuideID.BuyFirstProduct);
	}

}
