// Stand-in for the Unity engine's Application (the Android build's identity, platform and language, and
// the folder where a phone keeps an app's saved data) with the RuntimePlatform and SystemLanguage enums.
// The data folder is set by the environment variable GAME_DATA_DIR (default: "GameData" under the
// current directory) and is created when first asked for.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        // The setting that points the saved data (PlayerPrefs) at a folder.
        public const string DataDirVariable = "GAME_DATA_DIR";

        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable(DataDirVariable);
                if (string.IsNullOrEmpty(dir))
                {
                    dir = "GameData";
                }
                dir = Path.GetFullPath(dir);
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        // The game is the Android build (UNITY_ANDROID).
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        public static string identifier
        {
            get { return "com.example.antbc2"; }
        }

        public static string version
        {
            get { return "1.0.0"; }
        }

        public static SystemLanguage systemLanguage
        {
            get { return SystemLanguage.English; }
        }
    }

    public enum RuntimePlatform
    {
        Android
    }

    // The game only sends the language's name to its servers (systemLanguage.ToString()).
    public enum SystemLanguage
    {
        English
    }
}
