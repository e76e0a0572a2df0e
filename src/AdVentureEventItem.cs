/*
 * Drives one event card, whose layout comes from the three flags on an AdventureEventModel. Init
 * must run first: it stores the model, picks a layout and loads sprites for that event, and only
 * then does Update start refreshing countdowns each frame. A card in the foreshow state counts
 * down to the event's start, and a card in the begin state counts down to its finish. A card in
 * the finished state shows a static rank. The launch button appears only while the event runs, and
 * pressing it switches to the event scene.
 */
using UnityEngine;
using System;

public class AdVentureEventItem : MonoBehaviour
{
    private AdventureEventModel adventureEventModel;
    [SerializeField]
    private GameObject _LaunchButton;
    [SerializeField]
    private GameObject _TimeSpr;
    [SerializeField]
    private GameObject _RankSpr;
    [SerializeField]
    private GameObject _StartEventBanner;
    [SerializeField]
    private UILabel _RankLabel;
    [SerializeField]
    private UILabel _TimeLabel;
    [SerializeField]
    private UILabel _StartEventLabel;
    [SerializeField]
    private UILabel _EventDiscrip;
    [Header("需要手动替换的Image")]
    [SerializeField]
    private UISprite _TitleSprite;
    [SerializeField]
    private UISprite _BackgroundSprite;
    [SerializeField]
    private UISprite _AvatorSprite;
    [SerializeField]
    private UISprite _RankSprite;
    [SerializeField]
    private UISprite _TimeSprite;

    /// <summary>
    /// Blocks Update until Init has assigned the model, because Update would otherwise read a null
    /// model.
    /// </summary>
    private bool InitItem = false;
    public void Init(AdventureEventModel model)
    {
        adventureEventModel = model;
        InitControl();
        InitSprite();
        InitItem = true;
    }

    /// <summary>
    /// Only the first true flag is used, checked in the order foreshow, begin, finish. If no flag
    /// is set, the card keeps its prefab state.
    /// </summary>
    public void InitControl() { 
        if (adventureEventModel.ForeShowActiv) {
            InitForeEvent();
        }
        else if (adventureEventModel.BeginEventActiv) {
            InitBeginEvent();
        }
        else if (adventureEventModel.FinishEventActiv) {
            InitFinishEvent();
        }
    }

    /// <summary>
    /// Each sprite is looked up by the event name plus a key. The rank and time sprites share the
    /// same key, so both get the same image.
    /// </summary>
    private void InitSprite() {
        Singleton<AdventureEventManager>.Instance.SetLevelSprite(adventureEventModel.name, ref _TitleSprite, "Event_Title");
        Singleton<AdventureEventManager>.Instance.SetLevelSprite(adventureEventModel.name, ref _BackgroundSprite, "Card_BG");
        Singleton<AdventureEventManager>.Instance.SetLevelSprite(adventureEventModel.name, ref _AvatorSprite, "Double_People");
        Singleton<AdventureEventManager>.Instance.SetLevelSprite(adventureEventModel.name, ref _RankSprite, "Event_Time_BG");
        Singleton<AdventureEventManager>.Instance.SetLevelSprite(adventureEventModel.name, ref _TimeSprite, "Event_Time_BG");
    }

    private void InitForeEvent() {
        _StartEventBanner.SetActive(true);
        _EventDiscrip.text = "New story coming soon!";
        UpdateForeEventTime();
    }

    private void InitBeginEvent() {
        _StartEventBanner.SetActive(false);
        _EventDiscrip.text = adventureEventModel.description;
        _TimeSpr.SetActive(true);
        _RankSpr.SetActive(true);
        UpdateEventTime();
        // The rank comes from a shared singleton, not from the model.
        _RankLabel.text = Singleton<CommonNativaDataManager>.Instance.EventRank.ToString();
        _LaunchButton.SetActive(true);
        // Assigning onClick replaces any earlier handler, so a repeated Init does not stack
        // clicks.
        UIEventListener.Get(_LaunchButton).onClick = GOToEventScene;
    }

    private void InitFinishEvent() {
        _StartEventBanner.SetActive(false);
        _EventDiscrip.text = "Previous Events";
        _TimeSpr.SetActive(false);
        _RankSpr.SetActive(true);
        _RankLabel.text = Singleton<CommonNativaDataManager>.Instance.EventRank.ToString();
        _LaunchButton.SetActive(false);
    }

    /// <summary>
    /// The foreshow check is not part of the else chain, so if both the begin and foreshow flags
    /// are set, both labels refresh.
    /// </summary>
    void Update() {
        if (!InitItem) return;
        if (adventureEventModel.FinishEventActiv) {
            return;
        }
        else if (adventureEventModel.BeginEventActiv) {
            UpdateEventTime();
        }
        if (adventureEventModel.ForeShowActiv) {
            UpdateForeEventTime();
        }
    }

    /// <summary>
    /// The countdown is the start time minus the current UTC seconds, and each field is padded to
    /// two digits. For example, 90061 seconds is 1 day, 1 hour, 1 minute and 1 second, which shows
    /// as "Starts at 01:01:01:01".
    /// </summary>
    private void UpdateForeEventTime()
    {
        TimeSpan span = TimeSpan.FromSeconds(adventureEventModel.GetStartEventTime() - TimeUtils.GetCurrentUTSeconds());
        _StartEventLabel.text = string.Format("Starts at {0:D2}:{1:D2}:{2:D2}:{3:D2}",
                                               span.Days,
                                               span.Hours,
                                               span.Minutes,
                                               span.Seconds);
    }

    /// <summary>
    /// This is the same countdown format, measured against the event's finish time.
    /// </summary>
    private void UpdateEventTime()
    {
        TimeSpan span = TimeSpan.FromSeconds(adventureEventModel.GetFinishEventTime() - TimeUtils.GetCurrentUTSeconds());
        _TimeLabel.text = string.Format("{0:D2}:{1:D2}:{2:D2}:{3:D2}",
                                               span.Days,
                                               span.Hours,
                                               span.Minutes,
                                               span.Seconds);
    }

    private void GOToEventScene(GameObject obj) {
        Singleton<SoundManager>.Instance.playButtonClip();
        LevelManager.Instance.SwitchSences(LevelManager.LevelId.level_event);
    }

    /// <summary>
    /// This destroys the whole card GameObject, not just this component.
    /// </summary>
    public void Destroy() {
        Destroy(gameObject);
    }
}
