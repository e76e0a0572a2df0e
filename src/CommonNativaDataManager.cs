/*
 * Keeps the game's persistent per-player values as typed properties and get/set method pairs:
 * settings, flags, counters, server and attribution strings, remote-config blobs, saved models and
 * text logs. Each member is bound to one constant string key. Every read goes through the private
 * GetValue with a default chosen per member, and every write goes through SaveValue; both pass
 * straight to CustomPlayerPrefs.Instance, so the class has no instance fields and caches nothing.
 * Richer data such as configs, models and logs is stored as strings that callers format and parse.
 * A few members add logic: SpecialOfferBuy merges an old key and a new key, SpecialOfferShowTime
 * converts between long and text, SaveEventMaxPer only ever raises a stored maximum, and the
 * report-unit pair builds keys from a number.
 */
using System.Linq;

public class CommonNativaDataManager : Singleton<CommonNativaDataManager>
{
    /// <summary>
    /// Empty because all state lives in CustomPlayerPrefs, so creating the instance neither loads
    /// nor resets anything.
    /// </summary>
    public CommonNativaDataManager()
    {
    }

    //GoodUser parameter from Server
    public string IsGoodUser
    {
        // Despite its name this holds a string, not a bool. It uses the inline key "init_gooduser"
        // rather than a constant, so the getter and setter literals must be changed together.
        get
        {
            return this.GetValue<string>("init_gooduser", string.Empty);
        }
        set
        {
            this.SaveValue<string>("init_gooduser", value);
        }
    }
    
    //CountryCode from websit
    public string CountryCode
    {
        get
        {
            // Returns the empty default until a code has been saved, so callers should test for
            // empty rather than for a particular country.
            return this.GetValue<string>(KEY_COUNTRY_CODE, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_COUNTRY_CODE, value);
        }
    }
    
    //website saved custom id
    public string AfSiteId
    {
        get
        {
            // A string kept under "af_site"; it is independent of afChannel, Campaign and
            // campaignId, and writing one never updates the others.
            return this.GetValue<string>(KEY_AF_SITE, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_AF_SITE, value);
        }
    }
    
    //Appsflyer_src(defalut "")
    public string AppFlyerSrc
    {
        get
        {
            // Empty by default, as the existing note says; the setter stores whatever text it is
            // given, with no validation or trimming.
            return this.GetValue<string>(KEY_APPS_FLYER_SRC, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_APPS_FLYER_SRC, value);
        }
    }

    //服务器返回数据
    public string ServerPostData
    {
        get
        {
            // Holds the server's returned data as one opaque string; callers parse it, and each
            // write replaces the previous content entirely.
            return this.GetValue<string>(KEY_SERVER_POST_DATA, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_SERVER_POST_DATA, value);
        }
    }

    public string UserID
    {
        get
        {
            // UserID and UserName live under separate keys, so writing one leaves the other as it
            // was; both read as empty until first saved.
            return this.GetValue<string>(KEY_USER_ID, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_USER_ID, value);
        }
    }

    public string UserName
    {
        get
        {
            return this.GetValue<string>(KEY_USER_NAME, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_USER_NAME, value);
        }
    }
    
    public bool IsFirstEnterEvent
    {
        get
        {
            // Defaults to true, unlike most flags here, so a fresh install reads as a first entry
            // until something stores false.
            return this.GetValue<bool>(KEY_EVENT_FIRST_IN, true);
        }
        set
        {
            this.SaveValue<bool>(KEY_EVENT_FIRST_IN, value);
        }
    }

    public string OldName
    {
        get
        {
            // OldName, NameNeedSync and UserName are separate entries; nothing in this class
            // copies one into another, so callers must keep them consistent.
            return this.GetValue<string>(KEY_OLD_NAME, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_OLD_NAME, value);
        }
    }
    public bool NameNeedSync
    {
        get
        {
            return this.GetValue<bool>(KEY_NEW_NAME_NEED_SYNC, false);
        }
        set
        {
            this.SaveValue<bool>(KEY_NEW_NAME_NEED_SYNC, value);
        }
    }

    public bool PeopleHadShowNewColth
    {
        get
        {
            // False until set; the setter accepts false as well, so the flag can be cleared again.
            return this.GetValue<bool>(KEY_PEOPLE_HAS_NEW_CLOTH, false);
        }
        set
        {
            this.SaveValue<bool>(KEY_PEOPLE_HAS_NEW_CLOTH, value);
        }
    }

    public bool HadShowNewEvent
    {
        get
        {
            // Bound to KEY_HAD_SHOE_EVENT_VIEW, whose stored text is "had_show_new_event";
            // renaming the constant is harmless, but changing its text moves the flag to a new
            // entry.
            return this.GetValue<bool>(KEY_HAD_SHOE_EVENT_VIEW, false);
        }
        set
        {
            this.SaveValue<bool>(KEY_HAD_SHOE_EVENT_VIEW, value);
        }
    }

    public bool HasFacebookLogin
    {
        get
        {
            // The login flag and FacebookId are stored separately, so a true flag does not
            // guarantee that FacebookId is non-empty.
            return this.GetValue<bool>(KEY_FACEBOOK_LOGIN, false);
        }
        set
        {
            this.SaveValue<bool>(KEY_FACEBOOK_LOGIN, value);
        }
    }
    
    public bool HasComfirmName
    {
        get
        {
            return this.GetValue<bool>(KEY_GAME_NAME_CONFIRM, false);
        }
        set
        {
            this.SaveValue<bool>(KEY_GAME_NAME_CONFIRM, value);
        }
    }

    public string FacebookId
    {
        get
        {
            return this.GetValue<string>(KEY_FACEBOOK_ID, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_FACEBOOK_ID, value);
        }
    }

    public string ReportLasTime
    {
        get
        {
            // The time is kept as text under "every_day_report_l"; its format is whatever the
            // caller writes, and it is empty until the first save.
            return this.GetValue<string>(KEY_REPORT_LASTTIME, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_REPORT_LASTTIME, value);
        }
    }

    public bool ShowDailyNotify
    {
        get
        {
            // Defaults to true, so daily notifications count as enabled until the player turns
            // them off.
            return this.GetValue<bool>(KEY_SHOW_DAILY_NOTIFY, true);
        }
        set
        {
            this.SaveValue<bool>(KEY_SHOW_DAILY_NOTIFY, value);
        }
    }

    public bool ShowBoostNotify
    {
        get
        {
            // Also defaults to true, independent of ShowDailyNotify.
            return this.GetValue<bool>(KEY_SHOW_BOOST_NOTIFY, true);
        }
        set
        {
            this.SaveValue<bool>(KEY_SHOW_BOOST_NOTIFY, value);
        }
    }


    public bool SpecialOfferBuy
    {
        get
        {
            //if old key still has valid value, then user hase paid bfore
            if (!string.IsNullOrEmpty(this.GetValue<string>(KEY_SPECIAL_OFFER_BUY, string.Empty)))
            {
                return true;
            }
            // Only reached when the old key is empty; the result then comes from the bool under
            // KEY_SPECIAL_OFFER_BUY_R1, which defaults to false.
            return this.GetValue<bool>(KEY_SPECIAL_OFFER_BUY_R1, false);
        }
        set
        {
            // Writes only the new key and never clears the old one, so storing false cannot turn
            // the getter false while the old entry is non-empty.
            this.SaveValue<bool>(KEY_SPECIAL_OFFER_BUY_R1, value);
        }
    }

    public long SpecialOfferShowTime
    {
        get
        {
            // The time is kept as decimal text, not as a number. For example, storing 1234567
            // saves "1234567", which is read back through ConvertUtil.Str2Long.
            string lastTime = this.GetValue<string>(KEY_SHOW_SPECIAL_OFFER_TIME, string.Empty);
            if(lastTime!=string.Empty)
            {
                return ConvertUtil.Str2Long(lastTime);
            }
            else
            {
                // No stored text yet means 0, which callers can treat as "never shown".
                return 0L;
            }
        }
        set
        {
            // Uses long.ToString(), so negative values are stored with a leading minus sign.
            this.SaveValue<string>(KEY_SHOW_SPECIAL_OFFER_TIME, value.ToString());
        }
    }

    public bool SpecialOfferHasBuy
    {
        get
        {
            // KEY_HAS_BUY_SPECIAL_OFFER has the same text as the old key read by SpecialOfferBuy,
            // so this flag and that legacy check use the same stored entry.
            return this.GetValue<bool>(KEY_HAS_BUY_SPECIAL_OFFER, false);
        }
        set
        {
            this.SaveValue<bool>(KEY_HAS_BUY_SPECIAL_OFFER, value);
        }
    }

    public bool SpecialOfferShow
    {
        get
        {
            // Separate from SpecialOfferHasBuy and SpecialOfferBuy; showing and buying are tracked
            // under different keys.
            return this.GetValue<bool>(KEY_SPECIAL_OFFER_SHOW, false);
        }
        set
        {
            this.SaveValue<bool>(KEY_SPECIAL_OFFER_SHOW, value);
        }
    }
    public string SpecialOffer
    {
        get
        {
            // An opaque offer description string; empty until saved, and each write replaces it.
            return this.GetValue<string>(KEY_SPECIAL_OFFER, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_SPECIAL_OFFER, value);
        }
    }

    public string EuropeProductStr
    {
        get
        {
            // Holds the Europe product data as a single string that callers parse.
            return this.GetValue<string>(KEY_EUROPE_PRODUCT, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_EUROPE_PRODUCT, value);
        }
    }
    public string Campaign
    {
        get
        {
            // Campaign and campaignId use different keys ("key_campaign" and "key_campaign_id"),
            // so each must be written on its own.
            return this.GetValue<string>(KEY_CAPAIGN,string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_CAPAIGN,value);
        }
    }
    public string campaignId {
        get {
            return this.GetValue<string> (KEY_CAPAIGN_ID, string.Empty);
        }
        set {
            this.SaveValue<string> (KEY_CAPAIGN_ID, value);
        }
    }



    public int CurrentBuyDiamondNumber
    {
        get
        {
            // Stored as an int that defaults to 0. The setter has no clamping, so counting up
            // means a read, an add and a write back by the caller.
            return this.GetValue<int>(KEY_BUY_DIAMOND_NUMBER, 0);
        }
        set
        {
            this.SaveValue<int>(KEY_BUY_DIAMOND_NUMBER, value);
        }
    }

    public string afChannel {
        get {
            // Empty by default; independent of AfSiteId and MediaSource.
            return this.GetValue<string> (KEY_AF_CHANNEL, string.Empty);
        }
        set {
            this.SaveValue<string> (KEY_AF_CHANNEL, value);
        }
    }
    

    public bool HadShowBuySecondGuide
    {
        get
        {
            // A one-time guide flag that defaults to false; it can be stored back to false to show
            // the guide again.
            return this.GetValue<bool>(KEY_HAD_SHOW_BUY_SECOND_GUIDE, false);
        }
        set
        {
            this.SaveValue<bool>(KEY_HAD_SHOW_BUY_SECOND_GUIDE, value);
        }
    }

    public bool ChangeuserCloth {
        get {
            // A flag that is separate from both CurrentUserCloth and UserClothList.
            return this.GetValue<bool>(KEY_CHANGE_USER_CLOTH,false);
        }
        set {
            this.SaveValue<bool>(KEY_CHANGE_USER_CLOTH,value);
        }
    }

    public string CurrentUserCloth
    {
        get
        {
            // Uses the inline key "user_cloth", which is a different entry from the
            // "user_cloth_list" behind UserClothList.
            return this.GetValue<string>("user_cloth",string.Empty);
        }
        set
        {
            this.SaveValue<string>("user_cloth",value);
        }
    }

    public string QueueInterstitialAdTime
    {
        get
        {
            // The queue time is kept as text; callers decide its format, and it is empty until
            // first stored.
            return this.GetValue<string>(KEY_QUEUE_INTERSTITIAL_AD,string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_QUEUE_INTERSTITIAL_AD, value);
        }
    }
    public string ResetInterstitialCapTime
    {
        get
        {
            // The cap reset time for this property is stored separately from the value behind
            // getCapResetTime/setCapResetTime.
            return this.GetValue<string>(KEY_RESET_INTERSTITIAL_CAP,string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_RESET_INTERSTITIAL_CAP, value);
        }
    }
    public string getCapPlayTime()
    {
        // A method pair instead of a property, with the same behaviour: it returns the stored
        // text, or empty.
        return this.GetValue<string>(KEY_CAP_PLAY_TIME, string.Empty);
    }
    public void setCapPlayTime(string _t)
    {
        this.SaveValue<string>(KEY_CAP_PLAY_TIME, _t);
    }

    public int CashExpressFrequency
    {
        get
        {
            // An int counter that defaults to 0, kept apart from ExpressRemoteConfig, which holds
            // the remote settings as text.
            return this.GetValue<int>(KEY_CASH_EXPRESS_FREQUENCY, 0);
        }
        set
        {
            this.SaveValue<int>(KEY_CASH_EXPRESS_FREQUENCY, value);
        }
    }

    public string getCapResetTime()
    {
        // Returns empty until setCapResetTime has stored a value.
        return this.GetValue<string>(KEY_CAP_RESET_TIME, string.Empty);
    }
    public void setCapResetTime(string _t)
    {
        this.SaveValue<string>(KEY_CAP_RESET_TIME, _t);
    }
    
    public string GetSdkConfig()
    {
        // The whole SDK configuration is one string, and each SetSdkConfig call replaces it
        // completely.
        return this.GetValue<string>(KEY_SDK_CONFIG, string.Empty);
    }
    public void SetSdkConfig(string config)
    {
        this.SaveValue<string>(KEY_SDK_CONFIG, config);
    }
    
    public string GetExchangedStart()
    {
        // Both exchange values are stored as strings, even when they hold numbers, so callers
        // convert them before doing arithmetic.
        return this.GetValue<string>(KEY_EXCHANGED_START, string.Empty);
    }
    public void SetExchangedStart(string str)
    {
        this.SaveValue<string>(KEY_EXCHANGED_START, str);
    }

    public string GetExchangedTotal()
    {
        return this.GetValue<string>(KEY_EXCHANGED_TOTAL, string.Empty);
    }
    public void SetExchangedTotal( string str)
    {
        this.SaveValue<string>(KEY_EXCHANGED_TOTAL, str);
    }



    public bool hadClickAdButtonBeforeGuide
    {
        get
        {
            // False until set; the value persists across sessions until a caller stores false.
            return this.GetValue<bool>(KEY_HAS_CLICK_AD_BUTTON, false);
        }

        set
        {
            this.SaveValue<bool>(KEY_HAS_CLICK_AD_BUTTON, value);
        }
    }

    public string GetOfferWallConfig()
    {
        // An opaque offer-wall configuration string that is replaced whole on each set.
        return this.GetValue<string>(KEY_OFFER_WALL_CONFIG, string.Empty);
    }
    public void SetOfferWallConfig(string str)
    {
        this.SaveValue<string>(KEY_OFFER_WALL_CONFIG, str);
    }

    public bool HasReportAppflyer()
    {
        // Defaults to false. Its only setter writes true, so nothing in this class ever clears
        // this flag.
        return this.GetValue<bool>(KEY_HAS_REPORT_APPSFIYER,false);
    }
    public void setHasReportAppflyer()
    {
        // Takes no argument and always stores true.
        this.SaveValue<bool>(KEY_HAS_REPORT_APPSFIYER,true);
    }

    public bool hasReportUnit(int unit)
    {
        // Each unit has its own key; for example, unit 3 formats to "report_unit_per_3", so
        // different units never share a flag.
        return this.GetValue<bool>(string.Format(KEY_REPORT_UNIT_PER, unit), false);
    }

    public void setHasReportUnit(int unit)
    {
        // Like setHasReportAppflyer, this only marks a unit as reported; this class has no way to
        // unmark it.
        this.SaveValue<bool>(string.Format(KEY_REPORT_UNIT_PER, unit), true);
    }

    public string getReportUnit()
    {
        // Reads the separate "report_unit" entry, which is unrelated to the per-unit flags above.
        return this.GetValue<string>(KEY_REPORT_UNIT, string.Empty);

    }
    public void setRoportUnit(string str)
    {
        this.SaveValue<string>(KEY_REPORT_UNIT, str);
    }


    public string getFirstInstallTime()
    {
        // Empty until a caller stores it; nothing here records the install time automatically.
        return this.GetValue<string>(KEY_FIRST_INSTALL_TIME, string.Empty);
    }
    public void setFirstInstallTime(string str)
    {
        this.SaveValue<string>(KEY_FIRST_INSTALL_TIME, str);
    }

    public string getClickDoubleTime()
    {
        // The double-click time is kept as caller-formatted text.
        return this.GetValue<string>(KEY_CLICK_DOUBLE_TIME, string.Empty);
    }
    public void setClickDoubleTime(string str)
    {
        this.SaveValue<string>(KEY_CLICK_DOUBLE_TIME, str);
    }



    /// <summary>
    /// 欧洲解锁次数
    /// </summary>
    public string getEurope1LockNumber()
    {
        // Reads the key "key_EuropeNumber", while getEurope2LockNumber reads "key_EuropeNumber1",
        // so the numeric suffix is one behind the method names.
        return this.GetValue<string>(Key_EUROPE_NUMBER1, string.Empty);
    }

    public void setEurope1LockNumber(string number)
    {
        // Stores the count as text; callers parse it into a number.
        this.SaveValue<string>(Key_EUROPE_NUMBER1, number);
    }

    /// <summary>
    /// 欧洲城市解锁
    /// </summary>
    public string getEurope2LockNumber()
    {
        // Uses the key ending in "1"; see the note on getEurope1LockNumber.
        return this.GetValue<string>(Key_EUROPE_NUMBER2, string.Empty);
    }

    public void setEurope2LockNumber(string number)
    {
        this.SaveValue<string>(Key_EUROPE_NUMBER2, number);
    }


    /// <summary>
    /// 非洲解锁触发
    /// </summary>
    public string getAfricaLockNumber()
    {
        // Returns the stored text or empty, with no conversion to a number.
        return this.GetValue<string>(KEY_AFRICA_NUMBER, string.Empty);
    }

    public void setAfricaLockNumber(string number)
    {
        this.SaveValue<string>(KEY_AFRICA_NUMBER, number);
    }

    public string getBottomPropModel()
    {
        // Holds the bottom prop models as one serialized string.
        return this.GetValue<string>(KEY_BOTTOM_PROPRS_MODELS, string.Empty);
    }
    public void setBottomPropModel( string set)
    {
        this.SaveValue<string>(KEY_BOTTOM_PROPRS_MODELS, set);
    }

    /// <summary>
    /// 获取appsflyer数据
    /// </summary>
    public string GetAppFly() 
    {
        // The stored text is "key_appfly_r1", kept under the oddly cased constant kEY_APPFlY.
        return this.GetValue<string>(kEY_APPFlY, string.Empty);
    }

    /// <summary>
    /// 保存appsflyer数据
    /// </summary>
    /// <param name="defaultStr"></param>
    public void setAppFly(string defaultStr)
    {
        this.SaveValue<string>(kEY_APPFlY, defaultStr);
    }

    public string GetMediaSource()
    {
        // Independent of AppFlyerSrc and afChannel; each is its own entry.
        return this.GetValue<string>(MEDIA_SOURCE, string.Empty);
    }

    public void setMediaSource(string str)
    {
        this.SaveValue<string>(MEDIA_SOURCE, str);
    }

    public string GetUserVersion() 
    {
        // Returns empty until setUserVersion has been called.
        return this.GetValue<string>(KEY_USER_VERSION, string.Empty);
    }

    public void setUserVersion(string defaultStr)
    {
        this.SaveValue<string>(KEY_USER_VERSION, defaultStr);
    }

    public void SaveUserDiamond(int diamond)
    {
        // Overwrites the balance without checking it, so negative or overflowed ints are stored as
        // given.
        this.SaveValue<int>(KEY_USER_DIAMOND, diamond);
    }

    public int GetUserDiamond()
    {
        // A player with no saved balance reads 5 (defaultDiamond), not 0; once any value is saved,
        // even 0, that value is returned instead.
        return this.GetValue<int>(KEY_USER_DIAMOND, defaultDiamond);
    }

    public string SlotsState 
    {
        get
        {
            // The property name and the key differ: SlotsState is stored under
            // "daily_bonus_state".
            return this.GetValue<string>(KEY_DAILY_BONUS_STATE,string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_DAILY_BONUS_STATE, value);
        }
    }

    public bool GetUserButtonSoundStatus(bool defaultStatus)
    {
        // The caller supplies the default, so a sound setting that was never saved can read
        // differently at different call sites.
        return this.GetValue<bool>(KEY_USER_SOUND_STATUS, defaultStatus);
    }

    public void SetUserButtonSoundStatus(bool status)
    {
        this.SaveValue<bool>(KEY_USER_SOUND_STATUS, status);
    }

    public bool GetUserBackGroundSoundStatus(bool defaultStatus)
    {
        // The same caller-default rule applies here, separately from the button sound status.
        return this.GetValue<bool>(KEY_USER_BACKGROUD, defaultStatus);
    }

    public void SetUserBackGroudStatus(bool status)
    {
        this.SaveValue<bool>(KEY_USER_BACKGROUD, status);
    }

    public bool GetExpandMoney()
    {
        // False until set by SetExpandMoney.
        return this.GetValue<bool>(KEY_EXPAND_MONEY_FASTER, false);
    }

    public void SetExpandMoney(bool set)
    {
        this.SaveValue<bool>(KEY_EXPAND_MONEY_FASTER, set);
    }


    public bool IsUserRateUs
    {
        get
        {
            // Once true, it stays true until a caller explicitly stores false.
            return this.GetValue<bool>(KEY_IS_USER_RATE_US, false);
        }
        set
        {
            this.SaveValue<bool>(KEY_IS_USER_RATE_US, value);
        }
    }

    public void SetIsAfricaGuideShow(bool isAdventureGuideShow)
    {
        // Writes KEY_IS_ADVENTURE_GUIDE_SHOW, so the Africa guide flag and the "adventure" key are
        // one entry; the generic type is inferred as bool.
        this.SaveValue(KEY_IS_ADVENTURE_GUIDE_SHOW, isAdventureGuideShow);
    }

    public bool GetIsAfricaGuideShow()
    {
        return this.GetValue<bool>(KEY_IS_ADVENTURE_GUIDE_SHOW, false);
    }

    public void SetIsEuropeGuideShow(bool value)
    {
        // Separate from the Africa guide entry, so each guide is tracked on its own.
        this.SaveValue(KEY_IS_EUROPE_GUIDE_SHOW, value);
    }

    public bool GetIsEuropeGuideShow()
    {
        return this.GetValue<bool>(KEY_IS_EUROPE_GUIDE_SHOW, false);
    }

    public void SetLaunchedEurope(bool enter)
    {
        // Stored under "is_europe_show", which is distinct from both the Europe guide key and the
        // Europe unlock key.
        this.SaveValue<bool>(KEY_IS_EUROPE_SHOW, enter);
    }

    public bool GetLaunchedEurope()
    {
        return this.GetValue<bool>(KEY_IS_EUROPE_SHOW, false);
    }

    public void SetTimeModel(string timeModelStr)
    {
        // The time model is kept as one serialized string; the type argument is inferred as
        // string.
        this.SaveValue(KEY_TIME_MODEL, timeModelStr);
    }

    public string GetTimeModel()
    {
        return this.GetValue<string>(KEY_TIME_MODEL, string.Empty);
    }

    public void SetIsLaunchedAfrica(bool value)
    {
        // Uses the stored text "is_lauched_africa"; a fix to the spelling of this text would leave
        // already saved values under the old text.
        this.SaveValue<bool>(KEY_IS_LAUCHED_AFRICA, value);
    }

    public bool GetIsLaunchedAfrica()
    {
        return this.GetValue<bool>(KEY_IS_LAUCHED_AFRICA, false);
    }

    public bool GetIsAfricaUnlock()
    {
        // The unlock flags and the launched flags are separate entries, so setting one never
        // implies the other.
        return this.GetValue<bool>(KEY_IS_AFRICA_UNLOCK, false);
    }

    public void SetIsAfricaUnlock(bool value)
    {
        this.SaveValue(KEY_IS_AFRICA_UNLOCK, value);
    }

    public bool GetIsEuropeUnlock()
    {
        // Defaults to false and is independent of GetLaunchedEurope.
        return this.GetValue<bool>(KEY_IS_EUROPE_UNLOCK, false);
    }

    public void SetIsEuropeUnlock(bool value)
    {
        this.SaveValue(KEY_IS_EUROPE_UNLOCK, value);
    }

    public string GetAchievementScore()
    {
        // The score is kept as text, and the setter name spelling differs from the getter's.
        return this.GetValue<string>(KEY_ACHIEVEMENT_SCORE, string.Empty);
    }

    public void SetAhievemengtScore(string value)
    {
        this.SaveValue(KEY_ACHIEVEMENT_SCORE, value);
    }


    public string getLastDownloadReward()
    {
        // The last-show value is text; the show count is a separate int entry.
        return this.GetValue<string>(KEY_LAST_SHOW_DOWNLOADREWARD, string.Empty);
    }

    public void setLastDownloadReward(string value)
    {
        this.SaveValue<string>(KEY_LAST_SHOW_DOWNLOADREWARD, value);
    }

    public int getDownloadRewardTimes()
    {
        // An int count that defaults to 0; callers raise or reset it themselves.
        return this.GetValue<int>(KEY_LAST_SHOW_DOWNLOADREWARD_TIMES, 0);
    }

    public void setDownloadRewardTimes(int value)
    {
        this.SaveValue<int>(KEY_LAST_SHOW_DOWNLOADREWARD_TIMES, value);
    }

    public void setDownloadRewardModel(string model)
    {
        this.SaveValue<string>(KEY_DOWNLOADREWARD_MODEL, model);
    }

    public string getDownloadRewardModel()
    {
        // Returns the serialized model, or empty if none has been saved.
        return this.GetValue<string>(KEY_DOWNLOADREWARD_MODEL,string.Empty);
    }



    //Guide Related
    public string ShowedGuide
    {
        get
        {
            // The shown-guide state is one string that callers format and parse.
            return this.GetValue<string>(KEY_SHOWED_GUIDE, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_SHOWED_GUIDE, value);
        }
    }

    public int GoldCoinAmount
    {
        get
        {
            // Plain int storage; a balance above int.MaxValue cannot be represented here.
            return this.GetValue<int>(KEY_GOLD_COIN_AMOUNT, 0);
        }
        set
        {
            this.SaveValue<int>(KEY_GOLD_COIN_AMOUNT, value);
        }
    }

    public string LatestFreeGoldRecord
    {
        get
        {
            // The latest record is stored as text and replaced on each set.
            return this.GetValue<string>(KEY_LATEST_FREE_GOLD_RECORD, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_LATEST_FREE_GOLD_RECORD, value);
        }
    }

    //赠送 Log, 每一行格式 type,time
    public string FreeBonusLog
    {
        get
        {
            // The getter returns the entire accumulated log and the setter replaces it, so adding
            // a line means reading, appending and writing back.
            return this.GetValue<string>(KEY_FREE_BONUS_LOG, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_FREE_BONUS_LOG, value);
        }
    }

    //广告观看 Log, 每一行格式 GameObject.Name,time
    public string AdWatchLog
    {
        get
        {
            // Follows the same whole-string read and replace pattern as FreeBonusLog.
            return this.GetValue<string>(KEY_AD_WATCH_LOG, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_AD_WATCH_LOG, value);
        }
    }

    //离线 Log, 每一行格式 当前时间, 离线结束时间, 共计奖励
    public string OfflineLog
    {
        get
        {
            // Also replaced whole on each write; empty when no offline entry has been stored.
            return this.GetValue<string>(KEY_OFFLINE_LOG, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_OFFLINE_LOG, value);
        }
    }
    
    //Skip, 每一行存一次
    public string SkipTimeLog
    {
        get
        {
            // Holds one line per skip, as noted, and is read and written as one string.
            return this.GetValue<string>(KEY_SKIP_TIME_LOG, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_SKIP_TIME_LOG, value);
        }
    }

    //屏幕广告sdk 配置
    public string InterstitialSDKConfig
    {
        get
        {
            // Separate from the configuration behind GetSdkConfig and SetSdkConfig.
            return this.GetValue<string>(KEY_INTERSTITIAL_SDK_CONFIG, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_INTERSTITIAL_SDK_CONFIG, value);
        }
    }


    //功能开关配置
    public string SwitchFunctionConfig
    {
        get
        {
            // The feature switches arrive as one string, which callers parse.
            return this.GetValue<string>(KEY_SWITCH_FUNCTION_CONFIG, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_SWITCH_FUNCTION_CONFIG, value);
        }
    }

    //福利版-基础福利
    public string FreeBonusNew
    {
        get
        {
            // Distinct from FreeBonusConfig, even though both carry the same note.
            return this.GetValue<string>(KEY_FREE_BONUS_NEW, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_FREE_BONUS_NEW, value);
        }
    }

    //福利版-是否有新的活动
    public bool HadNewEvent
    {
        get
        {
            // A plain flag, separate from HadShowNewEvent.
            return this.GetValue<bool>(KEY_HAD_NEW_EVENT, false);
        }
        set
        {
            this.SaveValue<bool>(KEY_HAD_NEW_EVENT, value);
        }
    }

    //福利版-基础福利
    public string FreeBonusConfig
    {
        get
        {
            // An opaque configuration string that is replaced on every write.
            return this.GetValue<string>(KEY_FREE_BONUS_CONFIG, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_FREE_BONUS_CONFIG, value);
        }
    }

    //福利版-救急远程配置
    public string ExpressRemoteConfig
    {
        get
        {
            // Holds the remote settings as text; the local counter is CashExpressFrequency.
            return this.GetValue<string>(KEY_CASH_EXPRESS_REMOTE_CONFIG, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_CASH_EXPRESS_REMOTE_CONFIG, value);
        }
    }

    //福利版-免费转盘天数远程配置
    public string MoneyTurnDaysRemoteConfig
    {
        get
        {
            // Empty until remote configuration has been saved.
            return this.GetValue<string>(KEY_MONEY_TURNTABLE_DAYS_REMOTE_CONFIG, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_MONEY_TURNTABLE_DAYS_REMOTE_CONFIG, value);
        }
    }

    //福利版-每日一折配置
    public string DailyOffer
    {
        get
        {
            // The daily offer configuration string.
            return this.GetValue<string>(KEY_DAILY_OFFER, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_DAILY_OFFER, value);
        }
    }

    //福利版-19.99购买至下一次每天零点或第二天零点
    public bool IsBuy19_99DailyOffer
    {
        get
        {
            // Nothing here resets this flag at midnight; it stays true until a caller stores
            // false.
            return this.GetValue<bool>(KEY_BUY_19_99_DAILY_OFFER, false);
        }
        set
        {
            this.SaveValue<bool>(KEY_BUY_19_99_DAILY_OFFER, value);
        }
    }

    //福利版-展示每日购买的模式
    public string ShowDailyBuyModel
    {
        get
        {
            // The display model is stored as text.
            return this.GetValue<string>(KEY_SHOW_DAILY_BUY_MODEL, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_SHOW_DAILY_BUY_MODEL, value);
        }
    }

    public string UserOPenGameTimes
    {
        get
        {
            // The default is the text "0" rather than empty, so callers can parse it directly; for
            // example, a first launch reads "0" and could then be stored as "1".
            return this.GetValue(KEY_USER_OPEN_GAME_TIMES, "0");
        }
        set
        {
            this.SaveValue(KEY_USER_OPEN_GAME_TIMES, value);
        }
    }

    //福利版-活动存储
    public string AdventureEventModelList
    {
        get
        {
            // The event models are kept as one serialized list string.
            return this.GetValue<string>(KEY_EVENT_SAVE_MODEL, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_EVENT_SAVE_MODEL, value);
        }
    }

    public string CurrentEventID
    {
        get
        {
            // Returns empty when no current event has been saved.
            return this.GetValue<string>(KEY_LAST_EVENT_ID, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_LAST_EVENT_ID, value);
        }
    }

    //福利版-用户徽章
    public string UserBadgeList
    {
        get
        {
            // The badge list is one string, and each write replaces the whole list.
            return this.GetValue<string>(KEY_USER_BADGE_LIST, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_USER_BADGE_LIST, value);
        }
    }

    //福利版-用户衣架
    public string UserClothList
    {
        get
        {
            // Holds the full list, unlike CurrentUserCloth, which holds a single value.
            return this.GetValue<string>(KEY_USER_CLOTH_LIST, string.Empty);

        }
        set
        {
            this.SaveValue<string>(KEY_USER_CLOTH_LIST, value);
        }
    }

    public int EventRank
    {
        get
        {
            // Defaults to 10000 rather than 0, so an unranked player reads as rank 10000.
            return this.GetValue<int>(KEY_EVENT_RANK, 10000);

        }
        set
        {
            this.SaveValue<int>(KEY_EVENT_RANK, value);
        }
    }



    public string DirectShowBuy
    {
        get
        {
            // Despite the "times" in its key, this is stored as a string, not an int.
            return this.GetValue<string>(KEY_DAILY_DIRECT_SHOW_BUY_TIMES, string.Empty);
        }
        set
        {
            this.SaveValue<string>(KEY_DAILY_DIRECT_SHOW_BUY_TIMES, value);
        }
    }

    public bool HasUserEverPayMoney
    {
        get
        {
            // Independent of SpecialOfferBuy and SpecialOfferHasBuy; none of these writes another.
            return this.GetValue<bool>(KEY_HAS_USER_EVER_PAY_MONEY, false);
        }
        set
        {
            this.SaveValue<bool>(KEY_HAS_USER_EVER_PAY_MONEY, value);
        }
    }

    public bool ShouldShowPureAdMode
    {
        get
        {
            // A persistent mode flag that defaults to false.
            return this.GetValue<bool>(KEY_SHOULD_START_PURE_AD_MODE, false);
        }
        set
        {
            this.SaveValue<bool>(KEY_SHOULD_START_PURE_AD_MODE, value);
        }
    }

    public int AppsFlyerChanged
    {
        get
        {
            // An int marker that defaults to 0, so callers can compare it against their own
            // values.
            return this.GetValue<int>(KEY_APPSFLYER_CHANGED, 0);
        }
        set
        {
            this.SaveValue<int>(KEY_APPSFLYER_CHANGED, value);
        }
    }

    public int GetEventMaxPer(string eventId)
    {
        // The key is the prefix plus the event id with no separator; for example, id "7" gives
        // "event_max_per7", and a null id gives just "event_max_per".
        return this.GetValue<int>(KEY_EVENT_MAX_PER + eventId, 0);
    }

    public void SaveEventMaxPer(string eventId, int per)
    {
        // Reads the current maximum, which is 0 if nothing has been stored yet.
        int savedPer = this.GetValue<int>(KEY_EVENT_MAX_PER + eventId, 0);
        // Values are only ever raised. For example, if 40 is stored, 55 replaces it, while 30 or
        // another 40 changes nothing.
        if (per > savedPer)
        {
            this.SaveValue<int>(KEY_EVENT_MAX_PER + eventId, per);
            // Any new maximum clears the shared logged flag, so the change can be reported again.
            EventMaxPerLoggerd = false;
        }
    }

    public bool EventMaxPerLoggerd
    {
        get
        {
            // This is a single flag shared by all events, not one flag per event id.
            return this.GetValue<bool>(KEY_EVENT_MAX_PER_CHANHERD, false);
        }
        set
        {
            this.SaveValue<bool>(KEY_EVENT_MAX_PER_CHANHERD, value);
        }
    }

    public int AdViewNumber
    {
        get
        {
            // This and the following totals are ints that default to 0, and callers increment them
            // by reading and writing back.
            return this.GetValue<int>(KEY_RECORD_AD_TOTAL, 0);
        }
        set
        {
            this.SaveValue<int>(KEY_RECORD_AD_TOTAL, value);
        }
    }

    public int ClaimTotalNumber
    {
        get
        {
            // Each total has its own key, so claims, gold bars, diamonds and shop openings are
            // counted separately.
            return this.GetValue<int>(KEY_CLAIM_TOTAL, 0);
        }
        set
        {
            this.SaveValue<int>(KEY_CLAIM_TOTAL, value);
        }
    }

    public int GoldenBarUsedTotalNumber
    {
        get
        {
            return this.GetValue<int>(KEY_GOLDEN_USE_TOTAL, 0);
        }
        set
        {
            this.SaveValue<int>(KEY_GOLDEN_USE_TOTAL, value);
        }
    }

    public int DiamondUsedTotalNumber
    {
        get
        {
            return this.GetValue<int>(KEY_DIAMOND_USE_TOTAL, 0);
        }
        set
        {
            this.SaveValue<int>(KEY_DIAMOND_USE_TOTAL, value);
        }
    }

    public int ShopOpenTotalNumber
    {
        get
        {
            return this.GetValue<int>(KEY_SHOP_OPEN_TOTAL, 0);
        }
        set
        {
            this.SaveValue<int>(KEY_SHOP_OPEN_TOTAL, value);
        }
    }

    private void SaveValue<T>(string key, T value)
    {
        // Every write in the class passes through here with the same final argument of true, so
        // this line governs how all values are saved.
        CustomPlayerPrefs.Instance.Save<T>(key, value, true);
    }

    private T GetValue<T>(string key, T defaultValue)
    {
        // The default comes from each member, which is why unsaved values differ: empty, false,
        // true, 0, "0", 5 or 10000.
        return CustomPlayerPrefs.Instance.GetValue<T>(key, defaultValue, true);
    }

    /// <summary>
    /// The starting diamond balance that GetUserDiamond returns until a balance is saved.
    /// </summary>
    private const int defaultDiamond = 5;

    /// <summary>
    /// These are the stored key texts. Changing a text moves its member to a different stored
    /// entry, while renaming only the constant leaves storage unchanged.
    /// </summary>
    private const string KEY_USER_ID = "user_id";
    private const string KEY_USER_DIAMOND = "user_diamod_r1";
    private const string KEY_USER_NAME = "user_name";
    private const string KEY_DAILY_BONUS_STATE = "daily_bonus_state";
    private const string KEY_USER_SOUND_STATUS = "user_button_status";
    private const string KEY_USER_BACKGROUD = "user_background_status";
    private const string KEY_IS_EUROPE_SHOW = "is_europe_show";
    private const string KEY_EXPAND_MONEY_FASTER = "expand_money_faster";
    private const string KEY_IS_USER_RATE_US = "is_user_rate_us";
    private const string KEY_IS_ADVENTURE_GUIDE_SHOW = "is_adventure_guide_show";
    private const string KEY_TIME_MODEL = "time_model";
    private const string KEY_IS_LAUCHED_AFRICA = "is_lauched_africa";
    private const string KEY_OLD_USER_COMPESATION = "old_user_compesation";
    private const string KEY_USER_VERSION = "user_version";
    private const string KEY_IS_AFRICA_UNLOCK = "is_africa_unlock";
    private const string KEY_IS_EUROPE_UNLOCK = "is_europe_unlock";
    private const string KEY_IS_EUROPE_GUIDE_SHOW = "is_europe_guide_show";
    private const string KEY_ACHIEVEMENT_SCORE = "achievement_score";

    private const string KEY_LAST_SHOW_DOWNLOADREWARD = "last_downloadreward_r1";
    private const string kEY_APPFlY = "key_appfly_r1";
    private const string MEDIA_SOURCE = "key_media_source";
    private const string KEY_LAST_SHOW_DOWNLOADREWARD_TIMES = "last_downloadreward_times";
    private const string KEY_DOWNLOADREWARD_MODEL = "download_reward_model";

    private const string KEY_BOTTOM_PROPRS_MODELS = "key_bottom_proprs_models";
    private const string KEY_AFRICA_NUMBER = "key_AfricaNumber";
    /// <summary>
    /// Note the offset: NUMBER1 maps to the unsuffixed text and NUMBER2 to the text ending in "1".
    /// </summary>
    private const string Key_EUROPE_NUMBER1 = "key_EuropeNumber";
    private const string Key_EUROPE_NUMBER2 = "key_EuropeNumber1";
    private const string KEY_CLICK_DOUBLE_TIME = "key_click_double_time";
    private const string KEY_FIRST_INSTALL_TIME = "key_first_install_time";
    private const string KEY_REPORT_UNIT = "report_unit";
    /// <summary>
    /// A string.Format pattern that is filled with the unit number by hasReportUnit and
    /// setHasReportUnit.
    /// </summary>
    private const string KEY_REPORT_UNIT_PER = "report_unit_per_{0}";
    private const string KEY_HAS_REPORT_APPSFIYER = "report_appsflyer";

    private const string KEY_SHOWED_GUIDE = "key_showed_guide";

    private const string KEY_GOLD_COIN_AMOUNT = "gold_coin_amount";
    private const string KEY_LATEST_FREE_GOLD_RECORD = "latest_free_gold_record";

    private const string KEY_OFFER_WALL_CONFIG = "offer_wall";

    private const string KEY_EXCHANGED_START = "exchanged_start";
    private const string KEY_EXCHANGED_TOTAL = "exchanged_total";

    private const string KEY_FREE_BONUS_LOG = "free_bonus_log";
    private const string KEY_AD_WATCH_LOG = "ad_watch_log";
    private const string KEY_SKIP_TIME_LOG = "skip_time_log";
    private const string KEY_OFFLINE_LOG = "offline_log";

    private const string KEY_SDK_CONFIG = "v_sdk_config_r3";
    private const string KEY_CAP_RESET_TIME = "cap_reset_time";
    private const string KEY_CAP_PLAY_TIME = "cap_play_time_r2";   
    private const string KEY_INTERSTITIAL_SDK_CONFIG = "interstitial_sdk_config_r1";

    private const string KEY_SWITCH_FUNCTION_CONFIG = "switch_function_config";
    private const string KEY_CASH_EXPRESS_FREQUENCY = "cash_express_frequency";
    private const string KEY_FREE_BONUS_NEW = "free_bonus_new";
    private const string KEY_FREE_BONUS_CONFIG = "free_bonus_config";
    private const string KEY_CASH_EXPRESS_REMOTE_CONFIG = "cash_express_remote_config";
    private const string KEY_MONEY_TURNTABLE_DAYS_REMOTE_CONFIG = "money_turntable_days_remote_config";
    private const string KEY_DAILY_OFFER = "daily_offer";
    private const string KEY_HAS_CLICK_AD_BUTTON = "has_click_ad_button";
    private const string KEY_BUY_19_99_DAILY_OFFER = "buy_19_99_daily_offer";
    private const string KEY_SHOW_DAILY_BUY_MODEL = "show_daily_buy_model";
    private const string KEY_QUEUE_INTERSTITIAL_AD = "queue_interstitial_ad";
    private const string KEY_RESET_INTERSTITIAL_CAP = "reset_interstitial_cap";
    private const string KEY_USER_OPEN_GAME_TIMES = "user_open_game_times";

    private const string KEY_CAPAIGN_ID = "key_campaign_id";
    private const string KEY_AF_CHANNEL = "key_af_channel";
    private const string KEY_CAPAIGN = "key_campaign";

    private const string KEY_HAD_SHOW_BUY_SECOND_GUIDE = "key_had_show_buy_second_guide";

    private const string KEY_EVENT_SAVE_MODEL = "key_event_save_model";
    private const string KEY_HAD_NEW_EVENT = "key_had_new_event";

    private const string KEY_LAST_EVENT_ID = "key_last_event_id";
    private const string KEY_USER_BADGE_LIST = "user_badge_list";
    private const string KEY_USER_CLOTH_LIST = "user_cloth_list";
    private const string KEY_CHANGE_USER_CLOTH = "change_user_cloth";

    private const string KEY_FACEBOOK_ID = "facebook_id";
    private const string KEY_NEW_NAME_NEED_SYNC = "name_need_sync";
    private const string KEY_OLD_NAME = "old_name";

    private const string KEY_FACEBOOK_LOGIN = "facebook_login";
    private const string KEY_GAME_NAME_CONFIRM = "game_name_confirm";
    private const string KEY_EVENT_FIRST_IN = "first_enter_event";
    private const string KEY_EVENT_RANK = "event_rank";

    private const string KEY_PEOPLE_HAS_NEW_CLOTH = "people_has_new_cloth";
    private const string KEY_HAD_SHOE_EVENT_VIEW = "had_show_new_event";

    private const string KEY_BUY_DIAMOND_NUMBER = "buy_diamond_number";
    private const string KEY_DAILY_DIRECT_SHOW_BUY_TIMES = "daily_direct_show_buy_times";
    private const string KEY_HAS_USER_EVER_PAY_MONEY = "has_user_ever_pay_money";
    private const string KEY_SHOULD_START_PURE_AD_MODE = "should_start_pure_ad_mode";
    private const string KEY_EUROPE_PRODUCT = "europe_product";

    private const string KEY_SPECIAL_OFFER = "special_offer";
    private const string KEY_SPECIAL_OFFER_SHOW = "special_offer_show";
    /// <summary>
    /// The same text as KEY_SPECIAL_OFFER_BUY, so both constants refer to one stored entry.
    /// </summary>
    private const string KEY_HAS_BUY_SPECIAL_OFFER = "special_offer_buy";
    private const string KEY_SHOW_SPECIAL_OFFER_TIME = "special_offer_showtime";

    //old key
    private const string KEY_SPECIAL_OFFER_BUY = "special_offer_buy";

    //new key
    private const string KEY_SPECIAL_OFFER_BUY_R1 = "special_offer_buy_r1";
    private const string KEY_SHOW_DAILY_NOTIFY = "show_daily_notify";
    private const string KEY_SHOW_BOOST_NOTIFY = "show_boost_notify";
    private const string KEY_REPORT_LASTTIME = "every_day_report_l";

    private const string KEY_APPS_FLYER_SRC = "apps_flyer_src";
    private const string KEY_SERVER_POST_DATA = "server_post_data";
    private const string KEY_AF_SITE = "af_site";
    private const string KEY_COUNTRY_CODE = "country_code";

    private const string KEY_RECORD_AD_TOTAL = "record_ads_all";
    private const string KEY_CLAIM_TOTAL = "record_claim_all";
    private const string KEY_GOLDEN_USE_TOTAL = "record_golden_use_all";
    private const string KEY_DIAMOND_USE_TOTAL = "record_diamond_use_all";
    private const string KEY_SHOP_OPEN_TOTAL = "record_shop_open_all";
    /// <summary>
    /// A prefix that GetEventMaxPer and SaveEventMaxPer join directly to the event id.
    /// </summary>
    private const string KEY_EVENT_MAX_PER = "event_max_per";
    /// <summary>
    /// The key for the single logged flag that SaveEventMaxPer clears.
    /// </summary>
    private const string KEY_EVENT_MAX_PER_CHANHERD = "event_max_per_chnage_loggered";
    private const string KEY_APPSFLYER_CHANGED = "appsflyer_changed";
}
