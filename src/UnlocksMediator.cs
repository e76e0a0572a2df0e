/*
 * Shows the unlocks overview: one cell per product plus a global cell, each with the next
 * threshold, effect target and multiplier. A header shows reached achievements against the total.
 * Clicking a cell stores its id in UnlockGalleryMediator.id and opens the gallery window, which
 * filters its rows by that id.
 */
using System.Collections.Generic;

using UnityEngine;

using PureMVC.Interfaces;
using PureMVC.Patterns;

public class UnlocksMediator : WindowMediator
{
	public new const string NAME = "UnlocksMediator";

	/// <summary>
	/// 所有物体合集
	/// </summary>
	private GameObject _MonoView;
	private Dictionary<string, GameObject> allObjects;

	private UIGrid _Grid;
	private UIScrollView _Scrollview;
    public List<UnlocksViewModel> unlocksModelList;

	//记录展示化
	private int totalHadAchivedNumber;
	/// <summary>
	/// Both totals start at zero and grow inside InitGrid, so they are only correct when InitGrid
	/// runs once per instance.
	/// </summary>
	private int totalAchivementNumber;

	public UnlocksMediator() : base (NAME){}

	public override void OnRegister()
	{
		WindowBridgeView bridgeView = ShowCommonWindow(WindowID.WindowID_Unlocks, "unLocksPanel");
		_MonoView = bridgeView.gameObject;
		ViewComponent = _MonoView;
		allObjects = GameUIUtils.CollectAllGameObjects(_MonoView);
		BindControl ();//绑定UI组件
		InitControl ();//监听按钮事件
		InitGrid ();//加载Unlock列表
		Singleton <GuideManager>.Instance.ShowGuideView((int)GuideID.Achievement);

		//全部解锁的事件打点
		Singleton<EventLogger>.Instance.LogEventByMap("display_unlock_page_maps", "action", "display");
		Singleton<EventLogger>.Instance.LogEventTotal("display_unlock_page_total", "action", "display");

	}

	private void BindControl(){
		_Grid =allObjects ["Grid"].GetComponent<UIGrid>();
		_Scrollview =allObjects ["ScrollView"].GetComponent<UIScrollView>();
	}

	private void InitControl(){
        GameObject closeBtn = allObjects["close"];
        UIEventListener.Get(closeBtn).onClick = CloseWindows;
	}

	/// <summary>
	/// The header totals sum each row's unlock index and achievement count. Example: rows at 2 of 5
	/// and 5 of 5 give "7/10".
	/// </summary>
	private void InitGrid(){
		AchieveContorller controller = new AchieveContorller ();
		unlocksModelList = controller.GetUnlocksGridModels();

		for (int i = 0, length = unlocksModelList.Count; i < length; i++) {
			UnlocksViewModel item = unlocksModelList [i];
			totalHadAchivedNumber += item.number;
			totalAchivementNumber += item.target;
            
			GameObject newItem = NGUITools.AddChild(_Grid.gameObject, ResourceUtils.LoadPrefabs("item/unlocks_item"));
			// Named by row id so ClickItem can pass it to the gallery.
			newItem.name = item.id.ToString();
          

            UISprite icon = newItem.transform.Find("unlocks_item/icon_bg/icon").gameObject.GetComponent<UISprite>();
            // The icon follows the row position, so the global row, last in the list, gets the
            // group number after the products.
            Singleton<ResourceHelper>.Instance.SetSpriteByLevel(ref icon, "group_" + (i + 1));


			UILabel number = newItem.transform.Find("unlocks_item/Sprite/unlocks_text").gameObject.GetComponent<UILabel>();
			number.text = item.nextNeedNumber.ToString();

			UILabel nameLabel = newItem.transform.Find("unlocks_item/name_label").gameObject.GetComponent<UILabel>();
			nameLabel.text = item.nextEffectName;

			UILabel profit = newItem.transform.Find("unlocks_item/profit_label").gameObject.GetComponent<UILabel>();
			profit.text = item.nextProfit;


			UIEventListener.Get (newItem).onClick = ClickItem;
		}
		_Scrollview.ResetPosition ();

		// Runs after the loop so the totals are complete.
		InitNumber ();
	}

	private void InitNumber(){
		UILabel achivementNumber =allObjects ["unlocks_achivement_number"].GetComponent<UILabel>();
		achivementNumber.text = totalHadAchivedNumber.ToString () + "/" + totalAchivementNumber.ToString ();
	}

	public void ClickItem(GameObject obj){
		Singleton<SoundManager>.Instance.playButtonClip();
		// Must be set before OnShowWindow, since the gallery reads it while registering.
		UnlockGalleryMediator.id = ConvertUtil.Str2Int (obj.name);
		GameUIUtils.OnShowWindow (WindowID.WindowID_UnlockGallery);
	}


    private void CloseWindows(GameObject obj)
    {
        Singleton<SoundManager>.Instance.playButtonClip();
        GameUIUtils.OnCloseWindow(WindowID.WindowID_Unlocks);
    }
}
