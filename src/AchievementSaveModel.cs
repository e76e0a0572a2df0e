/// <summary>
/// Holds one achievement money amount, initialised to a new BigNumber.
/// </summary>
public class AchievementSaveModel{
	private BigNumber achievementMoney = new BigNumber();

	public BigNumber AchievementMoney{
		get { return achievementMoney;}
		set { achievementMoney = value;}
	}
}
