/*
 * Holds the endpoint settings the tracker was configured with and answers the current ones. The
 * debug flag set by GiftFireHoseTrack.Config picks the environment: in debug mode requests go to the
 * development domain and stream, otherwise to the production ones. Before ConfigAPIBaseInfo has run
 * every setting is null.
 */
using GiftFireHoseNetwork.Utils;

namespace GiftFireHoseNetwork
{
    public class GiftFireHoseAPIBaseHelper : GiftFireHoseSingleton<GiftFireHoseAPIBaseHelper>
    {
        private GiftFireHoseAPIBaseInfo baseInfo;

        /// <summary>
        /// 是否是 debug 模式：输出日志，并使用开发环境
        /// </summary>
        public static bool in_debug_mode { get; set; }

        public void ConfigAPIBaseInfo(GiftFireHoseAPIBaseInfo baseInfo)
        {
            this.baseInfo = baseInfo;
        }

        /// <summary>
        /// 当前环境的域名
        /// </summary>
        public static string gift_fire_hose_domain
        {
            get
            {
                GiftFireHoseAPIBaseInfo info = Instance.baseInfo;
                if (info == null)
                {
                    return null;
                }
                return in_debug_mode ? info.gift_fire_hose_domain_development : info.gift_fire_hose_domain_production;
            }
        }

        public static string gift_fire_hose_ad_event_route
        {
            get
            {
                GiftFireHoseAPIBaseInfo info = Instance.baseInfo;
                return info != null ? info.gift_fire_hose_ad_event_route : null;
            }
        }

        /// <summary>
        /// 当前环境的数据流名称
        /// </summary>
        public static string gift_fire_hose_ad_event_stream_name
        {
            get
            {
                GiftFireHoseAPIBaseInfo info = Instance.baseInfo;
                if (info == null)
                {
                    return null;
                }
                return in_debug_mode ? info.gift_fire_hose_ad_event_stream_name_development : info.gift_fire_hose_ad_event_stream_name_production;
            }
        }
    }
}
