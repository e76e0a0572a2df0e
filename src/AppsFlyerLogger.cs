using UnityEngine;
using System.Collections.Generic;
using System;

public class AppsFlyerLogger
{
    public static void TrackingInAppEvents(string eventName, double revenue,string af_currency,int number)
    {
        Dictionary<String, String> dict = new Dictionary<string, string>();
        dict.Add("af_currency", af_currency);
        dict.Add("af_revenue", revenue.ToString());
        dict.Add("af_quantity", number.ToString());
        AppsFlyer.trackRichEvent(eventName, dict);
    }



    public static void trackEvent(string eventName, string action, string values)
    {
        Dictionary<String, String> dict = new Dictionary<string, string>();
        dict.Add(action, values);
        AppsFlyer.trackRichEvent(eventName, dict);
    }
}
