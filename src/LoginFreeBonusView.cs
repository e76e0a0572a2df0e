/*
 * Decides whether the free bonus button in the table view is shown, using a single-bonus or a
 * multiple-bonus rule chosen by a switch. Both rules need a rewarded ad to be ready. The single
 * rule adds a minimum interval since the last bonus, an unlocked product 7 and a money check, and
 * that check may open the free bonus window itself instead of showing the button. Nothing changes
 * inside the event level.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
public class LoginFreeBonusView
{
    Dictionary<string, GameObject> allObjects;
    GameObject freeBonusButton;
    LoginTableView _TableView;

    private long minTimeInterval;

    public LoginFreeBonusView(Dictionary<string, GameObject> allObjects)
    {
        this.allObjects = allObjects;
        InitView();
    }

    private void InitView()
    {
        _TableView = allObjects["UI_table"].GetComponent<LoginTableView>();
        UIEventListener.Get(_TableView.FreeBonusBtn).onClick = ClickShowFreeBonus;
    }

    public void CheckFreeBonus()
    {
        if (LevelManager.Instance.IsLevelEvent())
        {
            return;
        }

        LoginProxy loginProxy = Facade.Instance.RetrieveProxy("LoginProxy") as LoginProxy;
        if (Singleton<SwitchersManager>.Instance.ShouldShowSingleFreeBonus == true)
        {
            CheckFreeSingelBonusState(loginProxy.UserProductList, loginProxy.BuyRate);
        }
        else
        {
            CheckMutipleBonusState(loginProxy.UserProductList, loginProxy.BuyRate);
        }
    }

    private void CheckMutipleBonusState(List<UserProductModel> productModelList, int buyRate)
	{
        FreeBonusProxy freeBonusProxy = Facade.Instance.RetrieveProxy("FreeBonusProxy") as FreeBonusProxy;
        if (!Singleton<RewardAdsManager>.Instance.IsCanShow())
        {
            ChangeFreeBonusState(false);
			return;
        }

		if (freeBonusProxy.ShouldShowFreeBonus(productModelList, buyRate))
		{
			ChangeFreeBonusState(true);
		}
        else
        {
            ChangeFreeBonusState(false);
        }
	}

    private void CheckFreeSingelBonusState(List<UserProductModel> productModelList, int buyRate)
    {
        FreeBonusProxy freeBonusProxy = Facade.Instance.RetrieveProxy("FreeBonusProxy") as FreeBonusProxy;
        // Outside the reward period the button state is left as it was.
        if(!freeBonusProxy.IsInRewardsTimes)
        {
            return;
        }

        minTimeInterval = freeBonusProxy.SingelLongTimeInterval();
        if (!Singleton<RewardAdsManager>.Instance.IsCanShow())
        {
            ChangeFreeBonusState(false);
            return;
        }
        // Seconds since the last free bonus; the button stays hidden until this exceeds the
        // proxy's interval.
        long freeBonusTimeInterval = TimeUtils.GetCurrentUTSeconds() - Singleton<UserDataManager>.Instance.GetFreeBonusTime();
        if (freeBonusTimeInterval <= minTimeInterval)
        {
            ChangeFreeBonusState(false);
            return;
        }

        // Requires at least eight products in the list, otherwise the indexer throws.
        if (productModelList[7].Locked)
        {
            ChangeFreeBonusState(false);
            return;
        }

        // When the panel check opens the window the button is hidden; otherwise it is shown.
        if(CheckShowFreeBonusPanel(productModelList, buyRate))
        {
            ChangeFreeBonusState(false);
        }
        else
        {
            ChangeFreeBonusState(true);    
        } 
    }

    private void ChangeFreeBonusState(bool isActive)
    {
        _TableView.ChangeButtonState(LoginTableView.IconName.FreeBonus, isActive);
    }

    private bool CheckShowFreeBonusPanel(List<UserProductModel> productModelList, int buyRate)
    {
        BigNumber userMoney = Singleton<UserDataManager>.Instance.GetUserMoney();

        // Starts at 1, so it ends one above the number of affordable unlocked products; e.g. two
        // affordable products give 3, which still counts as few.
        int affordCount = 1;
        int inexpensiveProducNum = 0;

        foreach(UserProductModel productModel in productModelList)
        {
            BigNumber upgradePrice = productModel.CostMoney;
            // Counts only unlocked products whose cost the user's money exceeds.
            if(userMoney.isBiggerThan(upgradePrice) && !productModel.Locked)
            {
                affordCount++;

                // With a negative buy rate, affordable products whose cost Tmp is under 10 are
                // also counted.
                if (buyRate < 0 && upgradePrice.Tmp < 10)
                {
                    inexpensiveProducNum++;
                }
            }
        }

        // Opens the window when two or fewer products are affordable, or when at least five cheap
        // ones are.
        if (affordCount <= 3)
        {
            ShowFreeBonusWithMoney();
            return true;
        }
        else
        {
            if(inexpensiveProducNum >= 5)
            {
                ShowFreeBonusWithMoney();
                return true;
            }   
        }
		
        return false;
	}

    private void ShowFreeBonusWithMoney()
    {
        // Skipped if another popup is open, though the caller still hides the button.
        if (!GameUIUtils.HasPopupWindow())
        {
            GameUIUtils.OnShowWindow(WindowID.WindowID_FreeBonus);
        }   
    }

    private void ClickShowFreeBonus(GameObject obj)
    {
        Singleton<SoundManager>.Instance.playButtonClip();
        // Button clicks set the bonus type to Random before the window opens.
        FreeBonusMediator.bonusType = FreeBonusConst.BonusType.Random;
        if (!GameUIUtils.IsShowWindow(WindowID.WindowID_FreeBonus))
        {
            GameUIUtils.OnShowWindow(WindowID.WindowID_FreeBonus);
        } 
    }

    public void HideFreeBonusBtn()
    {
        ChangeFreeBonusState(false);
    }
}
