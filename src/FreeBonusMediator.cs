/*
 * Drives the free bonus window, which grants a reward after a rewarded ad. On registration it
 * opens the panel, loads two atlases and picks the reward. With the single-bonus switch on, the
 * reward is instant cash worth the config's minutes of earnings. Otherwise FreeBonusProxy draws a
 * weighted random entry (diamond, cash or coins) and the show time is recorded. On a successful ad
 * the proxy records the watch and claim count, and the displayed reward is paid. Both close paths
 * save the time, hide the entry button and clear the drawn entry.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;

public class FreeBonusMediator : WindowMediator 
{
	public new const string NAME = "FreeBonusMediator";



	public static FreeBonusConst.BonusType bonusType = FreeBonusConst.BonusType.Random;

	private const string DIAMOND = "diamond";
	private const string CASH = "cash";
	private const string COINS = "coins";
	private const string MENU_ATLAS = "MenuAtlas";
	private const string FREE_GOLD_ATLAS = "FreeGoldAtlas";
	private const string DIAMOND_SPRITE = "diamond";
	private const string CASH_SPRITE = "Instant_Money_1";
	private const string GOLD_SPRITE = "GoldBoosts_Icon";

	private int watchAdTimes;
	private GameObject _MonoView;
	private Dictionary<string,GameObject> allObjects;
	private FreeBonusModel freeBonusModel;
	private FreeBonusProxy.FreeBonusNew freeBonusNewModel;
	private UIAtlas _MenuAtlas;
	private UIAtlas _FreeGoldAtlas;
	/// <summary>
	/// Set once in InitControl and paid out as is on ad success, so the payout equals the amount
	/// displayed.
	/// </summary>
	private BigNumber instantCash = new BigNumber();

	public FreeBonusMediator():
	base(NAME)
	{
	}

	public override void OnRegister()
	{
		WindowBridgeView windowBridgeview = ShowCommonWindow(WindowID.WindowID_FreeBonus,"FreebonusPanel");

		_MonoView = windowBridgeview.gameObject;
		ViewComponent = _MonoView;

		allObjects  = GameUIUtils.CollectAllGameObjects(_MonoView);
		InitData ();
		InitControl ();

		Singleton<EventLogger>.Instance.LogEventTotal ("display_freebonus_total","action","display");
		Singleton<EventLogger>.Instance.LogEventByMap ("display_freebonus_maps","action","display");

	}

	private void InitData()
	{
		_MenuAtlas = ResourceUtils.GetAtlas (MENU_ATLAS);
		_FreeGoldAtlas = ResourceUtils.GetAtlas (FREE_GOLD_ATLAS);
	}

	private void InitControl()
	{
		FreeBonusProxy freeBonusProxy = Facade.Instance.RetrieveProxy (FreeBonusProxy.NAME) as FreeBonusProxy;
		UILabel bonusNumLabel = allObjects["bonus_number"].GetComponent<UILabel>();
		GameObject okButton = allObjects["ok_button"];
		UIEventListener.Get(okButton).onClick = ClickAdWatch;

		GameObject backButton = allObjects["back"];
		UIEventListener.Get(backButton).onClick = ClickCloseWindows;

		if (Singleton<SwitchersManager>.Instance.ShouldShowSingleFreeBonus) {
			freeBonusModel = freeBonusProxy.FreeBonusModel;

			InitIcon (_MenuAtlas, CASH_SPRITE);

			// In single mode the amount has no x prefix, unlike the multiple-mode labels.
			instantCash.set(CalculateMoneyUtil.GetEarnedNumberByMinutes(freeBonusModel.time_minutes));
			bonusNumLabel.text = instantCash.ToStringNormal(true);
		}
		else {
			freeBonusNewModel = freeBonusProxy.FreeBonusNewModel;
			// Recording the show time here sets the base that FreeBonusSaveModel.GetThisShowTime
			// adds an interval to.
			freeBonusProxy.UpdateShowTime ();
			// An entry whose name matches no case leaves the panel's icon and label unchanged.
			switch(freeBonusNewModel.name){
			case DIAMOND:
				InitIcon (_MenuAtlas, DIAMOND_SPRITE);
				bonusNumLabel.text = "x" + freeBonusNewModel.number;
				break;

			case CASH:
				InitIcon(_MenuAtlas, CASH_SPRITE);
				// Hours become minutes before truncation, e.g. 1.5 hours gives 90 minutes.
				instantCash.set(CalculateMoneyUtil.GetEarnedNumberByMinutes((long)(freeBonusNewModel.time_hour * 60)));
				bonusNumLabel.text ="x" + instantCash.ToStringNormal(true);
				break;

			case COINS:
				InitIcon (_FreeGoldAtlas,GOLD_SPRITE);
				bonusNumLabel.text = "x" + freeBonusNewModel.number;
				break;
			}
		}
	}

	private void InitIcon (UIAtlas atlas,string spriteName)
	{
		UISprite bonusIcon = allObjects["bonus_icon"].GetComponent<UISprite>();
		UISprite bonusTypeIcon = allObjects["bonus_type_icon"].GetComponent<UISprite>();
		bonusIcon.atlas = atlas;
		bonusTypeIcon.atlas = atlas;
		bonusIcon.spriteName = spriteName;
		bonusTypeIcon.spriteName = spriteName;

		// Only the cash and gold sprites get fixed sizes; the cash sprite also moves the type
		// icon, and every other sprite keeps the panel's sizes.
		if (spriteName.Equals (CASH_SPRITE)) {
			bonusIcon.width = 90;
			bonusIcon.height = 53;

			bonusTypeIcon.width = 74;
			bonusTypeIcon.height = 44;
			bonusTypeIcon.gameObject.transform.localPosition = new UnityEngine.Vector3(-80,-125);
		}

		if (spriteName.Equals (GOLD_SPRITE)) {
			bonusIcon.height = bonusIcon.width = 75;
			bonusTypeIcon.height = bonusTypeIcon.width = 65;
		}
	}

	private void ClickAdWatch(GameObject obj)
	{
		Singleton<SoundManager> .Instance.playButtonClip ();
		Singleton<EventLogger>.Instance.LogEventTotal ("display_freebonus_total","action","click watch");
		Singleton<EventLogger>.Instance.LogEventByMap ("display_freebonus_maps","action","click watch");

		// When no ad is available nothing happens and the window stays open.
		if (Singleton<RewardAdsManager>.Instance.IsCanShow ()) {
			Singleton<RewardAdsManager>.Instance.ShowAd (handleAdResult);
		}
	}

	private void handleAdResult (AdResult pResult,string name,string placementId)
	{
		// Any result other than success skips the reward but still closes the window below.
		switch (pResult)
		{
		case AdResult.AD_SUCCESS:
			Singleton<EventLogger>.Instance.LogEventByMap ("play_video_maps","from","free bonus");
			Singleton<EventLogger>.Instance.LogEventTotal ("play_video_total","from","free bonus");
			Singleton<EventLogger>.Instance.LogEventTotal ("play_video_mediation", "free bonus", name + "_" +placementId);
			FreeBonusProxy freeBonusProxy = Facade.Instance.RetrieveProxy (FreeBonusProxy.NAME) as FreeBonusProxy;
			// The watched flag and claim count are saved before the payout.
			freeBonusProxy.UpdateHasWatch ();
			freeBonusProxy.UpdateObtainFreeBonusTimes ();


			if (Singleton<SwitchersManager>.Instance.ShouldShowSingleFreeBonus) {
				freeBonusProxy.AddInstantCash (instantCash);
			}
			else {
				// Uses the entry cached in InitControl, so the payout matches what was shown.
				switch(freeBonusNewModel.name)
				{
				case CASH:
					freeBonusProxy.AddInstantCash (instantCash);
					break;

				case DIAMOND:
					freeBonusProxy.AddDiamond (freeBonusNewModel.number);
					break;

				case COINS:
					freeBonusProxy.AddGold (freeBonusNewModel.number);
					break;
				}
			}
			LogEventByDay ();
			break;
		}
		CloseWindows ();
	}

	/// <summary>
	/// Counts watches per day of year: on the same day the count goes up by one, otherwise it
	/// restarts at 1; e.g. a third watch today logs "3".
	/// </summary>
	private void LogEventByDay ()
	{
		LogEventModel freeBonusLog = Singleton<UserDataManager> .Instance.FreeBonusLog;
		if (freeBonusLog.Day == DateTime.Now.DayOfYear)
		{
			freeBonusLog.Times += 1;
		}
		else
		{
			freeBonusLog.Day = DateTime.Now.DayOfYear;
			freeBonusLog.Times = 1;
		}
		Singleton<EventLogger> .Instance.LogEventTotal ("watch_bonus_24h", "action", freeBonusLog.Times.ToString());
		Singleton<UserDataManager> .Instance.FreeBonusLog = freeBonusLog;
	}

	private void CloseWindows()
	{
		Facade.Instance.SendNotification("cmd_hide_free_bonus_btn");

		// Stores the current UTC seconds as the free bonus time on every close, watched or not.
		Singleton<UserDataManager> .Instance.SaveFreeBonusTime (TimeUtils.GetCurrentUTSeconds());

	
		GameUIUtils.OnCloseWindow (WindowID.WindowID_FreeBonus);

		FreeBonusProxy freeBonusProxy = Facade.Instance.RetrieveProxy (FreeBonusProxy.NAME) as FreeBonusProxy;

		// Clears the drawn entry so the next FreeBonusNewModel read draws a new one.
		freeBonusProxy.UpdateCurrentID ();
	}

	private void ClickCloseWindows(GameObject obj)
	{
		Singleton<SoundManager>.Instance.playButtonClip ();
		CloseWindows ();
	}
}
