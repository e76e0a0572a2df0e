/*
 * Drives the daily-offer purchase window. On registration it opens the window and asks
 * DailyBuyProxy for the offer to show. It stamps that offer's activation time, converts it to a
 * view model, wires the close and buy buttons, and renders it with DailyBuyUILoader3. Later
 * CMD_AUTO_FRESH notifications refresh the countdown. A buy goes through PlatfromHelper. A
 * successful callback for the same product applies the rewards, marks the offer bought and closes
 * the window. Closing plays any props animation and switches the proxy back to its Normal type.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;
using System.Collections;
using System;

public class DailyBuyMediator : WindowMediator
{
    private const string NAME = "DailyBuyMediator";

    /// <summary>
    /// Compared with the purchased product on success to set IsBuy19_99DailyOffer, which the
    /// proxy's GetNextID reads to choose its cycling order.
    /// </summary>
    private const string ANDROID_PRODUCT_ID = "com.obvabex.tbc.dailydeal04";
    private const string IOS_PRODUCT_ID = "com.superbigcapitalis.tbc.limitedoffer2";

    private GameObject _MonoView;

    private Dictionary<string, GameObject> allObjects;
    private DailyBuyViewModel dailyBuyViewModel;
    private BuyPropsHelper buyPropsHelper;

    private BaseDailyBuyUI dailyBuyUILoader;

    private DailyBuyProxy dailyBuyProxy;

    private DailyBuyModel dailyOffer;

    public DailyBuyMediator()
        : base(DailyBuyMediator.NAME)
    {

    }

    public override void OnRegister()
    {
        WindowBridgeView winBridgeView = ShowCommonWindow(WindowID.WindowID_Daily_Buy, "Daily_Buy");
        _MonoView = winBridgeView.gameObject;
        ViewComponent = _MonoView;

        allObjects = GameUIUtils.CollectAllGameObjects(_MonoView);

        // InitData must run before LoadData, which reads dailyBuyViewModel.
        InitData();
        BindControl();
        dailyBuyUILoader = new DailyBuyUILoader3(allObjects);
        dailyBuyUILoader.LoadData(dailyBuyViewModel);

        // The value carries the price string; a price of "4.99" logs "display_4.99".
        Singleton<EventLogger>.Instance.LogEventTotal("display_special_deal", "action", "display_" + dailyBuyViewModel.price);
    }

    public override IEnumerable<string> ListNotificationInterests
    {
        get
        {
            List<string> MsgList = new List<string>() { 
                NotifyConst.CMD_AUTO_FRESH,
            };

            return MsgList;
        }
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case NotifyConst.CMD_AUTO_FRESH:
                // The refresh is skipped until OnRegister has created the loader.
                if (dailyBuyUILoader != null)
                {
                    dailyBuyUILoader.RefreshTimeUI();
                }
                break;
            default:
                break;
        }
    }

    private void InitData()
    {
        dailyBuyProxy = Facade.Instance.RetrieveProxy(DailyBuyProxy.NAME) as DailyBuyProxy;
        dailyOffer = dailyBuyProxy.GetDailyOffer();
        // The activation stamp is saved only when the proxy is in Normal mode. In NotEnoughDiamond
        // or NoAction mode, the DailyOffer setter returns without saving or replacing the proxy's
        // offer.
        dailyOffer.activeTime = TimeUtils.GetCurrentUTSeconds();
        dailyBuyProxy.DailyOffer = dailyOffer;

        dailyBuyViewModel = DailyBuyViewModel.Convert(dailyOffer);
        // CloseWindows checks this helper's WearPropsList to decide whether to show the props
        // animation.
        buyPropsHelper = new BuyPropsHelper();
    }

    private void BindControl()
    {
        GameObject closeButton = allObjects["Backwards_Button"];
        UIEventListener.Get(closeButton).onClick = CloseWindows;

        GameObject buyButton = allObjects["buy_package_button"];
        UIEventListener.Get(buyButton).onClick = ClickBuy;
    }

    private void CloseWindows(GameObject obj)
    {
        Singleton<SoundManager>.Instance.playButtonClip();

        GameUIUtils.OnCloseWindow(WindowID.WindowID_Daily_Buy);

        // When there are props to show, the animation window is opened if not already visible,
        // then sent the list.
        if (buyPropsHelper.WearPropsList.Count > 0)
        {
            if (!GameUIUtils.IsShowWindow(WindowID.WindowID_PropsAnim))
            {
                GameUIUtils.OnShowWindow(WindowID.WindowID_PropsAnim);
            }
            Facade.Instance.SendNotification(NotifyConst.CMD_SHOW_PROPS_ANINAMTION, buyPropsHelper.WearPropsList);
        }

        // Runs on every close, so the next GetDailyOffer returns the stored offer instead of a
        // stepped-ahead NotEnoughDiamond or NoAction pick.
        dailyBuyProxy.ChangeCurrentTypeToNormal();
    }

    private void ClickBuy(GameObject obj)
    {
        if (dailyBuyViewModel != null)
        {
            Singleton<EventLogger>.Instance.LogEventTotal("display_special_deal", "action", "click_" + dailyBuyViewModel.price);

            // The result arrives in PurchaseCallback. The click events on either side of this call
            // are logged whatever the outcome.
            PlatfromHelper.Instance.PurchaseItem(dailyBuyViewModel.productID, dailyBuyViewModel.diamondCount, PurchaseCallback);

            Singleton<EventLogger>.Instance.LogEventTotal("click_special_deal", "action", dailyBuyViewModel.price);
        }
    }

    private void PurchaseCallback(PlatfromHelper.PurchaseResult result, string id)
    {
        switch (result)
        {
            case PlatfromHelper.PurchaseResult.ok:
                Singleton<SoundManager>.Instance.playShopClip();
                // A success for any other product ID is ignored apart from the sound. A match
                // applies the rewards, then records buyTime and isBuy through the proxy setter.
                if (dailyBuyViewModel != null && id.Equals(dailyBuyViewModel.productID))
                {
                    buyPropsHelper.ApplyLimitSale(dailyBuyViewModel);
                    dailyOffer.buyTime = TimeUtils.GetCurrentUTSeconds();
                    dailyOffer.isBuy = true;
                    dailyBuyProxy.DailyOffer = dailyOffer;
                    if (dailyBuyViewModel.productID == ANDROID_PRODUCT_ID)
                    {
                        Singleton<CommonNativaDataManager>.Instance.IsBuy19_99DailyOffer = true;
                    }

                    Singleton<EventLogger>.Instance.LogEventByMap("buy_daily_deal_total", "result", "buy_" + dailyBuyViewModel.price);
                    Singleton<EventLogger>.Instance.LogEventTotal("buy_special_deal", "action", dailyBuyViewModel.price);
                    Facade.Instance.SendNotification("cmd_hide_daily_buy");

                    Singleton<EventLogger>.Instance.LogEventTotal("display_special_deal", "action", "buy_success_" + dailyBuyViewModel.price);
                    // _MonoView only satisfies the click-handler signature; CloseWindows does not
                    // use its argument.
                    CloseWindows(_MonoView);
                }
                break;

            // Results other than ok and cancel do nothing here.
            case PlatfromHelper.PurchaseResult.cancel:
                Singleton<SoundManager>.Instance.playButtonClip();
                break;
        }
    }
}
