/*
 * Start state: entering it opens the login window through GameUIUtils and sends CMD_SHOW_WELCOME,
 * and each Update call rebroadcasts its elapsed time.
 */
using UnityEngine;
internal class StartState : IGameState
{
    public StartState()
    {
    }

    public EGameState GetGameState()
    {
        return EGameState.GS_Start;
    }

    public void Enter()
    {
        GameUIUtils.OnShowWindow(WindowID.WindowID_Login);
        PureMVC.Patterns.Facade.Instance.SendNotification(NotifyConst.CMD_SHOW_WELCOME);
    }

    public void Exit()
    {
    }

    public void Update(float fDeltaTime)
    {
        // The body is fDeltaTime, boxed as a float.
        PureMVC.Patterns.Facade.Instance.SendNotification(NotifyConst.CMD_AUTO_FRESH, fDeltaTime);
    }

    public void FixedUpdate(float fixedDeltaTime)
    {
    }
}
