/// <summary>
/// Server response wrapper whose data field holds the parsed invitation notice list.
/// </summary>
public class InvitationNotice :ServerDataBaseContent
{
    public InvitationNoticeList data;
}
