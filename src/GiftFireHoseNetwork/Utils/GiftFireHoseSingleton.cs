/*
 * Plain lazy singleton for the tracker's helper classes, which are not components: the instance is
 * created on first use.
 */
namespace GiftFireHoseNetwork.Utils
{
    public class GiftFireHoseSingleton<T> where T : class, new()
    {
        private static T sInstance;

        public static T Instance
        {
            get
            {
                if (sInstance == null)
                {
                    sInstance = new T();
                }
                return sInstance;
            }
        }
    }
}
