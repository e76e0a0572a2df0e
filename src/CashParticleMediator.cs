/*
 * Plays a short cash-reward window. It opens the panel, shows the money earned over the cash
 * express config's hours, and closes itself after a timed sequence. The sequence runs as a
 * coroutine on the window's view component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class CashParticleMediator : WindowMediator
{
	public new const string NAME = "CashParticleMediator";

	private GameObject _MonoView;
	private Dictionary<string, GameObject> allObjects;


	public CashParticleMediator() : base(NAME)
	{
	}

	public override void OnRegister()
	{
		WindowBridgeView windowBridgeview = ShowCommonWindow(WindowID.WindowID_CashParticle,"CashParticlePanel");
		_MonoView = windowBridgeview.gameObject;
		ViewComponent = _MonoView;

		allObjects  = GameUIUtils.CollectAllGameObjects(_MonoView);

		InitControl ();
	}

	private void InitControl()
	{
		_MonoView.GetComponent<WindowBridgeView> ().StartCoroutine(ShowParticle ());
		// On non-tablet screens the particle effect is scaled to 80% on x and y.
		if (!Singleton<UserDataManager>.Instance.IsPadScreen()) {
			GameObject particle = allObjects ["particle"];	
			particle.transform.localScale = new Vector3 (0.8F, 0.8F, 1F);
		}

	}

	IEnumerator ShowParticle ()
	{
		UILabel _MoneyLabel = allObjects["Money_label"].GetComponent<UILabel>();
		_MoneyLabel.text = CalculateMoneyUtil.GetEarnedNumberByHours((Facade.Instance.RetrieveProxy(CashExpressProxy.NAME) as CashExpressProxy).CashExpressModel.time_hours).ToStringNormal(true);
		// Timeline: the label is set at once, People is hidden after 2 s, and the window closes 1
		// s later, 3 s in total.
		yield return new WaitForSeconds(2);
		GameObject _People = allObjects["People"];
		_People.SetActive(false);
		yield return new WaitForSeconds(1);
	
		GameUIUtils.OnCloseWindow(WindowID.WindowID_CashParticle);
	}
}
