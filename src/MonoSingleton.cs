/*
 * Component singleton: Instance is the one T in the scene, or, when there is none, a new game object
 * named after T that carries it. Either way the object is kept across scene loads. The base declares
 * no Awake, so a subclass may declare its own (GiftFireHoseTrack does, privately).
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _Instance;

    public static T Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType<T>();
                if (_Instance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    _Instance = go.AddComponent<T>();
                }
                DontDestroyOnLoad(_Instance.gameObject);
            }
            return _Instance;
        }
    }
}
