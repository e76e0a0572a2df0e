/// <summary>
/// One state of the game's top-level state machine, driven by GameManager: Enter when it becomes the
/// current state, Exit when another replaces it, and the two ticks while it is current.
/// </summary>
public interface IGameState
{
    EGameState GetGameState();

    void Enter();

    void Exit();

    void Update(float fDeltaTime);

    void FixedUpdate(float fixedDeltaTime);
}
