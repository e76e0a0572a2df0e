/*
 * Shows the after-gold window, keeps a handle to its product label, and closes the window by
 * itself two seconds after it opens. OnRegister builds the view and starts the timer. While the
 * window is open, a "cmd_after_gold_item_name" notification writes its body's text into the label.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Interfaces;
using System.Collections.Generic;

public class AfterGoldMediator : WindowMediator
{
    public const string NAME = "AfterGoldMediator";
    
    private GameObject _MonoView;
    private Dictionary<string, GameObject> allObjects;
    private UILabel _ProductLabel;

    public AfterGoldMediator() : base(NAME)
    {
    }

    public override void OnRegister()
    {

        WindowBridgeView windowBridgeView = ShowCommonWindow(WindowID.WindowID_AfterGold, "AfterGoldPanel");

        this._MonoView = windowBridgeView.gameObject;

        ViewComponent = this._MonoView;

        // Maps child names to objects so that InitView can look up "Product_label"; a missing name
        // makes the indexer throw KeyNotFoundException.
        allObjects = GameUIUtils.CollectAllGameObjects(this._MonoView);

        InitView();

    }

    public override IEnumerable<string> ListNotificationInterests
    {
        get
        {
            return new List<string>
            {
                "cmd_after_gold_item_name",
            };
        }
    }

    public override void HandleNotification(INotification notification)
    {

        switch (notification.Name)
        {

            case "cmd_after_gold_item_name":

                // The body is turned into text with ToString, so a body of any type is accepted.
                _ProductLabel.text = notification.Body.ToString();

                break;

        }

    }

    private void InitView()
    {

        _ProductLabel = allObjects["Product_label"].GetComponent<UILabel>();

        // The close timer runs as a coroutine on the window's WindowBridgeView component.
        _MonoView.GetComponent<WindowBridgeView>().StartCoroutine(CloseWindow());
    }

    private IEnumerator CloseWindow()
    {

        yield return new WaitForSeconds(2f);

        GameUIUtils.OnCloseWindow(WindowID.WindowID_AfterGold);
    }
}
