using UnityEngine;

public sealed class NetworkConst {

	/// <summary>
	/// 奖励类型-皮肤
	/// </summary>
	public static readonly string Reward_Type_Fashion_Dress = "fashion_dress" ;

	/// <summary>
	/// 奖励类型-钻石
	/// </summary>
	public static readonly string Reward_Type_Diamond = "diamond" ;

	/// <summary>
	/// 奖励类型-勋章
	/// </summary>
	public static readonly string Reward_Type_Fashion_Badge = "badge" ;

	/// <summary>
	/// 冒险模式状态-等待(未开始)
	/// </summary>
	public static readonly string Event_State_Waiting = "waiting" ;

	/// <summary>
	/// 冒险模式状态-进行中
	/// </summary>
	public static readonly string Event_State_Ongoing = "ongoing" ;

	/// <summary>
	/// 冒险模式状态-已结束
	/// </summary>
	public static readonly string Event_State_Finished = "finished" ;
}
