using Xunit;

// The toast and the two animation windows, on the shared game. Their senders sit behind other windows
// (the store, the rewards, cash express), so the test sends as they do: ToastUtil.ShowToast, and the
// windows opened by id as LoginMediator (diamonds added) and LoginCashExpressView (a charge used) open
// them. Each closes itself.
[Collection("Game")]
public class ToastTests
{
    private readonly GameFixture mGame;

    public ToastTests(GameFixture game)
    {
        mGame = game;
    }

    [Fact]
    public void ToastAndAnimationsShowAndCloseThemselves()
    {
        Assert.True(mGame.Booted);
        ToastUtil.ShowToast("NetWork Error, Please retry Later!");
        Host.RunFor(0.1f);
        Assert.Contains("[WindowID_DiamondToast] DiamondToast\n  label: NetWork Error, Please retry Later!\n", Host.Show());
        Host.RunFor(2f);
        Assert.False(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_DiamondToast));

        // 600 diamonds just added (UserDataManager.AddUserDiamond counts them here): 7 of them fly.
        Singleton<CommonNativaDataManager>.Instance.CurrentBuyDiamondNumber = 600;
        GameUIUtils.OnShowWindow(WindowID.WindowID_DiamondAnim);
        Assert.Equal(7, UICenterMasterManager.Instance.GetGameWindow(WindowID.WindowID_DiamondAnim).GetComponentsInChildren<UISprite>().Length);
        Host.RunFor(1.6f);
        Assert.False(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_DiamondAnim));
        Assert.Equal(0, Singleton<CommonNativaDataManager>.Instance.CurrentBuyDiamondNumber);

        string income = CalculateMoneyUtil.GetEarnedNumberByHours(3).ToStringNormal(true);
        GameUIUtils.OnShowWindow(WindowID.WindowID_CashParticle);
        Assert.Contains("[WindowID_CashParticle] CashParticlePanel\n  Money_label: " + income + "\n", Host.Show());
        Host.RunFor(3.1f);
        Assert.False(UICenterMasterManager.Instance.IsShow(WindowID.WindowID_CashParticle));
    }
}
