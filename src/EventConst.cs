/*
 * Central table of analytics names: integer progress-status codes, string constants whose values
 * are the names actually reported, and a lookup from an achievement index to a per-achievement
 * key. Everything is static, so callers write EventConst.X without an instance. Const strings are
 * compiled into each caller, while the dictionary is a static field created once, when the class
 * is first used. Many names come in _TOTAL/_MAPS or _FIRST_TIME/_TOTAL pairs, which matches
 * EventLogger offering both LogEventTotal and LogEventByMap.
 */
using System.Collections.Generic;
public class EventConst
{
	/// <summary>
	/// Status codes handed to EventLogger.LogProgressEvent as progressStatus. Progress_Start is
	/// that method's default, and Progress_Undefined is 0, so an int left at its default reads as
	/// undefined.
	/// </summary>
	public const int  Progress_Undefined = 0;
	public const int Progress_Start = 1;
	public const int Progress_Complete = 2;
	public const int Progress_Fail = 3;
	/// <summary>
	/// From here on, each value is the literal name passed to the loggers and the identifier is
	/// only a compile-time handle. Renaming an identifier changes nothing at run time, but editing
	/// a value makes the event report under a different name.
	/// </summary>
	public const string Event_ADS = "event_ads";
	public const string Event_AD_FILL_RATE = "ad_fill_rate";
	public const string Event_AD_OFFLINE = "ad_offline_rate";
	public const string RATE_PAGE = "display_rate_page";
	public const string RATE_US = "display_rate_us";
	public const string RATE_FEEDBACK = "display_rate_feedback";
	/// <summary>
	/// Values do not always mirror their identifiers: this one and TIME_TOBE_RICH, AD_TRACE and
	/// AD_QUERY_TRACE end in a digit the identifier lacks. Search by value when matching reported
	/// names to code.
	/// </summary>
	public const string OPEN_GAME = "open_game1";
	public const string OPEN_GAME_DEVICE = "open_game_device";
	public const string PAGE_CLAIM_ANGEL = "page_claim_angel";
	public const string DISPLAY_DIAMOND_GUIDE = "display_diamond_guide";
	public const string DISPLAY_ANGEL_HINT = "display_angel_hint";
	public const string LAUNCH_AFRICA = "launch_africa";
	public const string FREE_DIAMOND = "free_diamond";
	public const string PLAY_VIDEO_TOTAL = "play_video_total";
	public const string PLAY_VIDEO_MEDIATION = "play_video_mediation";
	public const string PLAY_VIDEO_MAPS = "play_video_maps";
	public const string PLAY_VIDEO_PLATFORM = "play_video_platform";
	public const string INTERSTITIAL_AD_TRACE = "interstitial_ad_trace";
	/// <summary>
	/// The _TOTAL and _MAPS variants are distinct strings, so each is reported as its own event;
	/// getting both counts takes two separate log calls.
	/// </summary>
	public const string SHOW_OFFLINEMONEY_TOTAL = "show_offlinemoney_total";
	public const string SHOW_OFFLINEMONEY_MAPS = "show_offlinemoney_maps";
	public const string SHOW_VIDEOBOOST_TOTAL = "show_videoboost_total";
	public const string SHOW_VIDEOBOOST_MAPS = "show_videoboost_maps";
	public const string BUY_MANAGER_MAPS = "buy_manager_maps";
	public const string BUY_UPGRADE_MAPS = "buy_upgrade_maps";
	public const string UNLOCK_BUSINESS_MAPS = "unlock_business_maps";
	public const string BUY_PROPS_TOTAL = "buy_props_total";
	public const string BUY_PROPS_FROM = "buy_props_from";
	public const string BUY_PROPS_MAPS = "buy_props_maps";
	public const string DISPLAY_FREEBONUS_TOTAL = "display_freebonus_total";
	public const string DISPLAY_FREEBONUS_MAPS = "display_freebonus_maps";
	public const string DISPLAY_GUIDE_PAGE = "display_guide_page";
	public const string DISPLAY_OFFLINE_X5_TOTAL = "display_offline_x5_total";
	public const string DISPLAY_OFFLINE_X5_MAPS = "display_offline_x5_maps";
	public const string SKIP_TIME_BOTTOM_TOTAL = "skip_time_bottom_total";
	public const string SKIP_TIME_BOTTOM_MAPS = "skip_time_bottom_maps";
	public const string CLICK_FREE_SPIN = "click_free_spin";
	public const string CLICK_MONEY_SPIN = "click_money_spin";
	public const string DISPLAY_ALLBOOST_PAGE_TOTAL = "display_allboost_page_total";
	public const string DISPLAY_ALLBOOST_PAGE_MAPS = "display_allboost_page_maps";
	public const string CLICK_ALLBOOST_PAGE_TOTAL = "click_allboost_page_total";
	public const string CLICK_ALLBOOST_PAGE_MAPS = "click_allboost_page_maps";
	public const string DISPLAY_UNLOCK_PAGE_TOTAL = "display_unlock_page_total";
	public const string DISPLAY_UNLOCK_PAGE_MAPS = "display_unlock_page_maps";
	public const string DISPLAY_OFFERWALL_TOTAL = "display_offerwall_total";
	public const string BUY_DIAMOND_TOTAL = "buy_diamond_total";
	public const string ADD_VIDEO_BOOST = "add_video_boost";
	public const string DISPLAY_DAILY_DEAL_TOTAL = "display_daily_deal_total";
	public const string BUY_DAILY_DEAL_TOTAL = "buy_daily_deal_total";
	public const string CLICK_CLAIM_TOTAL = "click_claim_total";
	public const string CLICK_CLAIM_MAPS = "click_claim_maps";
	public const string CLAIM_FIRST_TIME = "claim_first_time";
	public const string DISPLAY_CLAIM_MAPS = "display_Claim_maps";
	public const string CLAIM_TIMES = "claim_times";
	public const string AFRICA_UNLOCKS_ACHIVEMENT = "africa_unlocks_achievement";
	public const string AMERICA_UNLOCKS_ACHIVEMENT = "america_unlocks_achievement";

	/// <summary>
	/// The _FIRST_TIME and _TOTAL forms are likewise separate names; nothing in this class ties one
	/// to the other or limits how often either is sent.
	/// </summary>
	public const string LAUNCH_AFRICA_FIRST_TIME = "launch_africa_first_time";
	public const string LAUNCH_EUROPE_FIRST_TIME = "launch_europe_first_time";
	public const string LAUNCH_AFRICA_TOTAL = "launch_africa_total";
	public const string LAUNCH_EUROPE_TOTAL = "launch_europe_total";
	public const string ACHIEVEMENT_POINTS = "achievement_points";
	public const string AMERICAN_ACHIEVEMENT = "american_achievement";
	public const string AFRICA_ACHIEVEMENT = "africa_achievement";
	public const string EUROPE_ACHIEVEMENT = "europe_achievement";
	public const string NEXT_ENTER_TIME = "time_next_enter";
	public const string DOUBLE_VIDEO_TIMES = "double_video_times";
	public const string DOUBLE_VIDEO_INSAMELAUNCH = "double_video_insamelaunch";
	public const string DOUBLE_VIDEO_INTERVAL = "double_video_interval";

	/// <summary>
	/// Names like these fit EventLogger.LogFirstEventByTime, which reports the time since first
	/// install under the given name. It writes a day count with a "d" suffix, or an even hour count
	/// with an "h" suffix.
	/// </summary>
	public const string TIME_TOBE_RICH = "time_tobe_rich1";
	public const string TIME_TO_UNLOCK_ALLUS = "timeto_unlock_allus";
	public const string TIMETO_FIRST_CLAIM = "timeto_first_claim";
	public const string TIMETO_UNLOCK_AFRICA = "timeto_unlock_africa";
	public const string TIMETO_UNLOCK_EUROPE = "timeto_unlock_europe";
	public const string GUIDE_ON_BEGIN = "guide_on_begin";

	public const string AD_VIDEO_EVENT = "ad_video_event";
	/// <summary>
	/// This value equals the literal key that EventLogger's LogEventByMap, LogEventTotal and
	/// LogEventValue substitute for an empty key. The two agree only because the text matches, so
	/// changing one without the other splits the reports.
	/// </summary>
	public const string ACTION = "action";
	public const string CLAIM_MONEY_PROGRESS = "claim_progress";
	public const string DAILYBUY_STYLE_LOAD = "dailybuy_uistyle_load";
	public const string DAILYBUY_STYLE_BUY = "dailybuy_uistyle_click";
	public const string USE_GOLD_BOOST_TOTAL = "use_goldboost_total";
	public const string USE_GOLD_BOOST_MAPS = "use_goldboost_maps";
	public const string SHOW_FREECOINS_PAGE = "show_freecoins_page";
	public const string SHOW_SPEEDUP_PAGE = "show_speedup_page";
	public const string SHOW_SPECIAL_OFFER = "show_special_offer";
	public const string CLICK_SPECIAL_DEAL = "click_special_deal";
	public const string BUY_SPECIAL_DEAL = "buy_special_deal";
	public const string WATCH_DOUBLE_24H = "watch_double_24h";
	public const string WATCH_BONUS_24H = "watch_bonus_24h";
	public const string WATCH_SKIP_24H = "watch_skip_24h";
	public const string UPDATE_BUG = "update_bug";
	public const string OVERGLID_VIEW_BUG = "ovreglid_view_bug";
	public const string AD_INTERSTITIAL = "ad_interstitial";
	public const string AD_INTERSTITIAL_FROM = "ad_interstitial_from";
	public const string USER_VIDEO_REQUEST = "user_video_request";

	public const string MANGER_EXCEPTION = "manager_exception";
	public const string AD_TRACE = "ad_trace1";
	public const string AD_QUERY_TRACE = "ad_query_trace1";
	public const string AD_PLACEMENTID = "ad_placementid";
	public const string BUY_GOLD_COINS = "buy_gold_coins";
	public const string BUY_LIMITED_OFFER = "buy_limited_offer";
	public const string DISPLAY_SPECIAL_DEAL = "display_special_deal";

	public const string BUY_CASH_EXPRESS = "buy_cash_express";
	public const string USE_CASH_EXPRESS = "use_cash_express";

	public const string MONEY_PROGRESS = "money_progress";
	public const string INDUSTRY_PROGRESS = "industry_progress";
	public const string DAYS_UNLOCK_AFRICA = "days_unlock_africa";
	public const string DAYS_UNLOCK_EUROPE = "days_unlock_europe";

	public const string IAP_FAILED = "iap_failed";
	public const string IAP_PROGRESS = "iap_progress";
	public const string IAP_FAKE = "iap_fake";
	public const string IAP_RESULT = "iap_result";
	public const string LAUNCH = "launch";
	/// <summary>
	/// EventLogger.ReportEveryDayInfo sends this name with the key "user", at most once per day as
	/// judged by TimeUtils.isSameDay, and never on the install day.
	/// </summary>
	public const string EVERY_DAY = "every_day";
	public const string GET_SERVER = "get_server";
	public const string LETTER_SHOW = "letter_show";
	public const string CONNECT_FACEBOOK = "connect_facebook";
	public const string ENTER_EVENT = "enter_event";
	public const string SHOW_LEADERBOARD = "show_leaderboard";
	public const string SHOW_APPSFLYERS = "show_appsflyers";
	public const string SERVER_ERROR="server_error";

	public const string APPSFLYER_CHANGE="appsflyer_changes";
	/// <summary>
	/// Maps an achievement index to its key. Keys 0 to 9 give strings numbered one higher (index 4
	/// gives unlock_achievement_5_maps), and key 10 gives the all-maps key. Reading any other index
	/// with the indexer throws KeyNotFoundException, so keep indexes in 0..10 or use TryGetValue.
	/// </summary>
	public static Dictionary<int, string> UNLOCK_ACHIEVEMENTKEY = new Dictionary<int, string>{
				{0,"unlock_achievement_1_maps"},
				{1,"unlock_achievement_2_maps"},
				{2,"unlock_achievement_3_maps"},
				{3,"unlock_achievement_4_maps"},
				{4,"unlock_achievement_5_maps"},
				{5,"unlock_achievement_6_maps"},
				{6,"unlock_achievement_7_maps"},
				{7,"unlock_achievement_8_maps"},
				{8,"unlock_achievement_9_maps"},
				{9,"unlock_achievement_10_maps"},
			 	{10,"unlock_achievement_all_maps"}
	};

}
