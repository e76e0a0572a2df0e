/*
 * Describes one adventure event, with start and finish times kept as strings of seconds and parsed
 * again on each read. The three ...Activ properties compare those times with the current UTC
 * seconds. This places the event as upcoming, running, or ended.
 */
using System.Collections.Generic;

public class AdventureEventModel
{
    public string ID = string.Empty;

    public string startEventTime;

    public string description;

    public string finishEventTime;

    public string status;

    public string name;

    public List<EventRewardConfigModel> RewardConfigs;

    public bool hadConnectFB;

    public AdventureEventModel()
    {
    }

    /// <summary>
    /// Divides the incoming timestamps by 1000 and stores them as text; for example, 1700000000000
    /// becomes "1700000000".
    /// </summary>
    public AdventureEventModel(EventInfoModel eventInfoModel)
    {
        this.ID = eventInfoModel.event_id;
        this.name = eventInfoModel.title;
        this.description = eventInfoModel.desc;
        this.status = eventInfoModel.status;
        this.startEventTime = (eventInfoModel.start_timestamp / 1000L).ToString();
        this.finishEventTime = (eventInfoModel.deadline_timestamp / 1000L).ToString();
        this.RewardConfigs = eventInfoModel.RewardConfigs;
    }

    public long GetStartEventTime()
    {
        return ConvertUtil.Str2Long(this.startEventTime);
    }

    public long GetFinishEventTime()
    {
        return ConvertUtil.Str2Long(this.finishEventTime);
    }

    /// <summary>
    /// True when the start is now or later. At the exact start second, both this and
    /// BeginEventActiv are true.
    /// </summary>
    public bool ForeShowActiv
    {
        get
        {
            return this.GetStartEventTime() - TimeUtils.GetCurrentUTSeconds() >= 0L;
        }
    }

    /// <summary>
    /// True over the interval from start (included) to finish (excluded). At the finish second,
    /// FinishEventActiv takes over.
    /// </summary>
    public bool BeginEventActiv
    {
        get
        {
            return TimeUtils.GetCurrentUTSeconds() - this.GetStartEventTime() >= 0L && TimeUtils.GetCurrentUTSeconds() - this.GetFinishEventTime() < 0L;
        }
    }

    public bool FinishEventActiv
    {
        get
        {
            return TimeUtils.GetCurrentUTSeconds() - this.GetFinishEventTime() >= 0L;
        }
    }
}
