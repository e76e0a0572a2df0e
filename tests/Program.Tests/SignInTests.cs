using StandIns;
using UnityEngine;
using Xunit;

// The sign-in and change-name windows on the shared game. The game opens the sign-in window on the first
// entry into the event level only (LoginMediator.CheckFacebookDialog); the tests open it with the same
// call, on level 1. They put back the diamonds, name and sign-in flags they change.
[Collection("Game")]
public class SignInTests
{
    private readonly GameFixture mGame;

    public SignInTests(GameFixture game)
    {
        mGame = game;
    }

    private static CommonNativaDataManager Data => Singleton<CommonNativaDataManager>.Instance;

    private static ServerUser ServerUser => ServerStandIn.Server.Data.User(Singleton<UserDataManager>.Instance.GetUserId());

    private static void Restore(int diamonds, string name)
    {
        Data.SaveUserDiamond(diamonds);
        Data.UserName = name;
        Data.HasFacebookLogin = false;
        Data.HasComfirmName = false;
        Host.RunFor(1.1f);
    }

    // FacebookLoginBtn: the stand-in's test user signs in, the account is bound at the server, the name
    // comes from its answer, and the connect reward is granted as the code does it (in the bind answer
    // and again in the window's login callback: twice 20 diamonds). The window closes.
    [Fact]
    public void FacebookSignInBindsTheAccountTakesTheNameAndGrantsTheReward()
    {
        Assert.True(mGame.Booted);
        int diamonds = Singleton<UserDataManager>.Instance.GetUserDiamond();
        string name = Data.UserName;
        try
        {
            GameUIUtils.OnShowWindow(WindowID.WindowID_FacebookLogin);
            Assert.Contains("[WindowID_FacebookLogin] FacebookLoginView", Host.Show());
            Assert.Equal("clicked FacebookLoginBtn", Host.Run("click FacebookLoginBtn"));
            for (int i = 0; i < 50 && UICenterMasterManager.Instance.IsShow(WindowID.WindowID_FacebookLogin); i++) Host.RunFor(0.1f);

            Assert.False(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_FacebookLogin));
            Assert.Equal("facebook", ServerUser.SnsName);
            Assert.Equal("Test Player", Data.UserName);
            Assert.True(Data.HasFacebookLogin);
            Assert.Equal(diamonds + 40, Singleton<UserDataManager>.Instance.GetUserDiamond());
            Host.RunFor(1.1f);
            Assert.Contains("  diamond_count: " + (diamonds + 40), Host.Show());
        }
        finally
        {
            Restore(diamonds, name);
        }
    }

    // CancelBtn with no name confirmed opens the change-name window. Confirming it empty does nothing;
    // a typed name, submitted, is kept (user_name) and arrives at the server.
    [Fact]
    public void CancelOpensChangeNameWhichKeepsATypedNameAndSyncsIt()
    {
        Assert.True(mGame.Booted);
        int diamonds = Singleton<UserDataManager>.Instance.GetUserDiamond();
        string name = Data.UserName;
        try
        {
            Data.HasComfirmName = false;
            GameUIUtils.OnShowWindow(WindowID.WindowID_FacebookLogin);
            Assert.Equal("clicked CancelBtn", Host.Run("click CancelBtn"));
            Assert.False(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_FacebookLogin));
            Assert.Contains("[WindowID_ChangeName] ChangeNameView", Host.Show());

            Assert.Equal("clicked OKButton", Host.Run("click OKButton"));
            Assert.True(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_ChangeName));
            Assert.Equal(name, Data.UserName);

            Assert.Equal("typed into inputbg", Host.Run("type inputbg Rosa"));
            Assert.False(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_ChangeName));
            Assert.Equal("Rosa", PlayerPrefs.GetString("user_name"));
            for (int i = 0; i < 50 && Data.NameNeedSync; i++) Host.RunFor(0.1f);
            Assert.False(Data.NameNeedSync);
            Assert.Equal("Rosa", ServerUser.Name);
        }
        finally
        {
            Restore(diamonds, name);
        }
    }
}
