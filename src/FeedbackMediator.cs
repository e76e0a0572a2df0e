/*
 * A PureMVC window mediator for the "RateUsPanel_3" rating prompt. It wires a "later" button and a
 * "feedback" button. Each button plays a click, records whether the user rated, logs an analytics
 * event with the chosen action and closes the window. The feedback button also hands off to the
 * platform feedback flow.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;


public class FeedbackMediator : WindowMediator
{
    public const string NAME = "FeedbackMediator";

    GameObject _Monoview;

    Dictionary<string, GameObject> allObjects;

    public FeedbackMediator() : base(NAME)
    {

    }

    public override void OnRegister()
    {
        WindowBridgeView mWindowBridge = ShowCommonWindow(WindowID.WindowID_Feedback, "RateUsPanel_3");
        _Monoview = mWindowBridge.gameObject;
        ViewComponent = _Monoview;

        allObjects = GameUIUtils.CollectAllGameObjects(_Monoview);

        initData();
        initControl();
    }

    void initData()
    {

    }

    void initControl()
    {
        GameObject _laterButton = allObjects["later_button"];
        UIEventListener.Get(_laterButton).onClick = clickLater;

        GameObject _feedbackButton = allObjects["feedback_button"];
        UIEventListener.Get(_feedbackButton).onClick = clickFeedback;
    }

    void clickLater(GameObject obj)
    {
        Singleton<SoundManager>.Instance.playButtonClip();
        // Storing the current time in seconds lets other code measure how long ago the user
        // dismissed the prompt, and the rated flag is set to false.
        Singleton<UserDataManager>.Instance.SaveUserQuitRateUsTime(TimeUtils.GetCurrentUTSeconds());
        Singleton<UserDataManager>.Instance.SetIsUserRateUs(false);
        Singleton<EventLogger>.Instance.LogEventByMap("display_rate_feedback", "action", "later");
        closeWindow();
    }

    void clickFeedback(GameObject obj)
    {
        // This logs before playing the sound and marks the user as having rated before opening the
        // platform feedback.
        Singleton<EventLogger>.Instance.LogEventByMap("display_rate_feedback", "action", "click feedback");
        Singleton<SoundManager>.Instance.playButtonClip();
        Singleton<UserDataManager>.Instance.SetIsUserRateUs(true);
        PlatfromHelper.Instance.feedback();
        closeWindow();
    }

    void closeWindow()
    {
        GameUIUtils.OnCloseWindow(WindowID.WindowID_Feedback);
    }


}
