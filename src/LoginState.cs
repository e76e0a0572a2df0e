/// <summary>
/// 游戏登陆状态管理
/// </summary>
internal class LoginState : IGameState
{
    /// <summary>
    /// 本状态管理的游戏状态
    /// </summary>
    public EGameState GetGameState()
    {
        return EGameState.GS_Login;
    }
    /// <summary>
    /// 进入本状态
    /// </summary>
    public void Enter()
    {

    }
    /// <summary>
    /// Leaving GS_Login runs nothing, so no cleanup happens when switching away.
    /// </summary>
    public void Exit()
    {

    }
    /// <summary>
    /// Neither tick method does any work while this state is active.
    /// </summary>
    public void Update(float fDeltaTime)
    {
    }
    public void FixedUpdate(float fixedDeltaTime)
    {
    }
}
