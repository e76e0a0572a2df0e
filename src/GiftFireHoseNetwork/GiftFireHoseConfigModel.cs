/*
 * Settings the game passes once to GiftFireHoseTrack.Config; the tracker stores the object and
 * copies its fields into every event it records.
 */
namespace GiftFireHoseNetwork
{
	public class GiftFireHoseConfigModel
	{
		/// <summary>
		/// AF 后台提供，用于广告追踪
		/// </summary>
		public string af_status = string.Empty;
    
		/// <summary>
		/// AF 后台提供，用于广告追踪
		/// </summary>
		public string media_source = string.Empty;

		/// <summary>
		/// 应用名称，用于区分统计的应用
		/// </summary>
		public string app_name;
    
		/// <summary>
		/// 应用版本
		/// </summary>
		public string app_version;

		/// <summary>
		/// 当分辨不出渠道时,使用的二级渠道分类
		/// </summary>
		public string af_channel = string.Empty;

		/// <summary>
		/// human/智子需要活动信息，用于监测
		/// </summary>
		public string campaign_id = string.Empty;

		/// <summary>
		/// 当分辨不出渠道时,使用的三级渠道分类
		/// </summary>
		public string af_siteid = string.Empty;

		/// <summary>
		/// 玩家国家代码
		/// </summary>
		public string country_code = string.Empty;
    
		/// <summary>
		/// 玩家用户名
		/// </summary>
		public string user_id;

		/// <summary>
		/// 是否是 debug 模式，在 debug 模式下会输出日志
		/// </summary>
		public bool in_debug_mode;
	}
}
