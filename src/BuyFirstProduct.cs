/*
 * Guide window that prompts the first product purchase. It scales and moves its widget on tablet
 * screens and shows the price of product index 0 from LoginProxy. On a click it sends
 * "cmd_buy_first_product_guide" and then advances the guide by its current id. BuyFirstProduct
 * logs, closes this window and opens the HireManager guide. BuyFirstProductAgain logs and just
 * closes. The price labels are re-read after every click.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class BuyFirstProduct : WindowMediator {
	public new const string NAME = "BuyFirstProduct";

	private Dictionary<string, GameObject> allObjects;

	/// <summary>
	/// Zero-based index into LoginProxy.UserProductList.
	/// </summary>
	private int FIRST_PRODUCT_ID = 0;
	private GameObject _ClickFrame;

	public BuyFirstProduct():base(NAME){
	}
		
	public override void OnRegister(){

		var go = ShowCommonGuideWindow (WindowID.WindowID_BuyFirstProduct, NAME);
		ViewComponent = go.gameObject;
		allObjects = GameUIUtils.CollectAllGameObjects(go.gameObject);

		InitView ();
	}

	void InitView(){

		GameObject new_widget = allObjects ["widget"];
		// On pad screens the widget is shrunk to 65% in x and y and moved to a fixed offset. Other
		// screens keep the prefab layout.
		if (Singleton<UserDataManager>.Instance.IsPadScreen ()) {
			new_widget.transform.localScale = new Vector3 (0.65f, 0.65f, 1f);
			new_widget.transform.localPosition = new Vector3 (-219.2f, 143f, 0f);
		}

		_ClickFrame = allObjects["buttom_content"];
		UIEventListener.Get (_ClickFrame).onClick = ClickFrameBuy;
		UpdateLabel ();
		// The "First" child is shown only for the first-time guide id, not for
		// BuyFirstProductAgain.
		if (Singleton<GuideManager>.Instance.CurrentGuideID == GuideID.BuyFirstProduct) {
			GameObject First = allObjects ["First"];
			First.SetActive (true);
		}
	}

	private void UpdateLabel(){
		LoginProxy loginProxy = PureMVC.Patterns.Facade.Instance.RetrieveProxy ("LoginProxy") as LoginProxy;

		// If LoginProxy is not registered, both labels keep their prefab text.
		if(loginProxy != null){
			UILabel buy_money = allObjects["buy_money"].GetComponent<UILabel>();
			UILabel buy_moneydan = allObjects["buy_moneydan"].GetComponent<UILabel>();

			// The cost is split across two labels: the number comes from ToStringWithOutUnits and
			// the suffix from GetDanWei.
			buy_money.text = loginProxy.UserProductList [FIRST_PRODUCT_ID].CostMoney.ToStringWithOutUnits();
			buy_moneydan.text = loginProxy.UserProductList [FIRST_PRODUCT_ID].CostMoney.GetDanWei();
		}

	}

	void ClickFrameBuy(GameObject obj){
		Singleton<SoundManager>.Instance.playButtonClip ();
		PureMVC.Patterns.Facade.Instance.SendNotification ("cmd_buy_first_product_guide");
		// These are two separate ifs, and each reads CurrentGuideID again. The second check
		// therefore sees whatever value the first branch's ShowGuideView call left behind.
		if (Singleton<GuideManager>.Instance.CurrentGuideID == GuideID.BuyFirstProduct) {
			Singleton<EventLogger>.Instance.LogEventTotal ("guide_on_begin", string.Empty, "expand_wheat_1");
			Singleton<GuideManager> .Instance.CloseGuideView (WindowID.WindowID_BuyFirstProduct);
			Singleton<GuideManager> .Instance.ShowGuideView ((int)GuideID.HireManager);
		}
		if (Singleton<GuideManager>.Instance.CurrentGuideID == GuideID.BuyFirstProductAgain) {
			Singleton<EventLogger>.Instance.LogEventTotal ("guide_on_begin", string.Empty, "expand_wheat_2");
			Singleton<GuideManager> .Instance.CloseGuideView (WindowID.WindowID_BuyFirstProduct);
		}
		// PureMVC sends notifications synchronously, so this re-read happens after the buy
		// notification's handlers have run.
		UpdateLabel ();
	}



}
