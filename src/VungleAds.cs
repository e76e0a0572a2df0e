using UnityEngine;

/// <summary>
/// Vungle rewarded video. The game carries no Vungle SDK and the ad config gives Vungle no
/// placement, so there is nothing to load: no video is ever ready (eloadFailed).
/// </summary>
public class VungleAds : AdBase
{
    public VungleAds()
        : base()
    {
    }

    public override AdId GetId()
    {
        return AdId.VUNGLE;
    }

    public override string GetName()
    {
        return "VUNGLE";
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
        Debug.Log("VungleAds Init: no Vungle SDK, nothing to load");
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
