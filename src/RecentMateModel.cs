/// <summary>
/// One recent-mate entry; uid and state default to -1 and the name to empty.
/// </summary>
public class RecentMateModel {
    public int icon;
    public int uid = -1;
    public string uname = string.Empty;
    public int state = -1;

}
