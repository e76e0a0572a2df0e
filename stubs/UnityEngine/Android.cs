// Stand-in for the Unity engine's bridge to Android Java code (AndroidJavaObject, AndroidJavaClass).
// There is no Java behind it: a call or field goes, by the object's class name and the member's name, to
// the phone's stand-in (AndroidDevice), which answers the few the game uses. Anything it doesn't know
// does nothing and answers default values (0, false, null), except that a call answering a Java object
// gets a blank one, so that the scripts' call chains (activity -> content resolver -> ...) reach their end.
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
            AndroidDevice.Call(mClassName, methodName, args, out _);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Call<T>(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            if (AndroidDevice.Call(mClassName, methodName, args, out object answer) && answer is T value)
            {
                return value;
            }
            return Nothing<T>(methodName);
        }

        public T Get<T>(string fieldName)
        {
            if (AndroidDevice.Get(mClassName, fieldName, out object answer) && answer is T value)
            {
                return value;
            }
            return Nothing<T>(fieldName);
        }

        public T GetStatic<T>(string fieldName)
        {
            return Get<T>(fieldName);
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
