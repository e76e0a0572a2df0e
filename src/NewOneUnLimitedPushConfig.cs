/// <summary>
/// Plain holder for two integer configuration fields, both zero unless set.
/// </summary>
public class NewOneUnLimitedPushConfig {
    public int new_one_unlimited_push_open;
    public int new_one_unlimited_push_starttime;
}
