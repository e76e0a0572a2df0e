using System;
using System.IO;
using LitJson;
using StandIns;
using UnityEngine;
using Xunit;

// The sign-in and change-name windows. The game opens the sign-in window on the first entry into the
// event level only (LoginMediator.CheckFacebookDialog); the sign-in test opens it with the same call, on
// level 1 of the shared game, and puts back the diamonds, name and sign-in flags it changes.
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
    // comes from its answer, and the connect reward (20 diamonds, as the button says) is granted once, in
    // the window's login callback. The window closes.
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
            Assert.Equal(diamonds + 20, Singleton<UserDataManager>.Instance.GetUserDiamond());
            Host.RunFor(1.1f);
            Assert.Contains("  diamond_count: " + (diamonds + 20), Host.Show());
        }
        finally
        {
            Restore(diamonds, name);
        }
    }

    // A failed sign-in leaves the window open and its button ready for another try, whether Facebook's
    // login fails (FB_LOGIN_ERROR) or the server refuses the account: in the example as a child process,
    // a Facebook user (FB_TEST_USER_ID) other than the one the server's stand-in knows.
    [Fact]
    public void FailedSignInLetsThePlayerTryAgain()
    {
        Assert.True(mGame.Booted);
        int diamonds = Singleton<UserDataManager>.Instance.GetUserDiamond();
        try
        {
            Environment.SetEnvironmentVariable("FB_LOGIN_ERROR", "network error");
            GameUIUtils.OnShowWindow(WindowID.WindowID_FacebookLogin);
            Assert.Equal("clicked FacebookLoginBtn", Host.Run("click FacebookLoginBtn"));
            Host.RunFor(1f);
            Assert.Equal("clicked FacebookLoginBtn", Host.Run("click FacebookLoginBtn"));
            Host.RunFor(1f);
            Assert.True(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_FacebookLogin));
            Assert.Equal(diamonds, Singleton<UserDataManager>.Instance.GetUserDiamond());
        }
        finally
        {
            Environment.SetEnvironmentVariable("FB_LOGIN_ERROR", null);
            GameUIUtils.OnCloseWindow(WindowID.WindowID_FacebookLogin);
        }

        string dataDir = EventTests.Started();
        try
        {
            string output = ExampleProcess.Run(dataDir, "wait 1\nclick adventure_event\nclick title_with_event\nclick launch_button\nwait 3\n"
                + "click FacebookLoginBtn\nwait 2\nclick FacebookLoginBtn\nwait 2\nshow\nquit\n", ("FB_TEST_USER_ID", "2000002"));
            Assert.Equal(2, output.Split("clicked FacebookLoginBtn").Length - 1);
            Assert.Contains("[WindowID_FacebookLogin] FacebookLoginView", output.Substring(output.LastIndexOf("clicked FacebookLoginBtn")));
        }
        finally
        {
            Directory.Delete(dataDir, true);
        }
    }

    // A player's first entry into the event level opens the sign-in window; CancelBtn ("Not now") with no
    // name confirmed opens the change-name window. Confirming it empty does nothing; a typed name,
    // submitted, is kept (user_name) and arrives at the server. In the example as a child process (it
    // switches the level).
    [Fact]
    public void CancelOpensChangeNameWhichKeepsATypedNameAndSyncsIt()
    {
        string dataDir = EventTests.Started();
        try
        {
            string[] screens = ExampleProcess.Run(dataDir, "wait 1\nclick adventure_event\nclick title_with_event\nclick launch_button\nwait 3\n"
                + "click CancelBtn\nclick OKButton\nshow\ntype inputbg Rosa\nwait 1\nshow\nquit\n").Split("typed into inputbg");
            Assert.Contains("clicked CancelBtn", screens[0]);
            Assert.Contains("clicked OKButton", screens[0]);
            Assert.Contains("[WindowID_ChangeName] ChangeNameView", screens[0]);
            Assert.DoesNotContain("[WindowID_ChangeName]", screens[1]);

            JsonData prefs = ExampleProcess.Prefs(dataDir);
            Assert.Equal("Rosa", (string)prefs["user_name"]["value"]);
            Assert.Equal("Rosa", ServerStandIn.Server.Data.User((string)prefs["user_id"]["value"]).Name);
        }
        finally
        {
            Directory.Delete(dataDir, true);
        }
    }
}
