/*
 * Controls the daily offer button in the table view and its countdown to midnight. The button
 * starts hidden; CheckDailyBuy shows it whenever the remote config switch isLady_user is set, and
 * otherwise follows the daily buy proxy. A click opens a test offer window for those users, or the
 * daily buy window if it is not already shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;

public class LoginDailyBuyView
{
    Dictionary<string, GameObject> allObjects = new Dictionary<string, GameObject>();
    GameObject mDailyBuyButton;
    UILabel countDownLabel;
    LoginTableView _TableView;

    public LoginDailyBuyView(Dictionary<string, GameObject> allObjects)
    {
        _TableView = allObjects["UI_table"].GetComponent<LoginTableView>();
        countDownLabel = allObjects["count_down_label"].GetComponent<UILabel>();
        InitViews();
        // Collects the button's children into this instance's own map, which is separate from the
        // map passed in.
        GameUIUtils.CollectAllGameObject(this.allObjects, _TableView.DailyBuyBtn);
    }

    private void InitViews()
    {
        UIEventListener.Get(_TableView.DailyBuyBtn).onClick = ShowDailyBuy;
        HideDailyBuyButton();
    }

    public void CheckDailyBuy(List<UserProductModel> productModelList)
    {
        DailyBuyProxy proxy = Facade.Instance.RetrieveProxy("DailyBuyProxy") as DailyBuyProxy;

        // Each null check guards the chain, so a missing config or switchers object falls through
        // to the proxy check.
        if(Singleton<UserDataManager>.Instance.mRemoteConfig != null && Singleton<UserDataManager>.Instance.mRemoteConfig.switchers != null && Singleton<UserDataManager>.Instance.mRemoteConfig.switchers.isLady_user)
        {
            ShowDailyBuyButton();
            return;
        }

        if (proxy.CheckDailyBuy())
        {
            ShowDailyBuyButton();
        }
        else
        {
            HideDailyBuyButton();
        }
    }

    void ShowDailyBuy(GameObject gameObject)
    {
        Singleton<SoundManager>.Instance.playButtonClip();

        if(Singleton<UserDataManager>.Instance.mRemoteConfig != null && Singleton<UserDataManager>.Instance.mRemoteConfig.switchers != null && Singleton<UserDataManager>.Instance.mRemoteConfig.switchers.isLady_user)
        {
            GameUIUtils.OnShowWindow(WindowID.WindowID_TestDailyOffer);
            return;
        }

        if (!GameUIUtils.IsShowWindow(WindowID.WindowID_Daily_Buy))
        {
            GameUIUtils.OnShowWindow(WindowID.WindowID_Daily_Buy);
        }
    }

    public void HideDailyBuyButton()
    {
        _TableView.ChangeButtonState(LoginTableView.IconName.DailyBuy, false);
    }

    public void ShowDailyBuyButton()
    {
        _TableView.ChangeButtonState(LoginTableView.IconName.DailyBuy, true);
        countDownLabel.gameObject.SetActive(true);
        // Time left until local midnight, e.g. at 21:30:15 the label reads "02:29:45"; it is
        // refreshed only when the button is shown.
        TimeSpan todayTime = DateTime.Today.AddDays(1) - DateTime.Now;
        countDownLabel.text = string.Format("{0:D2}:{1:D2}:{2:D2}", todayTime.Hours, todayTime.Minutes, todayTime.Seconds);
    }
}
