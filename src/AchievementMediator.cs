/*
 * Runs the achievement window. On registration it opens the window, builds the row list through
 * MilestoneController, binds the header and back button, and fills a grid with one prefab per row.
 * Each row's root GameObject is renamed to its achievement name, and ClaimRewards relies on that
 * name to find the row's view model. Claiming adds the reward to the achievement score, advances
 * the milestone chain and reloads the same row in place with the next milestone. Only the score
 * label reacts to cmd_auto_fresh.
 */
using System.Collections.Generic;
using UnityEngine;

using PureMVC.Interfaces;

public class AchievementMediator : WindowMediator
{
	private const string NAME = "AchievementMediator";
	private GameObject _MonoView;
	private Dictionary<string, GameObject> allObjects;
	/// <summary>
	/// Holds the row list that ClaimRewards searches; after a claim, entries are replaced by index.
	/// </summary>
	private AchievementViewModel achievementViewModel;

	private UIGrid mGridView;
	/// <summary>
	/// Kept for the life of the window so ClaimRewards can ask it for the next milestone.
	/// </summary>
	private MilestoneController achieveContorller;

	private UILabel achievementNumberLabel;

	public AchievementMediator() : base(NAME)
	{
	}

	/// <summary>
	/// InitData must run before InitGrid, which reads the view model InitData creates. The object
	/// map must be collected before BindControl and InitGrid look items up by name.
	/// </summary>
	public override void OnRegister()
	{
		WindowBridgeView winView = ShowCommonWindow (WindowID.WindowID_Achievement, "achievementPanel");
		_MonoView = winView.gameObject;
		ViewComponent = _MonoView;

		allObjects = GameUIUtils.CollectAllGameObjects(_MonoView);
		InitData ();
		BindControl ();
		InitGrid ();
	}
		

	private void InitData(){
		achieveContorller = new MilestoneController();
		achievementViewModel = achieveContorller.GetAhievementViewModel ();
	}

	private void BindControl(){
		UISprite Achievements_bg = allObjects["achievement_title_bg"].GetComponent<UISprite> ();
		if (Singleton<UserDataManager>.Instance.IsPadScreen()) {
			Achievements_bg.spriteName = "Achievements_bg";
		} else {
			Achievements_bg.spriteName = "achieve_title_bg";
		}

		GameObject backButton = allObjects["backwards"];
		UIEventListener.Get (backButton).onClick = CloseWindows;

		achievementNumberLabel = allObjects ["achievement_number_label"].GetComponent<UILabel> ();
		// HandleNotification also refreshes this label when cmd_auto_fresh arrives.
		achievementNumberLabel.text = Singleton<UserDataManager>.Instance.GetAchievementScore().ToString();
	}

	private void CloseWindows(GameObject obj) {
		Singleton<SoundManager>.Instance.playButtonClip();
		GameUIUtils.OnCloseWindow(WindowID.WindowID_Achievement);

	}

	private void ClaimRewards(GameObject obj){ 
		// The clicked object is bg/button under the row, so two parents up is the row root, which
		// LoadGridItem named after the achievement.
		GameObject parentObject = obj.transform.parent.parent.gameObject;
		string current_name = parentObject.name;
		AchievementItemViewModel current_iten_model = null;
		int achieveIndex = -1;
		try{
			for(int i =0; i<achievementViewModel.AchieveViewModelList.Count; i++){
				AchievementItemViewModel current_model = achievementViewModel.AchieveViewModelList[i];
				if (current_name.Equals (current_model.Name)) {
					current_iten_model = current_model;
					achieveIndex = i;
					break;
				}
			}
		}catch(System.Exception e){
			U2.Debugger.Log (e.Message);
		}
		// Ready is checked again because the listener stays attached on rows that are not ready;
		// on those rows only the UIButton component is disabled.
		if (current_iten_model != null && current_iten_model.Ready) {
			Singleton<SoundManager> .Instance.playShopClip ();
			GameObject button = parentObject.transform.Find ("bg/button").gameObject;
			// Detaching the listener stops a second click from claiming twice. LoadGridItem
			// attaches it again only if a next milestone is loaded into the row.
			UIEventListener.Get (button).onClick = null;
			// 领奖
			Singleton<UserDataManager>.Instance.AddAchievementScore(ConvertUtil.Str2Int(current_iten_model.RewardNumber));
			// 找下一个
			AchievementItemViewModel next =	achieveContorller.NextViewModel(current_iten_model);
			// With no next milestone the row keeps its old content and stays unclickable.
			if (next != null) {
				next.UpdateValue();
				// Replacing the entry at the same index keeps the list in step with the grid rows.
				achievementViewModel.AchieveViewModelList [achieveIndex] = next;
				LoadGridItem (next, obj.transform.parent.parent.gameObject);
			}
		}
	}
		

	private void InitGrid(){
		if (achievementViewModel != null) {
			mGridView = allObjects ["Grid"].GetComponent<UIGrid> ();
			// Old children are cleared first so rows do not pile up if the grid is built again.
			NGUITools.DestroyChildren (mGridView.transform);

			int size = achievementViewModel.AchieveViewModelList == null ? 0 : achievementViewModel.AchieveViewModelList.Count;
			for (int i = 0; i < size; i++) {
				AchievementItemViewModel itemViewModel = achievementViewModel.AchieveViewModelList[i];
				// Rows are added in list order, which AchievementViewModel has already sorted.
				GameObject itemView = NGUITools.AddChild(mGridView.gameObject, ResourceUtils.LoadPrefabs("item/achievement_item",false));
				LoadGridItem (itemViewModel, itemView);
			}
			mGridView.Reposition();
			mGridView.repositionNow = true;
		}
	}

	private void LoadGridItem (AchievementItemViewModel itemViewModel, GameObject itemView)
	{
		UILabel title_label 			= itemView.transform.Find ("bg/achievement_item_title").gameObject.GetComponent<UILabel> ();
		title_label.text = itemViewModel.Title;

		UISprite achievement_item_icon	= itemView.transform.Find ("bg/achievement_item_icon_bg/achievement_item_icon").gameObject.GetComponent<UISprite> ();
		achievement_item_icon.spriteName = itemViewModel.Icon;
		// The everything icon path points into the level atlas; every other icon uses the main
		// atlas.
		if (itemViewModel.Name == "everything") {
			achievement_item_icon.atlas = ResourceUtils.GetAtlas ("LevelAtals", true);
		} else {
			achievement_item_icon.atlas = ResourceUtils.GetAtlas ("MainAtlas", true);
		}

		UILabel progress_number_label 	= itemView.transform.Find ("bg/progressBar_bg/progress_number").gameObject.GetComponent<UILabel> ();
		progress_number_label.text = itemViewModel.ProgressLabel;

		UILabel description_label 		= itemView.transform.Find ("bg/description_label").gameObject.GetComponent<UILabel> ();
		description_label.text = itemViewModel.Description;

		UILabel reward_count 			= itemView.transform.Find ("bg/button/reward_count").gameObject.GetComponent<UILabel> ();
		reward_count.text = itemViewModel.RewardNumber;

		// Only this label's color is changed below; its text is not set here.
		UILabel rewards_label 			= itemView.transform.Find ("bg/button/rewards_label").gameObject.GetComponent<UILabel> ();

		UISprite reward_label 			= itemView.transform.Find ("bg/button/reward_label").gameObject.GetComponent<UISprite> ();
		reward_label.spriteName =itemViewModel.RewardSprite;

		UISprite progress_bar 			= itemView.transform.Find ("bg/progressBar_bg/progressBar").gameObject.GetComponent<UISprite> ();
		progress_bar.width = itemViewModel.ProgressSize;

		UISprite button 				= itemView.transform.Find ("bg/button").gameObject.GetComponent<UISprite> ();

		GameObject button_object		= itemView.transform.Find ("bg/button").gameObject; 

		GameObject complete_object 		= itemView.transform.Find ("bg/complete").gameObject; 

		// Completed rows hide the claim button and show the complete marker instead.
		if (itemViewModel.Type == AchievementConst.ACHIEVEMENT_ALL_UNLOCK_TYPE) {
			UIEventListener.Get (button_object).onClick = null;
			button_object.SetActive (false);
			complete_object.SetActive (true);
		} else {
			// The listener is attached even when the row is not ready. The button sprite, its
			// enabled state and the label color show readiness, and ClaimRewards checks Ready
			// itself.
			UIEventListener.Get (button_object).onClick = ClaimRewards;

			button.spriteName = itemViewModel.Ready ? AchievementConst.SPRITE_STATUS_READY : AchievementConst.SPRITE_STATUS_IDLE;
			button.GetComponent<UIButton> ().enabled = (itemViewModel.Ready?true:false);
			rewards_label.color = itemViewModel.Ready ? new Color32 (50, 99, 9, 255) : new Color32 (97, 62, 17, 255);
		}
		// Must stay in step with ClaimRewards, which finds the view model by this name.
		itemView.name =  itemViewModel.Name;
	}

	public override IEnumerable<string> ListNotificationInterests
	{
		get
		{
			return new List<string>
			{
				"cmd_auto_fresh",
			};
		}
	}

	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
		case "cmd_auto_fresh":
			// Only the score is refreshed; row progress is not recalculated here.
			achievementNumberLabel.text = Singleton<UserDataManager>.Instance.GetAchievementScore().ToString();
			break;
		}
	}
}
