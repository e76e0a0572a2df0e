/*
 * Queues analytics events on the device and uploads them in batches. Each Track method builds a
 * record from the stored config plus timestamps, appends it to the in-memory list, rewrites the
 * whole list to PlayerPrefs and sends once eight are waiting; a 60-second coroutine and every
 * regained focus also flush the list. Config must run before any Track call, since every record
 * reads configModel, and Config reloads the list saved by an earlier session. Failed batches are
 * appended back to the list and saved, so they go out again on a later flush.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using GiftFireHoseNetwork.Utils;
using UnityEngine;

namespace GiftFireHoseNetwork
{
	/// <summary>
	/// 内部常用的监测埋点都在这里实现
	/// </summary>
	public class GiftFireHoseTrack : MonoSingleton<GiftFireHoseTrack>
	{
		/// <summary>
		/// UTC timestamp with milliseconds and a literal Z. GetInitTime parses with the same
		/// string, so changing it breaks the reading of init_time values already saved on devices.
		/// </summary>
		private static string date_time_format_string = "yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff'Z'"; // 时间字符串格式

		/// <summary>
		/// 插件初始化传入的 config
		/// </summary>
		private GiftFireHoseConfigModel configModel;

		/// <summary>
		/// 添加总数量上限，当记录数量达到后就自动发送批量请求
		/// </summary>
		private int income_event_request_trigger_count = 8;
		
		/// <summary>
		/// 单次请求最大批量数量，如果超过该值则分批发送
		/// </summary>
		private int income_event_request_batch_count = 4;
		
		/// <summary>
		/// 时间请求间隔
		/// </summary>
		private int income_event_request_interval = 60;
		
		/// <summary>
		/// 本地缓存的埋点数据集合的KEY
		/// </summary>
		private static string ad_event_local_key = "ad_event_local_key";
		
		/// <summary>
		/// 内存中的埋点数据记录
		/// </summary>
		private List<GiftFireHoseIncomeRecordModel> incomeRecords = new List<GiftFireHoseIncomeRecordModel>();
		
        private void Awake()
		{
			GiftFireHoseAPIBaseInfo baseInfo = new GiftFireHoseAPIBaseInfo();
			baseInfo.gift_fire_hose_domain_development = Environment.GetEnvironmentVariable("TRACKER_URL") ?? "http://bi.tracker.example";
			baseInfo.gift_fire_hose_domain_production = Environment.GetEnvironmentVariable("TRACKER_URL") ?? "http://bi.tracker.example";
			baseInfo.gift_fire_hose_ad_event_route = "/putRecord";
			baseInfo.gift_fire_hose_ad_event_stream_name_development = "gift-app-monetization-data-analysis-dev";
			baseInfo.gift_fire_hose_ad_event_stream_name_production= "gift-app-monetization-data-analysis";
			GiftFireHoseAPIBaseHelper.Instance.ConfigAPIBaseInfo(baseInfo);
			
			// The flush loop starts when the object is created, before Config runs; it submits
			// only when the list is non-empty.
			StartCoroutine(TrackEventRequestTimeInterval());
        }
        
		/// <summary>
		/// 插件初始化
		/// 需要在插件使用之前配置
		/// </summary>
		public void Config(GiftFireHoseConfigModel configModel)
		{
			this.configModel = configModel;
			GiftFireHoseAPIBaseHelper.in_debug_mode = configModel.in_debug_mode;
			
			// Replaces the in-memory list with the saved one, so events still unsent from a
			// previous session are sent again.
			incomeRecords = GetIncomeEventFromLocalRecords();
			
			CheckConfigValidity();
		}
		
		private void CheckConfigValidity()
		{
			// The environment is the user id's part before its first '_'; it is empty for a user id
			// without one, or for no user id.
			var start_index_of_environment = (configModel.user_id ?? string.Empty).IndexOf('_');
			var environment = start_index_of_environment < 0 ? string.Empty : configModel.user_id.Substring(0, start_index_of_environment);
		
			// 判断渠道推广是否符合预期
			if (configModel.af_status == "Organic")
			{
				// Organic installs report "Organic" as the media source, whatever the config
				// supplied.
				configModel.media_source = "Organic";
			}
		}
		
		private IEnumerator TrackEventRequestTimeInterval(){
			while (true)
			{
				yield return new WaitForSeconds(income_event_request_interval);
				SubmitAllIncomeEvents();
			}
		}

		private void OnApplicationFocus(bool focusStatus)
		{
			if (focusStatus)
			{
				SubmitAllIncomeEvents();
			}
		}

		/// <summary>
		/// 第一次启动发送
		/// </summary>
		public void TrackFirstLaunchEvent()
		{
			// First launch means the init_time key is absent. GetInitTimeString below writes that
			// key, so any earlier Track call that read the init time also makes this false.
			if (IsFirstLaunch())
			{
				var model = new GiftFireHoseIncomeRecordModel();
				model.event_name = "first_launch";
				model.app_name = configModel.app_name;
				model.app_version = configModel.app_version;
				model.media_source = configModel.media_source;
				model.af_channel = configModel.af_channel;
				model.campaign_id = configModel.campaign_id;
				model.af_siteid = configModel.af_siteid;
				model.country_code = configModel.country_code;
				model.user_id = configModel.user_id;
				model.init_time = GetInitTimeString();
				// For the first launch, time equals init_time, which is why stay_time is 0.
				model.time = model.init_time;
				model.stay_time = 0;
                
				incomeRecords.Add(model);
				
				UpdateIncomeEventLocalRecords();
            
				TryToSubmitIncomeEventsIfCountEnough();
			}
		}

		/// <summary>
		/// 获取Af渠道，算首次登陆的启动时间，发送 channel_confirm
		/// </summary>
		public void TrackChannelConfirmEvent()
		{
			// HaveConfirmedChannel sets its flag on its first call, so this event is built at most
			// once per install.
			if (!HaveConfirmedChannel())
			{
				var model = new GiftFireHoseIncomeRecordModel();
				model.event_name = "channel_confirm"; 
				model.app_name = configModel.app_name;
				model.app_version = configModel.app_version;
				model.media_source = configModel.media_source;
				model.af_channel = configModel.af_channel;
				model.campaign_id = configModel.campaign_id;
				model.af_siteid = configModel.af_siteid;
				model.country_code = configModel.country_code;
				model.user_id = configModel.user_id;
				model.init_time = GetInitTimeString();
				DateTime now = DateTime.UtcNow.ToUniversalTime();
				// Milliseconds since the stored init time; for example, an init time of
				// 10:00:00.000 and a current time of 10:00:05.250 give 5250.
				model.stay_time = (long)(now - GetInitTime()).TotalMilliseconds;
				model.time = now.ToString(date_time_format_string);
				
				incomeRecords.Add(model);
            
				UpdateIncomeEventLocalRecords();
            
				TryToSubmitIncomeEventsIfCountEnough();
			}
		}
		
		/// <summary>
		/// 添加广告事件到内存
		/// </summary>
		public void TrackAdEvent(GiftAdEventNameEnum event_name, GiftAdPlatformNameEnum ad_platform , string placement_key ,
			string placement_id)
		{
			var model = new GiftFireHoseIncomeRecordModel();
			// Enum member names become the strings sent, so renaming a GiftAdEventNameEnum or
			// GiftAdPlatformNameEnum member changes the reported values.
			model.event_name = event_name.ToString(); //字符串采用渲染层的定义，而非渠道的定义
			model.ad_platform = ad_platform.ToString(); //字符串采用渲染层的定义，而非渠道的定义
			model.placement_key = placement_key;
			model.placement_id = placement_id;
			
			model.app_name = configModel.app_name;
			model.app_version = configModel.app_version;
			model.media_source = configModel.media_source;
			model.af_channel = configModel.af_channel;
			model.campaign_id = configModel.campaign_id;
			model.af_siteid = configModel.af_siteid;
			model.country_code = configModel.country_code;
			model.user_id = configModel.user_id;
			model.init_time = GetInitTimeString();
			DateTime now = DateTime.UtcNow.ToUniversalTime();
			model.stay_time = (long)(now - GetInitTime()).TotalMilliseconds;
			model.time = now.ToString(date_time_format_string);

			incomeRecords.Add(model);
            
			UpdateIncomeEventLocalRecords();
            
			TryToSubmitIncomeEventsIfCountEnough();
		}

		public void TrackIAPEvent(double price, string currency_code, string product_name, string product_id)
		{
			var model = new GiftFireHoseIncomeRecordModel();
			model.event_name = GiftAdEventNameEnum.IAP.ToString(); //字符串采用渲染层的定义，而非渠道的定义
			// Only purchase records carry price and product fields; ad and lifecycle records leave
			// them at their defaults.
			model.price = price;
			model.currency_code = currency_code; 
			model.product_name = product_name; 
			model.product_id = product_id;
			
			model.app_name = configModel.app_name;
			model.app_version = configModel.app_version;
			model.media_source = configModel.media_source;
			model.af_channel = configModel.af_channel;
			model.campaign_id = configModel.campaign_id;
			model.af_siteid = configModel.af_siteid;
			model.country_code = configModel.country_code;
			model.user_id = configModel.user_id;
			model.init_time = GetInitTimeString();
			DateTime now = DateTime.UtcNow.ToUniversalTime();
			model.stay_time = (long)(now - GetInitTime()).TotalMilliseconds;
			model.time = now.ToString(date_time_format_string);
			
			incomeRecords.Add(model);
            
			UpdateIncomeEventLocalRecords();
            
			TryToSubmitIncomeEventsIfCountEnough();
		}
		
		/// <summary>
		/// 是否首次启动判断
		/// </summary>
		private bool IsFirstLaunch()
		{
			string first_launch_key = "init_time";
			
			// Uses the init_time key shared with GetInitTimeString instead of a flag of its own.
			if (PlayerPrefs.HasKey(first_launch_key))
			{
				return false;
			}
			return true;
		}
		
		
		/// <summary>
		/// 是否已经获取到渠道的判断
		/// </summary>
		private bool HaveConfirmedChannel()
		{
			string confirm_channel_key = "confirm_channel";
			
			if (PlayerPrefs.HasKey(confirm_channel_key))
			{
				return true;
			}
			else
			{
				// Checking also marks the channel as confirmed, so a second call returns true.
				PlayerPrefs.SetString(confirm_channel_key, "confirmed");
				PlayerPrefs.Save();
				
				return false;
			}
		}
		
		/// <summary>
		/// 读取初始化时间字符串
		/// 如果没有就记录
		/// </summary>
		private string GetInitTimeString()
		{
			var init_time_key = "init_time";
			if (PlayerPrefs.HasKey(init_time_key))
			{
				return PlayerPrefs.GetString(init_time_key);
			}
			else
			{
				var init_time = DateTime.UtcNow.ToUniversalTime().ToString(date_time_format_string);
				PlayerPrefs.SetString(init_time_key, init_time);
				PlayerPrefs.Save();
                
				return init_time;
			}
		}

		/// <summary>
		/// 获取记录的初始化时间
		/// </summary>
		private DateTime GetInitTime()
		{
			var init_time_string = GetInitTimeString();
			// Parses the saved string with the same format; a stored value in any other form makes
			// ParseExact throw.
			var init_time = DateTime.ParseExact(init_time_string, date_time_format_string, null);
			
			return init_time;
		}
		
		/// <summary>
		/// 更新埋点数据到本地字典
		/// </summary>
		private void UpdateIncomeEventLocalRecords()
		{
			// The whole list is rewritten on every change, so storage matches memory after each
			// add, flush or failed batch.
			string json_string = JsonHelper.listToJson(incomeRecords);
			
			PlayerPrefs.SetString(ad_event_local_key, json_string);
			PlayerPrefs.Save();
		}
		
		/// <summary>
		/// 读取本地记录转为列表
		/// </summary>
		private List<GiftFireHoseIncomeRecordModel> GetIncomeEventFromLocalRecords()
		{
			if (PlayerPrefs.HasKey(ad_event_local_key))
			{
				string json_string = PlayerPrefs.GetString(ad_event_local_key);
				return JsonHelper.jsonToList<GiftFireHoseIncomeRecordModel>(json_string);
			}
			else
			{
				return new List<GiftFireHoseIncomeRecordModel>();
			}
		}

		/// <summary>
		/// 达到上限，发送时间记录
		/// </summary>
		private void TryToSubmitIncomeEventsIfCountEnough()
		{
			if (incomeRecords.Count >= income_event_request_trigger_count)
			{
				SubmitAllIncomeEvents();
			}
		}

		/// <summary>
		/// 批量发送所有时间事件
		/// 根据批次上限拆分发送的数次
		/// </summary>
		private void SubmitAllIncomeEvents()
		{
			if (incomeRecords.Count > 0)
			{
				// Example: 10 records with a batch size of 4 give requestTimes 2, which sends
				// records 0–3 and 4–7 and leaves 8–9 for the next flush. Exactly 4 records or
				// fewer go in one request through the else branch.
				if (incomeRecords.Count > income_event_request_batch_count)
				{
					var requestTimes = incomeRecords.Count / income_event_request_batch_count;
					for (var i = 0; i < requestTimes; i++)
					{
						var batchIncomeEvents =
							incomeRecords.GetRange(i * income_event_request_batch_count, income_event_request_batch_count);
						BatchSubmitIncomeEvents(batchIncomeEvents);
					}

					// Sent records are removed at once, before any reply arrives; a failed request
					// appends its batch back to the end of the list.
					incomeRecords.RemoveRange(0, requestTimes * income_event_request_batch_count);
				}
				else
				{
					// A copy is passed because the list is cleared on the next line.
					BatchSubmitIncomeEvents(new List<GiftFireHoseIncomeRecordModel>(incomeRecords));
					incomeRecords.Clear();
				}

				// Saving after the removal keeps sent records from being reloaded by the next
				// Config.
				UpdateIncomeEventLocalRecords();
			}
		}
		
		/// <summary>
		/// 批量发送时间事件
		/// </summary>
		private void BatchSubmitIncomeEvents(List<GiftFireHoseIncomeRecordModel> adEventRecords)
		{
			GiftFireHoseRequest<GiftFireHoseAdRecordOperation, GiftFireHoseAdRecordInput, GiftFireHoseAdRecordOutput> req =
				new GiftFireHoseRequest<GiftFireHoseAdRecordOperation, GiftFireHoseAdRecordInput, GiftFireHoseAdRecordOutput>();

			// All records of the batch travel as one JSON string in the Record field.
			req.API.input.Record = JsonHelper.listToJson(adEventRecords);

			req.Request(output =>
			{
			}, error =>
			{
				GiftFireHoseLogger.log(error.ToString());
				// On error the batch rejoins the queue and is saved, so it is sent again on a
				// later flush; the success callback does nothing.
				incomeRecords.AddRange(adEventRecords);
				UpdateIncomeEventLocalRecords();
			});
		}


    }
}
