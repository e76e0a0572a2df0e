/*
 * A milestone of data/<level>/milestone/<name>: the target to reach and the award it gives.
 */
public class MilestoneModel
{
    public string Name;
    public string Title;
    public string Desc;
    public int TargetNumber;
    public int TargetNumberUnit;
    public int AwardType;
    public int AwardNumber;
}
