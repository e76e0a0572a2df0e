/*
 * Drives the top bar of the main screen: money, angels, diamonds, gold coins, income boost, buy
 * rate and the avatar. Init collects the child objects by name, loads the purchased clothes list
 * and sets up each section, and until it finishes Update does nothing. After that, every 0.1
 * seconds of game time the bar refreshes the money, boost and avatar, refreshes the angel count
 * once the angel display is shown, and may request the angel or gold guides. Other code calls its
 * public update methods to refresh the diamond, coin and angel labels after changes.
 */
using System.Collections.Generic;
using LitJson;
using PureMVC.Patterns;
using UnityEngine;

public class LoginTopView : MonoBehaviour
{
	private const float UPDATE_INTERVAL = 0.1f;

	private const int SHOW_GOLD_CUP_POS = 1;

	private Dictionary<string, GameObject> allObjects = null;
	private bool isInitDone = false;

	private UILabel _MoneyLabel = null;
	private UILabel _MoneyUnitLabel = null;
	private UILabel _AngelLabel = null;
	private GameObject _AngelDisplay = null;
	private UILabel _BoostRateLabel = null;
	private float lastUpdateTime = 0.0f;//Time.time when last update action happen.
	/// <summary>
	/// Purchased clothes parsed from saved JSON. It stays null when nothing is saved, and then the
	/// new-clothes badge is never shown or hidden.
	/// </summary>
	List<string> clothList = null;
	private UISprite _HeadIcon;
	LoginProxy loginProxy;

	public LoginTopView ()
	{
	}

	/// <summary>
	/// Must be called once before the bar works. isInitDone is set only after every view is built,
	/// so Update never touches unset labels.
	/// </summary>
	public void Init ()
	{
		allObjects = GameUIUtils.CollectAllGameObjects (gameObject);
		InitData ();

		InitView ();

		isInitDone = true;
	}

	private void InitData ()
	{
		loginProxy = Facade.Instance.RetrieveProxy ("LoginProxy") as LoginProxy;
		lastUpdateTime = Time.time;

		if (!string.IsNullOrEmpty (Singleton<CommonNativaDataManager>.Instance.UserClothList)) {
			clothList = JsonMapper.ToObject<List<string>> (Singleton<CommonNativaDataManager>.Instance.UserClothList);//获取已购买的服装
		}
	}

	private void InitView ()
	{
		InitAvatorView ();
		InitMoneyView ();
		InitAngelView ();
		InitDiamondView ();
		InitOverGlidView ();
		InitBoostRateView ();
		InitBuyRateView ();
	}

	#region common update
	private void Update ()
	{
		if (!isInitDone) {
			return;
		}

		//UPDATE_INTERVAL 0.1s for update.
		UpdateForInterval ();
	}

	private void UpdateForInterval ()
	{
		// Throttles the work to at most once per UPDATE_INTERVAL. For example, at Time.time 5.05
		// with the last run at 5.0, the call returns early.
		if (Time.time - lastUpdateTime < LoginTopView.UPDATE_INTERVAL) {
			return;
		}
		lastUpdateTime = Time.time;

		// The first angel guide is requested only while the angel display is visible, the start
		// guide has not been shown and the player has no claims yet.
		if (IsAngleLabelActive ()) { //update angel label
			//show angel guide.
			if (!Singleton<UserDataManager>.Instance.GetAngelGuideState ().hasShowBeginAngelGuide
				&& Singleton<UserDataManager>.Instance.GetClaimTimes () == 0) {

				Singleton<GuideManager>.Instance.ShowGuideView ((int)GuideID.MainLayerFirstAngelGuide);
			}


			UpdateAngelText ();
		}

		//update user money.
		UpdateUserMoney ();

		//update income rate value.
		UpdateBoostValue ();
		// Reapplies the clothed avatar on each tick, so a change of the cloth setting shows
		// without reopening the screen.
		ChangeuserCloth ();
		//update new cloth sprite
		UpdateClothNewSprite ();

		// The gold guide request repeats on each tick while the player has claims, the gold switch
		// is on and the product at index 4 is unlocked.
		if (Singleton<UserDataManager>.Instance.GetClaimTimes () > 0
			&& Singleton<SwitchersManager>.Instance.ShouldShowOverGlid
			&& !loginProxy.UserProductList [4].Locked) {//if users's angel times are more than 0,and overglid switch is on,update angel
			//locked is true means users don't buy it.
			Singleton<GuideManager>.Instance.ShowGuideView ((int)GuideID.GoldsGuide);
		}
	}
	#endregion

	#region avator view
	private void InitAvatorView ()
	{
		_HeadIcon = allObjects ["AvatorSprite1"].GetComponent<UISprite> ();

		Singleton<ResourceHelper>.Instance.SetSpriteByLevel (ref _HeadIcon, "Avatar1");
		ChangeuserCloth ();

		UISprite userSprite = allObjects ["User"].GetComponent<UISprite> ();
		Singleton<ResourceHelper>.Instance.SetSpriteByLevel (ref userSprite, "Avatar2");
		UIEventListener.Get (userSprite.gameObject).onClick = ShowClothesView;

		if (Singleton<UserDataManager>.Instance.GetProTwtBird ().isActive) {
			ShowBird ();
		}
	}

	/// <summary>
	/// Only on level 1 with the cloth flag set does the head icon switch to the clothed sprite.
	/// Otherwise the sprite set in InitAvatorView stays.
	/// </summary>
	private void ChangeuserCloth ()
	{
		if (LevelManager.Instance.IsLevel_1 () && Singleton<CommonNativaDataManager>.Instance.ChangeuserCloth) {
			Singleton<ResourceHelper>.Instance.SetSpriteByLevel (ref _HeadIcon, "Avatar1_cloth");
			
		}
	}
	//如果还有没买的服装
	private void ShowClothesView (GameObject obj)
	{
		Singleton<SoundManager>.Instance.playButtonClip ();
		GameUIUtils.OnShowWindow (WindowID.WindowID_Clothes);

		// Setting the flag hides the badge for good, because UpdateClothNewSprite only shows it
		// again while the flag is still false.
		if (clothList != null && !Singleton<CommonNativaDataManager>.Instance.PeopleHadShowNewColth) {//如果所有服装已经购买，就不显示叹号奖励icon
			Singleton<CommonNativaDataManager>.Instance.PeopleHadShowNewColth = true;
			GameObject newbg = allObjects ["new_spritebg"];
			newbg.SetActive (false);
		}
	}
	public void ShowBird ()
	{
		allObjects ["avator_bird"].SetActive (true);
	}
	#endregion

	#region money view

	//more code about money view in method UpdateForInterval.
	private void InitMoneyView ()
	{
		_MoneyLabel = allObjects ["money"].GetComponent<UILabel> ();
		_MoneyUnitLabel = allObjects ["money_unit"].GetComponent<UILabel> ();

		// On the event level the money texts get a light colour.
		if (LevelManager.Instance.GetCurrentLevel () == LevelManager.LevelId.level_event) {
			_MoneyLabel.color = new Color32 (240, 249, 255, 255); 
			_MoneyUnitLabel.color = new Color32 (240, 249, 255, 255); 
		}
		UpdateUserMoney ();
	}

	public void UpdateUserMoney ()
	{
		BigNumber money = Singleton<UserDataManager>.Instance.GetUserMoney ();
		_MoneyLabel.text = money.ToStringWithOutUnits ();
		_MoneyUnitLabel.text = money.GetDanWei ();
	}
	#endregion

	#region angel view
	private void InitAngelView ()
	{
		_AngelLabel = allObjects ["angel_number_label"].GetComponent<UILabel> ();
		_AngelDisplay = allObjects ["angel_display"];

		UISprite angel = _AngelDisplay.GetComponent<UISprite> ();
		Singleton<ResourceHelper>.Instance.SetSpriteByLevel (ref angel, "Angel_home_bg");
		UIEventListener.Get (_AngelDisplay).onClick = ClickAngel;
		if (LevelManager.Instance.GetCurrentLevel () == LevelManager.LevelId.level_event) {
			_AngelLabel.color = new Color32 (240, 249, 255, 255); 
		}
		UpdateAngelText ();
	}

	private void UpdateClothNewSprite ()
	{
		// Turns the badge on at every tick until ShowClothesView sets the flag.
		if (clothList != null && !Singleton<CommonNativaDataManager>.Instance.PeopleHadShowNewColth) {//如果所有服装已经购买，就不显示叹号奖励icon
			GameObject newbg = allObjects ["new_spritebg"];
			newbg.SetActive (true);
		}
	}

	public void UpdateAngelText ()
	{
		_AngelLabel.text = Singleton<AngelManager>.Instance.GetCurrentAngel ().ToAngelString (1, true);
	}

	private void ClickAngel (GameObject obj)
	{
		Singleton<SoundManager>.Instance.playButtonClip ();
		GameUIUtils.OnShowWindow (WindowID.WindowID_AnglePanel);
	}
	// Whether the angle lable should be visable.
	public bool IsAngleLabelActive ()
	{
		// Once shown, the display stays visible. Outside level 1 it is shown at once. On level 1
		// it stays hidden while the player has no claims and the product at index 9 is locked, and
		// it is shown as soon as either changes. The method both checks the display and turns it
		// on.
		if (_AngelDisplay.activeInHierarchy) {
			return true;
		}

		if (!LevelManager.Instance.IsLevel_1 ()) {
			_AngelDisplay.SetActive (true);
			return true;
		}

		//show resident angel except level one firstly.
		if (Singleton<UserDataManager>.Instance.GetClaimTimes () == 0 && loginProxy.UserProductList [9].Locked) {
			return false;
		}

		_AngelDisplay.SetActive (true);
		return true;
	}
	#endregion

	#region diamond view
	private void InitDiamondView ()
	{
		GameObject diamondDisplay = allObjects ["diamond_display"];
		UISprite diamond = diamondDisplay.GetComponent<UISprite> ();
		Singleton<ResourceHelper>.Instance.SetSpriteByLevel (ref diamond, "Diamond_home_bg");
		UIEventListener.Get (diamondDisplay).onClick = ShowDiamondShop;
		UpdateUserDiamond ();
	}

	public void PlayDiamondAnimation ()
	{
		TweenScale tweenScal = allObjects ["diamond_icon"].GetComponent<TweenScale> ();
		tweenScal.enabled = true;
		tweenScal.PlayForward ();
		// The last argument makes the callback fire once and then be removed, so repeated plays do
		// not stack StopAnimation calls. StopAnimation rewinds the tween, so the next play starts
		// from the beginning.
		EventDelegate.Add (tweenScal.onFinished, StopAnimation, true);
	}

	private void StopAnimation ()
	{
		TweenScale tweenScal = allObjects ["diamond_icon"].GetComponent<TweenScale> ();
		tweenScal.ResetToBeginning ();
	}

	public void UpdateUserDiamond ()
	{

		UILabel diamondLabel = allObjects ["diamond_count"].GetComponent<UILabel> ();
		diamondLabel.text = Singleton<UserDataManager>.Instance.GetUserDiamond ().ToString ();
	}
	
	private void ShowDiamondShop (GameObject obj)
	{
		Singleton<SoundManager>.Instance.playButtonClip ();
		ShopUtil.ShowShopMediator (ShopConst.ShopOpenSource.Diamond);
	}
	#endregion

	#region over gild
	private void InitOverGlidView ()
	{
		GameObject overglidbtn = allObjects ["OvergildBtn"];
		// With the switch off, the button is hidden and no click handler is bound. UpdateCoinLabel
		// makes the same check.
		if (!Singleton<SwitchersManager>.Instance.ShouldShowOverGlid) {
			overglidbtn.SetActive (false);
			return;
		}

		UIEventListener.Get (overglidbtn).onClick = OnClickGoldBtn;
		UpdateCoinLabel ();
	}

	private void OnClickGoldBtn (GameObject go)
	{
		Singleton<SoundManager>.Instance.playButtonClip ();

		// Without enough gold the need-coins window opens. Otherwise a notification asks other
		// code to update the gold item state.
		if (!ExchangeCoinUtil.IsGoldEnough ()) {
			GameUIUtils.OnShowWindow (WindowID.WindowID_NeedGoldCoins);
		} else {
			//get.
			Facade.Instance.SendNotification ("cmd_update_gold_item_state");
		}
	}

	public void UpdateCoinLabel ()
	{
		if (!Singleton<SwitchersManager>.Instance.ShouldShowOverGlid) {
			return;
		}

		UILabel goldLabel = allObjects ["GoldCoinTxt"].GetComponent<UILabel> ();
		goldLabel.text = Singleton<CommonNativaDataManager>.Instance.GoldCoinAmount.ToString ();
	}
	#endregion

	#region boost rate
	private void InitBoostRateView ()
	{
		GameObject incomeboost = allObjects ["income_boost"];
		if (LevelManager.Instance.IsLevelEvent ()) {
			// On the event level the boost button moves to a fixed position.
			incomeboost.transform.localPosition = new Vector3 (-144, 0, 0);
		}
		UIEventListener.Get (incomeboost).onClick = ShowWindowMutiplier;

		_BoostRateLabel = allObjects ["boost_rate"].GetComponent<UILabel> ();

		UIAtlas multiplierAtlas = ResourceUtils.GetAtlas ("Multiplier");
		UISprite iconSpr = allObjects ["income_boost_rate_bg"].GetComponent<UISprite> ();
		iconSpr.atlas = multiplierAtlas;
		iconSpr.spriteName = "IncomeBoost_Home_Icon";

		UpdateBoostValue ();
	}

	private void ShowWindowMutiplier (GameObject obj)
	{
		Singleton<SoundManager>.Instance.playButtonClip ();
		GameUIUtils.OnShowWindow (WindowID.WindowID_Multiplier);
	}

	public void UpdateBoostValue ()
	{
		ShopProxy shopProxy = Facade.Instance.RetrieveProxy ("ShopProxy") as ShopProxy;
		// Nothing is shown until the shop proxy is registered.
		if (shopProxy == null) {
			return;
		}

		IncomeBoostSaveModel boosSaveModel = shopProxy.BoostSaveModel;
		// A total rate equal to 1 means no boost and is shown as "0". Any other rate is shown with
		// an x prefix.
		if (boosSaveModel.TotalRate.Equals (new BigNumber (1d))) {
			_BoostRateLabel.text = "0";
		} else {
			_BoostRateLabel.text = "x" + boosSaveModel.RateString;
		}
	}
	#endregion

	#region buy once
	private void InitBuyRateView ()
	{
		GameObject buyObj = allObjects ["buy_sprite"];
		UIEventListener.Get (buyObj).onClick = ChangeBuyRate;
		UpdateBuyRateButton ();
	}

	public void ChangeBuyRate (GameObject button)
	{
		Singleton<SoundManager>.Instance.playButtonClip ();
		loginProxy.ChangeBuyRate ();

		// The buy-rate guide is removed if it is not in the list of guides already shown.
		if (!Singleton<GuideManager>.Instance.ShowedGuideList.Contains ((int)GuideID.ChangeBuyRate)) {
			Singleton<GuideManager>.Instance.RemoveGuide (GuideID.ChangeBuyRate);
		}

		UpdateBuyRateButton ();
	}

	private void UpdateBuyRateButton ()
	{
		UILabel buyTxtLab = allObjects ["buy_number"].GetComponent<UILabel> ();
		int buyRate = loginProxy.BuyRate;
		// A positive rate shows as, e.g., "x10". Zero or below shows "xMAX".
		if (buyRate > 0) {
			buyTxtLab.text = "x" + buyRate.ToString ();
		} else {
			buyTxtLab.text = "xMAX";
		}
	}
	#endregion

	public void Destory ()
	{
		// Destroys the whole top bar object at once, not at the end of the frame.
		DestroyImmediate (gameObject);
	}
}
