/*
 * Opens the cash express guide window, collects its named children, records the current guide id
 * and raises the panel depth.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class CashExpressGuide : WindowMediator {
	public new const string NAME = "CashExpressGuide";
	private GameObject _MonoView;
	private Dictionary<string, GameObject> allObjects;
	private GameObject _CashExpressView;
	private GameObject _CashParticleView;
	private UILabel _MoneyLabel;
	private GuideID currentID;

	public CashExpressGuide():base(NAME){
	}

	public override void OnRegister(){
		
		var bridgeView = ShowCommonGuideWindow (WindowID.WindowID_CashExpressGuide, NAME);

		_MonoView = bridgeView.gameObject;
		ViewComponent = _MonoView;
		allObjects = GameUIUtils.CollectAllGameObjects (_MonoView);
		currentID = Singleton<GuideManager>.Instance.CurrentGuideID;
		// In NGUI, a higher panel depth draws over panels with a lower depth, so 21 places this
		// guide above them.
		_MonoView.GetComponent<UIPanel>().depth = 21;
	}
}
