/*
 * Writes a message to the Unity console only while the shared debug flag set by Config is on.
 */
using GiftFireHoseNetwork.Utils;

namespace GiftFireHoseNetwork
{
    public class GiftFireHoseLogger : GiftFireHoseSingleton<GiftFireHoseLogger>
    {
		public static void log(string message)
		{
			if (GiftFireHoseAPIBaseHelper.in_debug_mode)
            {
				UnityEngine.Debug.Log(message);
			}
		}
    }
}
