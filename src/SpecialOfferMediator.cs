/*
 * Shows a message window that types its text one character at a time, then fades in the offer area
 * and, three seconds later, a back button. The typing and the delayed button are both driven by
 * the cmd_auto_fresh notification, with _index, builder, isShow and enterTime holding the progress
 * between calls. Closing by the mask or back button is ignored until typing finishes. Tapping the
 * buy button asks the platform to purchase the controller's current product, and the window closes
 * on success.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using System.Linq;
using System.Text;

public class SpecialOfferMediator : WindowMediator
{
    public new const string NAME = "SpecialOfferMediator";

    public static RewardAdsManager.SendResult adHandler = null;

    GameObject _MonoView = null;
    Dictionary<string, GameObject> allObjects = null;
    UILabel _textLabel;
    GameObject _button;
    int _index = 0;
    int _maxCount = 0;
    System.Text.StringBuilder builder = new System.Text.StringBuilder();
    char[] textChar;

    SpecialOfferController controller;

    GameObject buttom;

    GameObject Backwards_Button;

    string text = "Hey, billionaire\r\n\r\nThank you for your patience. Reading this message means you are our loyal player. To encourage our small team to make this game better, we have to sell something in this game.\r\n\r\nWould you like to review our special offer?";
    private float QUERY_TIME_INTNERVAL = 3f;
    private float enterTime;
    bool show;
    bool isShow;
    public SpecialOfferMediator()
        : base(NAME)
    {
    }

    public override void OnRegister()
    {
        WindowBridgeView wb = ShowCommonWindow(WindowID.WindowID_SpecialOffer, "SpecialOfferPanel");
        _MonoView = wb.gameObject;
        ViewComponent = _MonoView;

        allObjects = GameUIUtils.CollectAllGameObjects(_MonoView);
        Singleton<EventLogger>.Instance.LogEventTotal("show_special_offer", "action", "show");
        // Each char costs one typing step, including each \r and \n of the line breaks, so
        // _maxCount is the number of steps before the offer fades in.
        textChar = text.ToCharArray();
        _maxCount = textChar.Length;
        controller = new SpecialOfferController();

        enterTime = Time.time;
        InitView();
    }

    private void InitView()
    {
        _textLabel = allObjects["text"].GetComponent<UILabel>();
        Backwards_Button = allObjects["Backwards_Button"];
        UIEventListener.Get(Backwards_Button).onClick = CloseWindows;

        GameObject mask = allObjects["mask"];
        UIEventListener.Get(mask).onClick = CloseWindows;
        // Stays hidden until three seconds after typing ends; see HandleNotification.
        Backwards_Button.SetActive(false);

        buttom = allObjects["buttom"];
        // The offer area starts invisible and is faded in by a tween once the text is fully typed.
        buttom.GetComponent<UISprite>().alpha = 0; 

        _button = allObjects["button"];
        UIEventListener.Get(_button).onClick = buyItem;
    }

    public override IEnumerable<string> ListNotificationInterests
    {
        get
        {
            return new List<string>
            {
                "cmd_auto_fresh"
            };
        }
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "cmd_auto_fresh":
                // Typing advances only on even frame counts, so one character is added per
                // notification that lands on an even frame; a 200-char text needs 200 such
                // notifications.
                if (Time.frameCount % 2 == 0)
                {
                    if (_index < _maxCount)
                    {
                        builder.Append(textChar[_index]);
                        _index ++;
                        _textLabel.text = builder.ToString();
                    }
                    else
                    {
                        // isShow makes the fade start once, and it also unlocks CloseWindows.
                        if(!isShow)
                        {
                            isShow = true;
                            TweenAlpha ta = UITweener.Begin<TweenAlpha>(buttom, 0.5f);
                            ta.from = 0;
                            ta.to = 1;
                            ta.PlayForward();
                            // Restarting the clock here makes QUERY_TIME_INTNERVAL count from the
                            // end of typing: if typing finishes at 10s, the back button appears on
                            // the first notification after 13s.
                            enterTime = Time.time;
                        }
                    }
                }
                // This check runs on odd frames too, and show keeps SetActive from repeating.
                if(isShow && (Time.time - enterTime) > QUERY_TIME_INTNERVAL && !show)
                {
                    show = true;
                    Backwards_Button.SetActive(true);
                }
                break;
        }
    }

    //关闭特惠界面
    private void CloseWindows(GameObject obj)
    {
        // Taps on the mask or back button do nothing while the text is still typing.
        if(isShow)
        {
            Singleton<SoundManager>.Instance.playButtonClip();
            GameUIUtils.OnCloseWindow(WindowID.WindowID_SpecialOffer);//关闭页面
        }
    }

    /// <summary>
    /// 购买
    /// </summary>
    /// <param name="obj"></param>
    private void buyItem(GameObject obj)
    {
        Singleton<EventLogger>.Instance.LogEventTotal("show_special_offer", "action", "click");
        PlatfromHelper.Instance.PurchaseItem(controller.CurrentModel.product_id, controller.CurrentModel.diamond, PurchaseCallback);
    }

    private void PurchaseCallback(PlatfromHelper.PurchaseResult result, string id)
    {
        switch (result)
        {
            case PlatfromHelper.PurchaseResult.ok:
                Singleton<EventLogger>.Instance.LogEventTotal("show_special_offer", "action", "buy_success");
                Singleton<SoundManager>.Instance.playShopClip();
                // Records the purchase in CommonNativaDataManager before closing.
                Singleton<CommonNativaDataManager>.Instance.SpecialOfferBuy = true;
                GameUIUtils.OnCloseWindow(WindowID.WindowID_SpecialOffer);//关闭页面
                break;
            // Cancel only plays a click and leaves the window open; other results do nothing here.
            case PlatfromHelper.PurchaseResult.cancel:
                Singleton<SoundManager>.Instance.playButtonClip();
                break;
        }
    }
}
