/*
 * Shows the achievement guide window and fills its labels from the newest entry in the unlocks
 * mediator's model list. A click on the frame passes that entry's id to the unlocks mediator and
 * then closes the guide. OnRegister must resolve the mediator and the current model before
 * InitView reads them.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class AchievementGuide : WindowMediator {
	public new const string NAME = "AchievementGuide";

	private Dictionary<string, GameObject> allObjects;
	private UnlocksMediator unlocksMediator;
	private UnlocksViewModel currentModel;

	public AchievementGuide():base(NAME){
	}
		
	public override void OnRegister(){


		var go = ShowCommonGuideWindow (WindowID.WindowID_AchievementGuide, "Achievement");
		ViewComponent = go.gameObject;
		allObjects = GameUIUtils.CollectAllGameObjects(go.gameObject);
		unlocksMediator = Facade.RetrieveMediator("UnlocksMediator") as UnlocksMediator;
		// The last list entry is treated as the current one. An empty list gives index -1, and the
		// List indexer throws.
		currentModel = unlocksMediator.unlocksModelList [unlocksMediator.unlocksModelList.Count - 1];

		InitView ();
	}

	void InitView(){
		
		GameObject clickFrame = allObjects["frame"];
		UIEventListener.Get (clickFrame).onClick = ClickFrameBuy;

		UILabel unlocks_text = allObjects ["unlocks_text"].GetComponent<UILabel> ();
		unlocks_text.text = currentModel.nextNeedNumber.ToString();

		UILabel name_label = allObjects ["name_label"].GetComponent<UILabel> ();
		name_label.text = currentModel.nextEffectName;

		UILabel profit_label = allObjects ["profit_label"].GetComponent<UILabel> ();
		profit_label.text = currentModel.nextProfit;


	}

	void ClickFrameBuy(GameObject obj){
		Singleton<SoundManager>.Instance.playButtonClip ();
		// UnlocksMediator.ClickItem takes only a GameObject, so a temporary object is built and
		// the entry's id is handed over as its name. The object is destroyed as soon as the call
		// returns.
		GameObject item = new GameObject ();
		item.name = unlocksMediator.unlocksModelList [unlocksMediator.unlocksModelList.Count - 1].id.ToString();
		unlocksMediator.ClickItem (item);
		Object.Destroy (item);
		Singleton<GuideManager>.Instance.CloseGuideView (WindowID.WindowID_AchievementGuide);

	}


}
