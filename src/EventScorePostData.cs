/// <summary>
/// Sends the score as number-part and unit-part strings, the split the parser reads.
/// </summary>
public class EventScorePostData : BasePostData
{
    public string event_id;
    public string score_number_part;
    public string score_unit_part;
}
