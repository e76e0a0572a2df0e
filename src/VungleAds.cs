/// <summary>
/// Vungle rewarded video. Like Unity Ads, the game carries no Vungle SDK and the ad config gives
/// Vungle no placement, so no video is ever ready (eloadFailed).
/// </summary>
public class VungleAds : UnityAds
{
    public override AdId GetId()
    {
        return AdId.VUNGLE;
    }

    public override string GetName()
    {
        return "VUNGLE";
    }
}
