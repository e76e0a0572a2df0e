using System.Collections.Generic;
using StandIns;
using Xunit;

[Collection("Game")]
public class AdsAndPurchaseTests
{
    [Fact]
    public void RewardedAdReportsSuccessAndNoFillReportsFailure()
    {
        var results = new List<AdResult>();
        Host.RunFor(2);
        Assert.True(RewardAdsManager.Instance.IsCanShow());
        RewardAdsManager.Instance.ShowAd((result, name, placement) => results.Add(result));
        Host.RunFor(1);
        Assert.Equal(new[] { AdResult.AD_SUCCESS }, results);

        AdStandIn.NoFill = true;
        try
        {
            UseUpLoadedAds();
            results.Clear();
            RewardAdsManager.Instance.ShowAd((result, name, placement) => results.Add(result));
            Host.RunFor(1);
            Assert.Equal(new[] { AdResult.AD_FAILED }, results);
        }
        finally
        {
            AdStandIn.NoFill = false;
        }
    }

    [Fact]
    public void UnpaidPurchaseReportsCancelAndGrantsNothing()
    {
        int diamonds = Singleton<UserDataManager>.Instance.GetUserDiamond();
        var results = new List<PlatfromHelper.PurchaseResult>();

        PlatfromHelper helper = PlatfromHelper.Instance;
        Host.RunFor(1);
        helper.PurchaseItem("com.obvabex.tbc.diamond100", 100, new PlatfromHelper.sendResult((result, id) => results.Add(result)));
        Host.RunFor(1);

        Assert.Equal(new[] { PlatfromHelper.PurchaseResult.cancel }, results);
        Assert.Equal(diamonds, Singleton<UserDataManager>.Instance.GetUserDiamond());
    }

    // With the ad stand-in at no fill, shows the ads already loaded until none is left to show.
    internal static void UseUpLoadedAds()
    {
        for (int i = 0; i < 10 && RewardAdsManager.Instance.IsCanShow(); i++)
        {
            RewardAdsManager.Instance.ShowAd((result, name, placement) => { });
            Host.RunFor(2);
        }
        Host.RunFor(2);
        Assert.False(RewardAdsManager.Instance.IsCanShow());
    }
}
