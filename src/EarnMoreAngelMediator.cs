/*
 * Shows the earn-more offer after a claim. The claimed amount arrives through the
 * cmd_claim_with_angel notification and is kept in angel. The yes button plays a rewarded ad if
 * one is available; otherwise it opens the ad-loading window and passes angel on in
 * cmd_claim_ad_loading. CloseWindow closes this window and, when asked, opens the level-up window
 * and sends cmd_after_claim.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using LitJson;
using UnityEngine;

public class EarnMoreAngelMediator : WindowMediator
{
	public new const string NAME = "EarnMoreAngelMediator";

	private GameObject _Monoview = null;
	Dictionary<string, GameObject> allObjects = null;

	/// <summary>
	/// Created empty so that HandleNotification can copy into it with set.
	/// </summary>
	BigNumber angel = new BigNumber();
	
	public EarnMoreAngelMediator() : base(NAME){}

	public override void OnRegister() {
		var view = ShowCommonWindow(WindowID.WindowID_EarnMoreAngel, "AngelsEarnMorePanel");
		this._Monoview = view.gameObject;
		this.ViewComponent = this._Monoview;

		allObjects = GameUIUtils.CollectAllGameObjects(this._Monoview);
		
		InitData();
		InitView();
	}

	private void InitData()
	{
		
	}
	
	private void InitView()
	{
		GameObject backwards = allObjects["backwards"];
		UIEventListener.Get(backwards).onClick = ClickClose;

		GameObject yesButton = allObjects["yes_button"];
		UIEventListener.Get(yesButton).onClick = ClickYes;
	}

	private void ClickClose( GameObject obj)
	{
		Singleton<SoundManager>.Instance.playButtonClip();
		CloseWindow (true);
	}

	private void ClickYes( GameObject obj)
	{
		Singleton<SoundManager>.Instance.playButtonClip();
		Singleton<EventLogger>.Instance.LogEventTotal("user_video_request", "from", "claim");
		
		if (Singleton<RewardAdsManager>.Instance.IsCanShow())
		{
			Singleton<RewardAdsManager>.Instance.ShowAd(HandleAdResult);
		}
		else
		{
			GameUIUtils.OnShowWindow (WindowID.WindowID_AdLoading);
			SendNotification("cmd_claim_ad_loading", angel);
			// Passing false skips the level-up window and cmd_after_claim here.
			CloseWindow (false);
		}
	}

	private void HandleAdResult( AdResult result, string name, string placementId)
	{
		if (result == AdResult.AD_SUCCESS)
		{
			// number is a copy of angel; angel is scaled by 1.2 in place, and the copy times 0.2
			// is added to the claimed total, so 100 claimed adds 20 more and angel becomes 120.
			BigNumber number = new BigNumber();
			number.set (angel);
			angel.Times(1.2);
			Singleton<AngelManager>.Instance.AddClaimedAngelNumber (number.Times (0.2),true);
			
			Singleton<EventLogger>.Instance.LogEventByMap("play_video_maps", "from", "earn more angel");
			Singleton<EventLogger>.Instance.LogEventTotal("play_video_total", "from", "earn more angel");
			Singleton<EventLogger>.Instance.LogEventTotal("play_video_mediation", "earn more angel",name + "_" + placementId);
		}

		// The level-up window follows whether or not the ad succeeded.
		CloseWindow(true);
	}
	
	public override IEnumerable<string> ListNotificationInterests
	{
		get
		{
			return new List<string> { "cmd_claim_with_angel" };
		}
	}

	public override void HandleNotification( INotification notification )
	{
		switch (notification.Name)
		{
			case "cmd_claim_with_angel":
				angel.set((BigNumber)notification.Body);
				break;
		}
	}
	
	private void CloseWindow(bool isShowLevelUp)
	{
		GameUIUtils.OnCloseWindow (WindowID.WindowID_EarnMoreAngel);
		if (isShowLevelUp) {
			GameUIUtils.OnShowWindow (WindowID.WindowID_AngelLevelUp);
			SendNotification ("cmd_after_claim");
		}
	}
}
