/// <summary>
/// One invitation entry, filled from JSON by InvitationNoticeList's msessage setter.
/// </summary>
public class InvitationNoticeModel 
{
    public string toUser { get; set; }//被邀请人ID
    public int fromUser{ get; set; }//邀请人ID
    public string fromUserName{ get; set; }//邀请人名字
    public string fromTeamId{ get; set; }//房间ID
}
