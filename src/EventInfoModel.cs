using System.Collections.Generic;

/// <summary>
/// One adventure event as the server's event feed describes it (NetworkPaser.ParseEventInfo);
/// fields are named as the JSON keys. Timestamps are milliseconds since 1970 (UTC). RewardConfigs
/// stays null when the event came without a reward table.
/// </summary>
public class EventInfoModel
{
    public string event_id;

    public string title;

    public string desc;

    /// <summary>
    /// waiting, ongoing or finished
    /// </summary>
    public string status;

    public long start_timestamp;

    public long deadline_timestamp;

    /// <summary>
    /// reward_config.reward_list: one entry per rank band
    /// </summary>
    public List<EventRewardConfigModel> RewardConfigs;
}
