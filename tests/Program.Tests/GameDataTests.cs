using System.Linq;
using Xunit;

[Collection("Game")]
public class GameDataTests
{
    [Fact]
    public void LevelDataLoadsItsTenBusinessesWithManagersAndUpgrades()
    {
        var models = Singleton<ModelManager>.Instance;

        var products = models.GetProductModels();
        Assert.Equal(10, products.Count);
        Assert.Equal("1", products[0].id);

        var manager = models.GetManagerModelList().First(m => m.businessId == 1);
        Assert.Equal((int)ManagerModel.ManagerType.AutoRun, manager.type);
        Assert.True(manager.needMoney.isBiggerThan(new BigNumber(0)));

        var upgrade = models.GetUpgradeList().First(u => u.bussinessId == 1);
        Assert.Equal(3, upgrade.profit);
    }
}
