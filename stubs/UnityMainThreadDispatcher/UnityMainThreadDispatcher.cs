// Stand-in for the community script UnityMainThreadDispatcher (a MonoBehaviour usually copied into a
// Unity project): Instance() gives the one dispatcher, on a GameObject of its own created on first use
// and kept across scene loads; Enqueue, callable from any thread, runs the action (or starts the
// coroutine on the dispatcher) on the engine's main thread at the start of the next frame.
// As with every engine object, the first Instance() call (the one that creates it) belongs on the main
// thread; after that Instance() and Enqueue may be called from anywhere.
using System;
using System.Collections;
using UnityEngine;

public class UnityMainThreadDispatcher : MonoBehaviour
{
    private static readonly object sLock = new object();
    private static UnityMainThreadDispatcher sInstance;

    public static UnityMainThreadDispatcher Instance()
    {
        lock (sLock)
        {
            // A dispatcher whose object was destroyed (or forgotten by Engine.Reset) is made anew.
            if (sInstance == null || sInstance.gameObject == null)
            {
                var go = new GameObject("UnityMainThreadDispatcher");
                sInstance = go.AddComponent<UnityMainThreadDispatcher>();
                DontDestroyOnLoad(go);
            }
            return sInstance;
        }
    }

    public void Enqueue(Action action)
    {
        Engine.Post(action);
    }

    public void Enqueue(IEnumerator action)
    {
        Engine.Post(() => StartCoroutine(action));
    }
}
