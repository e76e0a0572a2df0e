// Stand-in for the Unity engine's view of the phone: Screen (a 720x1280 portrait screen), SystemInfo
// (the device's model) and Input (keys, KeyCode: the host has none, so none is ever down).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width
        {
            get { return 720; }
        }

        public static int height
        {
            get { return 1280; }
        }
    }

    public static class SystemInfo
    {
        public static string deviceModel
        {
            get { return "Stand-in Android phone"; }
        }
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return false;
        }
    }

    public enum KeyCode
    {
        Escape = 27
    }
}
