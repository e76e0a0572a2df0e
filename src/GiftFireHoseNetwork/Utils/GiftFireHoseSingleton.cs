/*
 * The tracker's helper classes name their singleton base in this namespace; it is the game's
 * Singleton<T>.
 */
namespace GiftFireHoseNetwork.Utils
{
    public class GiftFireHoseSingleton<T> : Singleton<T> where T : class, new()
    {
    }
}
