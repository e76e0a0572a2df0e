/*
 * Prompt with two buttons. Yes opens the gold coin exchange window and then closes this one. No
 * just closes this one. Both play the button sound.
 */
using PureMVC.Patterns;
using UnityEngine;
using System.Collections.Generic;

public class NeedGoldCoinsMediator : WindowMediator
{
	public new const string NAME = "NeedGoldCoinsMediator";

	private GameObject _MonoView;
	private Dictionary<string, GameObject> allObjects;

	public NeedGoldCoinsMediator ()  : base(NAME)
	{
	}

	public override void OnRegister ()
	{
		_MonoView = ShowCommonWindow (WindowID.WindowID_NeedGoldCoins, "NeedGoldCoinsPanel").gameObject;
		ViewComponent = _MonoView;
		allObjects = GameUIUtils.CollectAllGameObjects (_MonoView);
		InitView ();

	}

	private void InitView(){

		GameObject btn_yes = allObjects ["yes_button"];
		UIEventListener.Get (btn_yes).onClick = ShowExchangeGoldView;

		GameObject btn_no = allObjects ["no_button"];
		UIEventListener.Get (btn_no).onClick = CloseWindow;
	}

	private void ShowExchangeGoldView(GameObject obj){
		Singleton<SoundManager>.Instance.playButtonClip();

		// The exchange window is opened before this prompt closes.
		GameUIUtils.OnShowWindow (WindowID.WindowID_ExchangeGoldCoin);
		GameUIUtils.OnCloseWindow (WindowID.WindowID_NeedGoldCoins);
	}

	private void CloseWindow(GameObject obj){
		Singleton<SoundManager>.Instance.playButtonClip();
		GameUIUtils.OnCloseWindow(WindowID.WindowID_NeedGoldCoins);
	}

}
