/*
 * Receives the notices as a JSON array string through the write-only msessage property and maps
 * each element into an InvitationNoticeModel.
 */
using System.Collections.Generic;
using LitJson;

public class InvitationNoticeList
{
    private string m_msessage = string.Empty;//服务器返回的list
    public List<InvitationNoticeModel> m_mapMsessage = new List<InvitationNoticeModel>();//解析后的Model列表

    public string msessage//小写是解决首字母大写报错问题
    {
        set
        {
            m_msessage = value;
            // A null or empty string adds nothing; each assignment appends to the existing list
            // instead of replacing it.
            if (!string.IsNullOrEmpty(m_msessage))
            {
                InvitationNoticeModel[] list = JsonMapper.ToObject<InvitationNoticeModel[]>(m_msessage);
                foreach (var item in list)
                {
                    m_mapMsessage.Add(item);
                }
            }
        }
    }
}
