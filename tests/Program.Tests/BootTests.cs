using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[Collection("Game")]
public class BootTests
{
    private readonly GameFixture mGame;

    public BootTests(GameFixture game)
    {
        mGame = game;
    }

    // A new organic install boots into the first level's main screen: its ten businesses (the first
    // open, the others locked, with their names), no money yet and the 5 starting diamonds.
    [Fact]
    public void NewPlayerBootsIntoTheMainScreenWithTheLevelsBusinesses()
    {
        Assert.True(mGame.Booted);
        Assert.Equal("Organic", PlayerPrefs.GetString("init_gooduser"));
        Assert.Equal("MainSences", SceneManager.GetActiveScene().name);

        string screen = mGame.FirstScreen.Replace("\r", "") + "\n";
        Assert.Contains("[WindowID_Login] main_layer\n", screen);
        UserProductModel[] businesses = Singleton<UserDataManager>.Instance.UserData.mainList;
        Assert.Equal(10, businesses.Length);
        Assert.Contains("  0/icon_number: 1\n", screen);
        for (int i = 1; i < businesses.Length; i++)
        {
            Assert.Contains("  " + i + "/unlock_name: " + businesses[i].name + "\n", screen);
        }
        Assert.Contains("  money: $0.00\n", screen);
        Assert.Contains("  diamond_count: 5\n", screen);
    }
}
