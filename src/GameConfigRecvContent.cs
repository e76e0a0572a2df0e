/*
 * Server response wrapper whose data field holds the game configuration payload.
 */
using LitJson;

public class GameConfigRecvContent : ServerDataBaseContent
{
    public GameConfigRecvData data;
}
