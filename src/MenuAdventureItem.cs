/*
 * A menu entry that styles itself for the current level on Start. When clicked, it opens the
 * adventure window, resets the bottom bar's menu state and closes the menu window.
 */
using UnityEngine;

public class MenuAdventureItem : MonoBehaviour {

    [SerializeField]
    UILabel _AdventureLabel;

	// Use this for initialization
	void Start () {
        UISprite sp = gameObject.GetComponent<UISprite>();
        // The background sprite is chosen by level from the "Menu_Extra_Bg_1" base name.
        Singleton<ResourceHelper>.Instance.SetSpriteByLevel(ref sp, "Menu_Extra_Bg_1");

        int level = LevelManager.Instance.GetCurrentLevel();

        // Levels 1 to 3 each get a fixed label tint, and the event level keeps the prefab's
        // colour.
        if (level == LevelManager.LevelId.level_1)
        {
            _AdventureLabel.color = new Color32(189, 178, 152, 255);
        }
        else if (level == LevelManager.LevelId.level_2)
        {
            _AdventureLabel.color = new Color32(219, 239, 197, 255);
        }
        else if (level == LevelManager.LevelId.level_3)
        {
            _AdventureLabel.color = new Color32(216, 238, 255, 255);
        }
        else if (level == LevelManager.LevelId.level_event)
        {
            //do nothing
        }

        UIEventListener.Get(gameObject).onClick = ShowAdventureView;
	}

    /// <summary>
    /// The adventure window is shown before the menu is closed.
    /// </summary>
    void ShowAdventureView(GameObject obj)
    {
        GameUIUtils.OnShowWindow(WindowID.WindowID_Adventure);
        LoginBottomView.changeMenuState(LoginBottomView.State.Menu);
        Singleton<SoundManager>.Instance.playButtonClip();
        GameUIUtils.OnCloseWindow(WindowID.WindowID_Menu);
    }

	// Update is called once per frame
	void Update () {
	
	}
}
