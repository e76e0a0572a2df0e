/*
 * A unit milestone of one business (data/<level>/archieve/<id>): reaching need_number units multiplies the profit or speed of the business it names (effectBussinessId; 11 = all businesses).
 */
public class AchieveModel
{
    public int effectBussinessId;
    public long need_number;
    public long profit = 1;
    public int speed = 1;
}
