/*
 * Runs the window that trades money or diamonds for gold coins, five coins per exchange.
 * OnRegister opens the window, InitData loads the current money price and the fixed diamond price,
 * and InitView wires the buttons and fills the labels. Each money exchange deducts the price,
 * credits the coins and reads the price again from ExchangeCoinUtil. Each diamond exchange deducts
 * diamonds, or opens the diamond shop when the player cannot pay.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;

public class ExchangeGoldCoinMediator : WindowMediator
{
    public const string NAME = "ExchangeGoldCoinMediator";

    public enum SelectItem
    {
        MoneyBuy = 2,
        DiamondBuy = 3
    }
    private const int EXCHANGE_COINS = 5;

    GameObject _MonoView;
    Dictionary<string, GameObject> allObjects;

    GameObject _ExchangeBtn;
    UILabel _CostMoneyLabel;
    UILabel _CostDiamondLabel;
    GameObject _BackBtn;
    GameObject _SelectItemButton_1;
    GameObject _SelectItemButton_2;
    GameObject _Hook_1;
    GameObject _Hook_2;

    /// <summary>
    /// Money price of the next exchange; it is reloaded after each successful money exchange so the
    /// label shows the next price.
    /// </summary>
    BigNumber exchangeMoney;
    /// <summary>
    /// Diamonds charged for each exchange of EXCHANGE_COINS coins; InitData sets it to 25.
    /// </summary>
    int fiveCoinDiamond;
    SelectItem currentItem;
    UILabel _GoldCoinLabel;

    public ExchangeGoldCoinMediator() : base(NAME)
    {

    }

    public override void OnRegister()
    {

        WindowBridgeView monoView = ShowCommonWindow(WindowID.WindowID_ExchangeGoldCoin, "ChangeGoldCoins");

        this._MonoView = monoView.gameObject;

        ViewComponent = this._MonoView;

        allObjects = GameUIUtils.CollectAllGameObjects(this._MonoView);

        InitData();

        InitView();

    }

    private void InitData()
    {
        exchangeMoney = ExchangeCoinUtil.GetCurrentExchangeMoney();
        fiveCoinDiamond = 25;
        currentItem = SelectItem.MoneyBuy;
    }

    private void InitView()
    {

        _SelectItemButton_1 = allObjects["Item_1_button"];

        UIEventListener.Get(_SelectItemButton_1).onClick = ExchangeMoneyBuyGold;

        _SelectItemButton_2 = allObjects["Item_2_button"];

        UIEventListener.Get(_SelectItemButton_2).onClick = ExchangeDiamondBuyGold;

        _CostMoneyLabel = allObjects["DesLabel_1"].GetComponent<UILabel>();

        _CostDiamondLabel = allObjects["DesLabel_2"].GetComponent<UILabel>();

        // The diamond price is written only once, because nothing shown changes it while the
        // window is open.
        _CostDiamondLabel.text = "& [5BE4FBFF]" + fiveCoinDiamond;

        _BackBtn = allObjects["BackBtn"];

        UIEventListener.Get(_BackBtn).onClick = OnClickClose;

        _GoldCoinLabel = allObjects["GoldCoinTxt"].GetComponent<UILabel>();

        UpdateExchangeLabel();

        UpdateGoldNumber();

    }

    /// <summary>
    /// Shows the money price. The money button is enabled, with a green sprite and label colour,
    /// only when the player's money isBiggerThan the price; otherwise it is disabled and gray.
    /// </summary>
    private void UpdateExchangeLabel()
    {
        UILabel label_1 = allObjects["Item_label_1"].GetComponent<UILabel>();

        _CostMoneyLabel.text = exchangeMoney.ToStringNormalWithDiffLine(true);
        if (Singleton<UserDataManager>.Instance.GetUserMoney().isBiggerThan(exchangeMoney))
        {
            label_1.text = "[3D6A00FF]Exchange";
            _SelectItemButton_1.GetComponent<UISprite>().spriteName = "Exchange_Button_Green";

            _SelectItemButton_1.GetComponent<UIButton>().enabled = true;
        }
        else
        {
            _SelectItemButton_1.GetComponent<UIButton>().enabled = false;
            label_1.text = "[414141FF]Exchange";
            _SelectItemButton_1.GetComponent<UISprite>().spriteName = "Exchange_Button_Gray";
        }
    }

    private void ExchangeMoneyBuyGold(GameObject obj)
    {

        // The price is checked again when the button is clicked; if the check fails, nothing is
        // charged and only the labels are redrawn.
        if (Singleton<UserDataManager>.Instance.GetUserMoney().isBiggerThan(exchangeMoney))
        {
            Singleton<EventLogger>.Instance.LogEventTotal("buy_gold_coins", "action", "Money");

            Singleton<SoundManager>.Instance.playButtonClip();

            // Money is deducted and the change is broadcast before the coins are credited and the
            // next price is read.
            Singleton<UserDataManager>.Instance.MinusUserMoney(exchangeMoney);

            Facade.Instance.SendNotification("cmd_money_changed");

            ExchangeCoinUtil.ChangeGoldCoins(EXCHANGE_COINS, true);

            exchangeMoney = ExchangeCoinUtil.GetCurrentExchangeMoney();

        }

        UpdateExchangeLabel();
        UpdateGoldNumber();
    }

    private void ExchangeDiamondBuyGold(GameObject obj)
    {

        // The exchange needs at least 25 diamonds and a passing VerifyDiamond; if either fails,
        // the shop opens with the Diamond source instead.
        if (Singleton<UserDataManager>.Instance.GetUserDiamond() >= fiveCoinDiamond && Singleton<UserDataManager>.Instance.VerifyDiamond())
        {
            Singleton<EventLogger>.Instance.LogEventTotal("buy_gold_coins", "action", "diamond");
            Singleton<SoundManager>.Instance.playShopClip();

            Singleton<UserDataManager>.Instance.MinusUserDiamond("buy_gold", fiveCoinDiamond);

            ExchangeCoinUtil.ChangeGoldCoins(EXCHANGE_COINS, false);

            Facade.Instance.SendNotification("cmd_diamond_changed");
        }
        else
        {
            Singleton<SoundManager>.Instance.playButtonClip();
            ShopUtil.ShowShopMediator(ShopConst.ShopOpenSource.Diamond, true);
        }

        UpdateGoldNumber();

    }

    private void UpdateGoldNumber()
    {
        // The coin count is read from CommonNativaDataManager, not from this mediator's state.
        _GoldCoinLabel.text = Singleton<CommonNativaDataManager>.Instance.GoldCoinAmount.ToString();
    }

    private void OnClickClose(GameObject go)
    {
        Singleton<SoundManager>.Instance.playButtonClip();

        GameUIUtils.OnCloseWindow(WindowID.WindowID_ExchangeGoldCoin);
    }
}
