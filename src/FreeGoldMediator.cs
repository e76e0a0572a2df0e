/*
 * Free gold coins window. Opening it logs a page view, and Back closes it. The rewarded button
 * plays a rewarded ad only when RewardAdsManager reports that one can be shown. On a successful ad
 * the callback increments the free gold record, grants coins through ExchangeCoinUtil and logs
 * three events. The window closes after any ad result.
 */
using PureMVC.Patterns;
using UnityEngine;
using System.Collections.Generic;

public class FreeGoldMediator : WindowMediator
{
	public new const string NAME = "FreeGoldMediator";
	private GameObject _MonoView;
	private Dictionary<string, GameObject> allObjects;

	public FreeGoldMediator() : base(NAME)
	{
	}

	public override void OnRegister()
	{
		var fg = ShowCommonWindow (WindowID.WindowID_FreeGold, "FreeGold");

		_MonoView = fg.gameObject;
		ViewComponent = _MonoView;

		allObjects = GameUIUtils.CollectAllGameObjects (_MonoView);

		Singleton<EventLogger>.Instance.LogEventTotal ("show_freecoins_page", "action", "show");
		InitView ();
	}

	private void InitView(){
		GameObject btnClose = allObjects ["Back"];
		UIEventListener.Get (btnClose).onClick = OnCloseWindow;
		GameObject btnRewarded = allObjects ["RewardedBtn"];
		UIEventListener.Get (btnRewarded).onClick = OnRewarded;
	}
			
	private void OnCloseWindow(GameObject go){
		Singleton<SoundManager>.Instance.playButtonClip ();
		GameUIUtils.OnCloseWindow (WindowID.WindowID_FreeGold);
	}

	private void OnRewarded(GameObject go){
	    Singleton<SoundManager>.Instance.playButtonClip ();
		// When no ad can be shown, the click only plays the sound and the window stays open.
		if (Singleton<RewardAdsManager>.Instance.IsCanShow())
			Singleton<RewardAdsManager>.Instance.ShowAd (this.AdCallBack);
	}

	private void AdCallBack(AdResult result,string name,string placementId){
		if (result == AdResult.AD_SUCCESS) {
			FreeGoldRecordModel recordModel = Singleton<UserDataManager>.Instance.GetFreeGoldRecord ();
			// The record is fetched, incremented and written back through UpdateFreeGoldRecord, so
			// the new count is stored.
			recordModel.AddTimes ();
			Singleton<UserDataManager>.Instance.UpdateFreeGoldRecord (recordModel);

			ExchangeCoinUtil.ChangeGoldCoins (2, false);

			Singleton<EventLogger>.Instance.LogEventTotal ("play_video_total", "from", "goldcoins");
			Singleton<EventLogger>.Instance.LogEventTotal ("show_freecoins_page", "action", "watch");
			// The last field joins the ad network name and the placement id with an underscore.
			Singleton<EventLogger>.Instance.LogEventTotal (string.Format("play_video_mediation"), "goldcoins", string.Format("{0}_{1}",name,placementId));
		}

		GameUIUtils.OnCloseWindow (WindowID.WindowID_FreeGold);
	}

}
