/*
 * Shows the speed-up button on the login table with its remaining-time label, and opens the
 * speed-up window on click. The constructor needs the "UI_table" and "Time_label" keys.
 * CheckSpeedUpState can only turn the button on; nothing here hides it again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LoginSpeedUpView
{
    public LoginSpeedUpView(Dictionary<string, GameObject> allObjects)
    {
        this.allObjects = allObjects;
        InitView();
    }

    private Dictionary<string, GameObject> allObjects;
    private UILabel _AdsTimeLabel;
    LoginTableView _TableView;

    void InitView()
    {
        _TableView = allObjects["UI_table"].GetComponent<LoginTableView>();
        UIEventListener.Get(_TableView.SpeedUpBtn).onClick = ShowSpeedUpView;
        _AdsTimeLabel = allObjects["Time_label"].GetComponent<UILabel>();
    }

    void ShowSpeedUpView(GameObject obj)
    {
        SoundManager.Instance.playButtonClip();
        GameUIUtils.OnShowWindow(WindowID.WindowID_SpeedUp);
    }

    public void CheckSpeedUpState()
    {
        // With the switch off, the button and label are left untouched.
        if (!SwitchersManager.Instance.ShouldShowSpeedUP)
        {
            return;
        }

        // On level 1 the button waits until the speed-up guide has been shown.
        if (LevelManager.Instance.IsLevel_1() && !GuideManager.Instance.ShowedGuideList.Contains((int)GuideID.SpeedUpGuide))
        {
            return;
        }
        _TableView.ChangeButtonState(LoginTableView.IconName.SpeedUp, true);

        UpdateSpeedAdsTime();
    }

    /// <summary>
    /// 更新3小时看广告获取time time
    /// </summary>
    private void UpdateSpeedAdsTime()
    {
        float leftTime = UserDataManager.Instance.SpeedUpModel.LeftTime;
        // A value of exactly zero hides the countdown; any other value is shown through
        // TimeUtils.GetTimeFormat.
        if (leftTime == 0f)
        {
            _AdsTimeLabel.gameObject.SetActive(false);
            return;
        }

        _AdsTimeLabel.gameObject.SetActive(true);
        _AdsTimeLabel.text = TimeUtils.GetTimeFormat(leftTime);
    }
}
