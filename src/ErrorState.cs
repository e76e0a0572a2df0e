/// <summary>
/// Why a request failed. The first five follow BestHTTP's request states (NetworkManager,
/// DiamondNetwork and the tracker map HTTPRequestStates onto them; Unknown also covers an
/// unexpected answer); the last three are the game server's own error statuses, each with the HTTP
/// status code the server answers with as its value.
/// </summary>
public enum ErrorState
{
    Unknown = 0,
    Error = 1,
    Aborted = 2,
    ConnectionTimedOut = 3,
    TimedOut = 4,

    /// <summary>
    /// 955: the event request's parameters are wrong.
    /// </summary>
    REQUEST_PARAM_ERROR = 955,

    /// <summary>
    /// 956: the event bonus was already claimed.
    /// </summary>
    BONUS_ALREADY_GOT_ERROR = 956,

    /// <summary>
    /// 957: the player is not qualified for the event bonus.
    /// </summary>
    NOT_QUALIFIED_ERROR = 957,
}
