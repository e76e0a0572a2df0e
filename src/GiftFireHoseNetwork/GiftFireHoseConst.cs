/*
 * Fixed request settings shared by the network layer; GiftFireHoseAdRecordOperation takes its HTTP
 * method from POST.
 */
using System;

namespace GiftFireHoseNetwork
{
	public class GiftFireHoseConst
	{
		/// <summary>
		/// 最大同时进行的连接数
		/// </summary>
		public static readonly byte MaxConnectionPerServer = 3;
		
		/// <summary>
		/// 请求超时时间，暂定30s
		/// </summary>
		public static readonly TimeSpan RequestTimeout = TimeSpan.FromSeconds(30);
		
		/// <summary>
		/// 连接超时时间，暂定10s
		/// </summary>
		public static readonly TimeSpan ConnectionTimeout = TimeSpan.FromSeconds(10);
		
		/// <summary>
		/// Post类型请求标识
		/// </summary>
		public static readonly string POST = "POST";
		
		/// <summary>
		/// Get类型的请求标识
		/// </summary>
		public static readonly string GET = "GET";
	}
}
