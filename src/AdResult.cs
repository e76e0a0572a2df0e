// How a shown ad ended, as the adapters report it to the ad managers and they to the game.
// Global namespace: EarnMoreAngelMediator and WelcomeMediator name it global::AdResult.
public enum AdResult
{
    AD_SUCCESS,
    AD_FAILED,
    AD_CLICK
}
