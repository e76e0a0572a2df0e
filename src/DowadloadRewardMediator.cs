/*
 * Shows a window offering diamonds for watching an ad, with the amount from
 * DownloadRewardManager.RewardModel. OK logs a click and, if an ad is ready, asks
 * DownloadRewardManager to show it. Both OK and back then close through CloseWindows. CloseWindows
 * hides the free bonus button and stores the current time as the free bonus time.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using UnityEngine;

public class DowadloadRewardMediator : WindowMediator
{
    public const string NAME = "DowadloadRewardMediator";

    private GameObject _MonoView;
    private Dictionary<string, GameObject> allObjects;

    GameObject okButton;
    public static FreeBonusConst.BonusType bonusType = FreeBonusConst.BonusType.Random;
    FreeBonusModel currentBonusModel = null;
    private BigNumber instantCash = new BigNumber();

    public DowadloadRewardMediator() : base(DowadloadRewardMediator.NAME)
    {
    }

    public override void OnRegister()
    {
        WindowBridgeView windowBridgeView = ShowCommonWindow(WindowID.WindowID_DownloadReward, "downloadPanel");
        _MonoView = windowBridgeView.gameObject;
        ViewComponent = _MonoView;
        allObjects = GameUIUtils.CollectAllGameObjects(_MonoView);
        InitControl();
        Singleton<EventLogger>.Instance.LogEventTotal("free_diamond", "action", "display");
    }


    private void InitControl()
    {
        okButton = allObjects["ok_button"];
        UIEventListener.Get(okButton).onClick = ClickAdWatch;
        GameObject back = allObjects["back"];
        UIEventListener.Get(back).onClick = ClickCloseWindows;
        GameObject bonusNumber = allObjects["bonus_number"];
        // The amount shown is the reward model's diamond value.
        bonusNumber.GetComponent<UILabel>().text = Singleton<DownloadRewardManager>.Instance.RewardModel.diamond.ToString();
    }

    void ClickAdWatch(GameObject obj)
    {
        Singleton<SoundManager>.Instance.playButtonClip();
        Singleton<EventLogger>.Instance.LogEventTotal("free_diamond", "action", "click");
        if (Singleton<RewardAdsManager>.Instance.IsCanShow())
        {
            Singleton<DownloadRewardManager>.Instance.ShowAD();
        }
        // Closes even when no ad was ready, so the offer goes away without a reward.
        CloseWindows();
    }

    void CloseWindows()
    {
        Facade.Instance.SendNotification(NotifyConst.CMD_HIDE_FREEBONUS_BTN);
        // Stores TimeUtils.GetCurrentUTSeconds() as the free bonus time on every close, including
        // a plain back press.
        Singleton<UserDataManager>.Instance.SaveFreeBonusTime(TimeUtils.GetCurrentUTSeconds());
        GameUIUtils.OnCloseWindow(WindowID.WindowID_DownloadReward);
    }

    private void ClickCloseWindows(GameObject obj)
    {
        Singleton<SoundManager>.Instance.playButtonClip();
        CloseWindows();
    }

}
