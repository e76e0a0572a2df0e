/// <summary>
/// The server's answer to a score upload (NetworkPaser.ParseEventRecordModel): the event, the player,
/// the score it now holds for the player, and whether that is a new best.
/// </summary>
public class EventRecordModel
{
    public string EventId;

    public string UserId;

    public bool IsNewRecord;

    public BigNumber Score = new BigNumber();
}
