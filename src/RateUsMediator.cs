/*
 * Shows the rate-us window and handles its two buttons. OnRegister reads isMoneyUser once, and
 * that flag decides which label is shown and whether rating grants diamonds. Later saves the quit
 * time and clears the rated flag. Rate Us sets the flag, opens the platform rating page and, for
 * those users, adds 10 diamonds. Both buttons close the window.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using PureMVC.Interfaces;

public class RateUsMediator : WindowMediator {
	public const string NAME = "RateUsMediator";
	private const int REWARDED_DIAMOND = 10;
	private const String APP_STORE_URL = "itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=YOUR_APP_ID";
	private GameObject _Monoview;

	private bool diamondReward;

	private Dictionary<string,GameObject> allObjects;

	public RateUsMediator () : base(NAME) {

	}

	public override void OnRegister(){
		WindowBridgeView mWindowBridgeView = ShowCommonWindow(WindowID.WindowID_RateUs,"RateUsPanel");
		_Monoview = mWindowBridgeView.gameObject;
		base.ViewComponent = _Monoview;

		allObjects = GameUIUtils.CollectAllGameObjects (_Monoview);
		// The same snapshot drives the label and the reward, so a user who is shown the reward
		// label gets the reward.
		diamondReward = UserDataManager.isMoneyUser;
		if (diamondReward) {
			allObjects ["MoneyUserLabel"].SetActive (true);
			allObjects ["OtherUserLabel"].SetActive (false);
		} else {
			allObjects ["OtherUserLabel"].SetActive (true);
			allObjects ["MoneyUserLabel"].SetActive (false);
		}
		InitControl ();
	
	}

	private void InitControl(){
		GameObject backwardBtn = allObjects ["backwards"];
		UIEventListener.Get (backwardBtn).onClick = ClickLater;

		GameObject rateUsButton = allObjects ["rate_us_button"];
		UIEventListener.Get (rateUsButton).onClick = RateUs;
	}

	private void ClickLater (GameObject obj) {
		Singleton<SoundManager>.Instance.playButtonClip ();
		Singleton<EventLogger>.Instance.LogEventByMap("display_rate_us", "action",  "click later");

		// The timestamp is in UTC seconds from TimeUtils and is stored together with the not-rated
		// flag.
		Singleton<UserDataManager>.Instance.SaveUserQuitRateUsTime(TimeUtils.GetCurrentUTSeconds());
		Singleton<UserDataManager>.Instance.SetIsUserRateUs(false);
		CloseWindow ();
	}

	private void RateUs(GameObject obj) {
		Singleton<EventLogger>.Instance.LogEventByMap("display_rate_us", "action",  "click rate us");
		Singleton<SoundManager>.Instance.playButtonClip ();
		Singleton<UserDataManager>.Instance.SetIsUserRateUs(true);
		PlatfromHelper.Instance.rateUs();
		// Diamonds are granted on the click itself, right after rateUs is called.
		if (diamondReward) {
			Singleton<UserDataManager>.Instance.AddUserDiamond("rate us reward", REWARDED_DIAMOND);
		}
		CloseWindow ();
	}

	private void CloseWindow(){
		GameUIUtils.OnCloseWindow(WindowID.WindowID_RateUs);
	}

}
