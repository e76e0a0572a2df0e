/*
 * Shows the speed-up window, which lets the player watch reward ads to lengthen the timer kept in
 * the shared SpeedUpModel. Page one is shown when no time is left, and page two shows a countdown
 * label and a fill bar. The cmd_auto_fresh notification keeps the label current and falls back to
 * page one when time runs out. Both action buttons request an ad, and a successful result extends
 * the model, stores it back through UserDataManager and animates the bar toward the new value.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class SpeedUpMediator : WindowMediator
{
    public new const string NAME = "SpeedUpMediator";

    public static RewardAdsManager.SendResult adHandler = null;

    GameObject _MonoView = null;
    Dictionary<string, GameObject> allObjects = null;
    GameObject _SpeedPageOne;
    GameObject _SpeedPageTwo;
    UISprite _TimeSlider;
    UILabel _CountDownLabel;
    SpeedUpModel speedUpModel;
    /// <summary>
    /// Cleared only when the wobble animation ends, so just the first successful ad per window
    /// instance gets the wobble.
    /// </summary>
    bool isFirstWatchAD = true;
    public SpeedUpMediator()
        : base(NAME)
    {
    }

    public override void OnRegister()
    {
        WindowBridgeView wb = ShowCommonWindow(WindowID.WindowID_SpeedUp, "SpeedPanel");
        _MonoView = wb.gameObject;
        ViewComponent = _MonoView;

        allObjects = GameUIUtils.CollectAllGameObjects(_MonoView);
        Singleton<EventLogger>.Instance.LogEventTotal("show_speedup_page", "action", "show");
        speedUpModel = Singleton<UserDataManager>.Instance.SpeedUpModel;
        // HandleAdResult is also published through the static adHandler, alongside the callback
        // passed directly to ShowAd.
        adHandler = HandleAdResult;
        InitView();
    }

    private void InitView()
    {
        _TimeSlider = allObjects["Time_slider"].GetComponent<UISprite>();
        _SpeedPageOne = allObjects["Speed_page_1"];
        _SpeedPageTwo = allObjects["Speed_page_2"];
        _CountDownLabel = allObjects["Count_down_time"].GetComponent<UILabel>();

        // A LeftTime of exactly 0 picks page one; any other value picks page two and fills in the
        // label and bar.
        float timeLeft = speedUpModel.LeftTime;
        if (timeLeft == 0)
        {
            _SpeedPageOne.SetActive(true);
        }
        else {
            _SpeedPageTwo.SetActive(true);
            _CountDownLabel.text = TimeUtils.GetTimeFormat(speedUpModel.LeftTime);
            // Bar fill is LeftTime / 43200, so a LeftTime of 21600 gives 0.5.
            _TimeSlider.fillAmount = speedUpModel.LeftTime / 43200f;
        }

        GameObject Backwards_Button = allObjects["Backwards"];
        UIEventListener.Get(Backwards_Button).onClick = CloseWindows;

        GameObject OK_button = allObjects["OK_button"];
        UIEventListener.Get(OK_button).onClick = PlayAdsVideo;

        GameObject Add_hours_button = allObjects["Add_hours_button"];
        UIEventListener.Get(Add_hours_button).onClick = PlayAdsVideo;
    }

    //关闭Speed界面
    private void CloseWindows(GameObject obj)
    {
        Singleton<SoundManager>.Instance.playButtonClip();
        GameUIUtils.OnCloseWindow(WindowID.WindowID_SpeedUp);//关闭页面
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
                // Only the label is refreshed on each tick; the bar keeps its last tweened fill.
                if(speedUpModel.LeftTime == 0)
                {
                    _SpeedPageTwo.SetActive(false);
                    _SpeedPageOne.SetActive(true);
                }
                else
                    _CountDownLabel.text = TimeUtils.GetTimeFormat(speedUpModel.LeftTime);
                break;
        }
    }

    private void PlayAdsVideo(GameObject obj)
    {
        Singleton<SoundManager>.Instance.playButtonClip();
        Singleton<EventLogger>.Instance.LogEventTotal("user_video_request","from","speedup");
        // The visible page decides whether the click is logged as OK or add_4hour.
        if (_SpeedPageOne.activeInHierarchy)
        {
            Singleton<EventLogger>.Instance.LogEventTotal("show_speedup_page", "action", "OK");
        }
        else {
            Singleton<EventLogger>.Instance.LogEventTotal("show_speedup_page", "action", "add_4hour");
        }

        if (Singleton<RewardAdsManager>.Instance.IsCanShow())
        {
            Singleton<RewardAdsManager>.Instance.ShowAd(HandleAdResult);
        }
        else
        {
            // With no ad ready, the loading window opens and HandleAdResult is not called from
            // here.
            GameUIUtils.OnShowWindow(WindowID.WindowID_AdLoading);
            Facade.Instance.SendNotification("cmd_ad_loading_from_speed_up");
            return;
        }
    }

    private void HandleAdResult(AdResult pResult, string name, string placementId)
    {
        // Any result other than AD_SUCCESS leaves the window and the model unchanged.
        if (pResult == AdResult.AD_SUCCESS)
        {
            _SpeedPageOne.SetActive(false);
            _SpeedPageTwo.SetActive(true);
            speedUpModel.AddSpeedUpLength();//多加4小时
            // Assigning the model back to UserDataManager is what stores the extended value.
            Singleton<UserDataManager>.Instance.SpeedUpModel = speedUpModel;//写进本地和后台
            _CountDownLabel.text = TimeUtils.GetTimeFormat(speedUpModel.LeftTime);//更新倒计时文本显式
            PlayAmin();//播放动画

            Singleton<EventLogger>.Instance.LogEventTotal("play_video_total", "from", "speedup");
            Singleton<EventLogger>.Instance.LogEventTotal("play_video_mediation", "speedup", string.Format("{0}_{1}", name, placementId));
        }
    }

    private void PlayAmin()
    {
        TweenFill ta = UITweener.Begin<TweenFill>(_TimeSlider.gameObject, 0.5f);//注意时间为0.5秒
        // After a 0.5s wait, fill moves from its current value to the new LeftTime share over
        // 0.5s.
        ta.delay = 0.5f;
        ta.from = _TimeSlider.fillAmount;
        ta.to = speedUpModel.LeftTime / 43200f;
        ta.style = UITweener.Style.Once;
        ta.duration = 0.5f;
        ta.PlayForward();
        if (isFirstWatchAD) {
            ta.onFinished.Add(new EventDelegate(FirstPlayADForward));
        }
    }

    private void FirstPlayADForward() {
        TweenFill ta = UITweener.Begin<TweenFill>(_TimeSlider.gameObject, 0.5f);
        ta.from = _TimeSlider.fillAmount;
        // First-time wobble: the bar overshoots by 0.01 in 0.1s, then FirstPlayADBack settles 0.01
        // under the target, so a target of 0.5 goes to 0.51 and then 0.49.
        ta.to = speedUpModel.LeftTime / 43200f + 0.01f;
        ta.style = UITweener.Style.Once;
        ta.duration = 0.10f;
        ta.PlayForward();
        ta.onFinished.Add(new EventDelegate(FirstPlayADBack));
    }

    private void FirstPlayADBack() {
        TweenFill ta = UITweener.Begin<TweenFill>(_TimeSlider.gameObject, 0.5f);
        ta.from = _TimeSlider.fillAmount;
        ta.to = speedUpModel.LeftTime / 43200f - 0.01f;
        ta.style = UITweener.Style.Once;
        ta.duration = 0.1f;
        ta.PlayForward();
        // This is set at the end of the chain, so a second success before the chain finishes still
        // gets the wobble.
        isFirstWatchAD = false;
    }
}
