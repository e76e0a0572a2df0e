/// <summary>
/// 消息命令常量定义
/// </summary>
public class NotifyConst
{
    #region 通用
    /// <summary>
    /// 系统消息
    /// </summary>
    public const string PUB_NOTIFICATION = "PUB_NOTIFICATION";
    /// <summary>
    /// 切换游戏状态
    /// </summary>
    public const string CMD_SWITCH_GAME_STATE = "CMD_SWITCH_STATE";
    /// <summary>
    /// 异步加载场景
    /// </summary>
    public const string CMD_LOAD_SCENE_ASYNC = "CMD_LOAD_SCENE_ASYNC";
    /// <summary>
    /// 场景加载进度消息
    /// </summary>
    public const string NTF_LOADING_PROGRESS = "NTF_LOADING_PROGRESS";

    /// <summary>
    /// StartState.Update sends this on every call with fDeltaTime boxed as a float body, so
    /// observers run once per tick and must cast the body to float.
    /// </summary>
    public const string CMD_AUTO_FRESH = "cmd_auto_fresh";
    /// <summary>
    /// Every name in this class is const, so its text is copied into each caller at compile time.
    /// Editing a value needs every caller rebuilt, or the old and new strings stop matching.
    /// </summary>
    public const string CMD_UPDATE_AUTO_RUN = "cmd_update_auto_run";
    /// <summary>
    /// StartState.Enter sends this, with no body, right after opening the login window. The text
    /// contains a space, and names match only as exact strings, so listeners should use this
    /// constant rather than retype the text.
    /// </summary>
    public const string CMD_SHOW_WELCOME = "cmd_show welcome";
    public const string CMD_INIT_SHOP_SUCCESS = "cmd_init_shop_success";
    /// <summary>
    /// UpdateCommand handles this name by recomputing affordability in ManagerProxy and
    /// UpgradeProxy, ignoring any body. It reacts only after UpdateCommand.RegisterCommand has run.
    /// </summary>
    public const string CMD_MONEY_CHANGED = "cmd_money_changed";
    public const string CMD_DIAMOND_CHANGED = "cmd_diamond_changed";
    public const string CMD_RATE_CHANGED = "cmd_rate_changed";
    public const string CMD_UPGRADE_ITEM = "cmd_upgrade_item";
    public const string CMD_DOUBLE_MONEY_DATA_KEY = "cmd_double_money_key";
    public const string CMD_FIVE_MONEY_DATA_KEY = "cmd_five_money_key";
    public const string CMD_OFFLINE_MONEY = "cmd_offline_money";
    public const string CMD_GUIDE_NOTIFICATION = "cmd_guide_notification";
    public const string CMD_AD_LOADING_FROM_OFFLINE = "cmd_ad_loading_from_offline";
    public const string CMD_POST_ACHIEVE_UNLOCKS = "cmd_post_achieve_unlocks";
    public const string CMD_AFTER_CLAIM = "cmd_after_claim";
    public const string CMD_CLAIM_WITH_ANGEL = "cmd_claim_with_angel";
    public const string CMD_CLAIM_AD_LOADING = "cmd_claim_ad_loading";
    public const string CMD_BUY_CHEAPER_MANAGER = "cmd_buy_cheaper_manager";
    public const string CMD_CHEAPER_AND_SECOND_MANAGER = "cmd_cheaper_and_second_manager";
    public const string CMD_AVATAR_SHOW_BIRD = "cmd_avatar_show_bird";
    public const string CMD_UPDATE_PRODUCT_LIST = "cmd_update_product_list";
    public const string CMD_AD_LOADING_FROM_FREE_SLOTS = "cmd_ad_loading_from_free_slots";
    public const string CMD_AD_LOADING_FROM_SPEED_UP = "cmd_ad_loading_from_speed_up";
    public const string CMD_HIDE_FREEBONUS_BTN = "cmd_hide_free_bonus_btn";
    public const string CMD_AD_LOADING_FROM_ADWATCH = "cmd_ad_loading_from_ad_watch";
    public const string CMD_AD_LOADING_FROM_BOTTOM_PROP = "cmd_ad_loading_from_bottom_prop";
    public const string CMD_BUY_ANGEL_MANAGER = "cmd_buy_angel_manager";
    public const string CMD_BUY_ANGEL_UPGRADE = "cmd_buy_angel_upgrade";
    public const string CMD_BOTTOM_CONFIRM = "cmd_buttom_confirm";
    public const string CMD_SHOW_DIAMOND_NOT_ENOUGH = "cmd_show_diamond_not_enough";
    public const string CMD_SHOW_DAILY_BUY_BTN = "cmd_show_daily_buy";
    public const string CMD_HIDE_DAILY_BUY_BTN = "cmd_hide_daily_buy";
    public const string CMD_SHOW_ADVENTURE_GUIDE = "cmd_show_adventure_guide";
    public const string CMD_AD_VIEW_SHOW_GUIDE = "cmd_ad_view_show_guide";
    public const string CMD_PRODUCT_NUMBER_CHAGNED = "cmd_product_changed";
    public const string CMD_SHOW_ACHIEVEMENT = "cmd_show_achievement";
    public const string CMD_ALL_ACHIEVEMENT_SHOW = "cmd_show_achievement_all";
    public const string CMD_CLOSE_POPUP_ICON = "cmd_close_popup_icon";
    public const string CMD_CURRENT_ANGEL = "cmd_current_angel";
    public const string CMD_SHOW_PROPS_ANINAMTION = "cmd_show_props_animation";
    public const string CMD_GOLD_COIN_CHANGED = "cmd_gold_coin_changed";
    public const string CMD_PRODUCT_COUNT_OFF = "cmd_product_count_off";
    public const string CMD_AFTER_GOLD_ITEM_NAME = "cmd_after_gold_item_name";
    public const string CMD_MANAGER_AFFORD_STATE_CHANGE = "cmd_manager_afford_state_change";
    /// <summary>
    /// UpdateCommand unboxes the body as an int manager id and passes it to
    /// ManagerProxy.AddManageRecord, so senders must pass a boxed int. A long or string body throws
    /// InvalidCastException inside Execute, and a null body throws NullReferenceException.
    /// </summary>
    public const string CMD_ADD_MANAGER_RECORD_LIST = "cmd_add_manager_record_list";
    public const string CMD_CONFIRM_TO_BUY_MANAGER = "cmd_confirm_to_buy_manager";
    public const string CMD_CONFIRM_TO_BUY_UPGRADE = "cmd_confirm_to_buy_upgrade";
    public const string CMD_SIGNUP_CALLBACK = "signup_callback";
    public const string CMD_DIAMOND_TITLE_ANIMATION = "cmd_diamond_title_animation";
    public const string CMD_CLICK_BUY_RATE = "cmd_click_buy_rate";
    public const string CMD_UPDATE_GOLD_ITEM_STATE = "cmd_update_gold_item_state";
    public const string CMD_PRODUCT_STATE_CHANGE = "cmd_product_state_change";
    public const string CMD_BUY_FIRST_PRODUCT_GUIDE = "cmd_buy_first_product_guide";
    public const string CMD_SECOND_PRODUCT_GUIDE_BUY_ITEM = "cmd_second_product_guide_buy_item";
    public const string CMD_FIRST_PRODUCT_GUIDE_CLICK = "cmd_first_product_guide_click";
    public const string CMD_WATCH_AD_GUIDE_SHOW_AD = "cmd_watch_ad_guide_show_ad";
    #endregion

    #region Event
    /// <summary>
    /// Names from here on drop the cmd_ prefix used above. Only the string value pairs a sender
    /// with its observers, so both sides must use the same constant.
    /// </summary>
    public const string CMD_FACEBOOK_LOGIN_FAIL = "facebook_login_fail";
    public const string CMD_FACEBOOK_LOGIN_SUCCESS = "facebook_login_success";
    public const string CMD_EVENT_LEADERBOARD_REFRESH = "leaderboard_refresh";
    public const string CMD_CURRENT_RANK_REWARD_POS = "current_rank_reward_pos";
    public const string CMD_USER_REWARD_MODEL = "user_reward_model";
    public const string CMD_CHANGE_TOAST_TEXT = "change_toast_text";
    public const string CMD_DIRECT_BUY = "direct_buy";
    #endregion
    /// <summary>
    /// Members take the implicit values 0 and 1 in declaration order, so inserting or reordering
    /// members changes the number behind each one for any code that stores or compares them as
    /// ints.
    /// </summary>
    public enum MonenyChanged
    {
        MoneyChangedFromMain,
        MoneyChangedFromOther,
    }
}
