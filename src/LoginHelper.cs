using System;

using UnityEngine;
using U2;
using PureMVC.Interfaces;

#if UNITY_ANDROID
public class LoginHelper
{
    private LoginProxy loginProxy;
    private int CHANG_BUY_RATE_NUM = 50;

    public LoginHelper()
    {
        loginProxy = PureMVC.Patterns.Facade.Instance.RetrieveProxy("LoginProxy") as LoginProxy;
    }

    public void AddUserMoney(BigNumber money)
    {
        Singleton<UserDataManager>.Instance.AddUserMoney(money);
        PureMVC.Patterns.Facade.Instance.SendNotification(NotifyConst.CMD_MONEY_CHANGED);
    }

    public void MinusUserMoney(BigNumber money)
    {
        Singleton<UserDataManager>.Instance.MinusUserMoney(money);
        PureMVC.Patterns.Facade.Instance.SendNotification(NotifyConst.CMD_MONEY_CHANGED);
    }

    public void CheckGuide(int index, UserProductModel currentProductModel)
    {      
        if (index == 0 && currentProductModel.Number >= CHANG_BUY_RATE_NUM)
        {
            Singleton<GuideManager>.Instance.ShowGuideView((int)GuideID.ChangeBuyRate);
        }

        if (index == GameConsts.typeNumberForRateUsAppear && currentProductModel.Number > GameConsts.boughtNumberForRateUsAppear)
        {
            ShowRateUsWindow();
        }
    }

    public void CheckFakeRank(int index)
    {
        if(!LevelManager.Instance.IsLevel_1())
        {
            return;
        }

        if (index > GameConsts.typeNumberForAchievementUnlock && Singleton<NativeDataManager>.Instance.AchievementUnlockIndex < index)
        {
            Singleton<NativeDataManager>.Instance.AchievementUnlockIndex = index;
            GameUIUtils.OnShowWindow(WindowID.WindowID_AchieveUnlocks);
            PureMVC.Patterns.Facade.Instance.SendNotification(NotifyConst.CMD_POST_ACHIEVE_UNLOCKS,index);
        }
    }

    private void ShowRateUsWindow()
    {
        if (Singleton<UserDataManager>.Instance.GetUserQuitRateUsTime() == 0 && !Singleton<UserDataManager>.Instance.GetIsUserRateUs()
            && !GameUIUtils.IsShowWindow(WindowID.WindowID_RateUs))
        {
            GameUIUtils.OnShowWindow(WindowID.WindowID_RateUs);
        }
    }

    public void UnlockItemLogEvent(int index)
    {      
        UserProductModel model = loginProxy.UserProductList[index];

        Singleton<EventLogger>.Instance.unlockItem(model.ID.ToString());

        if(Singleton<UserDataManager>.Instance.GetClaimTimes() == 0)
        {
            Singleton<EventLogger>.Instance.finishLevel(model.name);
            Singleton<EventLogger>.Instance.LogEventByMap("unlock_business_maps", "bussiness", model.ID.ToString());
        }

        if (index + 1 < loginProxy.UserProductList.Count)
        {
            if (Singleton<UserDataManager>.Instance.GetClaimTimes() == 0)
            {
                Singleton<EventLogger>.Instance.startLevel(loginProxy.UserProductList[index + 1].name);
                if (index == 1)
                {
                    AppsFlyerLogger.trackEvent("unlock_business_2", "action", "1");
                    FacebookLogger.LogCompletedTutorialEvent("unlock_business_2", true);
                }
            }
        }
        else
        {
            if (Singleton<UserDataManager>.Instance.GetClaimTimes() == 0)
            {
                Singleton<EventLogger>.Instance.startLevel("all_25_2_0_0");
                Singleton<EventLogger>.Instance.LogFirstEventByTime("timeto_unlock_allus", false);
                AppsFlyerLogger.trackEvent("unlock_business_10", "action", "1");
            }
        }
    }

    public void ProductEventLog()
    {
        string productLogTime = Singleton<NativeDataManager>.Instance.LastLogProductTime;
        long firstTime = Singleton<UserDataManager>.Instance.getFirstInstallTime();
        long currentTime;
        bool isFirst = false;

        if (!string.IsNullOrEmpty(productLogTime))
        {
            currentTime = ConvertUtil.Str2Long(productLogTime);
        }
        else
        {
            isFirst = true;
            currentTime = TimeUtils.GetCurrentUTSeconds();
        }

        if (!isFirst)
        {
            if (DateTime.UtcNow.Subtract(TimeUtils.ConvertUTCSecondToDateTime(currentTime)).Days == 0)
            {
                return;
            }
            currentTime = TimeUtils.GetCurrentUTSeconds();
        }

        int productNum = 0;
        int levelIndex = LevelManager.Instance.GetCurrentLevel();
        
        foreach (UserProductModel model in loginProxy.UserProductList)
        {
            if (levelIndex == LevelManager.LevelId.level_1)
            {
                if (model.ID == 2)
                {
                    productNum = (int)Math.Floor(model.Number / 200f);
                }
            }
            else if (levelIndex == LevelManager.LevelId.level_2)
            {
                if (model.ID == 9)
                {
                    productNum = (int)Math.Floor(model.Number / 200f);
                }
            }
            else if (levelIndex == LevelManager.LevelId.level_3)
            {
                if (model.ID == 3)
                {
                    productNum = (int)Math.Floor(model.Number / 200f);
                }
            }
        }

        Singleton<NativeDataManager>.Instance.LastLogProductTime = currentTime.ToString();
        int days = TimeUtils.ConvertUTCSecondToDateTime(currentTime).Subtract(TimeUtils.ConvertUTCSecondToDateTime(firstTime)).Days;
        Singleton<EventLogger>.Instance.LogEventByMap("money_progress", "result", days + "_" + Singleton<UserDataManager>.Instance.GetUserMoney().per);
        Singleton<EventLogger>.Instance.LogEventByMap("industry_progress", "result", days + "_" + productNum);
    }
}
#endif
