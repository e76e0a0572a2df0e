/*
 * Game-side entry point into the tracker: each public call checks the player's user id, then
 * builds or forwards one event to the GiftFireHoseTrack singleton. InitGiftFireTrack must run
 * first, because it hands the config to the tracker, queues the first-launch event when due and,
 * once a channel status is known, the channel confirmation. The ad and purchase reporters swallow
 * any exception, so a tracking failure never reaches gameplay.
 */
using UnityEngine;

public class AdReportUtil {
	public static void ReportRewardGift(AdBase adBase, string place) {
		// An empty user id means InitGiftFireTrack skipped Config, so ad events are dropped here
		// instead of being tracked without a config.
		if (CommonNativaDataManager.Instance.UserID == string.Empty) {
			return;
		}
		ReportAdEvent(GiftFireHoseNetwork.GiftAdEventNameEnum.video_imp, adBase, place);
	}
	public static void ReportInterstitalGift(AdBase adBase, string place) {
		if (CommonNativaDataManager.Instance.UserID == string.Empty) {
			return;
		}
		ReportAdEvent(GiftFireHoseNetwork.GiftAdEventNameEnum.interstitial_imp, adBase, place);
	}

	public static void ReportIap(double price, string product_name, string currency, string product_id) {
		// There is no user-id check here; an exception from the tracker, such as one raised before
		// Config has run, is caught and the purchase is not recorded.
		try {
			GiftFireHoseNetwork.GiftFireHoseTrack.Instance.TrackIAPEvent(price,
				currency, product_name, product_id);
		} catch (System.Exception) {
		}
	}
	public static void InitGiftFireTrack() {
		
		if (CommonNativaDataManager.Instance.UserID == string.Empty) {
			return;
		}
		
		GiftFireHoseNetwork.GiftFireHoseConfigModel configModel = new GiftFireHoseNetwork.GiftFireHoseConfigModel();
		
		configModel.app_name = "AnTBC2";
		configModel.app_version = Application.version;
		configModel.user_id = CommonNativaDataManager.Instance.UserID;
		configModel.af_status = CommonNativaDataManager.Instance.GetAppFly();
		configModel.media_source = CommonNativaDataManager.Instance.GetMediaSource();
		configModel.af_channel = CommonNativaDataManager.Instance.afChannel;
		configModel.campaign_id = CommonNativaDataManager.Instance.campaignId;
		configModel.af_siteid = CommonNativaDataManager.Instance.AfSiteId;
		configModel.country_code = CommonNativaDataManager.Instance.CountryCode;
        configModel.in_debug_mode = false;
        
		// Config must come before TrackFirstLaunchEvent, which copies its fields from the stored
		// config into the event.
		GiftFireHoseNetwork.GiftFireHoseTrack.Instance.Config(configModel);
		GiftFireHoseNetwork.GiftFireHoseTrack.Instance.TrackFirstLaunchEvent();
		// An empty channel status skips the confirmation. The tracker still sends it at most once
		// per install, because its stored flag is set on the first call.
		if (!string.IsNullOrEmpty(configModel.af_status)) {
			ReportAppsFlyer();
		}
	}
	public static void ReportAppsFlyer() {
		GiftFireHoseNetwork.GiftFireHoseTrack.Instance.TrackChannelConfirmEvent();
	}
	
	static void ReportAdEvent(GiftFireHoseNetwork.GiftAdEventNameEnum adEventNameEnum,AdBase adBase,  string place) {
		try {
			// Events with no current placement id are not recorded.
			if (!string.IsNullOrEmpty(adBase.GetCurrentPlacementId())) {
				GiftFireHoseNetwork.GiftFireHoseTrack.Instance.TrackAdEvent(adEventNameEnum, GetReportGiftEnum(adBase.GetId()),place,
					adBase.GetCurrentPlacementId());
			}
		} catch (System.Exception) {
		}
	}

	static GiftFireHoseNetwork.GiftAdPlatformNameEnum  GetReportGiftEnum(AdId ad) {
		// Ids not listed below, including any new AdId value, are reported as mv.
		GiftFireHoseNetwork.GiftAdPlatformNameEnum platform = GiftFireHoseNetwork.GiftAdPlatformNameEnum.mv;
		switch (ad) {
			case AdId.UNITY_VIDEO:
				platform =GiftFireHoseNetwork.GiftAdPlatformNameEnum.unity;
				break;
			case AdId.VUNGLE:
				platform =GiftFireHoseNetwork.GiftAdPlatformNameEnum.vungle;
				break;
			case AdId.FACEBOOK_ADS:
			case AdId.FACEBOOK_INTERSTITAL:
				platform =GiftFireHoseNetwork.GiftAdPlatformNameEnum.fb;
				break;
			case AdId.APPLOVING:
				platform =GiftFireHoseNetwork.GiftAdPlatformNameEnum.applovin;
				break;
			case AdId.ADMOB:
			case AdId.ADMOB_INTERSTITIAL:
				platform =GiftFireHoseNetwork.GiftAdPlatformNameEnum.admob;
				break;
			case AdId.IRON_SOURCE_ADS:
				platform =GiftFireHoseNetwork.GiftAdPlatformNameEnum.iron;
				break;
		}

		return platform;
	}
}
