/*
 * Mediator for a short window that plays prop animations: a sunglasses tween, a bird tween, or
 * both in a chain, after which it closes. The notification body must be a list of WearProps. With
 * one item, the glasses play if it is Sunglasses and the bird plays otherwise. With two items, the
 * glasses play first and GlassesAnimFinish starts the bird. Other counts or a body of another type
 * do nothing.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;


public class PropsAnimMediator : WindowMediator
{
    public const string NAME = "PropsAnimMediator";

    private GameObject _Monoview;
    Dictionary<string, GameObject> allObjects;

    GameObject _Glasses;
    GameObject _Bird;

    /// <summary>
    /// Set only on the two-prop path, where GlassesAnimFinish reads it to chain the bird; nothing
    /// in this class sets it back to false.
    /// </summary>
    bool isNeedBird = false;

    public PropsAnimMediator() : base(NAME)
    {

    }

    public override void OnRegister()
    {
        var bridgeView = ShowCommonWindow(WindowID.WindowID_PropsAnim, "PropsAnimPanel");
        _Monoview = bridgeView.gameObject;
        ViewComponent = _Monoview;
        // 所有的子物体
        allObjects = GameUIUtils.CollectAllGameObjects(_Monoview);

        InitView();
    }

    void InitView()
    {
        _Glasses    = allObjects["Glasses"];
        _Bird       = allObjects["Bird"];
    }

    // 通知列表
    public override IEnumerable<string> ListNotificationInterests
    {
        get
        {
            return new List<string>
            {
                "cmd_show_props_animation",
            };
        }
    }

    // 通知回调
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "cmd_show_props_animation":
                // A body that is not a List of WearProps becomes null here and is ignored.
                var pros = notification.Body as List<BuyPropsHelper.WearProps>;
                if (pros != null)
                {
                    if (pros.Count == 1)
                    {
                        // Any single prop other than Sunglasses plays the bird.
                        if (pros.Contains(BuyPropsHelper.WearProps.Sunglasses))
                        {
                            _Glasses.SetActive(true);
                            // EventDelegate.Add adds GlassesAnimFinish to the tween's onFinished,
                            // so it runs when the glasses tween completes.
                            EventDelegate.Add(_Glasses.GetComponent<TweenTransform>().onFinished, GlassesAnimFinish);
                        }
                        else
                        {
                            _Bird.SetActive(true);
                            EventDelegate.Add(_Bird.GetComponent<TweenTransform>().onFinished, BirdAnimFinish);
                        }
                    }
                    else if (pros.Count == 2)
                    {
                        // With two props, their values are not checked: the glasses always play
                        // first, then the bird.
                        _Glasses.SetActive(true);
                        isNeedBird = true;
                        EventDelegate.Add(_Glasses.GetComponent<TweenTransform>().onFinished, GlassesAnimFinish);
                    }
                }
                break;
        }
    }

    public void GlassesAnimFinish()
    {
        // With the flag set, the window stays open until the bird tween finishes.
        if (isNeedBird)
        {
            _Bird.SetActive(true);
            EventDelegate.Add(_Bird.GetComponent<TweenTransform>().onFinished, BirdAnimFinish);
        }
        else
        {
            CloseWindow();
        }
    }

    public void BirdAnimFinish()
    {
        CloseWindow();
    }

    private void CloseWindow()
    {
        // "cmd_avatar_show_bird" is sent on every close, even when only the glasses played.
        PureMVC.Patterns.Facade.Instance.SendNotification("cmd_avatar_show_bird");
        GameUIUtils.OnCloseWindow(WindowID.WindowID_PropsAnim);
    }
}
