using System.IO;
using Xunit;

// The menu and the windows it opens, and the achievement window, tapped on the shared game.
[Collection("Game")]
public class MenuTests
{
    private readonly GameFixture mGame;

    public MenuTests(GameFixture game)
    {
        mGame = game;
    }

    // The menu lists its entries with the manager red dot as the game reckons it; Unlocks lists each
    // business's next milestone and a row opens its gallery; the mask closes the menu. (Options and
    // Feedback: SettingsTests, in a game of their own, as they start the platform helper.) The achievement
    // banner's window takes the phone's title background.
    [Fact]
    public void MenuItemsOpenTheirWindows()
    {
        Assert.True(mGame.Booted);
        Assert.Equal("clicked menu", Host.Run("click menu"));
        string screen = Host.Show();
        Assert.Contains("[WindowID_Menu] MenuPanel", screen);
        Assert.Contains("  3/name: Unlocks", screen);
        Assert.Equal(new RedDotController().IsManagerHadNew(), Host.FindActive("0").transform.Find("red_dot").gameObject.activeSelf);

        Assert.Equal("clicked 3/name", Host.Run("click 3/name"));
        Assert.False(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_Menu));
        screen = Host.Show();
        Assert.Contains("[WindowID_Unlocks] unLocksPanel", screen);
        Assert.Contains("  1/name_label: Wheat", screen);
        Assert.Equal("clicked 2/name_label", Host.Run("click 2/name_label"));
        screen = Host.Show();
        Assert.Contains("[WindowID_UnlockGallery] unlocksgalleryPanel", screen);
        Assert.Matches(@"  name: \d+ Corn Farm", screen);
        Assert.Matches(@"  \d+/number: 25\n", screen.Replace("\r", ""));
        Assert.Equal("clicked close", Host.Run("click close"));
        Assert.Equal("clicked close", Host.Run("click close"));
        Assert.False(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_Unlocks));

        Host.Run("click menu");
        Assert.Equal("clicked mask", Host.Run("click mask"));
        Assert.False(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_Menu));

        Assert.Equal("clicked Achievement", Host.Run("click Achievement"));
        Assert.Equal("achieve_title_bg", Host.FindActive("achievement_title_bg").GetComponent<UISprite>().spriteName);
        Assert.Equal("clicked backwards", Host.Run("click backwards"));
    }

    // The achievement banner opens the achievement window; a reached goal's reward is added once: the
    // row moves on to the next goal, whose button stays disabled until that one is reached too (a billion
    // earned). In a game of its own: a player who has earned $2 million in all.
    [Fact]
    public void ClaimingAnAchievementAddsItsRewardOnce()
    {
        string dataDir = ExampleProcess.NewDataDir(("key_showed_guide", "[0,1,2,3,4,5,6,7,13]"),
            ("3_user_total_money", LitJson.JsonMapper.ToJson(new BigNumber(2, 1))));
        try
        {
            string output = ExampleProcess.Run(dataDir, "click Achievement\nclick revenue/reward_count\nshow\nclick revenue/reward_count\nclick backwards\nshow\nquit\n");
            Assert.Contains("[WindowID_Achievement] achievementPanel\n  achievement_number_label: 5\n", output);
            Assert.Contains("  revenue/achievement_item_title: Billionaire\n", output);
            Assert.Contains("revenue/reward_count is disabled\nclicked backwards\n[WindowID_Login] main_layer\n", output);
            Assert.Equal("5", (string)ExampleProcess.Prefs(dataDir)["achievement_score"]["value"]);
        }
        finally
        {
            Directory.Delete(dataDir, true);
        }
    }
}
