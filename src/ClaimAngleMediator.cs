/*
 * Drives the angel claim panel, which shows how many angels are already claimed, how many are
 * pending, and the multiplier each total would give, and routes the claim button to the
 * reset-or-diamond choice. OnRegister opens the window and indexes its children. InitData then
 * caches the claimed, pending and combined counts plus the markup. InitView wires the help button,
 * runs the first-claim guide on level 1 and calls InitAngelPanel to fill the labels. The guide
 * advances by swapping the single click handler on the guide mask.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using LitJson;
using UnityEngine;

public class ClaimAngleMediator : WindowMediator
{
	public new const string NAME = "ClaimAngleMediator";

	private GameObject _Monoview = null;
	Dictionary<string, GameObject> allObjects = null;

	/// <summary>
	/// totalAngle is the claimed count plus currentAngle and feeds the claim-column labels.
	/// </summary>
	BigNumber claimedAngle;
	BigNumber currentAngle;
	BigNumber totalAngle;

	private GameObject _AngelGuide;
	private GameObject _GuideMask;
	private GameObject _CenterPlusNumber;

	float baseMarkUp = 0.0f;

	AngelGuideState angelGuideState;
	/// <summary>
	/// Guide steps, passed to SelectGuideType to choose the mask handler.
	/// </summary>
	private enum AngelGuideType
	{
		guideOne = 1,
		guideTwo,
	}

	public ClaimAngleMediator() : base(NAME){}

	public override void OnRegister() {
		var view = ShowCommonWindow(WindowID.WindowID_AnglePanel, "AngelPanel");
		this._Monoview = view.gameObject;
		this.ViewComponent = this._Monoview;

		allObjects = GameUIUtils.CollectAllGameObjects(this._Monoview);
		InitData();
		InitView();
        Singleton<EventLogger>.Instance.LogEventByMap("display_Claim_maps", "action", "display");
    }

    private void InitData()
    {
	    claimedAngle = new BigNumber();
	    claimedAngle.set(Singleton<UserDataManager>.Instance.GetClaimedAngleNum());

	    currentAngle = Singleton<AngelManager>.Instance.GetCurrentAngel();

	    totalAngle = new BigNumber();
	    // set then Add act on totalAngle, giving claimed + pending; for example, 100 claimed and
	    // 40 pending give 140.
	    totalAngle.set(claimedAngle).Add(currentAngle);
	    
	    baseMarkUp = Singleton<UserDataManager>.Instance.GetAngelMarkUp();
	    
	    angelGuideState = Singleton<UserDataManager>.Instance.GetAngelGuideState();
    }

    private void InitView()
    {
	    _AngelGuide = allObjects["angel_guide"];
	    _GuideMask = allObjects["guide_mask"];

	    GameObject centerLabelImage = allObjects["center_label_number"];
	    GameObject centerLabelNumber = allObjects["center_label_number_1"];
	    _CenterPlusNumber = allObjects["center_sprite_plus"];

	    GameObject questionButton = allObjects["question_button"];
	    UIEventListener.Get (questionButton).onClick = ShowHelpView;

	    // On level 1 before any claim, the guide runs once (the shown flag is saved at once) and
	    // the centre shows the pending count as a number label; after a claim, the image variant
	    // is shown instead.
	    if (LevelManager.Instance.IsLevel_1 ()) {
		    if (Singleton<UserDataManager>.Instance.GetClaimTimes () == 0) {
			    if (!angelGuideState.isGuideShowed) {
				    ShowGuideView ();
				    angelGuideState.isGuideShowed = true;
				    Singleton<UserDataManager>.Instance.SetAngelGuideState (angelGuideState);
			    }
			    
			    centerLabelImage.SetActive (false);
			    centerLabelNumber.SetActive (true);
			    centerLabelNumber.GetComponent<UILabel> ().text = "[4B4533FF]"+currentAngle.ToAngelString(1, true);
		    } else {
			    centerLabelImage.SetActive (true);
			    centerLabelNumber.SetActive (false);
		    }
	    }
	    InitAngelPanel();
    }
	
	private void ShowHelpView(GameObject obj)
	{
		Singleton<SoundManager>.Instance.playButtonClip();
		GameObject helpGameObject = allObjects["angel_help"];
		helpGameObject.SetActive(true);
		GameObject okButton = allObjects["Ok_button"];
		UIEventListener.Get(okButton).onClick = CloseHelpView;
	}

	private void CloseHelpView(GameObject obj)
	{
		Singleton<SoundManager>.Instance.playMoneyClip();
		GameObject helpGameObject = allObjects["angel_help"];
		helpGameObject.SetActive(false);
	}

	/// <summary>
	/// onClick is assigned rather than added, so the mask has one handler at a time and each guide
	/// step replaces the previous one.
	/// </summary>
	private void SelectGuideType( AngelGuideType type )
	{
		switch (type) {
		case AngelGuideType.guideOne:
			UIEventListener.Get (_GuideMask).onClick = ClickGuideMask;
			break;
		case AngelGuideType.guideTwo:
			UIEventListener.Get (_GuideMask).onClick = ClickGuideMaskTwo;
			break;
		default:
			break;
		}
	}

    private void ShowGuideView()
    {
	    _AngelGuide.SetActive (true);

	    GameObject angelOneWord = allObjects["guide_word_1"];
	    angelOneWord.SetActive( true );
	    SelectGuideType (AngelGuideType.guideOne);
    }

    /// <summary>
    /// Second guide step: swaps the first caption for the second and arms the final step.
    /// </summary>
    private void ClickGuideMask(GameObject obj)
    {
	    GameObject angelOneWord = allObjects["guide_word_1"];
	    angelOneWord.SetActive( false );

	    GameObject tipsImage = allObjects["guide_word_2"];
	    tipsImage.SetActive( true );

	    SelectGuideType (AngelGuideType.guideTwo);
    }

    /// <summary>
    /// Final step: hides the guide and plays the plus sign's position and scale tweens forward.
    /// </summary>
    private void ClickGuideMaskTwo(GameObject obj)
    {
	    _AngelGuide.SetActive (false);
	    _CenterPlusNumber.SetActive(true);
	    _CenterPlusNumber.GetComponent<TweenPosition>().PlayForward();
	    _CenterPlusNumber.GetComponent<TweenScale>().PlayForward();
    }

    private void ClickGuideOkButton(GameObject obj)
    {
	    Singleton<EventLogger>.Instance.LogEventByMap ("display_guide_page", "guide_ID_", "100_Angel");
    }

    private void InitAngelPanel()
    {
	    GameObject clostButton = allObjects["Backwards_Button"];
	    UIEventListener.Get(clostButton).onClick = ClickClose;

	    GameObject claimButton = allObjects["claim_button"];
	    // With no pending angels, the button gets the disabled sprite and ClickClaim is not
	    // attached to it.
	    if(currentAngle.number == 0)
	    {
		    claimButton.GetComponent<UISprite>().spriteName = "claim_disabled";
	    }
	    else
	    {
		    UIEventListener.Get(claimButton).onClick = ClickClaim;
	    }
	    
	    UILabel percentLabel = allObjects["percent_label"].GetComponent<UILabel>();
	    // The markup is shown as a whole percent, so 0.35 becomes 35%; when GetProTwtBird is
	    // active, 7 is taken off the base figure and shown as a separate +7% part.
	    if (Singleton<UserDataManager>.Instance.GetProTwtBird().isActive)
	    {
		    percentLabel.text = "[282828FF]" + Math.Round(Singleton<UserDataManager>.Instance.GetAngelMarkUp() * 100f - 7) + "%[-][3282E0FF]+7%";
	    }
	    else
	    {
		    percentLabel.text = "[282828FF]" + Math.Round(Singleton<UserDataManager>.Instance.GetAngelMarkUp() * 100f) + "%";
	    }

	    UILabel currentAngleNumLabel = allObjects ["current_angle_num"].GetComponent<UILabel> ();
	    currentAngleNumLabel.text = claimedAngle.ToAngelString(1, false);

	    UILabel currentAngleDanWeiLabel = allObjects ["current_angle_danwei"].GetComponent<UILabel> ();
	    // The unit suffix from GetDanWei is shown only when per is above 1; otherwise the unit
	    // label is cleared.
	    if (claimedAngle.per > 1) {
		    currentAngleDanWeiLabel.text = claimedAngle.GetDanWei ();
	    } else {
		    currentAngleDanWeiLabel.text = string.Empty;
	    }
	    
	    UILabel currentBottomLabel = allObjects ["current_bottom_label"].GetComponent<UILabel> ();
	    // Multipliers use the markup cached in InitData; for example, 140 angels at 0.05 give 140
	    // × 0.05 + 1 = 8, shown as x8.
	    BigNumber currentAngleNum = CalculateMarkUp(baseMarkUp, claimedAngle);
	    currentBottomLabel.text = "x"+currentAngleNum.ToStringNormal(false);

	    UILabel currentClaimAngleNumLabel = allObjects ["claim_angle_num"].GetComponent<UILabel> ();
	    currentClaimAngleNumLabel.text = totalAngle.ToAngelString(1, false);

	    UILabel currentClaimAngleDanWeiLabel = allObjects ["claim_angle_danwei"].GetComponent<UILabel> ();
	    if (totalAngle.per > 1) {
		    currentClaimAngleDanWeiLabel.text = totalAngle.GetDanWei ();
	    } else {
		    currentClaimAngleDanWeiLabel.text = string.Empty;
	    }
	    
	    UILabel currentClaimBottomLabel = allObjects ["claim_bottom_label"].GetComponent<UILabel> ();
	    BigNumber totalAngleNum = CalculateMarkUp(baseMarkUp, totalAngle);
	    currentClaimBottomLabel.text = "x"+totalAngleNum.ToStringNormal(false);

	    // This writes into the same center_label_number object that InitView may have hidden on
	    // level 1.
	    UILabel currentlyClaimedNumber = allObjects["center_label_number"].GetComponent<UILabel>();
	    currentlyClaimedNumber.text = "[4B4533FF]"+currentAngle.ToAngelString(1, true);

	    UILabel totalClaimedAngelNumber = allObjects["total_angel_label"].GetComponent<UILabel>();
	    totalClaimedAngelNumber.text = claimedAngle.ToAngelString(1, true) ;
    }

    private BigNumber CalculateMarkUp( float markUp ,BigNumber baseAngleNum )
    {
	    BigNumber currentAngleNum = new BigNumber ();
	    currentAngleNum.set (baseAngleNum).Times (markUp).Add (1);
	    return currentAngleNum;
    }

    private void ClickClose(GameObject obj)
    {
	    Singleton<SoundManager>.Instance.playButtonClip();
        CloseWindow();
    }

    private void ClickClaim(GameObject obj)
    {
	    Singleton<SoundManager>.Instance.playButtonClip();
    
	    // The reset-or-diamond window opens only when pending angels exceed zero; the panel closes
	    // either way.
	    if (currentAngle.isBiggerThan(new BigNumber(0, 0)))
	    {
		    GameUIUtils.OnShowWindow (WindowID.WindowID_ClaimWithDiamond);
	    }
	    
        CloseWindow();
    }
    
    private void CloseWindow()
    {
        GameUIUtils.OnCloseWindow(WindowID.WindowID_AnglePanel);
    }
}
