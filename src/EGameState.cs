/// <summary>
/// The ids of the game states. Boxed as the body of NotifyConst.CMD_SWITCH_GAME_STATE, which
/// GameStateCommand unboxes for GameManager.SwitchGameState.
/// </summary>
public enum EGameState
{
    GS_Start,
    GS_Login,
    GS_Loading,
    GS_Battle,
}
