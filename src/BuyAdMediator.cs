/*
 * Shows a yes/no dialog for buying the next ad profit tier with diamonds. The tier is read once
 * when the dialog is registered, and the text shows its cost and added rate. Yes buys the tier
 * when the balance allows, or opens the diamond shop; either way the dialog closes. No closes it
 * with a click sound.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuyAdMediator : WindowMediator
{
    public const string NAME = "BuyAdMediator";

    private GameObject _MonoView;
    private Dictionary<string, GameObject> allObjects;

    private BuyController.AdBonusViewModel adBonusViewModel;

    public BuyAdMediator() : base(BuyAdMediator.NAME)
    {
    }

    public override void OnRegister()
    {
        WindowBridgeView windowBridgeView = ShowCommonWindow(WindowID.WindowID_BuyAd, "BuyAdPanel");
        _MonoView = windowBridgeView.gameObject;
        ViewComponent = _MonoView;
        allObjects = GameUIUtils.CollectAllGameObjects(_MonoView);
        initData();
        BindControl();
        InitControl();
        InitViews();
    }

    private void initData()
    {
        adBonusViewModel = Singleton<BuyController>.Instance.getAdBonusViewModel();
    }

    private void BindControl()
    {
    }

    private void InitViews()
    {
        UILabel title = allObjects["Top_label"].GetComponent<UILabel>();
        // NGUI colour tags wrap the diamond cost and the tier's added rate, and each [-] ends the
        // last colour.
        title.text = string.Format("[6e2a00FF]Are you sure to spend [2F6300FF]{0}[-] [-]& [6e2a00FF]to [2F6300FF]permanently [-]add [2F6300FF]x{1}[-] to your ad profit bonus?[-]", adBonusViewModel.diamond.ToString(), adBonusViewModel.currentRate.ToString());
    }

    private void InitControl()
    {
        GameObject no_button = allObjects["No_button"];
        UIEventListener.Get(no_button).onClick = ClickCloseWindows;
        GameObject yes_button = allObjects["Yes_button"];
        UIEventListener.Get(yes_button).onClick = BuyAdWithDiamond;
    }

    private void ClickCloseWindows(GameObject obj)
    {
        Singleton<SoundManager>.Instance.playButtonClip();
        closeWindow();
    }


    private void closeWindow()
    {
        GameUIUtils.OnCloseWindow(WindowID.WindowID_BuyAd);
    }


    private void BuyAdWithDiamond(GameObject obj)
    {
        // Same purchase steps as AdWatchMediator.BuyAdBoost: record the tier, save the rate, spend
        // the diamonds, and log.
        if (Singleton<UserDataManager>.Instance.GetUserDiamond() >= adBonusViewModel.diamond && Singleton<UserDataManager>.Instance.VerifyDiamond())
        {
            Singleton<SoundManager>.Instance.playShopClip();
            Singleton<BuyController>.Instance.saveAdBonus(adBonusViewModel);
            Singleton<BuyController>.Instance.saveAdRate(adBonusViewModel);
            Singleton<UserDataManager>.Instance.MinusUserDiamond("buy_ad_boost", adBonusViewModel.diamond);
            Singleton<EventLogger>.Instance.LogEventTotal("add_video_boost", "action", "buy boost successful");
            Singleton<EventLogger>.Instance.LogEventTotal("add_video_boost", "action", "buy boost times : " + adBonusViewModel.currentId);
        }
        else
        {
            Singleton<SoundManager>.Instance.playButtonClip();
            ShopUtil.ShowShopMediator(ShopConst.ShopOpenSource.Diamond, true);
        }
        // Runs after both branches, so the dialog closes whether the purchase went through or the
        // shop was opened.
        closeWindow();
    }
}
