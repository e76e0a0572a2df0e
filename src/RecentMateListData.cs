/*
 * Receives the list as a JSON array string through the write-only r_teams property and maps each
 * element into a RecentMateModel.
 */
using System.Collections.Generic;
using LitJson;

public class RecentMateListData
{
    private string m_r_teams = string.Empty;//服务器返回的list
    public List<RecentMateModel> m_mapMembers = new List<RecentMateModel>();//解析后的Model列表

    public string r_teams//小写是解决首字母大写报错问题
    {
        set
        {
            m_r_teams = value;
            // Null or empty text adds nothing, a null parse result is skipped, and each assignment
            // appends to the earlier entries.
            if (!string.IsNullOrEmpty(m_r_teams))
            {
                RecentMateModel[] list = JsonMapper.ToObject<RecentMateModel[]>(m_r_teams);
                if (list != null)
                {
                    foreach (var item in list)
                    {
                        m_mapMembers.Add(item);
                    }
                }
            }
        }
    }
}
