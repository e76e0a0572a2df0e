/*
 * Guide window for unlocking the second product (index 1). InitView scales the widget on tablets
 * and wires the lock background click. It also sets the icon from the current level and the name
 * from ModelManager's product models. A click logs the step, closes the guide, sends
 * "cmd_second_product_guide_buy_item" and records that this guide has been shown.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class BuySecondProduct : WindowMediator {
	public new const string NAME = "BuySecondProduct";

	private Dictionary<string, GameObject> allObjects;
	private const int SECOND_PRODUCT_ID = 1;
	private List<UserProductModel> productModels;
	private UILabel _LockNumberLabel;

	public BuySecondProduct():base(NAME){
	}

	public override void OnRegister(){

		var go = ShowCommonGuideWindow (WindowID.WindowID_BuySecondProduct, NAME);
		ViewComponent = go.gameObject;
		allObjects = GameUIUtils.CollectAllGameObjects(go.gameObject);

		InitView ();
	}

	void InitView(){
		GameObject new_widget = allObjects ["widget"];
		if (Singleton<UserDataManager>.Instance.IsPadScreen ()) {
			new_widget.transform.localScale = new Vector3 (0.65f, 0.65f, 1f);
			new_widget.transform.localPosition = new Vector3 (219.4f, 276.2f, 0f);
		}
		GameObject lock_bg = allObjects["lock_bg"];
		UIEventListener.Get (lock_bg).onClick = ClickFrameBuy;

		_LockNumberLabel = allObjects ["lock_number"].GetComponent<UILabel> ();

		UISprite unlock_icon = allObjects ["unlock_icon"].GetComponent<UISprite> ();
		// The icon path includes the level, e.g. level 2 gives "Level_2/group_2".
		unlock_icon.spriteName = string.Format ("Level_{0}/group_2", LevelManager.Instance.GetCurrentLevel ());

		UILabel unlock_name = allObjects ["unlock_name"].GetComponent<UILabel> ();
		unlock_name.text = Singleton<ModelManager>.Instance.GetProductModels () [SECOND_PRODUCT_ID].name;
	}

	/// <summary>
	/// Writes the index-1 product's cost into the lock number label. The label is left untouched
	/// when LoginProxy is not registered.
	/// </summary>
	void ShowItemState(){
		LoginProxy loginProxy = PureMVC.Patterns.Facade.Instance.RetrieveProxy ("LoginProxy") as LoginProxy;
		if (loginProxy != null) {
			_LockNumberLabel.text = loginProxy.UserProductList [SECOND_PRODUCT_ID].CostMoney.ToStringNormal(true);
		}
	}

	void ClickFrameBuy(GameObject obj){
		Singleton<EventLogger>.Instance.LogEventTotal ("guide_on_begin", string.Empty, "unlock_farming");
		Singleton<SoundManager>.Instance.playShopClip ();
		// The guide closes before the notification is sent, so its handlers run with this window
		// already closed.
		Singleton<GuideManager> .Instance.CloseGuideView (WindowID.WindowID_BuySecondProduct);

		PureMVC.Patterns.Facade.Instance.SendNotification ("cmd_second_product_guide_buy_item");

		Singleton<CommonNativaDataManager>.Instance.HadShowBuySecondGuide = true;
	}




}
