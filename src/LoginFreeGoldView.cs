/*
 * Shows a free gold button for at most 60 seconds when the record, install age, ad availability
 * and session time allow it, then hides it again. CheckFreeGoldShouldShow is polled, and Init must
 * run first to set the session start and bind the click.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LoginFreeGoldView
{
    const int ONE_DAY = 24 * 60 * 60;
    const int SIX_HOURS = 6 * 3600;
    const float START_CHECK_TIME = 180;
    const float TOTAL_SHOW_TIME = 60;

    Dictionary<string, GameObject> allObjects;
    GameObject _FreeGoldBtn;
    private float startShowTime;
    private bool isBtnShow;
    private float userGameTime;

    public LoginFreeGoldView(Dictionary<string, GameObject> allObjects)
    {
        this.allObjects = allObjects;
    }

    public void Init()
    {
        startShowTime = 0;
        isBtnShow = false;
        // Time.time at Init marks the session start for the 180-second delay.
        userGameTime = Time.time;

        InitView();
    }

    private void InitView()
    {
        _FreeGoldBtn = allObjects["FreeGoldButton"];
        UIEventListener.Get(_FreeGoldBtn).onClick = OnClikFreeGold;
    }

    private void OnClikFreeGold(GameObject go)
    {
        Singleton<SoundManager>.Instance.playButtonClip();
        GameUIUtils.OnShowWindow(WindowID.WindowID_FreeGold);
        _FreeGoldBtn.SetActive(false);
    }

    public void CheckFreeGoldShouldShow()
    {
        if(!Singleton<SwitchersManager>.Instance.ShouldShowFreeGold)
        {
            return;
        }

        if(isBtnShow)
        {
            // While the button is shown, each check only tests whether 60 seconds have passed.
            if(Time.time - startShowTime > TOTAL_SHOW_TIME)
            {
                isBtnShow = false;
                startShowTime = 0;
                _FreeGoldBtn.SetActive(false);
            }

            return;
        }

        FreeGoldRecordModel recordModel = Singleton<UserDataManager>.Instance.GetFreeGoldRecord();
        // Any one of these blocks showing: no uses left, last show within six hours, install
        // within one day, no ad ready, or under 180 seconds since Init.
        if (!recordModel.IsLeftTimes() ||
            TimeUtils.GetCurrentUTSeconds() - recordModel.Time <= SIX_HOURS ||
            TimeUtils.GetCurrentUTSeconds() - Singleton<UserDataManager>.Instance.getFirstInstallTime() <= ONE_DAY ||
            !Singleton<RewardAdsManager>.Instance.IsCanShow() ||
            Time.time - userGameTime < START_CHECK_TIME)
        {
            return;
        }

        ShowFreeGoldButton(recordModel);
    }

    private void ShowFreeGoldButton(FreeGoldRecordModel recordModel)
    {
        // The record is stamped when the button appears, not when it is clicked, so the six-hour
        // wait starts at display.
        recordModel.DayOfYear = DateTime.Now.DayOfYear;
        recordModel.Time = TimeUtils.GetCurrentUTSeconds();
        Singleton<UserDataManager>.Instance.UpdateFreeGoldRecord(recordModel);

        _FreeGoldBtn.SetActive(true);
        isBtnShow = true;
        startShowTime = Time.time;
    }
}
