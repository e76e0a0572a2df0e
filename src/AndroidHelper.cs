/*
 * Bridges the game to a native Android helper class through Unity's JNI wrappers, forwarding
 * sign-in, time sync, store, feedback, notification and analytics calls. init must run first,
 * because it creates the shared mClass handle that most other methods call through. getDeviceId
 * and GetVersionName do not use that handle; they query the current Unity activity directly. Calls
 * that need a user id read it from UserDataManager, and an empty id either switches to a different
 * native call or skips the call.
 */
using UnityEngine;
using LitJson;

public class AndroidHelper : Singleton<AndroidHelper>, IHelperBase
{
	/// <summary>
	/// Created once by init; any method that uses it before init throws a NullReferenceException.
	/// </summary>
	private AndroidJavaClass mClass;
	private const string mClientName = "Android_AnTBC2";
	private const string mServerAddress = "https://api.gameservice.example";
	private string Public_Key = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";
	

	public void init()
	{
		// The null check makes repeated init calls harmless, since the native init runs only on
		// the first call.
		if(mClass == null)
		{
			mClass = new AndroidJavaClass("com.ixrivia.gameservice.service.tbc.UnityUtil");
			mClass.CallStatic("init", mClientName, mServerAddress);
		}
	}

	public void signUp()
	{
		string userId = Singleton<UserDataManager>.Instance.GetUserId();
		// An empty id means no account is stored yet, so the native side creates one; otherwise
		// the stored id is used to log in.
		if (userId == string.Empty) {
			mClass.CallStatic ("signUp");
        }
        else
        {
			signUpWithUserId (userId);
		}
	}
	//登陆
	public void signUpWithUserId(string userId)
	{
		mClass.CallStatic("loginWithExsitUser", userId);
	}

	public void syncTime()
	{
		string userId = Singleton<UserDataManager>.Instance.GetUserId();
		// Skips the sync entirely when no user id exists yet.
		if (userId == string.Empty) {
			return;
		}
		mClass.CallStatic("syncTime", userId);
	}

	public bool isGoogleServiceAvailable () {
		bool isServiceAvailable = mClass.CallStatic<bool> ("isGoogleServiceAvailable");
		return isServiceAvailable;
	}

	public void rateUsOnGooglePlay()
	{
		mClass.CallStatic("goToGooglePlayStore");
	}

	public void feedback()
	{
		mClass.CallStatic("feedback");
	}

	public string getDeviceId()
	{
		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver");
		AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$Secure");
		// Reads the Settings.Secure value stored under "android_id" through the activity's
		// ContentResolver.
		string android_id = secure.CallStatic<string> ("getString", contentResolver, "android_id");
		return android_id;
	}

	// 调用native 端的服务，设置本地推送消息
	public void startNotificationService(string title, string content, int notificationID, long timeInterval) {
		
		mClass.CallStatic("startNotificationService", title, content, notificationID, timeInterval);
	}

	public void stopNotificationService () {
		mClass.CallStatic ("stopNotificationService");
	}

	public int getEnterAppcationTime()
	{
		return mClass.CallStatic<int>("getBeginTime");
	}

	public string getChannelName(){
		return mClass.CallStatic<string> ("getGoogleInstallKey");
	}

	public void updateDiamond (string actionJsonStr) {

		string userId = Singleton<UserDataManager>.Instance.GetUserId();
		// Unlike syncTime and reportAppFlyer, this passes the id on even when it is empty.
		mClass.CallStatic ("updateDiamond", userId, actionJsonStr);

	}
	public void reportAppFlyer(string mediaSource)
	{
		string userId = Singleton<UserDataManager>.Instance.GetUserId();
		if (userId != string.Empty) {
			mClass.CallStatic("reportAppFlyerHelper", userId, mediaSource);
		}
	}

	public string GetVersionName(){
		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

		AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager"); 
		string packageName = currentActivity.Call<string>("getPackageName");
		// Flags 0 requests the basic PackageInfo, whose versionName field holds the version string
		// returned below.
		AndroidJavaObject packageInfo = packageManager.Call<AndroidJavaObject>("getPackageInfo", new object[] { packageName, 0 });

		return packageInfo.Get<string> ("versionName");

	}
}
