/*
 * Names of the tracked revenue events. The member names are the strings sent as event_name, so
 * they must not be renamed.
 */
namespace GiftFireHoseNetwork
{
    public enum GiftAdEventNameEnum
    {
        /// <summary>
        /// 激励视频广告展示
        /// </summary>
        video_imp,

        /// <summary>
        /// 插屏广告展示
        /// </summary>
        interstitial_imp,

        /// <summary>
        /// 内购
        /// </summary>
        IAP,
    }
}
