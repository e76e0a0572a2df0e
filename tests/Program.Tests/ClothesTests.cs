using Xunit;

// The clothes window on the shared game (level 1), with two outfits and a badge owned as an event's
// rewards would leave them. It puts back the outfit worn and the lists.
[Collection("Game")]
public class ClothesTests
{
    private readonly GameFixture mGame;

    public ClothesTests(GameFixture game)
    {
        mGame = game;
    }

    // The top bar's avatar opens the window: the owned outfits and badges are listed (each list with its
    // empty slot); a tap on an outfit puts it on; backwards closes.
    [Fact]
    public void AvatarOpensClothesWhereAnOwnedOutfitIsPutOn()
    {
        Assert.True(mGame.Booted);
        var data = Singleton<CommonNativaDataManager>.Instance;
        string cloth = data.CurrentUserCloth, cloths = data.UserClothList, badges = data.UserBadgeList;
        try
        {
            data.UserClothList = "[\"music_dress\",\"space_suit\"]";
            data.UserBadgeList = "[\"music_badge_1\"]";
            Assert.Equal("clicked User", Host.Run("click User"));
            UnityEngine.GameObject window = UICenterMasterManager.Instance.GetGameWindow(WindowID.WindowID_Clothes).gameObject;
            var objects = GameUIUtils.CollectAllGameObjects(window);
            Assert.Equal(3, objects["ClothTable"].transform.childCount);
            UnityEngine.Transform badge = objects["BadgeTable"].transform.GetChild(0);
            Assert.Equal("music_badge_1", badge.name);

            Assert.Equal("clicked space_suit/cloth_icon", Host.Run("click space_suit/cloth_icon"));
            Assert.Equal("space_suit", data.CurrentUserCloth);
            Assert.Contains("  space_suit/cloth_hook: Worn", Host.Show());
            Assert.EndsWith("Career_People_space", objects["closet_people"].GetComponent<UISprite>().spriteName);

            Assert.Equal("clicked backwards", Host.Run("click backwards"));
            Assert.False(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_Clothes));
        }
        finally
        {
            data.CurrentUserCloth = cloth;
            data.UserClothList = cloths;
            data.UserBadgeList = badges;
        }
    }
}
