/*
 * Ad networks as the tracker names them. The member names are the strings sent as ad_platform, so
 * they must not be renamed; AdReportUtil maps each AdId to one of them and anything unknown to mv.
 */
namespace GiftFireHoseNetwork
{
    public enum GiftAdPlatformNameEnum
    {
        mv,
        unity,
        vungle,
        fb,
        applovin,
        admob,
        iron,
    }
}
