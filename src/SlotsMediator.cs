/*
 * Runs a daily prize-wheel window with two modes: a free wheel spun after a rewarded video, and a
 * gold wheel spun after an in-app purchase. OnRegister opens the window. InitData then chooses the
 * mode and loads the wheel lists from a SlotsProxy it registers, InitControl wires the shared
 * widgets, and InitView builds the chosen panel. A spin picks a weighted prize id and tweens the
 * turntable to that sector. It then slides the panel away, shows an award panel, credits diamonds
 * and saves the slot state. Tapping the award mask either moves from the free wheel to the gold
 * wheel or closes the window.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class SlotsMediator : WindowMediator
{

    public enum FreeSlotsState
    {
        HadNotWatchVideo = 1,
        HadWatchVideo = 2
    }

    /// <summary>
    /// Selects which wheel list, panel, bonus id and finish callback a spin uses.
    /// </summary>
    public enum SlotsType
    {
        FreeType = 1,
        GoldType = 2
    }

    public new const string NAME = "SlotsMediator";

    public SlotsMediator()
        : base("SlotsMediator")
    {
    }

    /// <summary>
    /// InitData assigns HandleAdResult here on each open, so this field refers to the handler of
    /// the most recently opened window.
    /// </summary>
    public static RewardAdsManager.SendResult adHandler;

    /// <summary>
    /// Static, so the mode outlives the mediator; InitData sets it again on every open, and each
    /// Init*View method sets it when it switches panels.
    /// </summary>
    public static SlotsType currentSlotsType;
    private FreeSlotsState CurrentState;

    private GameObject _Monoview;
    /// <summary>
    /// Scene objects under the window, keyed by name; every widget lookup below indexes it, so a
    /// renamed object makes the indexer throw KeyNotFoundException.
    /// </summary>
    private Dictionary<string, GameObject> allObjects;
    /// <summary>
    /// Prize ids chosen by GetRotation; each stays -1 until a spin of that kind happens, and is
    /// read at list index id - 1 when the award is shown.
    /// </summary>
    private int currentFreeBonusId = -1;
    private int currentGoldBonusId = -1;

    /// <summary>
    /// Spin guards: SpinFreeSlots sets isFreeRounding and ClickGoldButton sets isGoldRounding;
    /// while one is set, further taps on that wheel are ignored.
    /// </summary>
    private bool isFreeRounding;
    private bool isGoldRounding;
    /// <summary>
    /// True only on the first open recorded in the saved state; it switches the x10 label to its
    /// animated pieces.
    /// </summary>
    private bool isShow10BetterAnim;
    /// <summary>
    /// Turntable of the active panel; StartTurntableRotation looks it up again by mode if it is
    /// null.
    /// </summary>
    private GameObject mSlotsBg;

    /// <summary>
    /// Latest tweens created by StartTurntableRotation and TweenPos, destroyed by DestroyFreeTween
    /// or DestroyGoldTween once the panel has left.
    /// </summary>
    private TweenRotation mNowTween;
    private TweenPosition mNowPosition;
    private TweenScale mNowScale;

    private List<SlotsModel> freeSlotsList;
    private List<SlotsModel> goldSlotsList;
    private GameObject slots10thLabelShading;

    private GameObject now10thBetter;
    private GameObject slotsAwardsBG;
    private GameObject slotsAwardDiamond;
    private GameObject freeSlotsPanel;
    private GameObject goldSlotsPanel;
    private GameObject slotsAwardsPanel;
    private GameObject closeBtn;
    private GameObject freeSpinBtn;
    private GameObject freeSpinArrow;
    /// <summary>
    /// Time left until local midnight, shown as the wait for the next free spin.
    /// </summary>
    private TimeSpan countdownSpan;
    private UILabel countdownLabel;

    private SlotsStateModel slotsStateModel;

    /// <summary>
    /// Product id and display price of the first dial product in remote config; both stay empty if
    /// reading it throws.
    /// </summary>
    private string spinProductId = String.Empty;
    private string spinProductPrice = String.Empty;
    private SlotsProxy slotsProxy;

    public override void OnRegister()
    {
        // Order matters: InitData sets the mode and the first-open flag, InitControl reads that
        // flag and fetches closeBtn, and InitView relies on both.
        var bridgeView = ShowCommonWindow(WindowID.WindowID_Slots, "slotsPanel");
        _Monoview = bridgeView.gameObject;
        ViewComponent = bridgeView;
        allObjects = GameUIUtils.CollectAllGameObjects(_Monoview);
        InitData();
        InitControl();
        InitView();
    }

    private void InitData()
    {
        // Example: at 18:30 local time the span is 5 h 30 min, up to tomorrow's midnight.
        var tomorrow = DateTime.Today.AddDays(1);
        long diff = tomorrow.Ticks - DateTime.Now.Ticks;
        countdownSpan = new TimeSpan(diff);

        // A new proxy is registered on each open, so the wheel lists are read from config again;
        // OnRemove unregisters it.
        Facade.Instance.RegisterProxy(new SlotsProxy());
        slotsProxy = Facade.Instance.RetrieveProxy("SlotsProxy") as SlotsProxy;
        freeSlotsList = slotsProxy.FreeSlotsList;
        goldSlotsList = slotsProxy.GoldSlotsList;
        slotsStateModel = Singleton<UserDataManager>.Instance.GetSlotsState();
        // The first-open flag is cleared and saved at once, so the x10 animation belongs to a
        // single open.
        if (slotsStateModel.isFirstSignIn)
        {
            slotsStateModel.isFirstSignIn = false;
            isShow10BetterAnim = true;
        }
        slotsStateModel.openSlotsInDay = DateTime.Now.DayOfYear;
        Singleton<UserDataManager>.Instance.SetSlotsState(slotsStateModel);

        // Gold mode applies only when a free spin was already taken today (DestroyFreeTween writes
        // today's year and day) and the gold spin has not been used since. Otherwise the free
        // wheel is shown, including after a gold spin on the same day.
        if (slotsStateModel.signInYear.Equals(DateTime.Now.Year) && slotsStateModel.signInDay.Equals(DateTime.Now.DayOfYear)
            && !slotsStateModel.isGoldUsed)
        {
            currentSlotsType = SlotsType.GoldType;
        }
        else
        {
            currentSlotsType = SlotsType.FreeType;
        }

        // A failure reading the dial products is logged and leaves the product fields empty;
        // InitGoldSlotsView then shows a fixed price label.
        try
        {
            var remoteConfig = Singleton<UserDataManager>.Instance.mRemoteConfig;
            var dialProducts = remoteConfig.mDialProducts;
            spinProductId = dialProducts[0].product_id;
            spinProductPrice = dialProducts[0].price;
        }
        catch (Exception e)
        {
            U2.Debugger.LogError(e.ToString());
        }

        adHandler = HandleAdResult;
    }

    private void InitControl()
    {
        freeSlotsPanel = allObjects["free_slots_panel"];
        goldSlotsPanel = allObjects["gold_slots_panel"];
        slotsAwardsPanel = allObjects["slots_awards"];
        slotsAwardDiamond = allObjects["slots_awards_diamond"];
        slotsAwardsBG = allObjects["slots_awards_bg"];
        now10thBetter = allObjects["slots_x10_label"];
        slots10thLabelShading = allObjects["slots_x10_label_shading"];
        // On a first open, show the label and shading that Now10thBetter_State_1 animates; on
        // later opens, show the static x10 text object instead.
        if (isShow10BetterAnim)
        {
            now10thBetter.SetActive(true);
            slots10thLabelShading.SetActive(true);
        }
        else
        {
            allObjects["slots_x10_Txt"].SetActive(true);
        }

        closeBtn = allObjects["back_icon"];
        // The shared back icon closes the window; each Init*View decides whether it is visible.
        UIEventListener.Get(closeBtn).onClick = CloseWindow;
    }

    private void InitView()
    {
        switch (currentSlotsType)
        {
            case SlotsType.FreeType:
                InitFreeSlotsView();
                break;
            case SlotsType.GoldType:
                InitGoldSlotsView();
                break;
        }
    }

    private void InitFreeSlotsView()
    {
        // Sets the mode itself as well, so StartTurntableRotation and the finish callbacks take
        // the free branch even when reached from elsewhere.
        currentSlotsType = SlotsType.FreeType;
        Singleton<EventLogger>.Instance.LogEventTotal("click_free_spin", "action", "display");
        freeSlotsPanel.SetActive(true);
        goldSlotsPanel.SetActive(false);
        // The free panel has its own back icon, wired below, so the shared one is hidden.
        closeBtn.SetActive(false);

        // Labels are numbered from 1, so list item i fills free_slots_(i+1)_label; the panel needs
        // one label per list entry.
        for (var i = 0; i < freeSlotsList.Count; i++)
        {

            string name = "free_slots_" + (i + 1) + "_label";
            allObjects[name].GetComponent<UILabel>().text = "x" + freeSlotsList[i].diamond;
        }

        mSlotsBg = allObjects["free_slots_turntable"];
        freeSpinBtn = allObjects["free_spin_button"];
        freeSpinArrow = allObjects["free_slots_arrow"];
        var freeBackIcon = allObjects["free_back_icon"];
        // Both the button and the arrow start the video flow; ShowVideo ignores taps while a free
        // spin is running.
        UIEventListener.Get(freeSpinBtn).onClick = ShowVideo;
        UIEventListener.Get(freeSpinArrow).onClick = ShowVideo;
        UIEventListener.Get(freeBackIcon).onClick = CloseWindow;
    }

    private void InitGoldSlotsView()
    {
        // Also reached from ClickMask after a free award, so the award panel is hidden here as
        // well.
        currentSlotsType = SlotsType.GoldType;
        Singleton<EventLogger>.Instance.LogEventTotal("click_money_spin", "action", "display");
        freeSlotsPanel.SetActive(false);
        goldSlotsPanel.SetActive(true);
        slotsAwardsPanel.SetActive(false);
        closeBtn.SetActive(true);

        for (var i = 0; i < goldSlotsList.Count; i++)
        {
            String name = "gold_slots_" + (i + 1) + "_label";
            allObjects[name].GetComponent<UILabel>().text = "x" + goldSlotsList[i].diamond;
        }

        mSlotsBg = allObjects["gold_slots_turntable"];
        UILabel goldSpinLabel = allObjects["gold_spin_label"].GetComponent<UILabel>();
        // An empty price means the remote dial product could not be read, so a fixed price text is
        // shown instead.
        if (!spinProductPrice.Equals(String.Empty))
        {
            goldSpinLabel.text = "Spin for " + spinProductPrice;
        }
        else
        {
            goldSpinLabel.text = "Spin for $0.99";
        }
        countdownLabel = allObjects["countdown_label"].GetComponent<UILabel>();
        // The countdown is drawn once here and refreshed by HandleNotification on cmd_auto_fresh.
        countdownLabel.text = "Next free spin in\r\n" + TimeUtils.GetTimeFormat(countdownSpan.TotalSeconds);

        var goldSpinBtn = allObjects["gold_spin_button"];
        UIEventListener.Get(goldSpinBtn).onClick = ClickGoldButton;
        var goldSpinArrow = allObjects["gold_slots_arrow"];
        UIEventListener.Get(goldSpinArrow).onClick = ClickGoldButton;

        // On a first open that starts in free mode, the animation plays later, when ClickMask
        // switches to this panel.
        if (isShow10BetterAnim)
        {
            Now10thBetter_State_1();
        }
    }

    /// <summary>
    /// After a 1 s delay the label grows from 1 to 1.1 in 0.25 s, and the finish of that tween
    /// chains into Now10thBetter_State_2.
    /// </summary>
    private void Now10thBetter_State_1()
    {
        var tweenScale = now10thBetter.AddComponent<TweenScale>();
        tweenScale.delay = 1f;
        tweenScale.from = new Vector3(1f, 1f, 1f);
        tweenScale.to = new Vector3(1.1f, 1.1f, 1f);
        tweenScale.style = UITweener.Style.Once;
        tweenScale.duration = 0.25f;
        tweenScale.Play(true);
        tweenScale.onFinished.Add(new EventDelegate(Now10thBetter_State_2));
    }

    /// <summary>
    /// Label and shading both slide from y 300 to y -28 in 0.25 s, while the label shrinks to 0.45
    /// and the shading to zero. New tween components are added rather than earlier ones being
    /// reused.
    /// </summary>
    private void Now10thBetter_State_2()
    {
        var tweenPosition1 = now10thBetter.AddComponent<TweenPosition>();
        tweenPosition1.from = new Vector3(0f, 300f, 0f);
        tweenPosition1.to = new Vector3(0f, -28f, 0f);
        tweenPosition1.style = UITweener.Style.Once;
        tweenPosition1.duration = 0.25f;
        tweenPosition1.Play(true);

        var tweenScale1 = now10thBetter.AddComponent<TweenScale>();
        tweenScale1.from = new Vector3(1f, 1f, 1f);
        tweenScale1.to = new Vector3(0.45f, 0.45f, 1f);
        tweenScale1.style = UITweener.Style.Once;
        tweenScale1.duration = 0.25f;
        tweenScale1.Play(true);

        var tweenPosition2 = slots10thLabelShading.AddComponent<TweenPosition>();
        tweenPosition2.from = new Vector3(0f, 300f, 0f);
        tweenPosition2.to = new Vector3(0f, -28f, 0f);
        tweenPosition2.style = UITweener.Style.Once;
        tweenPosition2.duration = 0.25f;
        tweenPosition2.Play(true);

        var tweenScale2 = slots10thLabelShading.AddComponent<TweenScale>();
        tweenScale2.from = new Vector3(1f, 1f, 1f);
        tweenScale2.to = new Vector3(0f, 0f, 1f);
        tweenScale2.style = UITweener.Style.Once;
        tweenScale2.duration = 0.25f;
        tweenScale2.Play(true);
    }

    public override IEnumerable<string> ListNotificationInterests
    {
        get
        {
            return new List<string>()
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
                // countdownLabel is assigned only in InitGoldSlotsView, so the refresh runs in
                // gold mode only; the span is rebuilt from the clock each time rather than counted
                // down.
                if (currentSlotsType == SlotsType.GoldType)
                {
                    var tomorrow = DateTime.Today.AddDays(1);
                    long diff = tomorrow.Ticks - DateTime.Now.Ticks;
                    countdownSpan = new TimeSpan(diff);
                    countdownLabel.text = "Next free spin in\r\n" + TimeUtils.GetTimeFormat(countdownSpan.TotalSeconds);
                }
                break;
        }
    }

    /// <summary>
    /// Hides both wheels and shows the prize: a background turning once every 5 s in a loop, a
    /// diamond scaling from 0 to 1 in 0.5 s, and the amount label. Only the mask tap leaves this
    /// panel, since the back button is hidden.
    /// </summary>
    private void InitSlotsAwardPanel(int diamondCount)
    {
        freeSlotsPanel.SetActive(false);
        goldSlotsPanel.SetActive(false);

        slotsAwardsPanel.SetActive(true);
        TweenRot(slotsAwardsBG, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, -360f), 5, UITweener.Style.Loop);
        TweenSca(slotsAwardDiamond, new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f), 0.5f);
        closeBtn.SetActive(false);
        var slotsAwardsMask = allObjects["slots_awards_mask"];
        UIEventListener.Get(slotsAwardsMask).onClick = ClickMask;
        var slotsAwardsLabel = allObjects["slots_awards_label"].GetComponent<UILabel>();
        slotsAwardsLabel.text = "x" + diamondCount;
    }

    private void ClickMask(GameObject obj)
    {
        Singleton<SoundManager>.Instance.playButtonClip();
        // After a free prize, the gold wheel is offered when both the install-age check and the
        // switcher allow it; after a gold prize, the window closes.
        switch (currentSlotsType)
        {
            case SlotsType.FreeType:
                if (slotsProxy.ShouldShowGoldSlots() && Singleton<SwitchersManager>.Instance.ShouldShowGoldTurntable)
                {
                    InitGoldSlotsView();
                }
                else
                {
                    GameUIUtils.OnCloseWindow(WindowID.WindowID_Slots);
                }
                break;
            case SlotsType.GoldType:
                GameUIUtils.OnCloseWindow(WindowID.WindowID_Slots);
                break;
        }

    }

    /// <summary>
    /// Only a successful purchase of the configured spin product starts a spin; other ids, and
    /// results other than ok or cancel, do nothing.
    /// </summary>
    private void PurchaseCallback(PlatfromHelper.PurchaseResult result, string id)
    {
        switch(result)
        {
            case PlatfromHelper.PurchaseResult.ok:
                Singleton<SoundManager>.Instance.playShopClip();
                if (id.Equals(spinProductId))
                {
                    // Subtracting 2160 adds six full turns before the wheel stops on the chosen
                    // sector; for example, id 3 gives -120 - 2160 = -2280 degrees.
                    float rotation = GetRotation(goldSlotsList, SlotsType.GoldType) - 2160;
                    // The mediator cannot run coroutines itself, so the window's WindowBridgeView
                    // hosts them.
                    var monoScipt = _Monoview.GetComponent<WindowBridgeView>();
                    monoScipt.StartCoroutine(StartGoldSpin(rotation));
                    // A price text such as "$0.99" becomes "0.99" before it is converted and
                    // logged through payProp.
                    String spinPrice = spinProductPrice.Replace("$", String.Empty);
                    Singleton<EventLogger>.Instance.payProp(ConvertUtil.Str2Double(spinPrice), "spin", 1);
                    Singleton<EventLogger>.Instance.LogEventTotal("click_money_spin", "result", "success spin by money");
                }
                break;
            case PlatfromHelper.PurchaseResult.cancel:
                Singleton<SoundManager>.Instance.playButtonClip();
                break;
        }
    }

    private void ClickGoldButton(GameObject obj)
    {
        if (isGoldRounding)
        {
            return;
        }
        // Set before the store call, so repeated taps during the purchase and the spin are
        // ignored.
        isGoldRounding = true;
        Singleton<EventLogger>.Instance.LogEventTotal("click_money_spin", "action", "spin");
        PlatfromHelper.Instance.PurchaseItem(spinProductId, 0, PurchaseCallback);
    }

    private void ShowVideo(GameObject obj)
    {
        if (isFreeRounding)
        {
            return;
        }
        Singleton<SoundManager>.Instance.playButtonClip();
        Singleton<EventLogger>.Instance.LogEventTotal("user_video_request", "from", "freespin");
        // If no rewarded ad is ready, the ad-loading window is opened and sent
        // cmd_ad_loading_from_free_slots instead of a spin starting.
        if (Singleton<RewardAdsManager>.Instance.IsCanShow())
        {
            Singleton<RewardAdsManager>.Instance.ShowAd(HandleAdResult);

        }
        else
        {
            GameUIUtils.OnShowWindow(WindowID.WindowID_AdLoading);
            SendNotification("cmd_ad_loading_from_free_slots");
        }

    }

    /// <summary>
    /// Only AD_SUCCESS leads to a spin; the null checks cover a result that arrives after the
    /// window object is gone.
    /// </summary>
    private void HandleAdResult(AdResult pResult, string name, string placementId)
    {
        if (pResult != AdResult.AD_SUCCESS)
        {
            return;
        }

        Singleton<EventLogger>.Instance.LogEventTotal("play_video_total", "from", "free_spin");
        Singleton<EventLogger>.Instance.LogEventTotal("play_video_mediation", "free_spin", name + "_" + placementId);
        if (_Monoview != null)
        {
            var monoScipt = _Monoview.GetComponent<WindowBridgeView>();
            if (monoScipt != null)
            {
                monoScipt.StartCoroutine(StartFreeSpin());
            }
        }

    }

    /// <summary>
    /// Waits 0.6 s before turning the wheel, as StartGoldSpin does.
    /// </summary>
    System.Collections.IEnumerator StartFreeSpin()
    {
        yield return new WaitForSeconds(0.6f);
        SpinFreeSlots();
    }

    System.Collections.IEnumerator StartGoldSpin(float rotation)
    {
        yield return new WaitForSeconds(0.6f);
        StartTurntableRotation(rotation);
    }

    /// <summary>
    /// Setting isFreeRounding stops ShowVideo and any later call here from starting another free
    /// spin.
    /// </summary>
    private void SpinFreeSlots()
    {
        if (isFreeRounding)
        {
            return;
        }
        isFreeRounding = true;
        Singleton<EventLogger>.Instance.LogEventTotal("click_free_spin", "action", "spin");
        float rotation = GetRotation(freeSlotsList, SlotsType.FreeType) - 2160;
        StartTurntableRotation(rotation);
    }

    /// <summary>
    /// Requires the turntable to already carry a TweenRotation, whose animation curve is copied.
    /// The new tween starts at the current angle, runs for 5 s, and on finish hands over to the
    /// disappear method of the current mode.
    /// </summary>
    private void StartTurntableRotation(float rotation)
    {
        if (mSlotsBg == null)
        {
            if (currentSlotsType == SlotsType.FreeType)
            {
                mSlotsBg = allObjects["free_slots_turntable"];
            }
            if (currentSlotsType == SlotsType.GoldType)
            {
                mSlotsBg = allObjects["gold_slots_turntable"];
                mSlotsBg.GetComponent<EffectFlowLightForTex>().PauseFlash();
            }
        }

        // The gold turntable's flowing-light effect is paused during the spin.
        if (currentSlotsType == SlotsType.GoldType)
        {
            mSlotsBg.GetComponent<EffectFlowLightForTex>().PauseFlash();
        }

        var slotsRotation = mSlotsBg.GetComponent<TweenRotation>();
        var tweenRotation = mSlotsBg.AddComponent<TweenRotation>();
        tweenRotation.from = new Vector3(0f, 0f, slotsRotation.transform.localEulerAngles.z);
        tweenRotation.to = new Vector3(0f, 0f, rotation);
        tweenRotation.duration = 5f;
        tweenRotation.animationCurve = slotsRotation.animationCurve;
        if (currentSlotsType == SlotsType.FreeType)
        {
            tweenRotation.onFinished.Add(new EventDelegate(FreeSlotsDisappear));
        }
        if (currentSlotsType == SlotsType.GoldType)
        {
            tweenRotation.onFinished.Add(new EventDelegate(GoldSlotsDisappear));
        }
        tweenRotation.Play(true);
        // Kept so the finish handlers can destroy it.
        mNowTween = tweenRotation;
    }

    /// <summary>
    /// Picks a prize id using the weights in the list and maps it to an angle of 60 degrees per id
    /// step, with id 1 at 0; for example, id 4 gives -180. The id is stored for the matching mode
    /// so the award can be looked up later.
    /// </summary>
    private float GetRotation(List<SlotsModel> currenSlotsList, SlotsType currentType)
    {
        float everyPartRotation = 60;
        var randomList = new List<RandomUtil.RandomObject>();
        foreach (var slotsModel in currenSlotsList)
        {
            randomList.Add(new RandomUtil.RandomObject(slotsModel.weight, slotsModel.id));
        }
        var randomId = RandomUtil.GetRandomNumberByWeight(randomList);
        if (currentType == SlotsType.FreeType)
        {
            currentFreeBonusId = randomId;
        }
        if (currentType == SlotsType.GoldType)
        {
            currentGoldBonusId = randomId;
        }

        var totalRotation = -(everyPartRotation * (randomId - 1));
        return totalRotation;
    }

    /// <summary>
    /// Returns the index of the first entry with the smallest diamond count; ties keep the earlier
    /// index, and an empty list gives 0.
    /// </summary>
    private int GetMinDiamondIndex(List<SlotsModel> currenSlotsList)
    {
        int index = 0;
        var min = Int32.MaxValue;
        for (var j = 0; j < currenSlotsList.Count; j++)
        {
            var slotsModel = currenSlotsList[j];
            if (slotsModel.diamond < min)
            {
                min = slotsModel.diamond;
                index = j;
            }
        }
        return index;
    }

    /// <summary>
    /// Slides the panel down 1500 units in 0.25 s while shrinking it to zero over 0.5 s; the end of
    /// the slide calls DestroyFreeTween.
    /// </summary>
    private void FreeSlotsDisappear()
    {
        TweenPos(freeSlotsPanel, new Vector3(0f, 0f, 0f),
            new Vector3(0f, -1500f, 0f), 0.25f, DestroyFreeTween);

        TweenSca(freeSlotsPanel, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f), 0.5f);
    }

    /// <summary>
    /// Stores the tween in mNowPosition so the destroy handlers can remove it.
    /// </summary>
    private void TweenPos(GameObject obj, Vector3 from, Vector3 to, float duration, EventDelegate.Callback call)
    {
        var tweenPos = obj.AddComponent<TweenPosition>();
        tweenPos.from = from;
        tweenPos.to = to;
        tweenPos.duration = duration;
        tweenPos.onFinished.Add(new EventDelegate(call));
        tweenPos.Play(true);
        mNowPosition = tweenPos;
    }
    private void TweenSca(GameObject obj, Vector3 from, Vector3 to, float duration)
    {
        var tweenSca = obj.AddComponent<TweenScale>();
        tweenSca.from = from;
        tweenSca.to = to;
        tweenSca.duration = duration;
        tweenSca.Play(true);
    }
    private void TweenSca(GameObject obj, Vector3 from, Vector3 to, float duration, EventDelegate.Callback call)
    {
        var tweenSca = obj.AddComponent<TweenScale>();
        tweenSca.from = from;
        tweenSca.to = to;
        tweenSca.duration = duration;
        tweenSca.Play(true);
    }
    private void TweenRot(GameObject obj, Vector3 from, Vector3 to, float duration, UITweener.Style style)
    {
        var tweenRot = obj.AddComponent<TweenRotation>();
        tweenRot.from = from;
        tweenRot.to = to;
        tweenRot.duration = duration;
        tweenRot.style = style;
        tweenRot.Play(true);
    }
    private void TweenRot(GameObject obj, Vector3 from, Vector3 to, float duration, UITweener.Style style, EventDelegate.Callback call)
    {
        var tweenRot = obj.AddComponent<TweenRotation>();
        tweenRot.from = from;
        tweenRot.to = to;
        tweenRot.duration = duration;
        tweenRot.onFinished.Add(new EventDelegate(call));
        tweenRot.Play(true);
    }

    /// <summary>
    /// Same exit as FreeSlotsDisappear, ending in DestroyGoldTween.
    /// </summary>
    private void GoldSlotsDisappear()
    {
        TweenPos(goldSlotsPanel, new Vector3(0f, 0f, 0f),
            new Vector3(0f, -1500f, 0f), 0.25f, DestroyGoldTween);
        TweenSca(goldSlotsPanel, new Vector3(1f, 1f, 1f), new Vector3(0f, 0f, 0f), 0.5f);
    }

    /// <summary>
    /// Removes the spin and exit tweens, then shows and credits the prize at list index id - 1 (id
    /// 2 credits freeSlotsList[1].diamond). It then saves today as the free-spin day with gold
    /// unused, so InitData opens the gold wheel on later visits today.
    /// </summary>
    private void DestroyFreeTween()
    {
        UnityEngine.Object.Destroy(mNowTween);
        UnityEngine.Object.Destroy(mNowPosition);
        UnityEngine.Object.Destroy(mNowScale);
        InitSlotsAwardPanel(freeSlotsList[currentFreeBonusId - 1].diamond);
        if (currentFreeBonusId > 0)
        {
            Singleton<UserDataManager>.Instance.AddUserDiamond("free_slot_reward", freeSlotsList[currentFreeBonusId - 1].diamond);
        }
        slotsStateModel.signInYear = DateTime.Now.Year;
        slotsStateModel.signInDay = DateTime.Now.DayOfYear;
        slotsStateModel.isGoldUsed = false;
        Singleton<UserDataManager>.Instance.SetSlotsState(slotsStateModel);
    }

    /// <summary>
    /// Marking gold as used makes InitData fall back to the free wheel on the next open.
    /// </summary>
    private void DestroyGoldTween()
    {
        UnityEngine.Object.Destroy(mNowTween);
        UnityEngine.Object.Destroy(mNowPosition);
        UnityEngine.Object.Destroy(mNowScale);
        InitSlotsAwardPanel(goldSlotsList[currentGoldBonusId - 1].diamond);
        if (currentGoldBonusId > 0)
        {
            Singleton<UserDataManager>.Instance.AddUserDiamond("gold_slot_reward", goldSlotsList[currentGoldBonusId - 1].diamond);
        }
        slotsStateModel.isGoldUsed = true;

        Singleton<UserDataManager>.Instance.SetSlotsState(slotsStateModel);
    }

    /// <summary>
    /// An interstitial follows the close only in free mode, and only when one is ready.
    /// </summary>
    private void CloseWindow(GameObject obj)
    {
        Singleton<SoundManager>.Instance.playButtonClip();
        GameUIUtils.OnCloseWindow(WindowID.WindowID_Slots);
        var interstitialAdsManager = Singleton<InterstitialAdsManager>.Instance;

        if (currentSlotsType == SlotsType.FreeType && interstitialAdsManager.IsCanShow())
        {
            interstitialAdsManager.ShowAd(null);
            Singleton<EventLogger>.Instance.LogEventTotal("ad_interstitial_from", "from", "after_spin");
        }

    }

    /// <summary>
    /// Unregisters the proxy that InitData registered.
    /// </summary>
    public override void OnRemove()
    {
        Facade.Instance.RemoveProxy("SlotsProxy");
    }
}
