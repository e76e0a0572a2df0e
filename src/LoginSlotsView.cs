/*
 * Decides whether the daily-bonus (slots) button on the login table is shown, and opens the slots
 * window when it is clicked. The constructor looks up the LoginTableView on "UI_table" and wires
 * the button, so that key must be in the dictionary before construction. CheckSlotsState runs a
 * chain of early-return checks on the level, the remote config, the switchers and the stored slots
 * state, and each one ends in a single DailyBonusButtonState call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LoginSlotsView
{
    Dictionary<string, GameObject> allObjects;
    LoginTableView _TableView;
    UIPanel _Panel;

    public LoginSlotsView(Dictionary<string, GameObject> allObjects)
    {
        this.allObjects = allObjects;
        InitView();
    }

    void InitView()
    {
        _TableView = allObjects["UI_table"].GetComponent<LoginTableView>();
        UIEventListener.Get(_TableView.DailyBonusBtn).onClick = ShowDaily;
    }

    public void CheckSlotsState(List<UserProductModel> productModelList)
    {
        // Event levels leave the button exactly as it is: no state change and no guide.
        if (LevelManager.Instance.IsLevelEvent()) return;
        SlotsStateModel slotsState = UserDataManager.Instance.GetSlotsState();

        // This remote-config flag overrides every later check, so the button shows even if the
        // turntable switch is off or the slots were already opened today.
        if (UserDataManager.Instance.mRemoteConfig != null &&
            UserDataManager.Instance.mRemoteConfig.switchers != null &&
            UserDataManager.Instance.mRemoteConfig.switchers.isLady_user)
        {
            DailyBonusButtonState(true);
            return;
        }

        // The button is hidden when the turntable switch is off or when openSlotsInDay equals
        // today's day of year.
        if (!SwitchersManager.Instance.ShouldShowTurntable || slotsState.openSlotsInDay == DateTime.Now.DayOfYear)
        {
            DailyBonusButtonState(false);
            return;
        }
        //首次buy 時
        if (UserDataManager.Instance.GetClaimTimes() == 0)
        {
            // Before any claim, productModelList must have at least 8 entries; if item 6 or 7 is
            // locked, the button stays hidden.
            if (productModelList[6].Locked || productModelList[7].Locked)
            {
                DailyBonusButtonState(false);
                return;
            }
        }
        //非首次
        if (slotsState.signInYear ==DateTime.Now.Year && slotsState.signInDay == DateTime.Now.DayOfYear)
        {
            if (slotsState.isGoldUsed || !SwitchersManager.Instance.ShouldShowGoldTurntable || !slotsState.isFirstSignIn)
            {
                DailyBonusButtonState(false);
                return;
            }
        }
        //以上情況開啟
        DailyBonusButtonState(true);
    }

    /// <summary>
    /// Showing the button also asks GuideManager for the slots guide; hiding it does not.
    /// </summary>
    void DailyBonusButtonState(bool isActive)
    {
        _TableView.ChangeButtonState(LoginTableView.IconName.DailyBonus,isActive);
        if (isActive)
        {
            GuideManager.Instance.ShowGuideView((int)GuideID.SlotsGuide);
        }
    }

    /// <summary>
    /// 显示转盘
    /// </summary>
    public void ShowDaily(GameObject obj)
    {
        SoundManager.Instance.playButtonClip();
        // If the slots guide has not been shown yet but the buy-more guide has, the slots guide is
        // removed before the window opens.
        if (!GuideManager.Instance.ShowedGuideList.Contains((int)GuideID.SlotsGuide) &&
        GuideManager.Instance.ShowedGuideList.Contains((int)GuideID.BuyMoreGuide))
        {
            GuideManager.Instance.RemoveGuide(GuideID.SlotsGuide);
        }
        GameUIUtils.OnShowWindow(WindowID.WindowID_Slots);
    }
}
