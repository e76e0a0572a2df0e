/// <summary>
/// Holds one event record's id, text, status and start and deadline timestamps.
/// </summary>
public class AdvJsonModel
{
    public string event_id;

    public string title;

    public string desc;

    public string status;

    public long start_timestamp;

    public string deadline_timestamp;
}
