/// <summary>
/// Server response wrapper whose data holds the recent-mate list parsed from JSON.
/// </summary>
public class SyncRecentMateList : ServerDataBaseContent
{
    public RecentMateListData data;
}
