/*
 * Offers two ways to take the pending angels: yes_button resets progress for free, and no_button
 * pays claimDiamond diamonds. Both routes end in Claim, which adds the pending count to the
 * claimed total, has AngelManager complete the claim, increments and saves the claim counter, and
 * logs analytics. Claim then opens the earn-more window and sends cmd_claim_with_angel carrying
 * the claimed amount.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using LitJson;
using UnityEngine;

public class ClaimWithDiamondMediator : WindowMediator
{
	public new const string NAME = "ClaimWithDiamondMediator";

	private GameObject _Monoview = null;
	Dictionary<string, GameObject> allObjects = null;

	BigNumber currentAngle = null;
	/// <summary>
	/// Diamond price, checked and deducted in ClickClaimWithDiamond.
	/// </summary>
	private int claimDiamond = 20;
	
	public ClaimWithDiamondMediator() : base(NAME){}

	public override void OnRegister() {
		var view = ShowCommonWindow(WindowID.WindowID_ClaimWithDiamond, "AngelsResetToClaimPanel");
		this._Monoview = view.gameObject;
		this.ViewComponent = this._Monoview;

		allObjects = GameUIUtils.CollectAllGameObjects(this._Monoview);
		
		InitData();
		InitView();
	}

	private void InitData()
	{
		currentAngle = Singleton<AngelManager>.Instance.GetCurrentAngel();
	}
	
	private void InitView()
	{
		GameObject yes_button = allObjects["yes_button"];
		UIEventListener.Get(yes_button).onClick = ClickReset;
		GameObject no_button = allObjects["no_button"];
		UIEventListener.Get(no_button).onClick = ClickClaimWithDiamond;
		GameObject backwards = allObjects["backwards"];
		UIEventListener.Get(backwards).onClick = ClickClose;
		
		UILabel contentLabel = allObjects["content_label"].GetComponent<UILabel>();

		// Until isAngelAddToUser is set, 500 is added to currentAngle here, so both the text and
		// the amount Claim passes on include it.
		if (!Singleton<UserDataManager>.Instance.GetAngelGuideState().isAngelAddToUser)
		{
			currentAngle.Add(500);
		}
		
		contentLabel.text = "[4c4c4c]You have " + currentAngle.ToAngelString(1, true) +
		                    " Angel waiting to join and boost your income! To hire them you will need to reset your progress or use 20 [ffffff] &[-].";
	}
	
	private void ClickReset( GameObject obj )
	{
		Singleton<SoundManager>.Instance.playButtonClip();
		Claim(false);
		
		Singleton<EventLogger>.Instance.LogEventByMap("click_claim_maps", "action", "free_claim");
        Singleton<EventLogger>.Instance.LogEventTotal("click_claim_total", "action", "free_claim");

        CloseWindow ();
	}

	private void ClickClaimWithDiamond( GameObject obj)
	{
		Singleton<SoundManager>.Instance.playButtonClip ();

		// Both the balance check and VerifyDiamond must pass before paying; otherwise the diamond
		// shop opens and this window stays open.
		if(Singleton<UserDataManager>.Instance.GetUserDiamond() >= claimDiamond && Singleton<UserDataManager>.Instance.VerifyDiamond())
		{
			Singleton<UserDataManager>.Instance.MinusUserDiamond ("diamond_claim", claimDiamond);
			Claim (true);
			
			Singleton<EventLogger>.Instance.LogEventByMap("click_claim_maps", "action", "diamond_claim");
            Singleton<EventLogger>.Instance.LogEventTotal("click_claim_total", "action", "diamond_claim");

            CloseWindow ();
		}
		else
		{
			ShopUtil.ShowShopMediator(ShopConst.ShopOpenSource.Diamond, true);
		}
	}

	private void ClickClose( GameObject obj)
	{
		Singleton<SoundManager>.Instance.playButtonClip();
		CloseWindow();
	}

	private void Claim(bool isWithDiamond)
	{
		// The pending amount is added to the claimed total first, and then AngelManager completes
		// the claim with the diamond flag.
		Singleton<AngelManager>.Instance.AddClaimedAngelNumber(currentAngle, false);
		Singleton<AngelManager>.Instance.ClaimAngleNumber(isWithDiamond);
		
		// claimTimes is computed before SetClaimTimes, so the GetClaimTimes() == 0 test below
		// still sees the old count; on a first claim, 0 triggers the first-claim events and 1 is
		// saved.
		int claimTimes = Singleton<UserDataManager>.Instance.GetClaimTimes() + 1;
		Singleton<CommonNativaDataManager>.Instance.ClaimTotalNumber = Singleton<CommonNativaDataManager>.Instance.ClaimTotalNumber + 1;
		
		if (Singleton<UserDataManager>.Instance.GetClaimTimes() == 0 && LevelManager.Instance.IsLevel_1()) {
			Singleton<EventLogger> .Instance.LogEventByMap ("claim_first_time", "action", "claim");
			Singleton<EventLogger> .Instance.LogFirstEventByTime ("timeto_first_claim", false);
		}
		
		Singleton<EventLogger>.Instance.LogEventValueByMap ("claim_times", "action", "enter", claimTimes);

		AppsFlyerLogger.trackEvent("click_claim_total", "action", "1");
		FacebookLogger.LogAchievedLevelEvent(claimTimes.ToString());
		
		Singleton<UserDataManager>.Instance.SetClaimTimes(claimTimes);
		
		// The earn-more window is opened before the notification carrying currentAngle is sent.
		GameUIUtils.OnShowWindow(WindowID.WindowID_EarnMoreAngel);
		SendNotification("cmd_claim_with_angel", currentAngle);
	}
	
	private void CloseWindow()
	{
		GameUIUtils.OnCloseWindow(WindowID.WindowID_ClaimWithDiamond);
	}
}
