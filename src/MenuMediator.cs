/*
 * A PureMVC window mediator for the "MenuPanel" menu. On registration it opens the window and
 * indexes its children by name. It then loads the menu entries from MenuProxy, builds one
 * "item/menu_item" prefab per entry in a UITable, and styles the panel for the current level. The
 * mask and the character picture both close the menu.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;


public class MenuMediator : WindowMediator
{
	public const string NAME = "MenuMediator";

	GameObject _MonoView;

    Dictionary<string, GameObject> allObjects;

    GameObject _ManagerRedDot;
    GameObject _UpgradeRedDot;

    UITable _TableView;

    GameObject _AdventureGuideFrame;

	bool isShowManagerRedDots = false;
	bool isShowUpgradeRedDots = false;

	RedDotController redDotController;
	MenuProxy menuProxy;

	List<MenuModel> menuViewList;

	int uiTableLines = 6;


	/// <summary>
	/// These counts select the table's vertical padding in InitTabelView.
	/// </summary>
	int MENU_ITEM_FIVE_COUNT = 5;
	int MENU_ITEM_SIX_COUNT = 6;
	int MENU_ITEM_SEVEN_COUNT = 7;

    public MenuMediator() : base(NAME)
    {
		
    }

    /// <summary>
    /// InitModelData must run before InitTabelView, because it fills menuViewList and _TableView,
    /// which the table building reads.
    /// </summary>
    public override void OnRegister()
    {
        WindowBridgeView mWindowBridge = ShowCommonWindow(WindowID.WindowID_Menu,"MenuPanel");
        _MonoView = mWindowBridge.gameObject;
        ViewComponent = _MonoView;

		allObjects = GameUIUtils.CollectAllGameObjects (_MonoView);

		InitModelData();
		InitTabelView ();
		InitControl ();


    }

	void InitModelData(){
	
		redDotController = new RedDotController ();
		menuProxy = Facade.Instance.RetrieveProxy (MenuProxy.NAME) as MenuProxy;
		// When both optional entries are active, this is the proxy's own table list rather than a
		// copy.
		menuViewList = menuProxy.GetMenuViewList ();

        _TableView = allObjects["TableView"].GetComponent<UITable>();


	}

    void InitControl()
    {
        
        // Tapping the mask or the character picture closes the menu with sound and resets the
        // bottom bar.
        GameObject _maskObj = allObjects["mask"];
		UIEventListener.Get (_maskObj).onClick = ClickCloseWindows;

        GameObject _angelObj = allObjects["with_angel_click_people"];
        UIEventListener.Get(_angelObj).onClick = ClickCloseWindows;

        UISprite bg_down = allObjects["bg_down"].GetComponent<UISprite>();
        Singleton<ResourceHelper>.Instance.SetSpriteByLevel(ref bg_down, "Menu_bg");

        UISprite menu_bg = allObjects["menu_bg"].GetComponent<UISprite>();
        Singleton<ResourceHelper>.Instance.SetSpriteByLevel(ref menu_bg, "Menu_top_bg");
        InitPeopleSprite();
    }

    /// <summary>
    /// Normal levels use the sprite "Menu_People_" plus the level ID, so level 2 uses
    /// "Menu_People_2". The event level switches to the event atlas.
    /// </summary>
    void InitPeopleSprite()
    {
        UISprite people_sprite = allObjects["with_angel_click_people"].GetComponent<UISprite>();

        int levelId = LevelManager.Instance.GetCurrentLevel();

        if (LevelManager.Instance.GetCurrentLevel() == LevelManager.LevelId.level_event)
        {
            people_sprite.atlas = Singleton<ResourceHelper>.Instance._EventAtlas;
            people_sprite.spriteName = "Menu_People_Event";
        }
        else
        {
            people_sprite.spriteName = "Menu_People_" + levelId;
        }


        UILabel menu_title = allObjects["menu_title"].GetComponent<UILabel>();

        // Each level sets its own picture size and title tint. The event level takes its tint from
        // the current decoration model, or "#000000" when there is none.
        if (levelId == 1)
        {
            people_sprite.width = 580;
            people_sprite.height = 296;
            menu_title.color = new Color32(189, 178, 152, 255);
        }
        else if (levelId == 2)
        {
            people_sprite.width = 589;
            people_sprite.height = 320;
            menu_title.color = new Color32(219, 239, 197, 255);
        }
        else if (levelId == 3)
        {
            people_sprite.width = 497;
            people_sprite.height = 320;
            menu_title.color = new Color32(216, 238, 255, 255);
        }
        else if (levelId == LevelManager.LevelId.level_event)
        {
            people_sprite.width = 656;
            people_sprite.height = 347;
            DecorationModel model = Singleton<AdventureEventManager>.Instance.CurrentEventDecorationModel;
            menu_title.color = GameUIUtils.GetColorFromString(model != null ? model.menu_text_color : "#000000");
        }
    }

    /// <summary>
    /// Each entry becomes a child named by its ID and is initialised by its MenuViewItem.
    /// </summary>
    void InitTabelView()
    {
		foreach (var item in menuViewList) {
			
			GameObject menu_item_obj = NGUITools.AddChild(_TableView.gameObject, ResourceUtils.LoadPrefabs("item/menu_item",false));
			menu_item_obj.name = item.ID.ToString();

			MenuViewItem menu = menu_item_obj.GetComponent<MenuViewItem> ();
		
			menu.Init (item);

		}

		// Five entries get 16 of padding, six get 8 and seven get 0, which gives tighter spacing
		// for more items. Any other count keeps the prefab's padding.
		if (menuViewList.Count == MENU_ITEM_FIVE_COUNT) {
			_TableView.padding.y = 16f;
		}else if(menuViewList.Count == MENU_ITEM_SIX_COUNT) {
			_TableView.padding.y = 8f;
		}else if(menuViewList.Count == MENU_ITEM_SEVEN_COUNT) {
			_TableView.padding.y = 0f;
		}

		//添加完成后必须调用reposition才能使变化生效
		_TableView.Reposition();




    }





	void ClickCloseWindows(GameObject obj)
	{
        CloseMenu();
	}


    /// <summary>
    /// The bottom bar state is reset before the menu window closes.
    /// </summary>
    void CloseMenu()
    {
        LoginBottomView.changeMenuState(LoginBottomView.State.Menu);
        Singleton<SoundManager>.Instance.playButtonClip();
        GameUIUtils.OnCloseWindow(WindowID.WindowID_Menu);
    }
    /// <summary>
    /// The adventure window opens first, and CloseMenu then plays the sound and closes the menu.
    /// </summary>
    void ShowShowAdventure(GameObject obj)
    {
        GameUIUtils.OnShowWindow(WindowID.WindowID_Adventure);
        CloseMenu();
    }




}
