/*
 * Decides which game features are shown, using option values that start as the FunctionOption
 * defaults and are replaced by the JSON config when Init finds one. Most feature checks are off
 * during a level event, but an ads-only mode overrides them for several features. That mode turns
 * on for a player who has never paid, once enough whole days have passed since first install. It
 * is saved in CommonNativaDataManager so it stays on afterwards.
 */
using LitJson;
using UnityEngine;

public class SwitchersManager : Singleton<SwitchersManager>
{
    /// <summary>
    /// Fields match the JSON keys; any missing from the config keep these defaults.
    /// </summary>
    public class FunctionOption {
        public bool count_off = false;
        public bool over_glid = true;
        public bool interstitial_ad = false;
        public bool speed_up = true;
        public bool skip_30_min = false;
        public bool blue_progress = true;
        public bool angel_guide = true;
        public bool gold_turntable = false;
        public bool rate_us_reward = false;
        public bool turntable = true;//小转盘
        public bool free_gold = true;
        public bool singel_free_bonus = false;
        public int daily_direct_show_buy_times = 1;
        public int start_direct_show_buy_day = 3;

        public bool start_pure_ad_model = true;
        public int start_pure_ad_model_time = 3;
    }

    const long START_PURE_AD_MODE_TIME = 1518529640;

    FunctionOption option;

    bool hasUserPayMoney = false;

    bool shouldShowPureAdModel = false;

    public SwitchersManager()
    {
        if (option == null) {
            option = new FunctionOption();
            // Both flags are read once at construction, and this instance does not re-read them.
            hasUserPayMoney = Singleton<CommonNativaDataManager>.Instance.HasUserEverPayMoney;
            shouldShowPureAdModel = Singleton<CommonNativaDataManager>.Instance.ShouldShowPureAdMode;
        }
    }

    /// <summary>
    /// 这里应该在初始化数据中心以后调用
    /// </summary>
    public void Init()
    {
        string config = Singleton<CommonNativaDataManager>.Instance.SwitchFunctionConfig;
        if (!string.IsNullOrEmpty(config))
        {
            // Replaces the whole option object, so an empty or missing config keeps the defaults.
            option = LitJson.JsonMapper.ToObject<FunctionOption>(config);
            Debug.Log("ymym option  : " + config);
        }
    }

    public bool ShouldShowOverGlid
    {
        get
        {
            return ShouldStartPureAdModel() || (option.over_glid && !LevelManager.Instance.IsLevelEvent());
        }
    }

    public bool ShouldShowSpeedUP
    {
        get
        {
            return ShouldStartPureAdModel() || (option.speed_up && !LevelManager.Instance.IsLevelEvent());
        }
    }

    public bool ShouldShowCountoff
    {
        get
        {
            return ShouldStartPureAdModel() || (option.count_off && !LevelManager.Instance.IsLevelEvent());
        }
    }

    public bool ShouldShowBlueProgress
    {
        get
        {
            return option.blue_progress;
        }
    }

    public bool ShouldShowAngelGuide
    {
        get
        {
            return option.angel_guide;
        }
    }

    public bool ShouldShowTurntable
    {
        get
        {
            return ShouldStartPureAdModel() || option.turntable;
        }
    }

    public bool ShouldShowSkip30Min
    {
        get
        {
            return ShouldStartPureAdModel() || (option.skip_30_min && !LevelManager.Instance.IsLevelEvent());
        }
    }

    public bool ShouldShowFreeGold
    {
        get
        {
            // Outside ads-only mode, free gold also needs over_glid.
            return ShouldStartPureAdModel() || (option.free_gold && option.over_glid && !LevelManager.Instance.IsLevelEvent());
        }
    }

    public bool ShouldShowGoldTurntable
    {
        get
        {
            // Gold turntable ignores ads-only mode, as do blue progress, angel guide, single bonus
            // and rate-us.
            return option.gold_turntable && !LevelManager.Instance.IsLevelEvent();
        }
    }

    public bool ShouldShowSingleFreeBonus
    {
        get
        {
            return option.singel_free_bonus; 
        }
    }

    public bool ShouldShowRewardRateUs
    {
        get
        {
            return option.rate_us_reward;
        }
    }

    public int DirectShowBuyTimes {
        get {
            return option.daily_direct_show_buy_times;
        }
    }

    public int StartDirectShowBuyDay {
        get {
            return option.start_direct_show_buy_day;
        }
    }

    private bool ShouldStartPureAdModel() {
        // Once set, the cached flag keeps ads-only mode on without recomputing it.
        if (shouldShowPureAdModel)
            return true;

        // Integer division floors to whole days: 259199 seconds gives 2 and 259200 gives 3.
        long days = (TimeUtils.GetCurrentUTSeconds() - Singleton<UserDataManager>.Instance.getFirstInstallTime())/60/60/24;//转化为天数
        bool shouldShow = !hasUserPayMoney && days >= option.start_pure_ad_model_time && option.start_pure_ad_model;
        // The switch is saved the first time it is computed true, so the early return above keeps
        // it on from then on.
        if (!Singleton<CommonNativaDataManager>.Instance.ShouldShowPureAdMode && shouldShow) {
            Singleton<CommonNativaDataManager>.Instance.ShouldShowPureAdMode = true;
            shouldShowPureAdModel = true;
        }

        return shouldShow;
    }
}
