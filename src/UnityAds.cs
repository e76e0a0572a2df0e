using UnityEngine;

/// <summary>
/// Unity Ads rewarded video. The game carries no Unity Ads SDK and the ad config gives Unity Ads no
/// placement, so there is nothing to load: no video is ever ready (eloadFailed).
/// </summary>
public class UnityAds : AdBase
{
    public UnityAds()
        : base()
    {
    }

    public override AdId GetId()
    {
        return AdId.UNITY_VIDEO;
    }

    public override string GetName()
    {
        return "UNITY_ADS";
    }

    public override string GetDefaultAds()
    {
        return string.Empty;
    }

    public override string GetDefaultPlacementId()
    {
        return GetDefaultAds();
    }

    public override void Init()
    {
        Debug.Log(GetName() + " Init: no SDK, nothing to load");
    }

    public override AdResultReason CanShow(string placesmentId)
    {
        if (placesmentId != GetCurrentPlacementId())
        {
            return AdResultReason.eIsloading_Other;
        }
        return AdResultReason.eloadFailed;
    }

    public override void ShowAds(HandleResult result)
    {
        if (result != null)
        {
            result(AdResult.AD_FAILED, GetName(), GetCurrentPlacementId());
        }
    }
}
