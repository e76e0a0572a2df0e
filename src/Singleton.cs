/*
 * Plain lazy singleton for the game's managers and helpers (none of them is a MonoBehaviour). The
 * first read of Instance creates the object with its public parameterless constructor; every later
 * read returns that object. T need not derive from Singleton<T>: callers write both
 * Singleton<UserDataManager>.Instance and UserDataManager.Instance, and also use it for classes that
 * don't derive from it.
 */
public class Singleton<T> where T : class, new()
{
    private static T _Instance;

    public static T Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new T();
            }
            return _Instance;
        }
    }
}
