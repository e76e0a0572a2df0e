// Stand-in for the Unity engine's view of the phone: Screen (a 720x1280 portrait screen), SystemInfo
// (the device's model) and Input (keys; none is down unless the host presses one, with KeyCode).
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
        private static KeyCode sKey;
        private static int sFrame = -1;

        public static bool GetKeyDown(KeyCode key)
        {
            return sFrame == Time.frameCount && sKey == key;
        }

        // A setting of the stand-in, not Unity's: the key is down during the next frame the host runs
        // (the back button of an Android phone is KeyCode.Escape).
        public static void Press(KeyCode key)
        {
            sKey = key;
            sFrame = Time.frameCount + 1;
        }
    }

    public enum KeyCode
    {
        Escape = 27
    }
}
