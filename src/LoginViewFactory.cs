/*
 * Creates the feature views of the main screen from one shared map of named objects and refreshes
 * their states on demand. Init builds every view in a fixed order and calls Init only on the free
 * gold, count-off and cash express views. UpdateFacViewPerSecond must run after Init. It fetches
 * the login proxy on each call and passes the product list to the views that need it, then
 * requests the watch-ad guide once the product at index 5 is unlocked.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using UnityEngine;

public class LoginViewFactory {

	#region All loginView propertys

	private Dictionary<string, GameObject> allObjects;

	//	任务
	public LoginFreeBonusView _FreeBonusView;
	//老虎机
	public LoginSlotsView _SlotsView;
	//成就引导
	public LoginAchivementView _AchivementView;
	//自动收益条
	public LoginBottomPropsView _BottomPropsView;
	//每日礼包
	public LoginDailyBuyView _DailyBuyView;
	//探险引导
	public LoginAdventureGuide _AdventureGuide;
	//下载5星广告
	public LoginDownloadRewardView _DownloadRewardView;
	//加速
	public LoginSpeedUpView _SpeedUpView;
	//离线收益小数点几位的2倍广告奖励
	public LoginCountOffView _CountOffView;
	// 免费金币
	public LoginFreeGoldView _FreeGoldView;

	//bank extra cash,not show.
	public LoginCashExpressView _CashExpressView;
	public LoginRankView _RankView;
	public LoginEventView _EventView;
	private BigNumber constNumber = new BigNumber (1d, 1);
	#endregion

	public LoginViewFactory (Dictionary<string, GameObject> allObjects)
	{
		this.allObjects = allObjects;
	}

	/// <summary>
	/// Every view is built from the allObjects map given to the constructor. Calling Init again
	/// replaces each view with a new instance.
	/// </summary>
	public void Init ()
	{
		//task view.
		_FreeBonusView = new LoginFreeBonusView (allObjects);

		//slots view.
		_SlotsView = new LoginSlotsView (allObjects);

		//achievement.
		_AchivementView = new LoginAchivementView (allObjects);

		//new player skips.
		_DailyBuyView = new LoginDailyBuyView (allObjects);

		//bottom props.
		_BottomPropsView = new LoginBottomPropsView (allObjects);

		//adventure panel.
		_AdventureGuide = new LoginAdventureGuide (allObjects);

		//setting download 5 star.
		_DownloadRewardView = new LoginDownloadRewardView (allObjects);

		// 免费金币
		_FreeGoldView = new LoginFreeGoldView (allObjects);
		_FreeGoldView.Init ();

		_CountOffView = new LoginCountOffView (allObjects);
		_CountOffView.Init (); 

		//speed up.
		_SpeedUpView = new LoginSpeedUpView (allObjects);
		//bank extra cash
		_CashExpressView = new LoginCashExpressView (allObjects);
		_CashExpressView.Init ();

		//global rank
		_RankView = new LoginRankView (allObjects);
		//event
		_EventView = new LoginEventView (allObjects);
	}

	public void UpdateFacViewPerSecond ()
	{
		//reset list guide state
		LoginProxy loginProxy = Facade.Instance.RetrieveProxy ("LoginProxy") as LoginProxy;
		_DailyBuyView.CheckDailyBuy (loginProxy.UserProductList);
		_FreeBonusView.CheckFreeBonus ();

		// The cash express view also receives the current buy rate.
		_CashExpressView.UpdateCashExpressState (loginProxy.UserProductList, loginProxy.BuyRate);

		//slots.
		_SlotsView.CheckSlotsState (loginProxy.UserProductList);

		//check bottom props active
		_BottomPropsView.UpadateButtonTime ();

		//speed up
		_SpeedUpView.CheckSpeedUpState ();

		// 离线收益下载翻倍奖励
		_DownloadRewardView.handleSeconds ();
		_EventView.UpdateEventState ();
		_RankView.UpdateRankState ();
		_AdventureGuide.CheckLoginAdventureGuide (loginProxy.UserProductList);
		// 免费金币
		_FreeGoldView.CheckFreeGoldShouldShow ();
		//五星奖励引导出来
		if (!loginProxy.UserProductList [5].Locked) {
			Singleton<GuideManager>.Instance.ShowGuideView ((int)GuideID.WatchAD);
		}
	}
}
