/// <summary>
/// Loading game state: it reports GS_Loading, while its enter, exit and both tick methods do
/// nothing.
/// </summary>
internal class LoadingState : IGameState
{

    public EGameState GetGameState()
    {
        return EGameState.GS_Loading;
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
