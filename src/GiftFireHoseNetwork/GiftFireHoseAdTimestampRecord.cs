/*
 * Data shapes for the event upload: each tracked event becomes one GiftFireHoseIncomeRecordModel,
 * and a batch of them is serialized into the Record string of GiftFireHoseAdRecordInput.
 * GiftFireHoseAdRecordOperation posts that input to the configured route, and the reply is read
 * into GiftFireHoseAdRecordOutput. Every event type shares this one record, so fields that do not
 * apply stay at their defaults, for example price 0 on ad events and a null ad_platform on
 * purchases.
 */
using System;
using System.Collections.Generic;

namespace GiftFireHoseNetwork
{
    [Serializable]
    public class GiftFireHoseIncomeRecordModel
    {
        /// <summary>
        /// 与 GiftFireHoseAdEventNameEnum 保持一致
        /// </summary>
        public string event_name;

        public string app_name;
        public string app_version;

        /// <summary>
        /// AF 后台提供，用于广告追踪
        /// </summary>
        public string media_source;

        /// <summary>
        /// 当分辨不出渠道时,使用的二级渠道分类
        /// </summary>
        public string af_channel;
        /// <summary>
        /// human/智子需要活动信息，用于监测
        /// </summary>
        public string campaign_id;

        /// <summary>
        /// 当分辨不出渠道时,使用的三级渠道分类
        /// </summary>
        public string af_siteid;
        public string country_code; // 玩家国家代码
        public string user_id;  // 玩家用户名
        /// <summary>
        /// Stored first-launch time in the tracker's fixed UTC format; stay_time is the
        /// milliseconds from it to time, and is 0 for the first-launch event.
        /// </summary>
        public string init_time; 
        public long stay_time;
        
        public string time;

        /// <summary>
        /// iap订单商品的信息
        /// </summary>
        public string currency_code;
        public string product_id;
        public string product_name;
        public double price;

        /// <summary>
        /// 与 GiftFireHoseAdPlatformNameEnum 保持一致
        /// </summary>
        public string ad_platform;

        /// <summary>
        /// 广告位标识
        /// </summary>
        public string placement_key;
        public string placement_id;
    }
    
    [Serializable]
    public class GiftFireHoseAdRecordResponseRecordModel
    {
        public string RecordId;
    }

    [Serializable]
    public class GiftFireHoseAdRecordResponseModel
    {
        public int FailedPutCount;
        public List<GiftFireHoseAdRecordResponseRecordModel> RequestResponses;
    }

    /// <summary>
    /// POST: /putRecord
    /// ad_record 的 Input
    /// </summary>
    public class GiftFireHoseAdRecordInput : GiftFireHoseAPIInput
    {
        /// <summary>
        /// 发送的行为事件数据
        /// JSON格式序列化为 string
        /// </summary>
        public string Record;
        /// <summary>
        /// Read from the shared helper each time an input is constructed, so the helper must be
        /// configured before requests are built, as the tracker's Awake does.
        /// </summary>
        public string DeliveryStreamName = GiftFireHoseAPIBaseHelper.gift_fire_hose_ad_event_stream_name;
    }
    
    /// <summary>
    /// ad_record 的 Operator
    /// </summary>
    public class GiftFireHoseAdRecordOperation : GiftFireHoseAPIOperation
    {
        public GiftFireHoseAdRecordOperation()
        {
            // The route comes from the same helper, which is set during the tracker's Awake.
            route = GiftFireHoseAPIBaseHelper.gift_fire_hose_ad_event_route;
            method = GiftFireHoseConst.POST;
        }
    }
    
    /// <summary>
    /// ad_record 的 Response
    /// </summary>
    [Serializable]
	public class GiftFireHoseAdRecordOutput
	{
		/// <summary>
		/// BI二级状态(与HTTP状态码不冲突)
		/// 用于BI统一错误处理和标识
		/// </summary>
		public int status;
    
		/// <summary>
		/// BI解释状态详情
		/// </summary>
		public string msg;
    
		public GiftFireHoseAdRecordResponseModel data;
	}
}
