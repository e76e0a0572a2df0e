/*
 * Plain lazy singleton for the game's managers and helpers (none of them is a MonoBehaviour). The
 * first read of Instance creates the object with its public parameterless constructor; every later
 * read returns that object. T need not derive from Singleton<T>: callers write both
 * Singleton<UserDataManager>.Instance and UserDataManager.Instance, and also use it for classes that
 * don't derive from it.
 */
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;

public class Singleton<T> where T : class, new()
{
    private static T _Instance;
    private static bool _Creating;

    public static T Instance
    {
        get
        {
            if (_Instance == null)
            {
                // A constructor that reads its own Instance would otherwise recurse until the stack
                // overflows, which ends the process without a word.
                if (_Creating)
                {
                    throw new InvalidOperationException("Singleton<" + typeof(T).Name + ">.Instance was read while its constructor runs");
                }
                _Creating = true;
                try
                {
                    _Instance = new T();
                }
                catch (TargetInvocationException e)
                {
                    // new T() wraps what the constructor throws; pass on the constructor's own exception.
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
                finally
                {
                    _Creating = false;
                }
            }
            return _Instance;
        }
    }
}
