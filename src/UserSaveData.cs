public class UserSaveData
{
    //需要存储下面的东西 数据
    public int id;                     //产品的ID

    public int number = 0;             //此产品建造的数量 


    public bool is_locked = true;     //是否锁定
    public bool is_auto = false;       //是否自动建造
    public bool is_cheaper; //是否折扣过

    public bool isShowsec;

    public double run_time ;    //开始运行的时间,存绝对时间（相对整个宇宙来说的时间），完成了时间减去已经花费的时间等于剩余时间,天使翻倍用

    public double countOff = 0;//已经打过的折数

    public long m_profit = 1;	   //生产一次的利润

    public double TotalProfit = 1; //生产一次的利润

    public int m_speed = 1; 		   //实际运行速度

    public BigNumber ProductNumber = new BigNumber();

    public BigNumber CostNumber = new BigNumber(); //cost number

    public int unlock_index = -1;

}
