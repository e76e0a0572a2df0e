// Stand-in for the key holders that Unity IAP's receipt obfuscator generates into a project
// (GooglePlayTangle: the Google Play licence key; AppleTangle: Apple's root certificate). They hold no
// key here: Data() returns an empty array, so the receipt validator's stand-in (CrossPlatformValidator)
// has nothing to check a receipt with and refuses it.
namespace UnityEngine.Purchasing.Security
{
    public static class GooglePlayTangle
    {
        public static byte[] Data()
        {
            return new byte[0];
        }
    }

    public static class AppleTangle
    {
        public static byte[] Data()
        {
            return new byte[0];
        }
    }
}
