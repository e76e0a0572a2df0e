using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using U2;

public class AdsConfig
{
    private List<AdBase> mAdsList;
    private List<PlacementConfig> mAdConfig;
    private Dictionary<string, int> mPlacementCount;
    private int mQueueResetInerval;
    private int mCapResetInerval;

    public AdsConfig()
    {
        mAdsList = new List<AdBase>();
        mAdConfig = new List<PlacementConfig>();
        mPlacementCount = new Dictionary<string, int>();
        AdBase unityads = new UnityAds();
        AdBase vungleAds = new VungleAds();
        AdBase admobAds = new AdmobAds();
        AdBase applovinAds = new AppLovinAds();
        AdBase facebookAds = new FacebookAds();
        AdBase ironSourceAds = new IronSourceAds();

        mAdsList.Add(admobAds);
        mAdsList.Add(applovinAds);
        mAdsList.Add(vungleAds);
        mAdsList.Add(unityads);
        mAdsList.Add(facebookAds);
        mAdsList.Add(ironSourceAds);
        sortList();
    }

    public class SdkConfig
    {
        public SdkConfig()
        {
        }
        public String Name
        {
            get;
            set;
        }

        public String AppId
        {
            get;
            set;
        }
    }

    public int QueueResetInterval
    {
        get { 
            return mQueueResetInerval * 60; 
        }
    }

    public int CapResetInterval
    {
        get { return mCapResetInerval; }
    }

    public int GetPlaceMentCount(string placementId)
    {
        if (mPlacementCount.ContainsKey(placementId))
        {
            return mPlacementCount[placementId];
        }
        return 1;
    }

    public void ReducePlaceMentCount(string placementId)
    {
        if (mPlacementCount.ContainsKey(placementId))
        {
            int count = mPlacementCount[placementId];
            count--;
            mPlacementCount[placementId] = count;
            Singleton<CommonNativaDataManager>.Instance.setCapPlayTime(JsonMapper.ToJson(mPlacementCount));
        }
    }

    public List<AdBase> GetList()
    {
        return mAdsList;
    }
    public List<PlacementConfig> GetPlaceMentConfigs()
    {
        return mAdConfig;
    }

    private void clearData()
    {
        mAdConfig.Clear();
        foreach (AdBase ad in mAdsList)
        {
            ad.mConfig.Clear();
        }
    }

    private static int DEFAULT_ORDER = 30;
    public List<PlacementConfig> sortList()
    {
        string adConfigStr = Singleton<CommonNativaDataManager>.Instance.GetSdkConfig();
        int queue_load_interval = 10;
        int queue_over_interval = 120;
        try
        {
            if (adConfigStr == null || adConfigStr == string.Empty)
            {
                TextAsset adConfigTxt = Resources.Load("data/android_ad") as TextAsset;
                adConfigStr = adConfigTxt.text;
            }
           
            if (adConfigStr != null && adConfigStr != string.Empty)
            {
                JsonData adConfObj = JsonMapper.ToObject(adConfigStr);

                placement_config placementList = null;
                try
                {
                    placementList = JsonMapper.ToObject<placement_config>(adConfObj["placement_config"].ToJson());
                }
                catch (Exception e)
                {

                }

                if (placementList == null)
                {
                    TextAsset adConfigTxt = Resources.Load("data/android_ad") as TextAsset;
                    adConfigStr = adConfigTxt.text;
                    adConfObj = JsonMapper.ToObject(adConfigStr);
                    placementList = JsonMapper.ToObject<placement_config>(adConfObj["placement_config"].ToJson());

                    Singleton<EventLogger>.Instance.LogEventTotal("server_error", "action", "1");
                }

                if (JsonDataContainsKey(adConfObj, "queue_reset_interval"))
                {
                    mQueueResetInerval = (int)adConfObj["queue_reset_interval"];
                }
                if (JsonDataContainsKey(adConfObj, "cap_reset_interval"))
                {
                    mCapResetInerval = (int)adConfObj["cap_reset_interval"];
                    mCapResetInerval = mCapResetInerval * 60 * 60;
                }
                if (JsonDataContainsKey(adConfObj, "queue_load_interval"))
                {
                    queue_load_interval = (int)adConfObj["queue_load_interval"];
                  
                }
                if (JsonDataContainsKey(adConfObj, "queue_over_interval"))
                {
                    queue_over_interval = (int)adConfObj["queue_over_interval"];
                }

                string cap_reset_time = Singleton<CommonNativaDataManager>.Instance.getCapResetTime();
                long reset_time = 0;
                if (cap_reset_time != null && cap_reset_time != string.Empty)
                {
                    reset_time = ConvertUtil.Str2Long(cap_reset_time);
                }

                if (TimeUtils.GetCurrentUTSeconds() - reset_time > mCapResetInerval)
                {
                    mPlacementCount.Clear();
                    Singleton<CommonNativaDataManager>.Instance.setCapPlayTime(string.Empty);
                    Singleton<CommonNativaDataManager>.Instance.setCapResetTime(TimeUtils.GetCurrentUTSeconds().ToString());
                }
                else
                {
                    string Countjson = Singleton<CommonNativaDataManager>.Instance.getCapPlayTime();
                    if (Countjson != null && Countjson != string.Empty)
                    {
                        mPlacementCount = JsonMapper.ToObject<Dictionary<string, int>>(Countjson);
                    }
                }
                clearData();
                for (int index = 0, max = placementList.global.Length; index < max; index++)
                {
                    string item = placementList.global[index];
                    string[] parem = item.Split('#');
                    if (parem.Length < 3)
                    {
                        continue;
                    }
                    PlacementConfig config = new PlacementConfig();
                    config.Name = parem[0];
                    config.PlacementId = parem[1];
                    config.Count = ConvertUtil.Str2Int(parem[2]);
                    if (!mPlacementCount.ContainsKey(config.PlacementId))
                    {
                        mPlacementCount[config.PlacementId] = config.Count;
                    }
                    config.PlayCount = mPlacementCount[config.PlacementId];
                    
                    config.Order = DEFAULT_ORDER - index;
                    mAdConfig.Add(config);
                }

                mAdConfig.Sort((a, b) =>
                {
                    return b.Order - a.Order;
                });

                foreach (AdBase ad in mAdsList)
                {
                    if (JsonDataContainsKey(adConfObj["sdk_config"], ad.GetName()))
                        ad.AdsId = adConfObj["sdk_config"][ad.GetName()]["app_id"].ToString();

                    ad.NextWaitTime = queue_over_interval;
                    ad.QueueWaitTime = queue_load_interval;
                 
                    foreach (PlacementConfig item in mAdConfig)
                    {
                        if (item.Name == ad.GetName())
                        {
                            ad.Order = item.Order;
                            ad.Enable = true;
                            ad.mConfig.Add(item);
                        }
                    }
                }
            }

        }
        catch (Exception e)
        {
            Debugger.Log(e.Message);
        }

        mAdConfig.Sort((a, b) =>
        {
            return b.Order - a.Order;
        });
        return mAdConfig;

    }

    private static bool JsonDataContainsKey(JsonData data, string key)
    {
        bool ret = false;
        if (data == null)
            return ret;
        if (!data.IsObject)
            return ret;
        System.Collections.IDictionary dictionary = data as System.Collections.IDictionary;
        if (dictionary == null)
        {
            return ret;
        }
        if (dictionary.Contains(key))
        {
            ret = true;
        }
        return ret;
    }

    public void ResetPlaceMentCount(string placementId)
    {
        if (mPlacementCount.ContainsKey(placementId))
        {
            mPlacementCount[placementId] = 2;
        }
    }

    public class placement_config
    {
        public string[] global;
    }
}
