// Stand-in for the phone behind AndroidJavaClass/AndroidJavaObject: the few Java classes the game reaches,
// answered by class and method name (not part of Unity). The game service plugin
// (the class AndroidHelper names) signs the player up: signUp answers with a new user id ("prod_..."),
// loginWithExsitUser with the id it was given, in the next frame on the engine's main thread, as a message
// to the scene's object GameManager, method signUpCallback (the user id), as UnitySendMessage does. It
// answers isGoogleServiceAvailable (true), getBeginTime (when this run started, in UTC seconds) and
// getGoogleInstallKey (the install channel, "google_play"); its other calls (init, syncTime,
// goToGooglePlayStore, feedback, the notification service, updateDiamond, reportAppFlyerHelper) are
// written to the console and answer nothing. Android's own classes give the activity, its package name
// and version (Application.identifier, Application.version) and the device's android_id (DeviceId).
// Anything else is not found here: AndroidJavaObject then answers its blank defaults.
using System;

namespace UnityEngine
{
    internal static class AndroidDevice
    {
        public const string GameServicePlugin = "com.ixrivia.gameservice.service.tbc.UnityUtil";
        public const string SignUpObject = "GameManager";
        public const string SignUpMethod = "signUpCallback";
        public const string DeviceId = "5a7d3c9e1f2b4680";
        public const string ChannelName = "google_play";

        private const string UnityPlayer = "com.unity3d.player.UnityPlayer";
        private const string Activity = "android.app.Activity";
        private const string ContentResolver = "android.content.ContentResolver";
        private const string PackageManager = "android.content.pm.PackageManager";
        private const string PackageInfo = "android.content.pm.PackageInfo";
        private const string SettingsSecure = "android.provider.Settings$Secure";

        private static readonly int sBeginTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        // A method of the class, static or not. False when the device has no such method.
        public static bool Call(string className, string method, object[] args, out object answer)
        {
            answer = null;
            switch (className)
            {
                case GameServicePlugin:
                    return CallGameService(method, args, out answer);
                case Activity:
                    switch (method)
                    {
                        case "getContentResolver":
                            answer = new AndroidJavaObject(ContentResolver);
                            return true;
                        case "getPackageManager":
                            answer = new AndroidJavaObject(PackageManager);
                            return true;
                        case "getPackageName":
                            answer = Application.identifier;
                            return true;
                    }
                    return false;
                case PackageManager:
                    if (method == "getPackageInfo")
                    {
                        answer = new AndroidJavaObject(PackageInfo);
                        return true;
                    }
                    return false;
                case SettingsSecure:
                    if (method == "getString" && Arg(args, 1) == "android_id")
                    {
                        answer = DeviceId;
                        return true;
                    }
                    return false;
            }
            return false;
        }

        // A field of the class, static or not. False when the device has no such field.
        public static bool Get(string className, string field, out object answer)
        {
            answer = null;
            if (className == UnityPlayer && field == "currentActivity")
            {
                answer = new AndroidJavaObject(Activity);
                return true;
            }
            if (className == PackageInfo && field == "versionName")
            {
                answer = Application.version;
                return true;
            }
            return false;
        }

        private static bool CallGameService(string method, object[] args, out object answer)
        {
            answer = null;
            switch (method)
            {
                case "signUp":
                    SignedUp("prod_" + Guid.NewGuid().ToString("N"));
                    return true;
                case "loginWithExsitUser":
                    SignedUp(Arg(args, 0));
                    return true;
                case "isGoogleServiceAvailable":
                    answer = true;
                    return true;
                case "getBeginTime":
                    answer = sBeginTime;
                    return true;
                case "getGoogleInstallKey":
                    answer = ChannelName;
                    return true;
                case "init":
                case "syncTime":
                case "goToGooglePlayStore":
                case "feedback":
                case "startNotificationService":
                case "stopNotificationService":
                case "updateDiamond":
                case "reportAppFlyerHelper":
                    Log(method + "(" + string.Join(", ", args ?? new object[0]) + ")");
                    return true;
            }
            return false;
        }

        private static void SignedUp(string userId)
        {
            Log("signed up user " + userId);
            Engine.Post(() =>
            {
                GameObject target = GameObject.Find(SignUpObject);
                if (target == null)
                {
                    Log("sign-up answer not delivered: no game object '" + SignUpObject + "'");
                    return;
                }
                target.SendMessage(SignUpMethod, userId);
            });
        }

        private static string Arg(object[] args, int index)
        {
            if (args == null || index >= args.Length || args[index] == null)
            {
                return null;
            }
            return args[index].ToString();
        }

        private static void Log(string text)
        {
            Console.WriteLine("[Android game service] " + text);
        }
    }
}
