/*
 * Turns a CMD_SWITCH_GAME_STATE notification into a state change. RegisterCommand, called from
 * AppFacade.InitializeController, binds that name to this type. Execute then unboxes the body as
 * EGameState and hands it to GameManager.Instance.SwitchGameState.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class GameStateCommand : SimpleCommand/*ReSharper disable once CheckNamespace*/
{
    public static void RegisterCommand()
    {
        Facade.Instance.RegisterCommand(NotifyConst.CMD_SWITCH_GAME_STATE, typeof(GameStateCommand));
    }

    public override void Execute(INotification notification)
    {
        string name = notification.Name;
        object body = notification.Body;
        switch (name)
        {
            case NotifyConst.CMD_SWITCH_GAME_STATE:
                {
                    var eGameState = (EGameState)body;
                    GameManager.Instance.SwitchGameState(eGameState);
                }
                break;
        }
    }
}
