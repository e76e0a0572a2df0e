/*
 * Shows the achievement gallery for one product, chosen through the static id that the unlocks
 * list sets before opening this window. OnRegister opens the window and loads every gallery row
 * from AchieveContorller. It then builds grid cells only for rows whose id matches, and fills the
 * title and content labels from a default row. Each cell is named by its index in the full row
 * list, which the click handler parses back to pick the row to show.
 */
using System.Collections.Generic;


using UnityEngine;

using PureMVC.Interfaces;
using PureMVC.Patterns;

public class UnlockGalleryMediator : WindowMediator
{
	/// <summary>
	/// Set by the caller before the window opens; read when building cells and when picking the
	/// default row.
	/// </summary>
	public static int id = 0;
	public new const string NAME = "UnlockGalleryMediator";

    /// <summary>
    /// 所有物体合集
    /// </summary>
    private GameObject _MonoView;
    private Dictionary<string, GameObject> allObjects;

	private UIGrid _grid;
	private UIScrollView _scrollview;

	private List<UnlocksGalleryViewModel> unlocksModelList;

	private UILabel titleLabel;
	private UILabel contentLabel;

	public UnlockGalleryMediator() : base (NAME)
	{
	}

	public override void OnRegister()
	{
		WindowBridgeView bridgeView = ShowCommonWindow(WindowID.WindowID_UnlockGallery, "unlocksgalleryPanel");
		_MonoView = bridgeView.gameObject;
		ViewComponent = _MonoView;
		allObjects = GameUIUtils.CollectAllGameObjects(_MonoView);
		// Data must load before the grid and text steps, and BindControl must run before initGrid,
		// which uses the grid and scroll view. InitText also assigns the labels that clickItem
		// later writes to.
		InitData ();
		BindControl ();
		InitControl ();
		initGrid ();
		InitText ();
	}


	private void InitData(){
		AchieveContorller controller = new AchieveContorller ();
		unlocksModelList = controller.GetUnlocksGalleryViewModels ();
	}

	private void BindControl(){
		_grid =allObjects ["Grid"].GetComponent<UIGrid>();
		_scrollview =allObjects ["ScrollView"].GetComponent<UIScrollView>();
	}

	private void InitControl(){
        GameObject closeBtn = allObjects["close"];
        UIEventListener.Get(closeBtn).onClick = CloseWindows;
	}

	/// <summary>
	/// Picks the first matching row whose preceding row in the full list is unlocked. It falls back
	/// to the first matching row, or to row 0 if none match. Example: with matching rows 5 to 7,
	/// row 4 locked and row 5 unlocked, i=5 sets defaultPos to 5 without stopping, and i=6 sees row
	/// 5 unlocked and stops at 6.
	/// </summary>
	private void InitText(){
		int defaultPos = 0;
		for (int i = 0,length = unlocksModelList.Count; i < length; i++) {
			UnlocksGalleryViewModel item = unlocksModelList [i];
			if (item.id != id) {
				continue;
			}
			if (unlocksModelList [defaultPos].id != id) {
				defaultPos = i;
			}
			if (i >= 1 && !unlocksModelList[i-1].isLocked) {  
				defaultPos = i;
				break;
			}
		}

		titleLabel =allObjects ["name"].GetComponent<UILabel>();
		titleLabel.text = string.Format ("{0} {1}", unlocksModelList [defaultPos].target.ToString (), unlocksModelList [defaultPos].name);
		contentLabel =allObjects ["content"].GetComponent<UILabel>();
		contentLabel.text = unlocksModelList [defaultPos].description;
	}
	private void initGrid(){
		for (int i = 0,length = unlocksModelList.Count; i < length;  i++) {
			UnlocksGalleryViewModel item = unlocksModelList [i];
			if (item.id != id) {
				continue;
			}
			
			GameObject newItem = NGUITools.AddChild(_grid.gameObject, ResourceUtils.LoadPrefabs("item/galleryitem"));
			// Index in unlocksModelList, not the id, so clickItem can look the row up directly.
			newItem.name = i.ToString();
			UIEventListener.Get(newItem).onClick = clickItem;

			UISprite bg = newItem.transform.Find("bg/icon").gameObject.GetComponent<UISprite>();
            // Id 99 uses the "group_11" sprite; other rows use their own id.
            if (unlocksModelList[i].id == 99)//全局产品
            {
                Singleton<ResourceHelper>.Instance.SetSpriteByLevel(ref bg, "group_" + (10+1));
            }
            else
            {
                Singleton<ResourceHelper>.Instance.SetSpriteByLevel(ref bg, "group_" + unlocksModelList[i].id);
            }

			UILabel number = newItem.transform.Find("bg/number").gameObject.GetComponent<UILabel>();
			number.text =unlocksModelList[i].target.ToString();

			UISprite islock = newItem.transform.Find("bg/icon/islock").gameObject.GetComponent<UISprite>();
			UISprite itemBg = newItem.transform.Find("bg").gameObject.GetComponent<UISprite>();

			// Locked and unlocked cells differ by background, badge sprite and badge size.
			if(unlocksModelList[i].isLocked){
				itemBg.spriteName = "gallery_unlock";
				islock.spriteName = "gallery_i_lock";
				islock.width = 29;
				islock.height = 40;
			}else{
				itemBg.spriteName = "gallery_lock";
				islock.spriteName = "gallery_i_right";
				islock.width = 40;
				islock.height = 36;
			}
		}
		_scrollview.ResetPosition ();
	}

	private void clickItem(GameObject obj){
		int clickedIndex = ConvertUtil.Str2Int (obj.name);
		UnlocksGalleryViewModel unlocksModel = unlocksModelList [clickedIndex];

		titleLabel.text = string.Format ("{0} {1}", unlocksModel.target.ToString (), unlocksModel.name);
		contentLabel.text = unlocksModel.description;

	}

    private void CloseWindows(GameObject obj)
    {
        Singleton<SoundManager>.Instance.playButtonClip();
        GameUIUtils.OnCloseWindow(WindowID.WindowID_UnlockGallery);
    }
}
