/*
 * Tracks how many cash express uses the player has left and sells more for diamonds. The remaining
 * count is read from native storage at construction and written back on every change. Price, uses
 * per purchase and hours of earnings come from a remote JSON config, or from a default-constructed
 * model when that config is empty. AddThreeHoursMoney spends one use to pay out the configured
 * hours of earnings. SetTenFrequency charges the configured diamonds and adds the configured uses,
 * or opens the diamond shop when the player cannot pay.
 */
using PureMVC.Patterns;
using System;
using System.Collections.Generic;
using UnityEngine;

public class CashExpressProxy : Proxy
{

	public new const string NAME = "CashExpressProxy";

	private const int CASH_EXPRESS_DIAMOND = 150; 

	private CashExpressModel cashExpressModel;

	private int rewardCashTimes;

	/// <summary>
	/// Starts empty and is replaced by the stored list whenever ShowdCashExpressGuide finds one.
	/// </summary>
	private List<int> showedGuideList;
	private const int MIN_BUY_PRODUCT_ITEM = 5;
	private const int SHOW_CASH_PRODUCT_POSITION = 6;
	private const int TEN_CASH_EXPRESS_FRE = 10;

	public CashExpressProxy() : base(NAME)
	{
		InitData ();
	}

	private void InitData()
	{
		showedGuideList = new List<int> ();
		rewardCashTimes = Singleton<CommonNativaDataManager> .Instance.CashExpressFrequency;
		string expressModelJsonString = Singleton<CommonNativaDataManager> .Instance.ExpressRemoteConfig;
		if (!string.IsNullOrEmpty (expressModelJsonString)) {
			cashExpressModel = LitJson.JsonMapper.ToObject<CashExpressModel> (expressModelJsonString);
		} else {
			cashExpressModel = new CashExpressModel ();
		}


	}


	public CashExpressModel CashExpressModel
	{
		get{ return cashExpressModel; }

	}

	public void AddThreeHoursMoney()
	{
		// Nothing is paid and no use is spent when the count is zero or below.
		if (rewardCashTimes > 0) {
			BigNumber unitMoney = new BigNumber ();
			unitMoney.set (CalculateMoneyUtil.GetEarnedNumberByHours (CashExpressModel.time_hours));
			Singleton<UserDataManager>.Instance.AddUserMoney (unitMoney);
			MinusFrequency ();
		}
	}

	public int CashExpressFrequency
	{
		get{ return rewardCashTimes; }
	}

	public bool ShouldShowExpressCashView()
	{
		// True once uses have run out, i.e. the count is zero or less.
		return rewardCashTimes <= 0;
	}

	public void AddFrequency(int times)
	{
		// Zero is accepted and only rewrites storage; a negative value throws.
		if (times >= 0) {
			rewardCashTimes += times;
			Singleton<CommonNativaDataManager>.Instance.CashExpressFrequency = rewardCashTimes;
		} else {
			throw new Exception ("value should bigger than 0");
		}
	}

	public bool ShowdCashExpressGuide()
	{
		string showedGuideListStr = Singleton<CommonNativaDataManager> .Instance.ShowedGuide;
		if (!string.IsNullOrEmpty (showedGuideListStr)) {
			showedGuideList = LitJson.JsonMapper.ToObject<List<int>> (showedGuideListStr);
		}
		if (showedGuideList.Contains ((int)GuideID.CashExpressGuide)) {
			return true;
		}
		return false;
	}

	public bool ShouldShowGuide(List<UserProductModel> productModelList,int buyRate)
	{
		// The list needs at least seven entries or the indexer throws; only the lock state of
		// index 6 decides the result.
		if (productModelList[SHOW_CASH_PRODUCT_POSITION].Locked)
			return false;
		return true;
	}

	public void MinusFrequency()
	{
		rewardCashTimes--;
		Singleton<CommonNativaDataManager>.Instance.CashExpressFrequency = rewardCashTimes;
	}

	public void SetTenFrequency()
	{
		// Same balance and verification test as BuyPropsHelper.IsCanAfford, with the price taken
		// from the config.
		if (Singleton<UserDataManager>.Instance.GetUserDiamond () >= CashExpressModel.diamond && Singleton<UserDataManager> .Instance.VerifyDiamond()) {
			Singleton<SoundManager>.Instance.playShopClip();
			Singleton<UserDataManager>.Instance.MinusUserDiamond ("cash_express", (long)CashExpressModel.diamond);
			AddFrequency (CashExpressModel.frequency);
		} else {
			Singleton<EventLogger>.Instance.LogEventTotal ("buy_cash_express","action","buy_success");
			Singleton<SoundManager>.Instance.playButtonClip();
			ShopUtil.ShowShopMediator (ShopConst.ShopOpenSource.Diamond);
		}
	}
}
