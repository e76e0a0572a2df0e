// The ad networks' adapters (AdBase.GetId), rewarded and interstitial; INVAILD_ID: none chosen.
public enum AdId
{
    ADMOB,
    ADMOB_INTERSTITIAL,
    APPLOVING,
    FACEBOOK_ADS,
    FACEBOOK_INTERSTITAL,
    IRON_SOURCE_ADS,
    UNITY_VIDEO,
    VUNGLE,
    INVAILD_ID
}
