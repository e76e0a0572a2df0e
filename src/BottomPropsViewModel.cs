/// <summary>
/// Data holder for one bottom prop as displayed, including its remaining ad cooldown in seconds.
/// </summary>
public class BottomPropsViewModel {
	public int id;
	public string name;
	public double time;
	public int type;
	public int price;
	public bool isWatchAd;
	private long adLeftTime;

	public BottomPropsViewModel ()
	{

	}

	public long AdLeftTime {
		get {
			return this.adLeftTime;
		}
		set {
			adLeftTime = value;
		}
	}

}
