/*
 * Builds the list of menu entries from the model tables. The angel entry and the gold-boost entry
 * can each be hidden based on user progress and a switch.
 */
using System.Collections.Generic;
using PureMVC.Patterns;

public class MenuProxy:Proxy
{	
	List<MenuModel> menuModelList;
	List<MenuModel> allMenuList;

	public const string NAME = "MenuProxy";

	public MenuProxy() : base(NAME)
    {
		menuModelList = new List<MenuModel>();
       	allMenuList = Singleton<ModelManager>.Instance.GetMenuModels ();


    }

    /// <summary>
    /// When both optional entries are active, the shared table list is returned as is. Otherwise
    /// fresh models copy only ID and Name, so showRedDot starts false. Skipping compares the loop
    /// index i, not the entry's ID, to the MenuItemId values.
    /// </summary>
    public List<MenuModel> GetMenuViewList()
    {
        menuModelList.Clear();
        if (AngelIsActive()==true && GoldIsActive()==true)
        {
            return allMenuList;
        }

        else
        {
            for (int i = 0; i < allMenuList.Count; i++)
            {
                MenuModel itemModel = new MenuModel();
                if (AngelIsActive() == false&&i==(int)GameConsts.MenuItemId.Angel)
                {
                    continue;
                }
                if (GoldIsActive() == false&&i==(int)GameConsts.MenuItemId.GoldBoosts)
                {
                    continue;
                }

                itemModel.ID = allMenuList[i].ID;
                itemModel.Name = allMenuList[i].Name;
                menuModelList.Add(itemModel);
            }
            return menuModelList;
        }
    }

    /// <summary>
    /// The angel entry is hidden only when all three conditions hold: nothing has been claimed, the
    /// business at SHOW_ANGEL_POSITION is still locked, and the level is 1.
    /// </summary>
    bool AngelIsActive()
    {
        if (Singleton<UserDataManager>.Instance.GetClaimTimes()==0&& Singleton<UserDataManager>.Instance.UserData.mainList[GameConsts.SHOW_ANGEL_POSITION].Locked &&LevelManager.Instance.IsLevel_1())
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The gold-boost entry follows the ShouldShowOverGlid switch.
    /// </summary>
    bool GoldIsActive()
    {
        if (!Singleton<SwitchersManager>.Instance.ShouldShowOverGlid)
        {
            return false;
        }
        return true;
    }
}
