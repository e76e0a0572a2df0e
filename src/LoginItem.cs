/*
 * Drives one row of a product list: Init reads the row's index from the GameObject name, collects
 * its child objects by name, loads that index's UserProductModel from the shared LoginProxy, and
 * builds either a locked overlay or the full unlocked view. Every frame, Update has the proxy
 * refresh the product state and advances the production timer, paying boosted profit when a cycle
 * ends. Every 0.1 s it also refreshes price labels and the sprites that show whether the row is
 * affordable. Click handlers unlock the row, start a manual cycle, buy more units through
 * ProductChangedProxy, or spend gold on a boost. Model changes are written back to the proxy list
 * through UpdateProductModel.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class LoginItem : MonoBehaviour
{
    /// <summary>
    /// Row index at which CheckGuide may show the BuySecondProduct guide.
    /// </summary>
    private const int SECOND_PRODUCT_POS = 1;
    /// <summary>
    /// Seconds between the throttled label and affordability refreshes in Update; the progress bar
    /// is still updated every frame.
    /// </summary>
    private const float UPDATE_INTERVAL = 0.1f;
    /// <summary>
    /// Has two uses: in auto mode a cycle shorter than this switches the row to full-bar batched
    /// payout, and it is the minimum gap between time-label refreshes in UpdateProducingItem.
    /// </summary>
    private const float FULL_PROGRESS_TIME = 0.3f;
    /// <summary>
    /// Appended on a new line after the remaining-time text while the product runs automatically.
    /// </summary>
    private const string AUTO_STRING = "\nAuto";

    /// <summary>
    /// Child GameObjects keyed by name; every lookup below uses a literal key, so a missing child
    /// makes the Dictionary indexer throw KeyNotFoundException.
    /// </summary>
    private Dictionary<string, GameObject> allObjects;
    private LoginProxy loginProxy;
    /// <summary>
    /// Parsed from the GameObject's name. It indexes UserProductList and picks sprites named
    /// "group_" plus currentPos + 1, so row "0" uses "group_1".
    /// </summary>
    private int currentPos;
    private UIAtlas _LevelMainAtlas;
    private UIAtlas _CommonMainAtlas;
    private LoginHelper loginHelper;
    private GameObject _LockItem;
    private GameObject _IconParent;
    /// <summary>
    /// Time.time of the last throttled refresh in Update.
    /// </summary>
    private float updateLockItemTime = 0f;
    /// <summary>
    /// Stays false until Init finishes, which keeps Update from touching fields that are not yet
    /// set.
    /// </summary>
    private bool isInitDone = false;
    private UserProductModel userProductModel;
    private Color32 defaultBtnColor;
    private Color32 pressedBtnColor;
    /// <summary>
    /// Set once in auto mode when a cycle is shorter than FULL_PROGRESS_TIME; nothing in this class
    /// clears it, so from then on the bar stays full and profit is paid in batches.
    /// </summary>
    private bool isFullProgress;
    /// <summary>
    /// Reused across frames for the batched auto payout; set() overwrites its value before each
    /// use.
    /// </summary>
    private BigNumber tmpEarnedMoney = new BigNumber();

    #region 初始化数据

    /// <summary>
    /// Must be called before Update does anything. InitData runs first because InitView reads
    /// allObjects and userProductModel.
    /// </summary>
    public void Init()
    {
        InitData();
        InitView();
        isInitDone = true;
    }

    #endregion

    #region 更新状态

    /// <summary>
    /// Skips all work until Init has completed and the proxy has been found.
    /// </summary>
    private void Update()
    {
        if (!isInitDone || loginProxy == null)
        {
            return;
        }

        loginProxy.UpdateProductState(currentPos);
        UpdateProgressState();
        // Throttle: at 60 fps this block runs about once every six frames.
        if (Time.time - updateLockItemTime >= UPDATE_INTERVAL)
        {
            updateLockItemTime = Time.time;
            // The lock label is refreshed only while the proxy reports the maximum buy rate.
            if (loginProxy.IsMaxBuyRate())
            {
                UpdateLockNum();
            }

            // Each of these three methods returns early in the lock state that does not apply to
            // it, so calling all of them every tick is harmless.
            UpdateUnlockItemCount();
            UpdateLockAffordState();
            UpdateUnlockAffordState();
        }
    }

    #endregion

    #region 初始化view之前 初始化一些默认数据

    private void InitData()
    {

        allObjects = GameUIUtils.CollectAllGameObjects(gameObject);
        // A row object named "3" gives currentPos 3; the same value must be a valid index into
        // UserProductList.
        currentPos = ConvertUtil.Str2Int(gameObject.name);
        loginProxy = Facade.Instance.RetrieveProxy("LoginProxy") as LoginProxy;
        loginHelper = new LoginHelper();
        _CommonMainAtlas = ResourceUtils.GetAtlas("MainAtlas",true);
        _LevelMainAtlas = ResourceUtils.GetAtlas("LevelAtals", true);
        // The model is read once here. Later changes reach the proxy only through
        // UpdateProductModel.
        userProductModel = loginProxy.UserProductList[currentPos];
        defaultBtnColor = new Color32(255, 255, 255, 255);
        // These are the default and pressed tints that UpdatePriceBg applies to the buy button.
        pressedBtnColor = new Color32(200, 200, 200, 255);
    }

    #endregion
    
    #region 初始化view

    /// <summary>
    /// Builds only one of the two views. An unlocked row never creates the lock overlay fields, and
    /// a locked row builds the unlocked fields later in ClickLockItem.
    /// </summary>
    private void InitView()
    {
        _LockItem = allObjects["lock_item"];
        _IconParent = allObjects["icon_parent"];

        if (userProductModel.Locked)
        {
            InitLockItem();
        }
        else
        {
            InitUnlcokItem();
        }
    }

    #endregion

    #region 未解锁前界面

    private UISprite _LockBgSprite;
    private UILabel _LockNumberLabel;

    /// <summary>
    /// Hides the icon and the top content and shows the lock overlay with the unlock price, the
    /// level icon and the product name. The overlay itself is the click target.
    /// </summary>
    private void InitLockItem()
    {
        _LockBgSprite = allObjects["lock_bg"].GetComponent<UISprite>();
        _IconParent.SetActive(false);

        GameObject topContent = allObjects["top_content"];
        topContent.SetActive(false);

        _LockItem.SetActive(true);
        UIEventListener.Get(_LockItem).onClick = ClickLockItem;
        _LockNumberLabel = allObjects["lock_number"].GetComponent<UILabel>();
        _LockNumberLabel.text = userProductModel.CostMoney.ToStringNormal(true);

        UISprite iconSprite = allObjects["unlock_icon"].GetComponent<UISprite>();
        iconSprite.atlas = _LevelMainAtlas;
        Singleton<ResourceHelper>.Instance.SetSpriteByLevel(ref iconSprite, "group_" + (currentPos + 1));

        UILabel unlockName = allObjects["unlock_name"].GetComponent<UILabel>();
        unlockName.text = userProductModel.name;
    }

    /// <summary>
    /// Acts only when the user's money passes isBiggerThan against the unlock cost. It removes the
    /// overlay, builds the unlocked view and repositions the parent UITable. It then marks the
    /// model unlocked, starts run_time at now and writes the model back. Only after that does it
    /// deduct the price and report the purchase, with the current buy rate, to ProductChangedProxy.
    /// </summary>
    public void ClickLockItem(GameObject go)
    {
        BigNumber unlockPrice = userProductModel.CostMoney;
        if (Singleton<UserDataManager>.Instance.GetUserMoney().isBiggerThan(unlockPrice))
        {
            Singleton<SoundManager>.Instance.playMoneyClip();
            loginHelper.UnlockItemLogEvent(currentPos);
            loginHelper.CheckFakeRank(currentPos);
            Destroy(_LockItem);
            InitUnlcokItem();
            gameObject.transform.parent.GetComponent<UITable>().Reposition();
            userProductModel.Locked = false;
            userProductModel.run_time = Time.time;
            UpdateProductModel();
            loginHelper.MinusUserMoney(unlockPrice);
            ProductChangedProxy productChangedProxy =
                Facade.Instance.RetrieveProxy("ProductChangedProxy") as ProductChangedProxy;
            productChangedProxy.ProductAddByMoney(currentPos, loginProxy.BuyRate, unlockPrice);
        }
    }

    /// <summary>
    /// Returns for good once the guide id is in ShowedGuideList. Otherwise the guide appears only
    /// for row 1 while that row is still locked and affordable, and the grandparent UIScrollView is
    /// reset first.
    /// </summary>
    private void CheckGuide()
    {
        if (Singleton<GuideManager>.Instance.ShowedGuideList.Contains((int)GuideID.BuySecondProduct))
        {
            return;
        }

        if (currentPos == SECOND_PRODUCT_POS && Singleton<UserDataManager>.Instance.GetUserMoney().isBiggerThan(userProductModel.CostMoney) && userProductModel.Locked)
        {
            gameObject.transform.parent.parent.GetComponent<UIScrollView>().ResetPosition();
            Singleton<GuideManager>.Instance.ShowGuideView((int)GuideID.BuySecondProduct);
        }
    }

    /// <summary>
    /// After Destroy runs at the end of the frame, Unity's overloaded equality makes _LockItem
    /// compare equal to null, so this check stops affordability updates for unlocked rows.
    /// </summary>
    private void UpdateLockAffordState()
    {
        if (_LockItem == null)
        {
            return;
        }

        CheckGuide();

        // Swaps the overlay background between "unlocked" when the user can pay and "unlocked_1"
        // when they cannot.
        if (Singleton<UserDataManager>.Instance.GetUserMoney().isBiggerThan(userProductModel.CostMoney))
        {
            _LockBgSprite.spriteName = "unlocked";
        }
        else
        {
            _LockBgSprite.spriteName = "unlocked_1";
        }
    }

    /// <summary>
    /// Public so other code can refresh the unlock price; it does nothing once the overlay is gone.
    /// </summary>
    public void UpdateLockNum()
    {
        if (_LockItem == null)
        {
            return;
        }

        _LockNumberLabel.text = userProductModel.CostMoney.ToStringNormal(true);
    }

    #endregion

    #region 初始化解锁后的界面（出去锁状态的sprite其他改变都放在 UpdateProductState 中）

    private UIAtlas _TempAtlas;
    private UISprite _LockUnlockSprite;
    private UILabel _UnlockNumberLabel;
    private UISprite _IconNumBgSprite;
    private UISprite _ProgressSprite;
    private UILabel _ProgressLabel;
    private UISprite _BuyBgSprite;
    private UILabel _TimeLabel;
    private UITexture _ProgressTexture;
    private UILabel _IconNumLabel;
    private UILabel _BuyPriceLabel;
    private UILabel _DanweiLabel;
    private UILabel _BuyNumberLabel;
    private GameObject _IconRound;

    /// <summary>
    /// Builds the unlocked row. The icon parent, the icon and the progress sprite all route clicks
    /// to ProductOne, the bottom bar to ClickBuyOnce, and the time button to the manager panel.
    /// </summary>
    private void InitUnlcokItem()
    {
        if (_LockItem != null)
        {
            Destroy(_LockItem);
        }

        // Reads the entry straight from the proxy list rather than from the cached field.
        UserProductModel userInfo = loginProxy.UserProductList[currentPos];
       
        _IconParent.SetActive(true);

        GameObject topContent = allObjects["top_content"];
        topContent.SetActive(true);

        UIEventListener.Get(_IconParent).onClick = ProductOne;

        _MoneyParticle = allObjects["moneyParticle"].GetComponent<ParticleSystem>();
        UISprite iconSprite = allObjects["icon"].GetComponent<UISprite>();
        Singleton<ResourceHelper>.Instance.SetSpriteByLevel(ref iconSprite, "group_" + (currentPos + 1));
        UIEventListener.Get(iconSprite.gameObject).onClick = ProductOne;

        _IconRound = allObjects["icon_round"];

        _IconNumLabel = allObjects["icon_number"].GetComponent<UILabel>();
        _IconNumLabel.text = userInfo.Number.ToString();
        _IconNumBgSprite = allObjects["icon_progress"].GetComponent<UISprite>();
        // The small bar under the unit count shows GetNumberProgress as a 0 to 1 fill.
        _IconNumBgSprite.fillAmount = userInfo.GetNumberProgress();

        UISprite animationEffect = topContent.GetComponent<UISprite>();
        animationEffect.atlas = _LevelMainAtlas;
        Singleton<ResourceHelper>.Instance.SetSpriteByLevel(ref animationEffect, "Group_bg");

        _ProgressSprite = allObjects["top_progress"].GetComponent<UISprite>();
        UIEventListener.Get(_ProgressSprite.gameObject).onClick = ProductOne;
        // The progress bar starts empty; UpdateProgressState fills it from then on.
        _ProgressSprite.fillAmount = 0f;

        _ProgressLabel = allObjects["product_number"].GetComponent<UILabel>();
        // Shows either boosted profit per second with a "/Sec" suffix or boosted profit per cycle.
        if (userInfo.IsShowSec)
        {
            _ProgressLabel.text = CalculateMoneyUtil.GetBoostedMoney(userInfo.CalculateProfitPerSec()).ToStringNormal(true) + "/Sec";
        }
        else
        {
            _ProgressLabel.text = CalculateMoneyUtil.GetBoostedMoney(userInfo.CalculateProductProfit()).ToStringNormal(true);
        }

        _BuyBgSprite = allObjects["buttom_content"].GetComponent<UISprite>();
        UIEventListener.Get(_BuyBgSprite.gameObject).onClick = ClickBuyOnce;

        _BuyNumberLabel = allObjects["buy_number"].GetComponent<UILabel>();

        // At maximum buy rate the multiplier comes from CostMoney.Tmp; otherwise it is the proxy's
        // BuyRate, for example "x10".
        if (loginProxy.IsMaxBuyRate())
        {
            _BuyNumberLabel.text = "x" + userInfo.CostMoney.Tmp;
        }
        else
        {
            _BuyNumberLabel.text = "x" + loginProxy.BuyRate;
        }

        _BuyPriceLabel = allObjects["buy_money"].GetComponent<UILabel>();
        {
            _BuyPriceLabel.text = userInfo.CostMoney.ToStringWithOutUnits();
        }

        _DanweiLabel = allObjects["buy_moneydan"].GetComponent<UILabel>();
        _DanweiLabel.text = userInfo.CostMoney.GetDanWei();

        _TimeLabel = allObjects["time_content_txt"].GetComponent<UILabel>();
        // Cycle length is need_time divided by TmpSpeed, so need_time 6 at TmpSpeed 2 gives 3
        // seconds. The 1.0 factor keeps the division floating-point even when both fields are
        // integers.
        double needTime = userInfo.need_time*1.0/userInfo.TmpSpeed;
        _TimeLabel.text = TimeUtils.GetTimeFormat(needTime);
        UISprite timeContent = allObjects["time_content"].GetComponent<UISprite>();
        Singleton<ResourceHelper>.Instance.SetSpriteByLevel(ref timeContent, "time_button");
        UIEventListener.Get(timeContent.gameObject).onClick = ShowManagerPanel;

        _ProgressTexture = allObjects["Texture"].GetComponent<UITexture>();

        // An automatic product gets its running look right away, before the first Update.
        if (userInfo.IsAuto)
        {
            SetStateToAuto();
        }

        // Applies every sprite, atlas and material that depends on the current ProductState.
        UpdateProductState();
    }

    /// <summary>
    /// Ignored while a manual cycle is already running or the product is automatic. Otherwise it
    /// starts a cycle with run_time and lasttime set to now, writes the model back and switches the
    /// icon to its running sprite.
    /// </summary>
    public void ProductOne(GameObject go)
    {
        if (userProductModel.is_run || userProductModel.IsAuto)
        {
            return;
        }

        Singleton<SoundManager>.Instance.playButtonClip();

        userProductModel.is_run = true;
        userProductModel.run_time = Time.time;
        userProductModel.lasttime = Time.time;
        UpdateProductModel();
        UpdateParentIconImg();
    }

    /// <summary>
    /// When affordable, it plays the sound and the money particle, runs the helper's guide check,
    /// deducts the cost and reports the purchase to ProductChangedProxy with the current buy rate.
    /// </summary>
    public void ClickBuyOnce(GameObject go)
    {
        BigNumber money = userProductModel.CostMoney;
        if (Singleton<UserDataManager>.Instance.GetUserMoney().isBiggerThan(money))
        {
            Singleton<SoundManager>.Instance.playMoneyClip();
            loginHelper.CheckGuide(currentPos, userProductModel);
            _MoneyParticle.Play();
            loginHelper.MinusUserMoney(money);
            ProductChangedProxy productChangedProxy =
                Facade.Instance.RetrieveProxy("ProductChangedProxy") as ProductChangedProxy;
            productChangedProxy.ProductAddByMoney(currentPos, loginProxy.BuyRate, money);
        }
    }

    #endregion

    #region 底部Invest按键

    /// <summary>
    /// Opens the manager window from the time button on the row.
    /// </summary>
    private void ShowManagerPanel(GameObject obj)
    {
        Singleton<SoundManager>.Instance.playButtonClip();
        GameUIUtils.OnShowWindow(WindowID.WindowID_Manager);
    }

    #endregion

    #region GoldBoost

    /// <summary>
    /// Changes the gold coins by -10 and adds 10 to the used-bar total. It logs the event and
    /// records this position in the gold item list, then refreshes the row's numbers. Finally it
    /// broadcasts the state change and opens the after-gold window with the product's name.
    /// </summary>
    private void OnClickBoost(GameObject go)
    {
        Singleton<SoundManager>.Instance.playButtonClip();

        ExchangeCoinUtil.ChangeGoldCoins(-10, false);
        Singleton<CommonNativaDataManager>.Instance.GoldenBarUsedTotalNumber =
            Singleton<CommonNativaDataManager>.Instance.GoldenBarUsedTotalNumber + 10;
        FacebookLogger.CoinGold("gold");

        LogEvent(currentPos.ToString());
        Singleton<UserDataManager>.Instance.UpdateGoldItemList(currentPos);
        UpdateNumber();
        Facade.Instance.SendNotification("cmd_update_gold_item_state");
        GameUIUtils.OnShowWindow(WindowID.WindowID_AfterGold);
        Facade.Instance.SendNotification("cmd_after_gold_item_name",userProductModel.name);
    }

    /// <summary>
    /// Each level check is a separate if. The label is "use" followed by the position, so row 2
    /// logs "use2" under that level's action name.
    /// </summary>
    private void LogEvent(string postion)
    {
        if (LevelManager.Instance.IsLevel_1())
        {
            Singleton<EventLogger>.Instance.LogEventTotal("use_goldboost_maps", "america_action", "use" + postion);
        }
        if (LevelManager.Instance.IsLevel_2())
        {
            Singleton<EventLogger>.Instance.LogEventTotal("use_goldboost_maps", "africa_action", "use" + postion);
        }
        if (LevelManager.Instance.IsLevel_3())
        {
            Singleton<EventLogger>.Instance.LogEventTotal("use_goldboost_maps", "europe_action", "use" + postion);
        }
    }

    /// <summary>
    /// Does nothing while the ShouldShowOverGlid switch is off.
    /// </summary>
    public void UpdateGoldState()
    {
        if (!Singleton<SwitchersManager>.Instance.ShouldShowOverGlid)
        {
            return;
        }
        GameObject goldIcon = allObjects["GoldIconBtn"];
        GameObject goButton = allObjects["GoldBoost"];
        // The button is shown only while the icon is not active in the hierarchy, the row is
        // unlocked, and the position is not yet in the gold item list. Otherwise, including when
        // the icon is already active, both objects are hidden and the click handler is removed.
        if (!goldIcon.activeInHierarchy && !loginProxy.UserProductList[currentPos].Locked && !Singleton<UserDataManager>.Instance.GetGoldItemList().Contains(currentPos))
        {
            goldIcon.SetActive(true);
            goButton.SetActive(true);
            UIEventListener.Get(goButton).onClick = OnClickBoost;
        }
        else
        {
            goldIcon.SetActive(false);
            goButton.SetActive(false);
            UIEventListener.Get(goButton).onClick = null;
        }
    }

    #endregion

    #region 通过当前状态更新view

    /// <summary>
    /// Gives the time label a light-blue tint of RGB 27, 243, 255 and hides the round icon overlay,
    /// which is only meaningful for manual cycles.
    /// </summary>
    public void SetStateToAuto()
    {
        UpdateParentIconImg();
        _TimeLabel.color = new Color(27 / 255f, 243 / 255f, 1, 1);
        _IconRound.SetActive(false);
    }

    /// <summary>
    /// Refreshes the progress background, icon, bar material and price button for the state that
    /// loginProxy.GetCurrentState reports.
    /// </summary>
    public void UpdateProductState()
    {
        UpdateProgressBg();
        UpdateParentIconImg();
        UpdateItemTexture();
        UpdatePriceBg();
    }

    /// <summary>
    /// A row counts as running during a manual cycle or whenever it is automatic. Normal and Bonus
    /// load level sprites, "icon_button2" when running and "icon_button" when idle. Gold and
    /// GoldAndBonus switch to the common atlas and use the gold or silver names, with the
    /// "_Initial" variant when idle.
    /// </summary>
    private void UpdateParentIconImg()
    {
        ProductState state = loginProxy.GetCurrentState(currentPos);

        bool isRunning = userProductModel.is_run || userProductModel.IsAuto;

        UISprite iconSprite = _IconParent.GetComponent<UISprite>();
        switch (state)
        {
            case ProductState.Normal:
            case ProductState.Bonus:
                if (isRunning)
                {
                    Singleton<ResourceHelper>.Instance.SetSpriteByLevel(ref iconSprite, "icon_button2");
                }
                else
                {
                    Singleton<ResourceHelper>.Instance.SetSpriteByLevel(ref iconSprite, "icon_button");
                }

                break;
            case ProductState.Gold:
                iconSprite.atlas = _CommonMainAtlas;
                iconSprite.spriteName = isRunning ? "Gold_Icon_BG" : "Gold_Icon_BG_Initial";
                break;
            case ProductState.GoldAndBonus:
                iconSprite.atlas = _CommonMainAtlas;
                iconSprite.spriteName = isRunning ? "Silver_Icon_BG" : "Silver_Icon_BG_Initial";
                break;
        }
    }

    /// <summary>
    /// Picks the background of the small unit-count bar from the common atlas; Normal and Bonus
    /// share "progress_bar".
    /// </summary>
    private void UpdateProgressBg()
    {
        ProductState state = loginProxy.GetCurrentState(currentPos);

        switch (state)
        {
            case ProductState.Normal:
            case ProductState.Bonus:
                _IconNumBgSprite.atlas = _CommonMainAtlas;
                _IconNumBgSprite.spriteName = "progress_bar";
                break;
            case ProductState.Gold:
                _IconNumBgSprite.atlas = _CommonMainAtlas;
                _IconNumBgSprite.spriteName = "Gold_Coin_Button";
                break;
            case ProductState.GoldAndBonus:
                _IconNumBgSprite.atlas = _CommonMainAtlas;
                _IconNumBgSprite.spriteName = "Silver_Icon_Grade_Button";
                break;
        }
    }

    /// <summary>
    /// Sets both the bar sprite and the texture's material for each state. When
    /// ShouldShowBlueProgress is off, Bonus changes nothing, so the row keeps whatever look it had
    /// before.
    /// </summary>
    private void UpdateItemTexture()
    {
        ProductState state = loginProxy.GetCurrentState(currentPos);

        switch (state)
        {
            case ProductState.Normal:
                _ProgressTexture.material = Singleton<ResouresPool>.Instance.GreenItemMaterial;
                _ProgressSprite.atlas = _CommonMainAtlas;
                _ProgressSprite.spriteName = "GreenItem";
                break;
            case ProductState.Bonus:
                if (!Singleton<SwitchersManager>.Instance.ShouldShowBlueProgress)
                {
                    break;
                }

                _ProgressTexture.material = Singleton<ResouresPool>.Instance.BlueItemMaterial;
                _ProgressSprite.atlas = _CommonMainAtlas;
                _ProgressSprite.spriteName = "BlueItem";
                break;
            case ProductState.Gold:
                _ProgressTexture.material = Singleton<ResouresPool>.Instance.GoldMaterial;
                _ProgressSprite.atlas = _CommonMainAtlas;
                _ProgressSprite.spriteName = "Gold_ProgressBar";
                break;
            case ProductState.GoldAndBonus:
                _ProgressTexture.material = Singleton<ResouresPool>.Instance.SilverMaterial;
                _ProgressSprite.atlas = _CommonMainAtlas;
                _ProgressSprite.spriteName = "Silver_ProgressBar";
                break;
        }
    }

    /// <summary>
    /// Restores the buy button's look for the current state. This is also what undoes the disabled
    /// "buy_button_lock" look set in UpdateUnlockAffordState once the user can afford the row
    /// again.
    /// </summary>
    public void UpdatePriceBg()
    {
        ProductState state = loginProxy.GetCurrentState(currentPos);

        switch (state)
        {
            case ProductState.Normal:
            case ProductState.Bonus:
                _BuyBgSprite.atlas = _CommonMainAtlas;
                _BuyBgSprite.spriteName = "buy_button";
                _BuyBgSprite.GetComponent<UIButtonColor>().enabled = true;
                _BuyBgSprite.GetComponent<UIButtonColor>().defaultColor = defaultBtnColor;
                _BuyBgSprite.GetComponent<UIButtonColor>().pressed = pressedBtnColor;
                break;
            case ProductState.Gold:
                _BuyBgSprite.GetComponent<UIButton>().enabled = true;
                _BuyBgSprite.atlas = _CommonMainAtlas;
                _BuyBgSprite.spriteName = "Gold_Button";
                _BuyBgSprite.GetComponent<UIButton>().defaultColor = defaultBtnColor;
                _BuyBgSprite.GetComponent<UIButton>().normalSprite = "Gold_Button";
                _BuyBgSprite.GetComponent<UIButton>().pressedSprite = "Gold_Button_Dark";
                _BuyBgSprite.GetComponent<UIButton>().disabledSprite = "Gold_Button_Dark";
                break;
            case ProductState.GoldAndBonus:
                _BuyBgSprite.GetComponent<UIButton>().enabled = true;
                _BuyBgSprite.atlas = _CommonMainAtlas;
                _BuyBgSprite.spriteName = "Silver_Button";
                _BuyBgSprite.GetComponent<UIButton>().defaultColor = defaultBtnColor;
                _BuyBgSprite.GetComponent<UIButton>().normalSprite = "Silver_Button";
                _BuyBgSprite.GetComponent<UIButton>().pressedSprite = "Silver_Button_Dark";
                _BuyBgSprite.GetComponent<UIButton>().disabledSprite = "Silver_Button_Dark";
                break;
        }
    }

    /// <summary>
    /// Refreshes every number on an unlocked row. At maximum buy rate a Tmp of 0 is shown as "x1".
    /// </summary>
    public void UpdateNumber()
    {
        if (userProductModel.Locked)
        {
            return;
        }

        if (userProductModel.IsShowSec)
        {
            _ProgressLabel.text = CalculateMoneyUtil.GetBoostedMoney(userProductModel.CalculateProfitPerSec()).ToStringNormal(true) + "/Sec";
        }
        else
        {
            _ProgressLabel.text = CalculateMoneyUtil.GetBoostedMoney(userProductModel.CalculateProductProfit()).ToStringNormal(true);
        }

        _IconNumLabel.text = userProductModel.Number.ToString();
        _IconNumBgSprite.fillAmount = userProductModel.GetNumberProgress();
        BigNumber costMoney = userProductModel.CostMoney;
        _BuyPriceLabel.text = costMoney.ToStringWithOutUnits();

        _DanweiLabel.text = costMoney.GetDanWei();
        if (loginProxy.IsMaxBuyRate())
        {
            if (costMoney.Tmp == 0)
            {
                _BuyNumberLabel.text = "x1";
            }
            else
            {
                _BuyNumberLabel.text = "x" + costMoney.Tmp;
            }
        }
        else
        {
            _BuyNumberLabel.text = "x" + loginProxy.BuyRate;
        }
    }

    /// <summary>
    /// Drives the timer. Locked rows are skipped, and needTime is recomputed each frame, so a
    /// change in TmpSpeed takes effect at once.
    /// </summary>
    private void UpdateProgressState()
    {
        if (userProductModel.Locked)
        {
            return;
        }

        double needTime = userProductModel.need_time*1.0/userProductModel.TmpSpeed;
        if (userProductModel.IsAuto)
        {
            // Auto mode uses the absolute elapsed time since run_time.
            double timeInterval = Math.Abs(Time.time - userProductModel.run_time);
            if (!isFullProgress)
            {
                // Below 0.3 s the texture is shown and the bar held full, and later frames take
                // the batched branch instead.
                if (needTime < FULL_PROGRESS_TIME)
                {
                    _ProgressTexture.gameObject.SetActive(true);
                    _ProgressTexture.enabled = true;
                    _ProgressSprite.fillAmount = 1;
                    isFullProgress = true;
                }
                else if (timeInterval < needTime)
                {
                    // Because timeInterval is below needTime here, the modulo leaves it unchanged:
                    // 1.5 s into a 3 s cycle gives a fill of 0.5.
                    _ProgressSprite.fillAmount = (float) ((timeInterval%needTime)/needTime);
                    UpdateProducingItem(timeInterval,needTime);
                }
                else
                {
                    // The cycle has ended: the bar empties, one cycle is paid and run_time
                    // restarts at now.
                    _ProgressSprite.fillAmount = 0;
                    UpdateOverTimeItem(needTime);
                }
            }
            else
            {
                if (timeInterval >= needTime)
                {
                    userProductModel.run_time = Time.time;
                    // Pays every whole cycle that has passed. With a 0.1 s cycle and 0.35 s
                    // elapsed, 3 cycles are paid; run_time resets to now, so the 0.05 s remainder
                    // is not carried over.
                    tmpEarnedMoney.set(userProductModel.CalculateProductProfit()).Times(Math.Floor(timeInterval / needTime));
                    IncreaseMoney(tmpEarnedMoney);
                }
            }
        }
        else
        {
            if (userProductModel.is_run)
            {
                double timeInterval = Time.time - userProductModel.run_time;
                // A run_time later than the current time is clamped to 0 elapsed.
                if (timeInterval < 0)
                {
                    timeInterval = 0;
                }

                if (timeInterval < needTime)
                {
                    UpdateIconState(timeInterval,needTime);
                    UpdateProducingItem(timeInterval,needTime);
                }
                else
                {
                    // Clearing is_run before UpdateIconState makes it empty the bar and show the
                    // round icon. UpdateOverTimeItem then pays one cycle and sets run_time to 0,
                    // and the icon returns to its idle sprite.
                    userProductModel.is_run = false;
                    UpdateIconState(timeInterval,needTime);
                    UpdateOverTimeItem(needTime);
                    UpdateParentIconImg();
                }
            }
        }
    }

    /// <summary>
    /// Runs on every throttled tick for unlocked rows. It disables both the UIButton and the
    /// UIButtonColor and shows "buy_button_lock" while the cost cannot be paid.
    /// </summary>
    private void UpdateUnlockAffordState()
    {
        if (userProductModel.Locked)
        {
            return;
        }

        if (Singleton<UserDataManager>.Instance.GetUserMoney().isBiggerThan(userProductModel.CostMoney))
        {
            UpdatePriceBg();
        }
        else
        {
            _BuyBgSprite.GetComponent<UIButton>().enabled = false;
            _BuyBgSprite.GetComponent<UIButtonColor>().enabled = false;
            _BuyBgSprite.atlas = _CommonMainAtlas;
            _BuyBgSprite.spriteName = "buy_button_lock";
        }
    }

    /// <summary>
    /// Uses lasttime to refresh the label at most once per 0.3 s. The remaining time is rounded, so
    /// a 3 s cycle at 1.2 s shows 2; Math.Round rounds halves to the even value by default.
    /// </summary>
    private void UpdateProducingItem(double timeInterval,double needTime)
    {
        if (Time.time > userProductModel.lasttime + FULL_PROGRESS_TIME)
        {
            double restTime = Math.Round(needTime - timeInterval);
            userProductModel.lasttime = Time.time;
            SetTimeStr(restTime);
        }
    }

    private void UpdateOverTimeItem(double needTime)
    {
        // Automatic products start their next cycle immediately; manual ones park run_time at 0
        // until ProductOne is called.
        userProductModel.run_time = userProductModel.IsAuto ? Time.time : 0;
        // Pays exactly one cycle of profit, boosted inside IncreaseMoney.
        IncreaseMoney(userProductModel.CalculateProductProfit());
        SetTimeStr(needTime);
    }

    /// <summary>
    /// The bar fills as elapsed over needTime while running and is empty otherwise. The round icon
    /// is visible exactly when the row is not running, and SetActive is called only when that
    /// visibility needs to change.
    /// </summary>
    private void UpdateIconState(double timeInterval, double needTime)
    {
        _ProgressSprite.fillAmount = userProductModel.is_run ? (float) (timeInterval/needTime) : 0;
        if (_IconRound.activeInHierarchy == userProductModel.is_run)
        {
            _IconRound.SetActive(!userProductModel.is_run);
        }
    }

    private void SetTimeStr(double restTime)
    {
        string timeStr = TimeUtils.GetTimeFormat(restTime);
        if (userProductModel.IsAuto)
        {
            _TimeLabel.text = timeStr + AUTO_STRING;
        }
        else
        {
            _TimeLabel.text = timeStr;
        }
    }

    /// <summary>
    /// Updates the price, unit and multiplier labels on the throttled tick. Unlike UpdateNumber, it
    /// prints a Tmp of 0 as is.
    /// </summary>
    public void UpdateUnlockItemCount()
    {
        string buyCountPrefix = "x";
        if (userProductModel.Locked)
        {
            return;
        }

        BigNumber costMoney = userProductModel.CostMoney;
        _BuyPriceLabel.text = costMoney.ToStringWithOutUnits();
        _DanweiLabel.text = costMoney.GetDanWei();
        if (loginProxy.IsMaxBuyRate())
        {
            _BuyNumberLabel.text = buyCountPrefix + costMoney.Tmp;
        }
        else
        {
            _BuyNumberLabel.text = buyCountPrefix + loginProxy.BuyRate;
        }
    }

    #endregion

    #region 增加金钱

    /// <summary>
    /// Callers pass raw profit; the boost is applied here before the helper credits the user.
    /// </summary>
    private void IncreaseMoney(BigNumber money)
    {
        BigNumber actuallyMoney = CalculateMoneyUtil.GetBoostedMoney(money);
        loginHelper.AddUserMoney(actuallyMoney);
    }

    /// <summary>
    /// Copies the cached model back into its slot in the proxy list and has the proxy process the
    /// list. It is called after Locked, is_run or run_time change.
    /// </summary>
    private void UpdateProductModel()
    {
        loginProxy.UserProductList[currentPos] = userProductModel;
        loginProxy.UpdateProductList();
    }

    #endregion

    #region 粒子特效

    /// <summary>
    /// Assigned only in InitUnlcokItem, which is why only the unlocked view's buy button plays it.
    /// </summary>
    private ParticleSystem _MoneyParticle;

    #endregion

    #region 摧毁自己

    /// <summary>
    /// DestroyImmediate removes the whole row at once rather than at the end of the frame. This
    /// parameterless overload does not affect the Destroy(_LockItem) calls, which still reach
    /// UnityEngine.Object.Destroy.
    /// </summary>
    public void Destroy()
    {
        DestroyImmediate(gameObject);
    }

    #endregion
}
