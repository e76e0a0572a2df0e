using UnityEngine;

public class AppsFlyerPlugin
{
    public void Init()
    {
        AppsFlyer.init("YOUR_APPSFLYER_DEV_KEY");
        AppsFlyer.loadConversionData("AppsFlyerTrackerCallbacks");
    }
}
