// Stand-in for the Unity engine's bridge to Android Java code (AndroidJavaObject, AndroidJavaClass).
// There is no Java behind it: calls do nothing and answer default values (0, false, null), except that
// a call answering a Java object gets a blank one, so that the scripts' call chains
// (activity -> content resolver -> ...) reach their end.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private readonly string mClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            mClassName = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Nothing<T>(methodName);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Nothing<T>(methodName);
        }

        public T Get<T>(string fieldName)
        {
            return Nothing<T>(fieldName);
        }

        public T GetStatic<T>(string fieldName)
        {
            return Nothing<T>(fieldName);
        }

        public override string ToString()
        {
            return mClassName;
        }

        private T Nothing<T>(string member)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject(mClassName + "." + member);
            }
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
