using System;
using UnityEngine;

public class AppsFlyerTrackerCallbacks : MonoBehaviour
{
    private static AppsFlyerTrackerCallbacks Instance;
    private AppsFlyerPlugin appsFlyer;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            appsFlyer = new AppsFlyerPlugin();
            appsFlyer.Init();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        print("AppsFlyerTrackerCallbacks on Start");
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void didReceiveConversionData(string conversionData)
    {
        printCallback("dorvivan  AppsFlyerTrackerCallbacks:: got conversion data = " + conversionData);
        try
        {
            bool channelChanged = false;
            var readOnlyData = LitJson.JsonMapper.ToObject(conversionData);
            string afStatus = readOnlyData["af_status"].ToString();
            if (Singleton<CommonNativaDataManager>.Instance.GetAppFly() == string.Empty && afStatus != string.Empty)
            {
                Singleton<CommonNativaDataManager>.Instance.setAppFly(afStatus);
                channelChanged = true;
            }

            string mediaSource = string.Empty;
            if (JsonDataContainsKey(readOnlyData, "media_source"))
            {
                mediaSource = readOnlyData["media_source"].ToString();
                Singleton<CommonNativaDataManager>.Instance.setMediaSource(mediaSource);
            }
            if (JsonDataContainsKey(readOnlyData, "campaign_id") && Singleton<CommonNativaDataManager>.Instance.campaignId == string.Empty)
            {
                Singleton<CommonNativaDataManager>.Instance.campaignId = readOnlyData["campaign_id"].ToString();
            }

            if (JsonDataContainsKey(readOnlyData, "af_channel") && Singleton<CommonNativaDataManager>.Instance.afChannel == string.Empty)
            {
                string channel = readOnlyData["af_channel"].ToString();
                if (!channelChanged)
                {
                    channelChanged = Singleton<CommonNativaDataManager>.Instance.afChannel != channel;
                }
                Singleton<CommonNativaDataManager>.Instance.afChannel = readOnlyData["af_channel"].ToString();
            }

            if (JsonDataContainsKey(readOnlyData, "af_siteid") && Singleton<CommonNativaDataManager>.Instance.AfSiteId == string.Empty)
            {
                Singleton<CommonNativaDataManager>.Instance.AfSiteId = readOnlyData["af_siteid"].ToString();
            }

            if (JsonDataContainsKey(readOnlyData, "campaign") && Singleton<CommonNativaDataManager>.Instance.Campaign == string.Empty)
            {
                Singleton<CommonNativaDataManager>.Instance.Campaign = readOnlyData["campaign"].ToString();
            }
            AdReportUtil.InitGiftFireTrack();

            if (Singleton<CommonNativaDataManager>.Instance.AppsFlyerChanged == 0)
            {
                Singleton<EventLogger>.Instance.LogEventTotal("show_appsflyers", "action", Singleton<CommonNativaDataManager>.Instance.GetAppFly());
            }

            if (channelChanged)
            {
                Singleton<CommonNativaDataManager>.Instance.AppsFlyerChanged = Singleton<CommonNativaDataManager>.Instance.AppsFlyerChanged + 1;
                Singleton<EventLogger>.Instance.LogEventTotal("appsflyer_changes", "action", Singleton<CommonNativaDataManager>.Instance.AppsFlyerChanged.ToString());
                Debug.Log("dorvivan channelChanged  : " + Singleton<CommonNativaDataManager>.Instance.AppsFlyerChanged);
                ReportConversionData(conversionData);
                Singleton<NetworkManager>.Instance.UpdateUserInfo(Singleton<CommonNativaDataManager>.Instance.UserID, Singleton<CommonNativaDataManager>.Instance.GetAppFly()
                    , (resp) =>
                    {
                        Debug.Log("dorvivan updateuser " + resp);
                    }, null);
            }
        }
        catch (Exception ex)
        {
            Debug.Log("dorvivan error : " + ex.Message);
        }
    }

    void ReportConversionData(string conversionData)
    {
        try
        {
            string storeData = Singleton<CommonNativaDataManager>.Instance.AppFlyerSrc;
            if (!conversionData.Equals(storeData))
            {
                LitJson.JsonData conversionObj = LitJson.JsonMapper.ToObject(conversionData);
                Debug.Log("dorvivan conversionData  " + conversionData);
                Singleton<NetworkManager>.Instance.PostAppFlyerInfo(Singleton<CommonNativaDataManager>.Instance.UserID, conversionObj
               , (resp)=> {
                    Debug.Log("dorvivan PostAppFlyerInfo  " + resp);
                    Singleton<CommonNativaDataManager>.Instance.AppFlyerSrc = conversionData;
                }
               , (state, msg) =>
                {
                    Debug.LogError(msg);
                }
               );
            }
          }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    public void didReceiveConversionDataWithError(string error)
    {
        printCallback("AppsFlyerTrackerCallbacks:: got conversion data error = " + error);
    }

    public void didFinishValidateReceipt(string validateResult)
    {
        printCallback("AppsFlyerTrackerCallbacks:: got didFinishValidateReceipt  = " + validateResult);
    }

    public void didFinishValidateReceiptWithError(string error)
    {
        printCallback("AppsFlyerTrackerCallbacks:: got idFinishValidateReceiptWithError error = " + error);
    }

    public void onAppOpenAttribution(string validateResult)
    {
        printCallback("AppsFlyerTrackerCallbacks:: got onAppOpenAttribution  = " + validateResult);
    }

    public void onAppOpenAttributionFailure(string error)
    {
        printCallback("AppsFlyerTrackerCallbacks:: got onAppOpenAttributionFailure error = " + error);
    }

    public void onInAppBillingSuccess()
    {
        printCallback("AppsFlyerTrackerCallbacks:: got onInAppBillingSuccess succcess");
    }

    public void onInAppBillingFailure(string error)
    {
        printCallback("AppsFlyerTrackerCallbacks:: got onInAppBillingFailure error = " + error);
    }

    private static bool JsonDataContainsKey(LitJson.JsonData data, string key)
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

    void printCallback(string str)
    {
        Debug.Log("dorvivan : " + str);
    }
}
