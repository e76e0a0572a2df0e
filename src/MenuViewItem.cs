/*
 * One menu row in the menu table. Init computes the red-dot flags from RedDotController and writes
 * the row's showRedDot into its model. It then sets the icon, name and level tint and wires a
 * click. The click opens the window for the row's ID and then closes the menu.
 */
using System;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;


public class MenuViewItem : MonoBehaviour
{
    [SerializeField] UISprite _IconSprite;

    [SerializeField] UILabel _NameLabel;

    [SerializeField] GameObject _RedDotSprite;

    bool isShowManagerRedDots = false;
    bool isShowUpgradeRedDots = false;
    RedDotController redDotController;


    MenuModel menuModel;


    UITable _UITabel;

    /// <summary>
    /// The flags are computed first, and UpdateMenuView writes showRedDot before InitView reads it.
    /// Changing this order would show a stale dot.
    /// </summary>
    public void Init(MenuModel viewModel)
    {
        menuModel = viewModel;

        redDotController = new RedDotController();
        isShowManagerRedDots = redDotController.IsManagerHadNew();
        isShowUpgradeRedDots = redDotController.IsUpgradeHadNew() || redDotController.IsUpgradeAngelHadNew();

        UpdateMenuView(menuModel);
        InitView();
    }

    void InitView()
    {
        // The parent is expected to be the menu UITable that created this row.
        _UITabel = gameObject.transform.parent.GetComponent<UITable>();

        // The icon sprite name is the entry name plus "_icon".
        _IconSprite.spriteName = menuModel.Name + "_icon";
        _NameLabel.text = menuModel.Name;

        UISprite sp = gameObject.GetComponent<UISprite>();

        Singleton<ResourceHelper>.Instance.SetSpriteByLevel(ref sp, "Menutext_bg");

        int level = LevelManager.Instance.GetCurrentLevel();

        if (level == 1)
        {
            _NameLabel.color = new Color32(189, 178, 152, 255);
        }
        else if (level == 2)
        {
            _NameLabel.color = new Color32(219, 239, 197, 255);
        }
        else if (level == 3)
        {
            _NameLabel.color = new Color32(216, 238, 255, 255);
        }
        else if (level == LevelManager.LevelId.level_event)
        {
            var model = Singleton<AdventureEventManager>.Instance.CurrentEventDecorationModel;
            _NameLabel.color = GameUIUtils.GetColorFromString(model != null ? model.menu_text_color : "#000000");
        }


        // This only turns the dot on, so a row without a dot relies on the prefab's default state.
        if (menuModel.showRedDot)
        {
            _RedDotSprite.SetActive(true);
        }

        UIEventListener.Get(gameObject).onClick = ClickItem;
    }

    /// <summary>
    /// IDs 0 to 5 open windows and 6 starts platform feedback. CloseMenu runs after every case.
    /// </summary>
    void ClickItem(GameObject obj)
    {
        switch (menuModel.ID)
        {
            case 0:
                GameUIUtils.OnShowWindow(WindowID.WindowID_Manager);
                break;
            case 1:
                GameUIUtils.OnShowWindow(WindowID.WindowID_Upgrade);
                break;
            case 2:
                GameUIUtils.OnShowWindow(WindowID.WindowID_AnglePanel);
                break;
            case 3:
                GameUIUtils.OnShowWindow(WindowID.WindowID_Unlocks);
                break;
            case 4:
                // On level 1 the gold-coin guide takes the place of the exchange window until that
                // guide has been shown. The menu is closed first so the guide can appear.
                if (!Singleton<GuideManager>.Instance.ShowedGuideList.Contains((int)GuideID.GoldsGuide) && LevelManager.Instance.IsLevel_1())
                {
                    GameUIUtils.OnCloseWindow(WindowID.WindowID_Menu);
                    Singleton<GuideManager>.Instance.ShowGuideView((int)GuideID.GoldsGuide);
                }
                else
                {
                    GameUIUtils.OnShowWindow(WindowID.WindowID_ExchangeGoldCoin);
                }
                break;
            case 5:
                GameUIUtils.OnShowWindow(WindowID.WindowID_Setting);
                break;
            case 6:
                PlatfromHelper.Instance.feedback();
                break;


        }

        CloseMenu();
    }

    /// <summary>
    /// Only IDs 0 (manager) and 1 (upgrade) set the dot. Other IDs keep whatever showRedDot they
    /// already had.
    /// </summary>
    void UpdateMenuView(MenuModel model)
    {

        switch (menuModel.ID)
        {
            case 0://manager
                if (isShowManagerRedDots)
                {
                    model.showRedDot = true;
                }
                else
                {
                    model.showRedDot = false;
                }
                break;
            case 1://upgrade
                if (isShowUpgradeRedDots)
                {
                    model.showRedDot = true;
                }
                else
                {
                    model.showRedDot = false;
                }
                break;


        }



    }






    void CloseMenu()
    {
        LoginBottomView.changeMenuState(LoginBottomView.State.Menu);
        Singleton<SoundManager>.Instance.playButtonClip();
        GameUIUtils.OnCloseWindow(WindowID.WindowID_Menu);
    }







}
