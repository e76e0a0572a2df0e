/*
 * Keeps the player's game state in memory and reads and writes it as JSON through two storage
 * objects: LocalData (NativeDataManager) and CommonData (CommonNativaDataManager). That state
 * covers money, lifetime money, diamonds, the product list, the ad-reward window, achievements,
 * angels and many flags. The constructor registers a LitJson importer and then runs Init, which
 * loads the ad receipt, product list, achievements, money and report flag in that order. Many
 * getters load a field on first use and keep it. Setters serialize back to storage, and
 * SavePlayPrefsData flushes Unity's PlayerPrefs. ClearDataForClaim and ClearCurrentDataAndReset
 * drop cached state and run Init again, so the data is rebuilt from what storage then holds.
 */
using PureMVC.Patterns;
using System;
using System.Collections.Generic;
using System.Text;
using U2;
using UnityEngine;
/// <summary>
/// 管理用户相关的数据
/// </summary>
public class UserDataManager : Singleton<UserDataManager> {
    /// <summary>
    /// Live balance. GetUserMoney loads it from LocalData.UserMoney, and AddUserMoney and
    /// MinusUserMoney change it in place. Null means the next GetUserMoney reloads it from storage.
    /// </summary>
    private BigNumber currentUserMoney;
    /// <summary>
    /// Lifetime money total. AddUserMoney adds each non-negative amount to it, and only SaveMoney
    /// writes it to LocalData.UserTotalMoney.
    /// </summary>
    private BigNumber currentUserTotalMoney;
    /// <summary>
    /// Cached diamond balance. ChangeUserDiamond treats 0 as not yet loaded and rereads storage, so
    /// a real balance of 0 is fetched again before each change.
    /// </summary>
    private int currentUserDiamond;
    /// <summary>
    /// Time.time when the app last gained focus. Both playtime methods measure the current session
    /// from this value.
    /// </summary>
    private float mBeginTime;
    /// <summary>
    /// Ad bonus window: watchTime holds the Unix seconds at which the window started (0 means
    /// none), rewardLength holds its length in seconds, and maxAdTime caps it.
    /// </summary>
    private AdsRewardReceipt adsRewardReceipt;
    /// <summary>
    /// Achievement progress list, loaded by InitAchievementRecords and replaced by
    /// SetAchievementRecords.
    /// </summary>
    private List<AchieveModel> achievementRecords;
    /// <summary>
    /// Product list built by InitUserMainData from the product table and the saved per-product
    /// data.
    /// </summary>
    private UserMainData m_arenaData;                                  // 对应的数据结构类

    /// <summary>
    /// Angel markup cache. GetAngelMarkUp treats 0 as not loaded.
    /// </summary>
    private float currentAngelMarkUp;
    /// <summary>
    /// 当前是否有金钱的改变，用于在下一帧判断是否进行log
    /// </summary>
    private bool mMonenyChanged = false;
    /// <summary>
    /// 是否需要report unit,因为只需要汇报新安装玩家,因此判断条件是firstInstallTime不为0
    /// </summary>
    private bool mNeedReport = false;
    /// <summary>
    /// 当前的每次心跳需要汇报的里程碑
    /// </summary>
    private int[] report_unit = { 3, 4, 5, 6, 7, 8, 9, 10 };
    /// <summary>
    /// Buffer that GetUserMoney fills with set and returns. The same object is handed out on every
    /// call and overwritten each time.
    /// </summary>
    private BigNumber copyUserMoney;
    /// <summary>
    /// Buffer that GetTotalMoney fills and returns, reused the same way as copyUserMoney.
    /// </summary>
    private BigNumber copyTotalMoney;
    public UserDataManager() {
        // Lets LitJson assign JSON numbers it reads as int to long members. It runs before Init
        // because Init deserializes stored JSON.
        LitJson.JsonMapper.RegisterImporter<int, long>((int input) => input); //动态注册数据类型
        Init();
    }
    /// <summary>
    /// Object holding NativeDataManager
    /// </summary>
    private NativeDataManager LocalData {
        get {
            return NativeDataManager.Instance;
        }
    }
    /// <summary>
    /// Object holding CommonNativeDataManager
    /// </summary>
    private CommonNativaDataManager CommonData {
        get {
            return CommonNativaDataManager.Instance;
        }
    }

    /// <summary>
    /// 获取用户主数据类实例
    /// </summary>

    public UserMainData UserData {
        get {
            // Rebuilds the product list if it was cleared. Otherwise it returns the same instance
            // that UpdateMainData replaces the list of.
            if (m_arenaData == null) {
                InitUserMainData();
            }
            return m_arenaData;
        }
    }

    /// <summary>
    /// 获取或者设置远程配置的类
    /// </summary>
    public RemoteConfig mRemoteConfig {
        // Assigned from outside this class. VerifyDiamond reads its user diamond value when it is
        // not null.
        get;
        set;
    }
    /// <summary>
    /// InitUserMainData reads product tables from ModelManager, so ModelManager must be ready
    /// first. InitUserMoney only fills fields that are null, so money kept in memory survives a
    /// rerun of Init unless it was nulled beforehand.
    /// </summary>
    private void Init() {
        InitWatchAdsReceipt();
        InitUserMainData();
        InitAchievementRecords();
        InitUserMoney();
        InitReportStatus();
    }
    /// <summary>
    /// 初始化汇报状态，新安装玩家（firstInstallTime不为0）时为true
    /// </summary>
    private void InitReportStatus() {
        // getFirstInstallTime returns 0 when nothing is stored. This only ever turns reporting on,
        // and nothing in this class turns it off.
        if (getFirstInstallTime() != 0) {
            mNeedReport = true;
        }
    }
    public void OnApplicationFocus() {
        // Restarts the session clock. Call it before each OnApplicationPause, because the pause
        // handler adds the time elapsed since this value.
        mBeginTime = Time.time;
    }
    public void OnApplicationPause() {

        // For example, focus at Time.time 100, pause at 160 and a stored "30" give a stored total
        // of "90".
        float currentSectionTime = Time.time - mBeginTime;
        string userTotalTimeString = LocalData.UserTotalTime;
        float userTotalTime;
        // An empty stored value counts as zero seconds played.
        if (userTotalTimeString == string.Empty) {
            userTotalTime = 0;
        } else {
            userTotalTime = (float)ConvertUtil.Str2Double(userTotalTimeString);
        }

        userTotalTime += currentSectionTime;
        // The total is kept as a float string, parsed back with Str2Double on the next read.
        LocalData.UserTotalTime = userTotalTime.ToString();
    }
    /// <summary>
    /// 获取总共游戏玩玩了多少时间，加上当前这局的
    /// </summary>
    /// <returns></returns>
    public float GetUserTotalTime() {
        // Works like OnApplicationPause but stores nothing: the saved total plus the time since
        // the last focus.
        float currentSectionTime = Time.time - mBeginTime;
        string userTotalTimeString = LocalData.UserTotalTime;
        float userTotalTime;
        if (userTotalTimeString == string.Empty) {
            userTotalTime = 0;
        } else {
            userTotalTime = (float)ConvertUtil.Str2Double(userTotalTimeString);
        }
        return userTotalTime + currentSectionTime;
    }
    /// <summary>
    /// 当前是否是PAD屏幕
    /// </summary>
    /// <returns></returns>
    public bool IsPadScreen() {
        // Width over height. 1536x2048 gives 0.75, which counts as a pad. 1080x1920 gives 0.5625,
        // which does not. Any landscape size is above 1 and counts as a pad.
        return ((Screen.width * 1.0f / Screen.height) > 0.7);
    }
    /// <summary>
    /// 初始化游戏数据
    /// </summary>
    private void InitUserMainData() {
        // An empty stored value means a new player. Otherwise the saved per-product data is merged
        // into the current product table by product ID.
        string userjson = LocalData.UserMainData;
        //新用户情况
        if (string.IsNullOrEmpty(userjson)) {
            // New player: every entry comes from the product table, in table order.
            List<ProductModel> products = ModelManager.Instance.GetProductModels();
            UserMainData tempUserData = new UserMainData();
            tempUserData.mainList = new UserProductModel[products.Count];
            for (int i = 0, count = products.Count; i < count; i++) {
                UserProductModel newModel = new UserProductModel();
                // rate, need_time and id go through decimal first. Convert.ToInt64 and
                // Convert.ToInt32 of a decimal round to the nearest whole number, with ties going
                // to even.
                newModel.rate = Convert.ToInt64(Convert.ToDecimal(products[i].rate));
                // Prices are built as a BigNumber from two table strings, one for the number and
                // one for the unit.
                newModel.single_price = new BigNumber(ConvertUtil.Str2Double(products[i].single), ConvertUtil.Str2Int(products[i].single_unit));
                newModel.buy_price = new BigNumber(ConvertUtil.Str2Double(products[i].buy_fisrt), ConvertUtil.Str2Int(products[i].buy_fisrt_unit));
                newModel.need_time = Convert.ToDouble(Convert.ToDecimal(products[i].need_time));
                newModel.ID = Convert.ToInt32(Convert.ToDecimal(products[i].id));
                // Only the first table entry starts unlocked, owning 1 unit. All the others start
                // locked with 0.
                if (i == 0) {
                    newModel.Locked = false;
                    newModel.InitProductNumeber(1);
                } else {
                    newModel.Locked = true;
                    newModel.InitProductNumeber(0);
                }
                newModel.IsAuto = false;
                newModel.lasttime = 0;
                newModel.name = products[i].name;
                tempUserData.mainList[i] = newModel;
            }

            m_arenaData = tempUserData;
        } else {  //存在用户缓存数据的情况
            // Existing player: prices, rate, time and ID still come from the current table, so
            // table changes apply to saved games.
            List<ProductModel> products = ModelManager.Instance.GetProductModels();
            UserMainData tempUserData = new UserMainData();
            tempUserData.mainList = new UserProductModel[products.Count];
            // Maps saved entries by their id. Saved IDs that are no longer in the table are
            // ignored.
            Dictionary<int, UserSaveData> saveDatas = GetSaveDatas(userjson);
            // Unix seconds, the same clock as the saved run_time that is compared below.
            long currentUTSeconds = TimeUtils.GetCurrentUTSeconds();
            for (int i = 0, count = products.Count; i < count; i++) {
                UserProductModel newModel = new UserProductModel();
                newModel.ID = Convert.ToInt32(Convert.ToDecimal(products[i].id));
                newModel.rate = Convert.ToInt64(Convert.ToDecimal(products[i].rate));
                newModel.single_price = new BigNumber(ConvertUtil.Str2Double(products[i].single), ConvertUtil.Str2Int(products[i].single_unit));
                newModel.buy_price = new BigNumber(ConvertUtil.Str2Double(products[i].buy_fisrt), ConvertUtil.Str2Int(products[i].buy_fisrt_unit));
                newModel.need_time = Convert.ToDouble(Convert.ToDecimal(products[i].need_time));
                // A product added to the table after the save gets fresh zeroed save data, which
                // is also put into the map so the next line finds it.
                if (!saveDatas.ContainsKey(newModel.ID)) {
                    newModel.InitProductNumeber(0);
                    saveDatas[newModel.ID] = newModel.mUserSaveData;
                }
                // From here the model works on the saved object for its product.
                newModel.mUserSaveData = saveDatas[newModel.ID];
                newModel.lasttime = 0;
                // A positive run_time is the wall-clock start of a production cycle that was
                // running when the game was saved.
                if (saveDatas[newModel.ID].run_time > 0) {
                    double real_run_time = currentUTSeconds - (long)(saveDatas[newModel.ID].run_time);
                    // If less than one cycle has passed since the saved start, the cycle is still
                    // running.
                    if (real_run_time < newModel.need_time) {
                        newModel.is_run = true;
                    }
                    // Keeps only the part of the current cycle. With need_time 60 and 130 seconds
                    // elapsed, the result is 130 % 60 = 10.
                    real_run_time = real_run_time % (newModel.need_time);
                    float now = Time.time;
                    // Moves the start onto Unity's clock: run_time = Time.time − 10 in the example
                    // above, or Time.time − 45 when 45 seconds have passed.
                    newModel.run_time = now - real_run_time;
                }
                newModel.name = products[i].name;
                tempUserData.mainList[i] = newModel;
            }
            m_arenaData = tempUserData;
            // Diagnostic output only when Debugger.IsLog is on.
            if (Debugger.IsLog)
                Debugger.Log(new StringBuilder("init local data(((((((((((((((((())))))))))))UserDataManager.Instance.arenaData.list.count = ").Append(m_arenaData.mainList.Length).ToString());
        }
    }

    private void InitUserMoney() {
        // Each line fills only a null field, so a balance already held in memory is not reloaded.
        if (currentUserMoney == null) currentUserMoney = GetUserMoney();
        if (currentUserTotalMoney == null) currentUserTotalMoney = GetTotalMoney();
    }
    private Dictionary<int, UserSaveData> GetSaveDatas(string json) {
        Dictionary<int, UserSaveData> tempSaveDatas = new Dictionary<int, UserSaveData>();
        // The JSON is the array SaveUserMainData writes. An empty array gives an empty map.
        UserSaveData[] saveDatas = LitJson.JsonMapper.ToObject<UserSaveData[]>(json);
        for (int i = 0, count = saveDatas.Length; i < count; i++) {
            // If two entries share an id, the later one wins.
            tempSaveDatas[saveDatas[i].id] = saveDatas[i];
        }
        return tempSaveDatas;
    }


    private void InitWatchAdsReceipt() {

        // An empty value gives a default receipt. Otherwise the stored one is parsed, and a null
        // result also falls back to a default.
        string adsRewardReceiptJson = LocalData.AdsRewardReceipt;
        if (adsRewardReceiptJson == string.Empty) {
            adsRewardReceipt = new AdsRewardReceipt();
        } else {
            adsRewardReceipt = LitJson.JsonMapper.ToObject<AdsRewardReceipt>(adsRewardReceiptJson);
            if (adsRewardReceipt == null) {
                adsRewardReceipt = new AdsRewardReceipt();
            }
            // Only the date moves to today. watchTime, rewardLength and chance keep their stored
            // values.
            if (!adsRewardReceipt.date.Equals(DateTime.Now.Date)) {
                adsRewardReceipt.date = DateTime.Now.Date;
            }
        }
        // The receipt is written back every time, including a freshly created default.
        LocalData.AdsRewardReceipt = LitJson.JsonMapper.ToJson(adsRewardReceipt);
    }

    private void InitAchievementRecords() {
        string achieveRecords = LocalData.AchievementRecord;
        // With nothing stored, the defaults for all industries come from ModelManager.
        if (achieveRecords == string.Empty) {
            achievementRecords = ModelManager.Instance.GetProductAchievement(GameConsts.ALL_INDUSTRIES);
        } else {
            achievementRecords = LitJson.JsonMapper.ToObject<List<AchieveModel>>(achieveRecords);
        }
    }


    /// <summary>
    /// 用户更新一次数据，那么就设置到本地中去
    /// </summary>
    /// <param name="models"></param>
    public void UpdateMainData(List<UserProductModel> models) {
        // Converts to an array and then goes through the array overload, which saves.
        m_arenaData.mainList = models.ToArray();
        UpdateMainData(m_arenaData.mainList);
    }

    /// <summary>
    /// 用户更新一次数据，那么就设置到本地中去
    /// </summary>
    /// <param name="models"></param>

    public void UpdateMainData(UserProductModel[] models) {
        // m_arenaData must not be null here; Init always builds it.
        m_arenaData.mainList = models;
        SaveUserMainData();
    }

    /// <summary>
    /// 保存当前用户数据
    /// </summary>
    private void SaveUserMainData() {
        if (m_arenaData == null) {
            return;
        }
        // Updates each product's runtime before serializing, so the saved run_time matches the
        // moment of saving.
        m_arenaData.updateProductModelsRuntime();
        // Only the per-product save data is stored, which is the array GetSaveDatas reads back.
        string json = LitJson.JsonMapper.ToJson(m_arenaData.getUserSaveDatas());
        LocalData.UserMainData = json;
        // Saving the product list is one of the few places in this class that flushes PlayerPrefs.
        SavePlayPrefsData();
    }

    /// <summary>
    /// 获取当前用户金钱数量，当前存在多个方法是引用的问题，返回的是一个新的对象
    /// </summary>
    /// <returns></returns>
    public BigNumber GetUserMoney() {
        return GetUserMoney(false);
    }

    /// <summary>
    /// 获取当前用户金钱数量，当前存在多个方法是引用的问题，返回的是一个新的对象
    /// </summary>
    /// <param name="isFromSaveData">是不是一定从本地缓存数据中获取</param>
    /// <returns></returns>
    public BigNumber GetUserMoney(bool isFromSaveData) {
        // Loads on first use: an empty stored value gives a new BigNumber, and otherwise the JSON
        // is parsed.
        if (currentUserMoney == null) {
            if (string.IsNullOrEmpty(LocalData.UserMoney)) {
                currentUserMoney = new BigNumber();
            } else {
                currentUserMoney = LitJson.JsonMapper.ToObject<BigNumber>(LocalData.UserMoney);
            }
        }
        // The buffer is made once and then overwritten by set on every call.
        if (copyUserMoney == null) copyUserMoney = new BigNumber();
        copyUserMoney.set(currentUserMoney);
        return copyUserMoney;
    }

    /// <summary>
    /// The change stays in memory. SaveMoney or MinusUserMoney must run before it is written to
    /// storage.
    /// </summary>
    public void AddUserMoney(BigNumber money) {
        if (currentUserMoney == null) {
            currentUserMoney = GetUserMoney();
        }
        // Adds in place to the live balance, whatever the sign of the amount.
        currentUserMoney.Add(money);
        // A negative mantissa is reported through Debugger.ReportException and is not added to the
        // lifetime total. Zero or positive amounts are added.
        if (money.number < 0) {
            U2.Debugger.ReportException("AddUserMoney", null);
        } else {
            AddTotalMoney(money);
        }
        // Marks the balance as changed for the next ReportUnit call.
        mMonenyChanged = true;
    }
    /// <summary>
    /// 用于在检测月报中待汇报的金钱，目前只有新玩家才需要每次进行report
    /// </summary>
    public void ReportUnit() {
        //只有是新安装玩家并且有金钱改变的情况下才需要发送
        if (mMonenyChanged && mNeedReport) {
            // The flag is cleared before the loop, so later calls do nothing until money changes
            // again.
            mMonenyChanged = false;
            //发送
            foreach (var item in report_unit) {
                // Compares each milestone in report_unit with the balance's per field. With per 5,
                // the milestones 3, 4 and 5 are logged, and hasReportUnit stops any of them from
                // being logged twice.
                if (item <= currentUserMoney.per && !CommonData.hasReportUnit(item)) {
                    //发送date
                    long currenUTSecondsTime = TimeUtils.GetCurrentUTSeconds();
                    long firstInstallTime = getFirstInstallTime();
                    // For example, 7260 seconds since install becomes 121 minutes after the
                    // integer division below.
                    long intervalSeconds = currenUTSecondsTime - firstInstallTime;
                    //转换成分钟
                    intervalSeconds /= 60;
                    // Logs the current level, the milestone and the minutes since install.
                    EventLogger.Instance.LogProgressEvent("time_tobe_rich1", 1, LevelManager.Instance.GetCurrentLevel().ToString(), item.ToString(), (int)intervalSeconds);
                    // Records the milestone so it is never sent again.
                    CommonData.setHasReportUnit(item);
                }
            }
        }
    }

    public void SaveMoney() {
        // Writes both balances. This is the only place in this class that persists the lifetime
        // total.
        LocalData.UserMoney = LitJson.JsonMapper.ToJson(currentUserMoney);
        LocalData.UserTotalMoney = LitJson.JsonMapper.ToJson(currentUserTotalMoney);
    }


    public void MinusUserMoney(BigNumber money) {
        if (currentUserMoney == null) {
            currentUserMoney = GetUserMoney();
        }
        currentUserMoney.Minus(money);
        // Unlike AddUserMoney, a subtraction is written to storage at once.
        LocalData.UserMoney = LitJson.JsonMapper.ToJson(currentUserMoney);
    }

    /// <summary>
    /// 获取当前游戏的总金量
    /// </summary>
    public BigNumber GetTotalMoney() {
        // Same lazy load as GetUserMoney, but for the lifetime total.
        if (currentUserTotalMoney == null) {
            if (string.IsNullOrEmpty(LocalData.UserTotalMoney)) {
                currentUserTotalMoney = new BigNumber();
            } else {
                currentUserTotalMoney = LitJson.JsonMapper.ToObject<BigNumber>(LocalData.UserTotalMoney);
            }
        }

        // A shared buffer that each call overwrites and returns.
        if (copyTotalMoney == null) copyTotalMoney = new BigNumber();
        copyTotalMoney.set(currentUserTotalMoney);
        return copyTotalMoney;
    }

    /// <summary>
    /// 增加一个金钱到总的金量中去
    /// </summary>
    /// <param name="money"></param>
    public void AddTotalMoney(BigNumber money) {
        int lastPer = 0;
        // Makes sure the total is loaded before the in-place add.
        if (currentUserTotalMoney == null) {
            lastPer = GetTotalMoney().per;
        }
        currentUserTotalMoney.Add(money);
    }

    private void LogMoneyProgress(int claimTimes, int moneyPer) {
        // Either value above 99 skips logging altogether.
        if (claimTimes > 99 || moneyPer > 99)  //如果钱没有10^99  那么克莱姆次数没有99次
        {
            return;
        }
        // Sends claim_progress to both loggers. The second key is level_claims_per, so level 2, 3
        // claims and per 12 give "2_3_12".
        EventLogger.Instance.LogProgressEvent("claim_progress", 2, "Map_" + LevelManager.Instance.GetCurrentLevel(), "Claim_" + claimTimes, moneyPer);
        EventLogger.Instance.LogEventTotal("claim_progress", "money", string.Format("{0}_{1}_{2}", LevelManager.Instance.GetCurrentLevel(), claimTimes, moneyPer));
    }

    private void ChangeUserDiamond(string reason, int change) {
        // For example, a cached 0, a stored 20 and a change of −5 reread 20 and then save 15.
        if (currentUserDiamond == 0) {
            currentUserDiamond = CommonData.GetUserDiamond();
        }
        currentUserDiamond += change;
        CommonData.SaveUserDiamond(currentUserDiamond);
        // Posts a PureMVC notification so listeners can refresh, then reports the change to
        // PlatfromHelper.
        Facade.Instance.SendNotification("cmd_diamond_changed");
        PlatfromHelper.Instance.ChangeDiamond(reason, change);
    }

    public void AddUserDiamond(string reason, int diamond) {
        ChangeUserDiamond(reason, diamond);
        // Only positive amounts count toward CurrentBuyDiamondNumber. Any other amount still
        // changes the balance.
        if (diamond > 0) {
            CommonNativaDataManager.Instance.CurrentBuyDiamondNumber += diamond;
        }
    }

    public void MinusUserDiamond(string reason, int diamond) {
        // A zero or negative amount is only logged. The method still adds it to the used total and
        // applies −diamond to the balance.
        if (diamond <= 0) {
            Debugger.LogError("The diamond number should bigger than zero");
        }
        // The running total of diamonds spent, plus this amount.
        CommonNativaDataManager.Instance.DiamondUsedTotalNumber = CommonNativaDataManager.Instance.DiamondUsedTotalNumber + diamond;
        FacebookLogger.SpendDiamond(reason, diamond);
        ChangeUserDiamond(reason, -diamond);
    }

    public void MinusUserDiamond(string reason, long diamond) {
        // An unchecked cast, so a value outside the int range wraps rather than throwing.
        MinusUserDiamond(reason, (int)diamond);
    }

    /// <summary>
    /// Lowest diamond value VerifyDiamond accepts.
    /// </summary>
    private const int minDiamond = -1000;
    /// <summary>
    /// 检查钻石数目的合法性，不合法返回false
    /// </summary>
    /// <returns></returns>
    public bool VerifyDiamond() {

        // A value reported by remote config or by the platform that is below −1000 fails the
        // check: −1001 fails, −1000 passes. The local balance is not checked.
        if (mRemoteConfig != null && mRemoteConfig.user != null && mRemoteConfig.user.diamond < minDiamond) {
            return false;
        }
        if (PlatfromHelper.Instance.UserDiamondInfo != null && PlatfromHelper.Instance.UserDiamondInfo.diamond < minDiamond) {
            return false;
        }
        return true;
    }
    public void ConfirmUserDiamond(int diamondCount) {
        // Overwrites the balance with the given count, saves it and notifies listeners, but sends
        // no PlatfromHelper report.
        currentUserDiamond = diamondCount;
        CommonData.SaveUserDiamond(currentUserDiamond);
        Facade.Instance.SendNotification("cmd_diamond_changed");
    }

    public int GetUserDiamond() {
        // Always rereads storage and refreshes the cache.
        currentUserDiamond = CommonData.GetUserDiamond();
        return currentUserDiamond;
    }

    public bool GetIsInBonus() {
        // Can expire the window as a side effect, because GetAdsRewardLength resets it when time
        // is up.
        return GetAdsRewardLength() > 0;
    }

    public void WatchAdsWithReward(long rewardLength) {
        // Does nothing once the remaining time has reached maxAdTime.
        if (GetAdsRewardLength() < adsRewardReceipt.maxAdTime) {
            // No active window: a new one starts now and listeners are told the rate changed.
            if (adsRewardReceipt.watchTime == 0) {
                adsRewardReceipt.watchTime = TimeUtils.GetCurrentUTSeconds();
                adsRewardReceipt.rewardLength = rewardLength;
                Facade.Instance.SendNotification("cmd_rate_changed", true);
            } else {
                // With a cap of 14400, 12000 remaining and a reward of 4000, the sum 16000 exceeds
                // the cap. The window then restarts now at exactly 14400.
                if (GetAdsRewardLength() + rewardLength > adsRewardReceipt.maxAdTime) {
                    adsRewardReceipt.watchTime = TimeUtils.GetCurrentUTSeconds();
                    adsRewardReceipt.rewardLength = adsRewardReceipt.maxAdTime;
                } else {
                    // Within the cap, the window is extended. For example, 3000 remaining plus
                    // 4000 gives 7000.
                    adsRewardReceipt.rewardLength += rewardLength;
                }
            }
            // Persists and flushes after every accepted reward.
            LocalData.AdsRewardReceipt = LitJson.JsonMapper.ToJson(adsRewardReceipt);
            SavePlayPrefsData();
        }
    }

    public long GetAdsRewardLength() {
        if (adsRewardReceipt == null) {
            InitWatchAdsReceipt();
        }

        if (adsRewardReceipt.watchTime == 0) {
            return 0;
        } else {
            // Remaining = length − (now − start). A 3600-second window started at 1000, checked at
            // 2000, leaves 2600.
            long remainingLength = adsRewardReceipt.rewardLength - (TimeUtils.GetCurrentUTSeconds() - adsRewardReceipt.watchTime);

            // On expiry the receipt is zeroed, saved and announced once. After that watchTime is
            // 0, so later calls return 0 without notifying again.
            if (remainingLength <= 0) {
                remainingLength = 0;
                adsRewardReceipt.watchTime = 0;
                adsRewardReceipt.rewardLength = 0;
                LocalData.AdsRewardReceipt = LitJson.JsonMapper.ToJson(adsRewardReceipt);
                Facade.Instance.SendNotification("cmd_rate_changed", false);
            }
            return remainingLength;
        }
    }

    public int GetAdsRewardChance() {
        // Reads the loaded receipt; unlike GetAdsRewardLength, it does not reload it.
        return adsRewardReceipt.chance;
    }
    public List<AchieveModel> GetAchievementRecord() {
        // Reloads after ClearDataForClaim or ClearCurrentDataAndReset nulled the list.
        if (achievementRecords == null) InitAchievementRecords();
        return achievementRecords;
    }

    public void SetAchievementRecords(List<AchieveModel> records) {
        achievementRecords = records;
        // Updates the in-memory list and storage together.
        LocalData.AchievementRecord = LitJson.JsonMapper.ToJson(records);
    }

    public bool IsOpenButtonSound() {
        // Passes true to the CommonData getter along with the request.
        return CommonData.GetUserButtonSoundStatus(true);
    }

    public void SaveButtonSound(bool ButtonSound) {
        CommonData.SetUserButtonSoundStatus(ButtonSound);
    }

    public bool IsOpenBackGround() {
        return CommonData.GetUserBackGroundSoundStatus(true);
    }

    public void SaveBackGround(bool background) {
        CommonData.SetUserBackGroudStatus(background);
    }

    public long GetUserLastExitTime() {
        // An empty value means no exit was recorded and gives 0.
        string exitTime = LocalData.LastExitTime;
        long exitTimeLong;
        if (exitTime == string.Empty) {
            exitTimeLong = 0;
        } else {
            exitTimeLong = ConvertUtil.Str2Long(exitTime);
        }

        return exitTimeLong;
    }

    public void SaveUserExitTime() {
        // Stores Unix seconds and flushes at once.
        string exitTime = TimeUtils.GetCurrentUTSeconds().ToString();
        LocalData.LastExitTime = exitTime;
        SavePlayPrefsData();
    }

    public void ClearUserExitTime() {
        // Storing empty makes GetUserLastExitTime return 0 until the next save.
        string exitTime = string.Empty;
        LocalData.LastExitTime = exitTime;
    }
    /// <summary>
    /// save server time to local,we use this for adjust time (for example,may be user is cheat by set invalid time)
    /// </summary>
    /// <param name="time"></param>
    public void SaveServerTime(long time) {
        string serverTime = time.ToString();
        // Stored as a string and read back by GetServerTime, which gives 0 when it is empty.
        LocalData.ServerTime = serverTime;
    }
    /// <summary>
    /// get server time from local.it doesn't mean current time zone is UTC,it only a value,which save we may use in next game play.
    /// </summary>
    /// <returns></returns>
    public long GetServerTime() {
        string serverTime = LocalData.ServerTime;
        long serverTimeLong;
        if (serverTime == string.Empty) {
            serverTimeLong = 0;
        } else {
            serverTimeLong = ConvertUtil.Str2Long(serverTime);
        }

        return serverTimeLong;
    }

    /// <summary>
    /// Cache for GetFreeBonusTime. Once it holds a value, later reads do not go back to
    /// LocalData.FreeBonusTime.
    /// </summary>
    private string freeBonusTimeStr = string.Empty;
    public void SaveFreeBonusTime(long time) {
        freeBonusTimeStr = time.ToString();
        LocalData.FreeBonusTime = freeBonusTimeStr;
    }

    public long GetFreeBonusTime() {
        // Storage is read only while the cache is empty, so an empty stored value is fetched again
        // on each call.
        if (freeBonusTimeStr.Equals(string.Empty)) {
            freeBonusTimeStr = LocalData.FreeBonusTime;
        }
        long time = 0;
        if (freeBonusTimeStr.Equals(string.Empty)) {
            time = 0;
        } else {
            time = ConvertUtil.Str2Long(freeBonusTimeStr);
        }
        return time;
    }

    public long GetUserQuitRateUsTime() {
        // Same empty-means-0 pattern as the other stored times.
        string exitTime = LocalData.UserQuitRateUsTime;
        long exitTimeLong;
        if (exitTime == string.Empty) {
            exitTimeLong = 0;
        } else {
            exitTimeLong = ConvertUtil.Str2Long(exitTime);
        }

        return exitTimeLong;
    }
    public void SaveUserQuitRateUsTime(long time) {
        string exitTime = time.ToString();
        LocalData.UserQuitRateUsTime = exitTime;
    }

    public void SetHasAuto() {
        // ClearDataForClaim sets this back to false.
        LocalData.HasAuto = true;
    }

    public bool IsHasAuto() {
        return LocalData.HasAuto;
    }

    public Dictionary<int, AdBonusModel> GetUserAdBonusList() {
        // Builds a new dictionary on every call, so changes made to it persist only through
        // SetUserAdBonusDic.
        string adBonusDicJson = LocalData.UserAdBonus;
        Dictionary<int, AdBonusModel> abBonusDic = new Dictionary<int, AdBonusModel>();
        if (adBonusDicJson != string.Empty) {
            AdBonusModel[] abBonusList = LitJson.JsonMapper.ToObject<AdBonusModel[]>(adBonusDicJson);
            List<AdBonusModel> abList = new List<AdBonusModel>(abBonusList);
            for (int i = 0, count = abList.Count; i < count; i++) {
                // Dictionary.Add throws if two stored entries share an id.
                abBonusDic.Add(abList[i].id, abList[i]);
            }
        }

        return abBonusDic;
    }
    public void SetUserAdBonusDic(Dictionary<int, AdBonusModel> dic) {
        // Only the values are stored. Each key is rebuilt from the model's id on read.
        AdBonusModel[] abList = new AdBonusModel[dic.Count];
        dic.Values.CopyTo(abList, 0);
        LocalData.UserAdBonus = LitJson.JsonMapper.ToJson(abList);
    }
    public string GetUserId() {
        // Copies a legacy LocalData ID into CommonData only while CommonData has none. Once
        // CommonData holds an ID, it always wins.
        if (!string.IsNullOrEmpty(LocalData.UserID) && string.IsNullOrEmpty(CommonData.UserID)) {
            CommonData.UserID = LocalData.UserID;
        }
        return CommonData.UserID;
    }
    public void SetUserId(string userId) {
        CommonData.UserID = userId;
    }
    public string UserName {
        get {
            return CommonData.UserName;
        }
        set {
            CommonData.UserName = value;
        }
    }

    public void SetVideoAds(RemoteConfig.VideoAds[] videoAds) {
        // Stored only; nothing in this class reads it back.
        LocalData.VideoAdsConfig = LitJson.JsonMapper.ToJson(videoAds);
    }

    public bool HasbuyBanner() {
        return LocalData.HasBuyBanner;
    }

    public void setHasBuyBanner(bool buyBaner) {
        LocalData.HasBuyBanner = buyBaner;
    }

    public void AddClaimedAngel(BigNumber claimedAngelNum) {
        // A null amount is ignored.
        if (claimedAngelNum == null) {
            return;
        }
        // Loads the owned count before it is added to.
        if (ownedAngelNum == null) {
            GetClaimedAngleNum();
        }
        // The lifetime total grows as well. MinusClaimedAngel leaves it alone.
        AddTotalAngelNum(claimedAngelNum);
        // Stores the value returned by Add on the owned count.
        LocalData.ClaimedAngelNum = LitJson.JsonMapper.ToJson(ownedAngelNum.Add(claimedAngelNum));
    }
    public void MinusClaimedAngel(BigNumber claimedAngelNum) {
        if (claimedAngelNum == null) {
            return;
        }
        if (ownedAngelNum == null) {
            GetClaimedAngleNum();
        }
        // Stores the value returned by Minus.
        LocalData.ClaimedAngelNum = LitJson.JsonMapper.ToJson(ownedAngelNum.Minus(claimedAngelNum));
    }
    private BigNumber ownedAngelNum;
    private BigNumber copyAngelNum = new BigNumber();
    public BigNumber GetClaimedAngleNum() {
        // Loads on first use. An empty stored value becomes BigNumber(0, 0).
        if (ownedAngelNum == null) {
            ownedAngelNum = new BigNumber();
            string angelJson = LocalData.ClaimedAngelNum;
            if (string.Equals(angelJson, string.Empty)) {
                ownedAngelNum.set(new BigNumber(0, 0));
            } else {
                ownedAngelNum.set(LitJson.JsonMapper.ToObject<BigNumber>(angelJson));
            }
        }
        // Returns a shared buffer that each call overwrites.
        copyAngelNum.set(ownedAngelNum);
        return copyAngelNum;
    }

    private void AddTotalAngelNum(BigNumber angelNum) {
        // Has no cache: it reads storage, adds and writes back each time.
        BigNumber totalNum = GetTotalAngelNum();
        totalNum.Add(angelNum);
        LocalData.TotalClaimedAngel = LitJson.JsonMapper.ToJson(totalNum);
    }

    public BigNumber GetTotalAngelNum() {
        string angelJson = LocalData.TotalClaimedAngel;
        // Returns a new object on every call.
        if (angelJson.Equals(string.Empty)) {
            return new BigNumber();
        }
        return LitJson.JsonMapper.ToObject<BigNumber>(angelJson);
    }

    public float GetAngelMarkUp() {
        // A stored markup of 0 is read again on every call.
        if (currentAngelMarkUp == 0f) {
            currentAngelMarkUp = NativeDataManager.Instance.CurrentAngelMarkUp;
        }
        return currentAngelMarkUp;
    }
    public void AddAngelMarkUp(float markUp) {
        // For example, 0.02 plus 0.05 saves 0.07.
        float currentMarkUp = GetAngelMarkUp();
        SetAngelMarkUp(currentMarkUp + markUp);
    }

    private void SetAngelMarkUp(float markUp) {
        // The cache and the storage are updated together.
        currentAngelMarkUp = markUp;
        LocalData.CurrentAngelMarkUp = markUp;
    }

    private int claimedTimes;
    private bool claimedTimesIsInit = false;
    /// <summary>
    /// GetClaimTimes reads LocalData.ClaimTimes while claimedTimesIsInit is false.
    /// </summary>
    public void SetClaimTimes(int times) {
        claimedTimes = times;
        LocalData.ClaimTimes = times;
    }

    public int GetClaimTimes() { return GetClaimTimes(false); }

    public int GetClaimTimes(bool isFromSaveData) {
        // Rereads storage while the flag is false.
        if (!claimedTimesIsInit) {
            claimedTimes = LocalData.ClaimTimes;
        }
        return claimedTimes;
    }
    private PropViewModel.SungelassModel currentSunglassModel;

    public void SetProSunglasses(PropViewModel.SungelassModel sungelassModel) {
        if (sungelassModel == null) {
            return;
        }
        // Loads the stored model first, then replaces it with the argument.
        if (currentSunglassModel == null) {
            GetProSunglasses();
        }
        // Cache and storage now hold the same model.
        currentSunglassModel = sungelassModel;
        LocalData.ProSunglasses = LitJson.JsonMapper.ToJson(sungelassModel);
    }

    public PropViewModel.SungelassModel GetProSunglasses() {
        // Returns the cached instance, so changes made by callers are stored only after
        // SetProSunglasses.
        if (currentSunglassModel == null) {
            string sunglassJson = LocalData.ProSunglasses;
            if (string.IsNullOrEmpty(sunglassJson)) {
                currentSunglassModel = new PropViewModel.SungelassModel();
            } else {
                currentSunglassModel = LitJson.JsonMapper.ToObject<PropViewModel.SungelassModel>(sunglassJson);
                // A parse that yields null falls back to a default model.
                if (currentSunglassModel == null) {
                    currentSunglassModel = new PropViewModel.SungelassModel();
                }
            }

        }
        return currentSunglassModel;
    }

    public void SetProTwtBird(PropViewModel.TwtBirdModel twtBirdModel) {
        if (twtBirdModel == null) {
            return;
        }
        // Has no cache; GetProTwtBird parses storage on every call.
        LocalData.ProTwiBird = LitJson.JsonMapper.ToJson(twtBirdModel);
    }

    public PropViewModel.TwtBirdModel GetProTwtBird() {
        string birdJson = LocalData.ProTwiBird;
        // With nothing stored, returns a default model whose isActive is read by
        // ClearDataForClaim.
        if (string.Equals(birdJson, string.Empty)) {
            return new PropViewModel.TwtBirdModel();
        }
        return LitJson.JsonMapper.ToObject<PropViewModel.TwtBirdModel>(birdJson);
    }
    private SlotsStateModel slotsStateModel;
    public SlotsStateModel GetSlotsState() {
        // The cached instance is used only while storage is empty.
        if (slotsStateModel == null) {
            slotsStateModel = new SlotsStateModel();
        }
        string stateModelStr = CommonData.SlotsState;
        // When a value is stored, each call parses it again and replaces the cached instance.
        if (!stateModelStr.Equals(string.Empty)) {
            slotsStateModel = LitJson.JsonMapper.ToObject<SlotsStateModel>(stateModelStr);
        }
        return slotsStateModel;
    }

    public void SetSlotsState(SlotsStateModel slotsState) {
        // Loads the current state first, then caches and stores the argument.
        if (slotsState == null) {
            GetSlotsState();
        }
        slotsStateModel = slotsState;
        CommonData.SlotsState = LitJson.JsonMapper.ToJson(slotsState);
    }

    public void SetAngelGuideState(AngelGuideState angelGuideState) {
        if (angelGuideState == null) {
            return;
        }
        LocalData.AngelGuideState = LitJson.JsonMapper.ToJson(angelGuideState);
    }
    public AngelGuideState GetAngelGuideState() {
        // Outside level 1, every guide counts as done and storage is ignored.
        if (!LevelManager.Instance.IsLevel_1()) {
            return new AngelGuideState() {
                isAngelAddToUser = true,
                isGuideShowed = true,
                isMainAngelGuideShow = true,
                hasShowBeginAngelGuide = true
            };
        }
        string angelGuideStateJson = LocalData.AngelGuideState;
        if (angelGuideStateJson.Equals(string.Empty)) {
            return new AngelGuideState();
        }
        return LitJson.JsonMapper.ToObject<AngelGuideState>(angelGuideStateJson);
    }

    public void SetBottomWatchTime(long time) {
        // A time of 0 is stored as empty, and GetBottomWatchTime turns empty back into 0.
        if (time == 0) {
            LocalData.BottomWatchTime = string.Empty;
        } else {
            LocalData.BottomWatchTime = time.ToString();
        }
    }

    public long GetBottomWatchTime() {
        string timeStr = LocalData.BottomWatchTime;
        // Empty means no watch was recorded.
        if (timeStr.Equals(string.Empty)) {
            return 0;
        } else {
            return ConvertUtil.Str2Long(timeStr);
        }
    }

    public bool GetIsEuropeUnlock() {
        // The region flags below pass straight through to CommonData.
        return CommonData.GetIsEuropeUnlock();
    }

    public void SetIsEuropeUnlock(bool value) {
        CommonData.SetIsEuropeUnlock(value);
    }

    public void SetIsLaunchedEurope(bool enter) {
        CommonData.SetLaunchedEurope(enter);
    }

    public bool GetIsLaunchedEurope() {
        return CommonData.GetLaunchedEurope();
    }

    public bool GetIsAfricaUnlock() {
        return CommonData.GetIsAfricaUnlock();
    }

    public void SetIsAfricaUnlock(bool value) {
        CommonData.SetIsAfricaUnlock(value);
    }
    public void SetIsLaunchedAfrica(bool value) {
        CommonData.SetIsLaunchedAfrica(value);
    }
    public bool GetIsLaunchedAfrica() {
        return CommonData.GetIsLaunchedAfrica();
    }

    public BigNumber getAfricaLockedNumber() {
        BigNumber lockedNumber;
        string lockInfo = CommonData.getAfricaLockNumber();
        // A stored value wins. Otherwise BigNumber(1, 3) is returned and not written back.
        if (lockInfo != string.Empty) {
            lockedNumber = LitJson.JsonMapper.ToObject<BigNumber>(lockInfo);
        } else {
            // This default is returned without being stored.
            lockedNumber = new BigNumber(1, 3);
        }
        return lockedNumber;
    }

    public void setAfricaLockedNumber(BigNumber number) {
        CommonData.setAfricaLockNumber(LitJson.JsonMapper.ToJson(number));
    }

    public BigNumber getEurope1LockNumber() {
        BigNumber lockedNumber;
        string lockInfo = CommonData.getEurope1LockNumber();
        if (lockInfo != string.Empty) {
            lockedNumber = LitJson.JsonMapper.ToObject<BigNumber>(lockInfo);
        } else {
            // BigNumber(10, 4) is the fallback when nothing is stored, and it is not saved.
            lockedNumber = new BigNumber(10, 4);
        }
        return lockedNumber;
    }

    public void setEurope1LockNumber(BigNumber number) {
        CommonData.setEurope1LockNumber(LitJson.JsonMapper.ToJson(number));
    }


    public BigNumber getEurope2LockNumber() {
        BigNumber lockedNumber;
        string lockInfo = CommonData.getEurope2LockNumber();
        if (lockInfo != string.Empty) {
            lockedNumber = LitJson.JsonMapper.ToObject<BigNumber>(lockInfo);
        } else {
            // BigNumber(99, 3) is the fallback when nothing is stored, and it is not saved.
            lockedNumber = new BigNumber(99, 3);
        }
        return lockedNumber;
    }

    public void setEurope2LockNumber(BigNumber number) {
        CommonData.setEurope2LockNumber(LitJson.JsonMapper.ToJson(number));
    }


    public bool GetExpandMoney() {
        // Outside level 1 this is always true.
        if (!LevelManager.Instance.IsLevel_1()) {
            return true;
        }
        return CommonData.GetExpandMoney();
    }
    public void SetExpandMoney(bool set) {
        CommonData.SetExpandMoney(set);
    }

    public void SetIsUserRateUs(bool isRateUs) {
        CommonData.IsUserRateUs = isRateUs;
    }

    public bool GetIsUserRateUs() {
        // Outside level 1 this is always true.
        if (!LevelManager.Instance.IsLevel_1()) {
            return true;
        }
        return CommonData.IsUserRateUs;
    }

    public int GetUserBuyRate() {
        // A stored integer read straight from LocalData.
        return LocalData.UserBuyRate;
    }

    public void SaveUserBuyRate(int rate) {
        LocalData.UserBuyRate = rate;
    }
    private Dictionary<string, long> productNumDic;
    public void UpdateProductAllNumber(int productId, long number) {
        // Counts are keyed by the product ID as a string, matching the JSON object keys.
        string productIdStr = productId.ToString();
        if (productNumDic == null) {
            // Loads or seeds the dictionary. The result is kept in the field so later updates
            // reuse it.
            productNumDic = GetProductAllNumber();
        }
        // Adds the change to the product's running count. With {"1":5}, calling (1, 3) gives 8 and
        // calling (2, 1) adds "2":1.
        if (productNumDic.ContainsKey(productIdStr)) {
            productNumDic[productIdStr] = productNumDic[productIdStr] + number;
        } else {
            productNumDic.Add(productIdStr, number);
        }
        SetProductAllNumber(productNumDic);
    }

    public Dictionary<string, long> GetProductAllNumber() {
        if (productNumDic == null) {
            // With nothing cached, a stored value is parsed and returned. The field is filled only
            // when UpdateProductAllNumber assigns it.
            string productNumJson = LocalData.ProductAllNumber;
            if (!productNumJson.Equals(string.Empty)) {
                return LitJson.JsonMapper.ToObject<Dictionary<string, long>>(productNumJson);
            } else {
                Dictionary<string, long> productNum = new Dictionary<string, long>();
                // With nothing stored, the counts are seeded from the current product list. This
                // seed is not saved until an update.
                foreach (UserProductModel userProduct in UserData.mainList) {
                    // Product 1 with a count of 0 is seeded as 1.
                    if (userProduct.ID == 1 && userProduct.Number == 0) {
                        productNum.Add(userProduct.ID.ToString(), 1);
                    } else {
                        productNum.Add(userProduct.ID.ToString(), userProduct.Number);
                    }
                }
                // Caches the seeded dictionary.
                productNumDic = productNum;
            }
        }
        return productNumDic;
    }
    public List<BottomPropModel> GetBottomPropModelList() {
        string propJson = CommonData.getBottomPropModel();
        List<BottomPropModel> propList;
        // A stored list wins. Otherwise the defaults come from ModelManager.
        if (propJson != string.Empty) {
            propList = LitJson.JsonMapper.ToObject<List<BottomPropModel>>(propJson);
        } else {
            propList = ModelManager.Instance.GetBottomPropsList();
        }

        return propList;
    }
    public void setBottomProModels(List<BottomPropModel> list) {
        CommonData.setBottomPropModel(LitJson.JsonMapper.ToJson(list));
    }
    private void SetProductAllNumber(Dictionary<string, long> productNum) {
        string productNumJson = string.Empty;
        // A null dictionary is stored as empty, so the next read seeds the counts from the product
        // list again.
        if (productNum != null) {
            productNumJson = LitJson.JsonMapper.ToJson(productNum);
        }
        LocalData.ProductAllNumber = productNumJson;
    }

    public void AddFreeBonusSuccessTimes() {
        // Reads the stored count, adds one and writes it back.
        int freeBonusTimes = GetFreeBonusSuccessTimes() + 1;
        SetFreeBonusSuccessTimes(freeBonusTimes);
    }

    public int GetFreeBonusSuccessTimes() {
        return LocalData.FreeBonusSuccessTimes;
    }

    private void SetFreeBonusSuccessTimes(int freeBounusTimes) {
        LocalData.FreeBonusSuccessTimes = freeBounusTimes;
    }

    public void AddPropsSkipTime(float hours) {
        // Adds hours to the stored float total.
        float propSkipTime = GetPropsSkipTime() + hours;
        SetPropsSkipTime(propSkipTime);
    }

    public float GetPropsSkipTime() {
        return LocalData.PropsSkipTime;
    }

    private void SetPropsSkipTime(float propsSkipTime) {
        LocalData.PropsSkipTime = propsSkipTime;
    }

    public void SetTimeModel(AdventureTimeModel timeModel) {
        // A null model is ignored.
        if (timeModel == null) {
            return;
        }
        CommonData.SetTimeModel(LitJson.JsonMapper.ToJson(timeModel));
    }
    public AdventureTimeModel GetTimeModel() {
        string timeModelJson = CommonData.GetTimeModel();
        // Empty storage gives a new default model.
        if (timeModelJson.Equals(string.Empty)) {
            return new AdventureTimeModel();
        }
        return LitJson.JsonMapper.ToObject<AdventureTimeModel>(timeModelJson);
    }

    public void SetUserVersionName(string versionName) {
        // Stored in CommonData and returned as it stands by GetUserVersionName.
        CommonData.setUserVersion(versionName);
    }

    public string GetUserVersionName() {
        return CommonData.GetUserVersion();
    }

    public long getFirstInstallTime() {
        string installTime = CommonData.getFirstInstallTime();
        // Returns 0 when nothing is stored; InitReportStatus relies on that.
        if (installTime != string.Empty) {
            return ConvertUtil.Str2Long(installTime);
        } else {
            return 0;
        }
    }
    public void setFirstInstallTime(long time) {
        // Stored as a string and parsed with Str2Long on read.
        CommonData.setFirstInstallTime(time.ToString());
    }
    public int GetAchievementScore() {
        string value = CommonData.GetAchievementScore();
        if (string.IsNullOrEmpty(value)) {
            return 0;
        }
        // Convert.ToInt32 throws on text that is not a number.
        return Convert.ToInt32(value);
    }
    public void AddAchievementScore(int value) {
        int temp = GetAchievementScore();
        temp = temp + value;
        // Read, modify and write. There is no upper or lower bound, so subtracting can make the
        // score negative.
        SetAhievemengtScore(temp);
    }
    public void MinusAchievementScore(int value) {
        int temp = GetAchievementScore();
        temp = temp - value;
        // Uses the same read-modify-write path as AddAchievementScore.
        SetAhievemengtScore(temp);
    }
    private void SetAhievemengtScore(int value) {
        CommonData.SetAhievemengtScore(value.ToString());
    }
    private List<int> mGoldList;

    public List<int> GetGoldItemList() {
        // Loads once and then serves the cached list, which ClearDataForClaim and
        // ClearCurrentDataAndReset drop.
        if (mGoldList == null) {
            string value = LocalData.GoldItemList;
            mGoldList = new List<int>();

            // With nothing stored, the empty list made above is used.
            if (!string.IsNullOrEmpty(value)) {
                mGoldList = LitJson.JsonMapper.ToObject<List<int>>(value);
            }
        }
        return mGoldList;
    }

    public void UpdateGoldItemList(int id) {
        List<int> list = GetGoldItemList();
        // An ID that is already listed is skipped, so storage is written only when the list grows.
        if (!list.Contains(id)) {
            list.Add(id);
            LocalData.GoldItemList = LitJson.JsonMapper.ToJson(list);
        }

    }

    public void SavePlayPrefsData() {
        // Flushes Unity's PlayerPrefs to disk. Here only SaveUserMainData, WatchAdsWithReward and
        // SaveUserExitTime call it.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 当用户执行claim操作之后需要清除数据
    /// </summary>
    /// <param name="isClaimedWithDiamond">是不是使用钻石claim的</param>
    public void ClearDataForClaim(bool isClaimedWithDiamond) {
        // The markup starts at 0.02, or 0.09 when the bird prop is active.
        float tempMarkUp = 0.02f;
        // The bird model is parsed again from storage for this check.
        if (GetProTwtBird().isActive) {
            tempMarkUp += 0.07f;
        }
        // A diamond claim clears nothing; only Init runs, which rebuilds the product list from the
        // stored save.
        if (!isClaimedWithDiamond) {
            // Both the cache and the storage are cleared, so Init's money load yields a new zero
            // BigNumber.
            currentUserMoney = null;
            LocalData.UserMoney = string.Empty;

            // Emptying these keys makes Init build a new-player product list and the default
            // achievements. The lifetime total, diamonds and angels are kept.
            LocalData.UpgradeData = string.Empty;
            LocalData.HasAuto = false;
            LocalData.UpgradeAngelRecord = string.Empty;
            LocalData.UnlockAllAchieveIndex = 0;
            LocalData.AchievementRecord = string.Empty;
            SetAngelMarkUp(tempMarkUp);
            LocalData.UserMainData = string.Empty;
            LocalData.ManagerRecord = string.Empty;
            // Cleared caches reload on their next getter call.
            mMileStoneModels = null;
            achievementRecords = null;
            mGoldList = null;
        }
        // Runs for both kinds of claim, after any clearing.
        Init();
    }

    public void ClearCurrentDataAndReset() {
        // Drops in-memory caches only; storage is untouched. Caches not nulled here, such as the
        // sunglasses model and the free-bonus time string, keep their values.
        currentUserMoney = null;
        currentUserDiamond = 0;
        adsRewardReceipt = null;
        m_arenaData = null;
        currentUserTotalMoney = null;
        ownedAngelNum = null;
        mMileStoneModels = null;
        achievementRecords = null;
        speedUpModel = null;
        productNumDic = null;
        currentAngelMarkUp = 0;
        // Runs before Init, so the product and achievement tables Init reads come from
        // ModelManager after its reset.
        ModelManager.Instance.ResetData();
        mGoldList = null;
        // Reloads everything from storage into the emptied fields.
        Init();
    }

    private Dictionary<string, List<MilestoneModel>> mMileStoneModels;
    private void InitMileStoneRecords() {
        // Builds seven fixed categories, each with the extra milestones ModelManager returns.
        mMileStoneModels = new Dictionary<string, List<MilestoneModel>>();
        mMileStoneModels.Add("everything", ModelManager.Instance.GetExtraMilestone("everything"));
        mMileStoneModels.Add("expand", ModelManager.Instance.GetExtraMilestone("expand"));
        mMileStoneModels.Add("freebonus", ModelManager.Instance.GetExtraMilestone("freebonus"));
        mMileStoneModels.Add("skip", ModelManager.Instance.GetExtraMilestone("skip"));
        mMileStoneModels.Add("angel", ModelManager.Instance.GetExtraMilestone("angel"));
        mMileStoneModels.Add("claim", ModelManager.Instance.GetExtraMilestone("claim"));
        mMileStoneModels.Add("revenue", ModelManager.Instance.GetExtraMilestone("revenue"));
    }

    public Dictionary<string, List<MilestoneModel>> GetMilestoneDic() {
        if (mMileStoneModels == null) {
            InitMileStoneRecords();
        }
        return mMileStoneModels;
    }

    private Dictionary<string, int> rewardedAchieveIndexDic;
    public Dictionary<string, int> GetRewardedAchieveIndex() {
        // Storage is checked on every call.
        string dicJson = LocalData.AchievementRewaredIndex;
        if (string.IsNullOrEmpty(dicJson)) {
            // Empty storage clears the existing dictionary and keeps using it, so callers holding
            // it see it emptied.
            if (rewardedAchieveIndexDic == null) {
                rewardedAchieveIndexDic = new Dictionary<string, int>();
            }
            rewardedAchieveIndexDic.Clear();
        } else {
            // A stored value replaces the field with a newly parsed dictionary.
            rewardedAchieveIndexDic = LitJson.JsonMapper.ToObject<Dictionary<string, int>>(dicJson);
        }

        return rewardedAchieveIndexDic;
    }

    public void UpdateRewardedAchieveIndex(string key, int index) {
        // Loads the dictionary only if it has never been loaded.
        if (rewardedAchieveIndexDic == null) {
            GetRewardedAchieveIndex();
        }
        if (rewardedAchieveIndexDic.ContainsKey(key)) {
            rewardedAchieveIndexDic[key] = index;
        } else {
            rewardedAchieveIndexDic.Add(key, index);
        }
        // Rewrites the whole dictionary after each change.
        LocalData.AchievementRewaredIndex = LitJson.JsonMapper.ToJson(rewardedAchieveIndexDic);
    }

    public long getLastShowTime() {
        string timeStr = CommonData.getLastDownloadReward();
        // Holds the stored time when there is one.
        long lastShowTime = 0;
        if (timeStr != string.Empty) {
            lastShowTime = ConvertUtil.Str2Long(timeStr);
        } else {
            // With nothing stored, the current time is returned, so time since the last show
            // starts at 0.
            lastShowTime = TimeUtils.GetCurrentUTSeconds();
        }
        return lastShowTime;
    }

    public void setLastShowTime(long time) {
        // Stored as a string in CommonData.
        CommonData.setLastDownloadReward(time.ToString());
    }

    public int getDownloadRewardTimes() {
        return CommonData.getDownloadRewardTimes();
    }

    public void setDownloadRewardTimes(int times) {
        CommonData.setDownloadRewardTimes(times);
    }

    public bool ChannelEventReported { get { return LocalData.ChannelEventReported; } set { LocalData.ChannelEventReported = value; } }
    /// <summary>
    /// 获取user 下载奖励的model
    /// </summary>
    /// <returns></returns>
    public DownloadRewardModel GetDownloadRewardModel() {
        string modelJson = CommonData.getDownloadRewardModel();
        DownloadRewardModel model;
        // Defaults when nothing is stored: min 10, max 15, todayTimes 1, diamond 5, disabled. They
        // are not written back.
        if (modelJson == string.Empty) {
            model = new DownloadRewardModel();
            model.minTime = 10;
            model.maxTime = 15;
            model.todayTimes = 1;
            model.diamond = 5;
            model.enable = false;
        } else {
            model = LitJson.JsonMapper.ToObject<DownloadRewardModel>(modelJson);
        }
        return model;
    }

    public void SetDownloadRewardModel(string json) {
        CommonData.setDownloadRewardModel(json);
    }

    public OfferWallConfig GetOfferWallConfig() {
        string modelJson = CommonData.GetOfferWallConfig();
        OfferWallConfig model;
        if (modelJson == string.Empty) {
            // Default is disabled, with a two-entry device list. It is not stored.
            model = new OfferWallConfig();
            model.enable = false;
            model.device_name = new string[] {
                "huawei",
                "samsung"
            };
        } else
            model = LitJson.JsonMapper.ToObject<OfferWallConfig>(modelJson);
        return model;
    }

    public void SetOfferWallConfig(string json) {
        CommonData.SetOfferWallConfig(json);
    }

    public BigNumber GetExchangedStart() {
        string json = CommonData.GetExchangedStart();
        BigNumber model;
        if (json == string.Empty) {
            // Default is number 1.0 with per 6 when nothing is stored.
            model = new BigNumber();
            model.number = 1.0;
            model.per = 6;
        } else
            model = LitJson.JsonMapper.ToObject<BigNumber>(json);
        return model;
    }

    public void SetExchangedStart(string json) {
        CommonData.SetExchangedStart(json);
    }

    public BigNumber GetExchangedTotal() {
        string json = CommonData.GetExchangedTotal();
        BigNumber model;
        if (json == string.Empty) {
            // Default is number 1.0 with per 4 when nothing is stored.
            model = new BigNumber();
            model.number = 1.0;
            model.per = 4;
        } else
            model = LitJson.JsonMapper.ToObject<BigNumber>(json);
        return model;
    }

    public void SetExchangedTotal(string json) {
        CommonData.SetExchangedTotal(json);
    }

    public void UpdateFreeGoldRecord(FreeGoldRecordModel recordModel) {
        // Replaces the stored record with this one.
        CommonData.LatestFreeGoldRecord = LitJson.JsonMapper.ToJson(recordModel);
    }

    public FreeGoldRecordModel GetFreeGoldRecord() {
        string modelJson = CommonData.LatestFreeGoldRecord;
        // Null or empty gives a new default record.
        if (string.IsNullOrEmpty(modelJson)) {
            return new FreeGoldRecordModel();
        } else {
            return LitJson.JsonMapper.ToObject<FreeGoldRecordModel>(modelJson);
        }
    }

    public long ProductCountOffTime {
        get {
            // Empty storage means 0. Values are kept as strings.
            if (!string.IsNullOrEmpty(LocalData.ProductCountOffTime)) {
                return ConvertUtil.Str2Long(LocalData.ProductCountOffTime);
            }
            return 0;
        }
        set {
            LocalData.ProductCountOffTime = value.ToString();
        }
    }

    private SpeedUpModel speedUpModel;
    public SpeedUpModel SpeedUpModel {
        get {
            // Loads once. ClearCurrentDataAndReset nulls the cache so the next get rereads it.
            if (speedUpModel == null) {
                string json = LocalData.SpeedUpLength;
                if (!string.IsNullOrEmpty(LocalData.SpeedUpLength)) {
                    speedUpModel = LitJson.JsonMapper.ToObject<SpeedUpModel>(LocalData.SpeedUpLength);
                } else {
                    speedUpModel = new SpeedUpModel();
                }
            }
            return speedUpModel;
        }
        set {
            // Replaces the cache and persists it in one step.
            speedUpModel = value;
            LocalData.SpeedUpLength = LitJson.JsonMapper.ToJson(speedUpModel);
        }
    }

    /// <summary>
    /// 继续到达freeBonus show的时间
    /// </summary>
    public LogEventModel FreeBonusLog {
        get {
            // Each get returns a newly parsed object, so changes persist only when assigned back
            // through the setter.
            string modelJson = CommonData.FreeBonusLog;
            if (!string.IsNullOrEmpty(modelJson)) {
                return LitJson.JsonMapper.ToObject<LogEventModel>(modelJson);
            }
            return new LogEventModel();
        }
        set {
            CommonData.FreeBonusLog = LitJson.JsonMapper.ToJson(value);
        }
    }

    /// <summary>
    /// 继续看到ad with rewards
    /// </summary>
    public LogEventModel AdWatchLog {
        get {
            string modelJson = CommonData.AdWatchLog;
            if (!string.IsNullOrEmpty(modelJson)) {
                return LitJson.JsonMapper.ToObject<LogEventModel>(modelJson);
            }
            return new LogEventModel();
        }
        set {
            CommonData.AdWatchLog = LitJson.JsonMapper.ToJson(value);
        }
    }

    public LogEventModel SkipTimeLog {
        get {
            string modelJson = CommonData.SkipTimeLog;
            if (!string.IsNullOrEmpty(modelJson)) {
                return LitJson.JsonMapper.ToObject<LogEventModel>(modelJson);
            }
            return new LogEventModel();
        }
        set {
            CommonData.SkipTimeLog = LitJson.JsonMapper.ToJson(value);
        }
    }

    private string openGameTimesStr;
    /// <summary>
    /// Gets or sets the user open game times.
    /// </summary>
    /// <value>The user open game times.</value>
    public long UserOpenGameTimes {
        get {
            // Storage is read only while the cached string is empty.
            if (string.IsNullOrEmpty(openGameTimesStr)) {
                openGameTimesStr = CommonData.UserOPenGameTimes;
            }
            return ConvertUtil.Str2Long(openGameTimesStr);
        }
        set {
            // The setter keeps the cache and the storage in step.
            openGameTimesStr = value.ToString();
            CommonData.UserOPenGameTimes = value.ToString();
        }
    }

    public static bool isMoneyUser {
        get {
            // A stored IsGoodUser value takes precedence. Only when it is empty is GetAppFly
            // compared instead.
            if (!string.IsNullOrEmpty(CommonNativaDataManager.Instance.IsGoodUser)) {
                return CommonNativaDataManager.Instance.IsGoodUser == "Non-organic";
            }
            return CommonNativaDataManager.Instance.GetAppFly() == "Non-organic";
        }
    }
}
