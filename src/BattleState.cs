/*
 * Battle game state that only reports GS_Battle; entering, leaving and both tick methods do
 * nothing.
 */
using UnityEngine;
internal class BattleState : IGameState
{
    public EGameState GetGameState()
    {
        return EGameState.GS_Battle;
    }

    public void Enter()
    {
    }

    public void Exit()
    {
    }

    public void Update(float fDeltaTime)
    {
    }

    public void FixedUpdate(float fixedDeltaTime)
    {
    }
}
