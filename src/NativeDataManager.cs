public class NativeDataManager : Singleton<NativeDataManager>
{
    public NativeDataManager()
    {
    }

    //BigNumber json of the money in hand; empty means none yet (0)
    public string UserMoney
    {
        get
        {
            return this.GetValue<string>(KEY_USER_MONEY, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_USER_MONEY, value);
        }
    }

    //BigNumber json of all money earned in this level
    public string UserTotalMoney
    {
        get
        {
            return this.GetValue<string>(KEY_USER_TOTAL_MONEY, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_USER_TOTAL_MONEY, value);
        }
    }

    //UserSaveData[] json of the businesses; empty means a new level
    public string UserMainData
    {
        get
        {
            return this.GetValue<string>(KEY_USER_MAIN_DATA, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_USER_MAIN_DATA, value);
        }
    }

    public string UserTotalTime
    {
        get
        {
            return this.GetValue<string>(KEY_USER_TOTAL_TIME, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_USER_TOTAL_TIME, value);
        }
    }

    //old place of the user id, now kept in CommonNativaDataManager
    public string UserID
    {
        get
        {
            return this.GetValue<string>(KEY_USER_ID, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_USER_ID, value);
        }
    }

    public string AdsRewardReceipt
    {
        get
        {
            return this.GetValue<string>(KEY_ADS_REWARD_RECEIPT, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_ADS_REWARD_RECEIPT, value);
        }
    }

    //profit multiplier while an ad boost runs (x2 until more is bought)
    public int UserAdRate
    {
        get
        {
            return this.GetValue<int>(KEY_USER_AD_RATE, defaultAdRate);
        }
        set
        {
            this.SaveValue<int>(KEY_USER_AD_RATE, value);
        }
    }

    public string UserAdBonus
    {
        get
        {
            return this.GetValue<string>(KEY_USER_AD_BONUS, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_USER_AD_BONUS, value);
        }
    }

    //buy rate of the businesses: 1, 10, 100 or -1 (max)
    public int UserBuyRate
    {
        get
        {
            return this.GetValue<int>(KEY_USER_BUY_RATE, defaultBuyRate);
        }
        set
        {
            this.SaveValue<int>(KEY_USER_BUY_RATE, value);
        }
    }

    public string LastExitTime
    {
        get
        {
            return this.GetValue<string>(KEY_LAST_EXIT_TIME, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_LAST_EXIT_TIME, value);
        }
    }

    public string ServerTime
    {
        get
        {
            return this.GetValue<string>(KEY_SERVER_TIME, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_SERVER_TIME, value);
        }
    }

    public string FreeBonusTime
    {
        get
        {
            return this.GetValue<string>(KEY_FREE_BONUS_TIME, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_FREE_BONUS_TIME, value);
        }
    }

    public string FreeBonusSaveModel
    {
        get
        {
            return this.GetValue<string>(KEY_FREE_BONUS_SAVE_MODEL, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_FREE_BONUS_SAVE_MODEL, value);
        }
    }

    public int FreeBonusSuccessTimes
    {
        get
        {
            return this.GetValue<int>(KEY_FREE_BONUS_SUCCESS_TIMES, 0);
        }
        set
        {
            this.SaveValue<int>(KEY_FREE_BONUS_SUCCESS_TIMES, value);
        }
    }

    public string UserQuitRateUsTime
    {
        get
        {
            return this.GetValue<string>(KEY_USER_QUIT_RATE_US_TIME, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_USER_QUIT_RATE_US_TIME, value);
        }
    }

    public bool HasAuto
    {
        get
        {
            return this.GetValue<bool>(KEY_HAS_AUTO, false);
        }
        set
        {
            this.SaveValue<bool>(KEY_HAS_AUTO, value);
        }
    }

    public string VideoAdsConfig
    {
        get
        {
            return this.GetValue<string>(KEY_VIDEO_ADS_CONFIG, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_VIDEO_ADS_CONFIG, value);
        }
    }

    public bool HasBuyBanner
    {
        get
        {
            return this.GetValue<bool>(KEY_HAS_BUY_BANNER, false);
        }
        set
        {
            this.SaveValue<bool>(KEY_HAS_BUY_BANNER, value);
        }
    }

    public bool ChannelEventReported
    {
        get
        {
            return this.GetValue<bool>(KEY_CHANNEL_EVENT_REPORTED, false);
        }
        set
        {
            this.SaveValue<bool>(KEY_CHANNEL_EVENT_REPORTED, value);
        }
    }

    //BigNumber json of the angels claimed
    public string ClaimedAngelNum
    {
        get
        {
            return this.GetValue<string>(KEY_CLAIMED_ANGEL_NUM, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_CLAIMED_ANGEL_NUM, value);
        }
    }

    public string TotalClaimedAngel
    {
        get
        {
            return this.GetValue<string>(KEY_TOTAL_CLAIMED_ANGEL, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_TOTAL_CLAIMED_ANGEL, value);
        }
    }

    //profit bonus per angel: 2% (a claim sets it again, +7% with the bird)
    public float CurrentAngelMarkUp
    {
        get
        {
            return this.GetValue<float>(KEY_CURRENT_ANGEL_MARK_UP, defaultAngelMarkUp);
        }
        set
        {
            this.SaveValue<float>(KEY_CURRENT_ANGEL_MARK_UP, value);
        }
    }

    public int ClaimTimes
    {
        get
        {
            return this.GetValue<int>(KEY_CLAIM_TIMES, 0);
        }
        set
        {
            this.SaveValue<int>(KEY_CLAIM_TIMES, value);
        }
    }

    public string AngelGuideState
    {
        get
        {
            return this.GetValue<string>(KEY_ANGEL_GUIDE_STATE, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_ANGEL_GUIDE_STATE, value);
        }
    }

    public string UpgradeData
    {
        get
        {
            return this.GetValue<string>(KEY_UPGRADE_DATA, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_UPGRADE_DATA, value);
        }
    }

    public string UpgradeAngelRecord
    {
        get
        {
            return this.GetValue<string>(KEY_UPGRADE_ANGEL_RECORD, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_UPGRADE_ANGEL_RECORD, value);
        }
    }

    public string UpgradeIsFirstBuy
    {
        get
        {
            return this.GetValue<string>(KEY_UPGRADE_IS_FIRST_BUY, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_UPGRADE_IS_FIRST_BUY, value);
        }
    }

    public string ManagerRecord
    {
        get
        {
            return this.GetValue<string>(KEY_MANAGER_RECORD, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_MANAGER_RECORD, value);
        }
    }

    public string ManagerIsFirstBuy
    {
        get
        {
            return this.GetValue<string>(KEY_MANAGER_IS_FIRST_BUY, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_MANAGER_IS_FIRST_BUY, value);
        }
    }

    public string AchievementRecord
    {
        get
        {
            return this.GetValue<string>(KEY_ACHIEVEMENT_RECORD, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_ACHIEVEMENT_RECORD, value);
        }
    }

    public string AchievementRewaredIndex
    {
        get
        {
            return this.GetValue<string>(KEY_ACHIEVEMENT_REWARDED_INDEX, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_ACHIEVEMENT_REWARDED_INDEX, value);
        }
    }

    public int UnlockAllAchieveIndex
    {
        get
        {
            return this.GetValue<int>(KEY_UNLOCK_ALL_ACHIEVE_INDEX, 0);
        }
        set
        {
            this.SaveValue<int>(KEY_UNLOCK_ALL_ACHIEVE_INDEX, value);
        }
    }

    public int AchievementUnlockIndex
    {
        get
        {
            return this.GetValue<int>(KEY_ACHIEVEMENT_UNLOCK_INDEX, 0);
        }
        set
        {
            this.SaveValue<int>(KEY_ACHIEVEMENT_UNLOCK_INDEX, value);
        }
    }

    public string ProSunglasses
    {
        get
        {
            return this.GetValue<string>(KEY_PRO_SUNGLASSES, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_PRO_SUNGLASSES, value);
        }
    }

    public string ProTwiBird
    {
        get
        {
            return this.GetValue<string>(KEY_PRO_TWT_BIRD, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_PRO_TWT_BIRD, value);
        }
    }

    public string PermanateIncomeBoost
    {
        get
        {
            return this.GetValue<string>(KEY_PERMANENT_INCOME_BOOST, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_PERMANENT_INCOME_BOOST, value);
        }
    }

    public float PropsSkipTime
    {
        get
        {
            return this.GetValue<float>(KEY_PROPS_SKIP_TIME, 0f);
        }
        set
        {
            this.SaveValue<float>(KEY_PROPS_SKIP_TIME, value);
        }
    }

    public string BottomWatchTime
    {
        get
        {
            return this.GetValue<string>(KEY_BOTTOM_WATCH_TIME, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_BOTTOM_WATCH_TIME, value);
        }
    }

    public string ProductAllNumber
    {
        get
        {
            return this.GetValue<string>(KEY_PRODUCT_ALL_NUMBER, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_PRODUCT_ALL_NUMBER, value);
        }
    }

    public string ProductCountOffTime
    {
        get
        {
            return this.GetValue<string>(KEY_PRODUCT_COUNT_OFF_TIME, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_PRODUCT_COUNT_OFF_TIME, value);
        }
    }

    //SpeedUpModel json
    public string SpeedUpLength
    {
        get
        {
            return this.GetValue<string>(KEY_SPEED_UP_LENGTH, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_SPEED_UP_LENGTH, value);
        }
    }

    public string GoldItemList
    {
        get
        {
            return this.GetValue<string>(KEY_GOLD_ITEM_LIST, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_GOLD_ITEM_LIST, value);
        }
    }

    public int ExChangeCoinTimes
    {
        get
        {
            return this.GetValue<int>(KEY_EXCHANGE_COIN_TIMES, 0);
        }
        set
        {
            this.SaveValue<int>(KEY_EXCHANGE_COIN_TIMES, value);
        }
    }

    public string LastLogProductTime
    {
        get
        {
            return this.GetValue<string>(KEY_LAST_LOG_PRODUCT_TIME, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_LAST_LOG_PRODUCT_TIME, value);
        }
    }

    //per-level data: CustomPlayerPrefs puts the current level before the key
    private void SaveValue<T>(string key, T value)
    {
        CustomPlayerPrefs.Instance.Save<T>(key, value, false);
    }

    private T GetValue<T>(string key, T defaultValue)
    {
        return CustomPlayerPrefs.Instance.GetValue<T>(key, defaultValue, false);
    }

    private const int defaultAdRate = 2;
    private const int defaultBuyRate = 1;
    private const float defaultAngelMarkUp = 0.02f;

    private const string KEY_USER_MONEY = "user_money";
    private const string KEY_USER_TOTAL_MONEY = "user_total_money";
    private const string KEY_USER_MAIN_DATA = "user_main_data";
    private const string KEY_USER_TOTAL_TIME = "user_total_time";
    private const string KEY_USER_ID = "local_user_id";
    private const string KEY_ADS_REWARD_RECEIPT = "ads_reward_receipt";
    private const string KEY_USER_AD_RATE = "user_ad_rate";
    private const string KEY_USER_AD_BONUS = "user_ad_bonus";
    private const string KEY_USER_BUY_RATE = "user_buy_rate";
    private const string KEY_LAST_EXIT_TIME = "last_exit_time";
    private const string KEY_SERVER_TIME = "server_time";
    private const string KEY_FREE_BONUS_TIME = "free_bonus_time";
    private const string KEY_FREE_BONUS_SAVE_MODEL = "free_bonus_save_model";
    private const string KEY_FREE_BONUS_SUCCESS_TIMES = "free_bonus_success_times";
    private const string KEY_USER_QUIT_RATE_US_TIME = "user_quit_rate_us_time";
    private const string KEY_HAS_AUTO = "has_auto";
    private const string KEY_VIDEO_ADS_CONFIG = "video_ads_config";
    private const string KEY_HAS_BUY_BANNER = "has_buy_banner";
    private const string KEY_CHANNEL_EVENT_REPORTED = "channel_event_reported";

    private const string KEY_CLAIMED_ANGEL_NUM = "claimed_angel_num";
    private const string KEY_TOTAL_CLAIMED_ANGEL = "total_claimed_angel";
    private const string KEY_CURRENT_ANGEL_MARK_UP = "current_angel_mark_up";
    private const string KEY_CLAIM_TIMES = "claim_times";
    private const string KEY_ANGEL_GUIDE_STATE = "angel_guide_state";

    private const string KEY_UPGRADE_DATA = "upgrade_data";
    private const string KEY_UPGRADE_ANGEL_RECORD = "upgrade_angel_record";
    private const string KEY_UPGRADE_IS_FIRST_BUY = "upgrade_is_first_buy";
    private const string KEY_MANAGER_RECORD = "manager_record";
    private const string KEY_MANAGER_IS_FIRST_BUY = "manager_is_first_buy";

    private const string KEY_ACHIEVEMENT_RECORD = "achievement_record";
    private const string KEY_ACHIEVEMENT_REWARDED_INDEX = "achievement_rewarded_index";
    private const string KEY_UNLOCK_ALL_ACHIEVE_INDEX = "unlock_all_achieve_index";
    private const string KEY_ACHIEVEMENT_UNLOCK_INDEX = "achievement_unlock_index";

    private const string KEY_PRO_SUNGLASSES = "pro_sunglasses";
    private const string KEY_PRO_TWT_BIRD = "pro_twt_bird";
    private const string KEY_PERMANENT_INCOME_BOOST = "permanent_income_boost";
    private const string KEY_PROPS_SKIP_TIME = "props_skip_time";
    private const string KEY_BOTTOM_WATCH_TIME = "bottom_watch_time";
    private const string KEY_PRODUCT_ALL_NUMBER = "product_all_number";
    private const string KEY_PRODUCT_COUNT_OFF_TIME = "product_count_off_time";
    private const string KEY_SPEED_UP_LENGTH = "speed_up_length";
    private const string KEY_GOLD_ITEM_LIST = "gold_item_list";
    private const string KEY_EXCHANGE_COIN_TIMES = "exchange_coin_times";
    private const string KEY_LAST_LOG_PRODUCT_TIME = "last_log_product_time";
}
