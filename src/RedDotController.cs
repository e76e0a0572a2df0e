/*
 * Answers whether the menu, manager or upgrade views should show a red "new" dot. It reads the
 * manager and upgrade proxies from the PureMVC facade. Each check stops at the first qualifying
 * item.
 */
using System;
using System.Collections.Generic;
using PureMVC.Patterns;

public class RedDotController
{




	public RedDotController()
    {

    }
		
	/// <summary>
	/// Reading ManagerViewList rebuilds the proxy's list. A manager counts as new only when it is
	/// affordable, its business is unlocked and its ID has not been watched.
	/// </summary>
	public bool IsManagerHadNew(){
		bool havaNew = false;

		ManagerProxy managerProxy = Facade.Instance.RetrieveProxy (ManagerProxy.NAME) as ManagerProxy;

		List<int> managerHasWatchedIdList = managerProxy.ManagerHasWatchedIdList;

		List<ManagerViewModel> allManagerModelList = managerProxy.ManagerViewList;


        foreach (ManagerViewModel model in allManagerModelList)
        {
            if (!model.IsAfford||!model.IsPropertyUnlocked)
            {
                continue;
            }

			if (!managerHasWatchedIdList.Contains (model.ID)) {
                havaNew = true;
                break;
			}

		}
		return havaNew;

	}

	/// <summary>
	/// An upgrade counts as new when it is unlocked and its ID is not in the watched list.
	/// </summary>
	public bool IsUpgradeHadNew(){
		bool havaNew = false;

		UpgradeProxy upgradeProxy = Facade.Instance.RetrieveProxy ("UpgradeProxy") as UpgradeProxy;

		List<UpgradeViewModel> upgradeViewModelList = upgradeProxy.GetShowUpgradeViewList ();

		List<int> upgradeHasWatchedIdList = upgradeProxy.UpgradeHasWatchedIds;

		foreach (UpgradeViewModel model in upgradeViewModelList) {
			if (upgradeHasWatchedIdList.Contains (model.id) || model.islocked) {
				continue;
			}else{
				havaNew = true;
				break;

			}
		}
		return havaNew;

	}
		


	/// <summary>
	/// This applies the same rule as IsUpgradeHadNew, using the angel upgrades and their watched
	/// IDs.
	/// </summary>
	public bool IsUpgradeAngelHadNew(){
		bool havaNew = false;

		UpgradeProxy upgradeProxy = Facade.Instance.RetrieveProxy ("UpgradeProxy") as UpgradeProxy;

		List<UpgradeAngelViewModel> upgradeAngelViewModelList = upgradeProxy.GetShowUpgradeAngelViewList ();

		List<int> upgradeAngelHasWatchedIdList = upgradeProxy.UpgradeAngelHasWatchedIds;

		foreach (UpgradeAngelViewModel model in upgradeAngelViewModelList) {

			if (upgradeAngelHasWatchedIdList.Contains (model.id)||model.islocked) {
				continue;
			}else{
				havaNew = true;
				break;
			}
		}
		return havaNew;
	}


		

    /// <summary>
    /// This returns false when nothing is claimed. Otherwise the per fields are compared first, and
    /// equal per values compare number against half the unclaimed number. For example, with per 1
    /// on both sides, claimed 10 and unclaimed 25, 12.5 &gt; 10 gives true.
    /// </summary>
    public bool IsAngelDouble(BigNumber unCliamedAngel)
    {
        BigNumber claimedAngle = Singleton<UserDataManager>.Instance.GetClaimedAngleNum();
        if (claimedAngle.number == 0 && claimedAngle.per == 0)
        {
            return false;
        }
        bool isDouble = false;
        if (unCliamedAngel.per < claimedAngle.per)
        {
            return false;
        }
        else if (unCliamedAngel.per > claimedAngle.per){
            isDouble = true;
        }else if(unCliamedAngel.number / 2.0 > claimedAngle.number){
            isDouble = true;
        }
        return isDouble;
    }

	/// <summary>
	/// The checks short-circuit in order, so later proxies are not queried once an earlier check
	/// finds something new.
	/// </summary>
	public bool IsMenuShowRedDot(){
		return IsManagerHadNew () || IsUpgradeHadNew () || IsUpgradeAngelHadNew ();

	}

}
