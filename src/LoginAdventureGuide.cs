/*
 * Shows the adventure guide at login once product slot 9 is unlocked, at least one claim exists,
 * level 2 can be bought and no popup window is open.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoginAdventureGuide
{
    Dictionary<string, GameObject> allObjects;
    AdVentureController adVentureController;

    private int SHOW_ADVENTUREN_GUIDE_POSITION = 9;

    public LoginAdventureGuide(Dictionary<string, GameObject> allObjects)
    {
        this.allObjects = allObjects;
        adVentureController = new AdVentureController();
    }

    public void CheckLoginAdventureGuide(List<UserProductModel> productModelList)
    {
        // The list must have at least ten entries or the indexer throws; the lock test runs before
        // the claim count.
        if (productModelList[SHOW_ADVENTUREN_GUIDE_POSITION].Locked || Singleton<UserDataManager>.Instance.GetClaimTimes() == 0)
        {
            return;
        }

        if(adVentureController.GetLevel2State() == AdVentureController.AdventureStatus.canBuy && !GameUIUtils.HasPopupWindow())
        {
            Singleton<GuideManager>.Instance.ShowGuideView((int)GuideID.AdventureAfricaGuide);
        }
    }
}
