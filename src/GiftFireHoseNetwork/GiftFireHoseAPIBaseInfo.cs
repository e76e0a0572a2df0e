/*
 * The tracker's endpoint settings, filled in by GiftFireHoseTrack's Awake and handed to
 * GiftFireHoseAPIBaseHelper.ConfigAPIBaseInfo: a domain and a delivery stream per environment,
 * and the route records are posted to.
 */
namespace GiftFireHoseNetwork
{
    public class GiftFireHoseAPIBaseInfo
    {
        public string gift_fire_hose_domain_development;
        public string gift_fire_hose_domain_production;

        /// <summary>
        /// 埋点上报的路由
        /// </summary>
        public string gift_fire_hose_ad_event_route;

        public string gift_fire_hose_ad_event_stream_name_development;
        public string gift_fire_hose_ad_event_stream_name_production;
    }
}
