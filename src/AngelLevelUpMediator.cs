/*
 * Shows a timed level-up window that compares the angel multiplier before and after a claim.
 * OnRegister opens the window and indexes its children by name. InitView fills both multiplier
 * labels and starts StartAmination, which reveals the parts step by step and hooks the mask click
 * to OnClose only at the end. OnClose hides the display, turns on the angels' Animators and starts
 * CloseWindow, which closes the window after a second.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using LitJson;
using UnityEngine;
	
public class AngelLevelUpMediator : WindowMediator
{
	public new const string NAME = "AngelLevelUpMediator";
	private const float START_TIME = 0.1f;
	private const float DURATION = 0.2f;
		
	private GameObject _Monoview = null;
	Dictionary<string, GameObject> allObjects = null;
		
	private GameObject _PastNum;
	private GameObject _CurrentNum;
	private GameObject _ArrowImg;
	private UISprite _ShineArrow;
	private GameObject _Mask;
	private GameObject _LevelUpImg;
	private GameObject _DarkArrow;
		
	public AngelLevelUpMediator() : base(NAME){}
			
	public override void OnRegister()
	{
		var view = ShowCommonWindow(WindowID.WindowID_AngelLevelUp, "AngelLevelUp");
		this._Monoview = view.gameObject;
		this.ViewComponent = this._Monoview;
		allObjects = GameUIUtils.CollectAllGameObjects(this._Monoview);
				
		InitView();
	}

	private void InitView()
	{
		_PastNum = allObjects["PastNum"];
		_CurrentNum = allObjects["CurrentNum"];
		_ArrowImg = allObjects["ImgArrow"];
		_ShineArrow = allObjects["ShineArrow"].GetComponent<UISprite>();
		_DarkArrow = allObjects["DarkArrow"];
		_Mask = allObjects["mask"];
		_LevelUpImg = allObjects["LevelUpImg"];
				
		// Each label shows the base count times the current markup plus one; the old value uses
		// AngelManager.BeforeClaimAngel and the new one uses the claimed count in UserDataManager.
		_PastNum.GetComponent<UILabel>().text = "x"+CalculateMarkUp(Singleton<AngelManager>.Instance.BeforeClaimAngel).ToAngelString(0, true);
		_CurrentNum.GetComponent<UILabel>().text = "x"+CalculateMarkUp(Singleton<UserDataManager>.Instance.GetClaimedAngleNum()).ToAngelString(0, true);
				
		_Monoview.GetComponent<WindowBridgeView>().StartCoroutine(StartAmination());
	}
			
	private void OnClose(GameObject obj)
	{
		_PastNum.SetActive(false);
		_CurrentNum.SetActive(false);
		_ArrowImg.SetActive(false);
		_ShineArrow.gameObject.SetActive(false);
		_DarkArrow.SetActive(false);
		_Mask.SetActive(false);
		_LevelUpImg.SetActive(false);
				
		string AngelName = "Angel{0}";
		for (int i=1;i<6;i++){
			// Angel1 to Angel5 are looked up by formatted name, so all five must exist in the
			// collected objects.
			allObjects[string.Format(AngelName, i)].gameObject.GetComponent<Animator>().enabled = true;
		}
		_Monoview.GetComponent<WindowBridgeView>().StartCoroutine(CloseWindow());
	}
			
	private BigNumber CalculateMarkUp( BigNumber baseAngleNum )
	{
		var markUp = Singleton<UserDataManager>.Instance.GetAngelMarkUp();
		BigNumber currentAngleNum = new BigNumber();
		// Times and Add act on currentAngleNum in turn, so the result is base × markUp + 1; for
		// example, 50 angels at markUp 0.02 give 2, shown as x2.
		currentAngleNum.set(baseAngleNum).Times(markUp).Add(1);
		return currentAngleNum;
	}
			
	private IEnumerator StartAmination()
	{
		// Fill reaches 0.2 at 0.5 s, 0.5 at 0.7 s and 1.0 at 0.9 s, when the new number and the
		// arrow appear; the level-up image follows at 1.3 s and the angels at 1.5 s.
		yield return new WaitForSeconds(0.5f);
		_ShineArrow.fillAmount = 0.2f;
				
		yield return new WaitForSeconds(DURATION);
		_ShineArrow.fillAmount = 0.5f;
				
		yield return new WaitForSeconds(DURATION);
		_CurrentNum.gameObject.SetActive(true);
		_ArrowImg.SetActive(true);
		_ShineArrow.fillAmount = 1.0f;
				
		yield return new WaitForSeconds(0.4f);
		_LevelUpImg.SetActive(true);
				
		yield return new WaitForSeconds(0.2f);
		string AngelName = "Angel{0}";
		for (int i=1;i<6;i++){
			allObjects[string.Format(AngelName, i)].gameObject.SetActive(true);
		}
				
		// OnClose becomes reachable only after the whole sequence has run.
		UIEventListener.Get(_Mask).onClick = OnClose;
	}
			
	private IEnumerator CloseWindow()
	{
		yield return new WaitForSeconds(1f);
		GameUIUtils.OnCloseWindow(WindowID.WindowID_AngelLevelUp);
				
		// After closing, the second main-layer angel guide opens only while isMainAngelGuideShow
		// is false.
		if (!Singleton<UserDataManager>.Instance.GetAngelGuideState().isMainAngelGuideShow) {
			Singleton<GuideManager>.Instance.ShowGuideView ((int)GuideID.MainLayerSecondAngelGuide);
		}
	}
}
