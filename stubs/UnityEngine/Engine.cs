// Stand-in for the Unity engine's player loop. Unity runs this loop itself; here the host (the example
// or a test) calls Engine.Step/RunFor. Each frame advances Time by a fixed step and runs, in Unity's
// order: work posted from other threads, Start, FixedUpdate, Update, coroutines, LateUpdate,
// end-of-frame coroutines, then the objects destroyed during the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        public static float FrameTime = 0.05f;
        public static readonly List<Exception> Errors = new List<Exception>();
        // Engine work done once a frame (scene loading); an entry that returns false is dropped.
        internal static readonly List<Func<bool>> EveryFrame = new List<Func<bool>>();

        private static readonly List<GameObject> sObjects = new List<GameObject>();
        private static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
        private static readonly List<Object> sToDestroy = new List<Object>();
        private static readonly Queue<Action> sPosted = new Queue<Action>();
        private static readonly object sLock = new object();
        private static readonly Dictionary<(Type, string), MethodInfo> sMethods = new Dictionary<(Type, string), MethodInfo>();
        private static int sPendingWork;
        private static bool sInEndOfFrame;

        public static IEnumerable<GameObject> SceneObjects()
        {
            return sObjects.ToArray();
        }

        public static IEnumerable<GameObject> RootObjects()
        {
            foreach (GameObject go in sObjects.ToArray())
            {
                if (go.transform.parent == null && !go.mDestroyed) yield return go;
            }
        }

        // Work started on another thread (a web request) whose answer will be posted back.
        public static void BeginWork()
        {
            lock (sLock) sPendingWork++;
        }

        // Posts an action to run on the main thread at the start of the next frame.
        public static void Post(Action action, bool endsWork = false)
        {
            lock (sLock)
            {
                sPosted.Enqueue(action);
                if (endsWork && sPendingWork > 0) sPendingWork--;
                Monitor.PulseAll(sLock);
            }
        }

        public static void Step()
        {
            Time.Advance(FrameTime);
            RunPosted();
            foreach (Func<bool> work in EveryFrame.ToArray())
            {
                if (!work()) EveryFrame.Remove(work);
            }
            foreach (MonoBehaviour mb in Live())
            {
                if (!mb.mStarted)
                {
                    mb.mStarted = true;
                    Send(mb, "Start", null);
                }
            }
            foreach (MonoBehaviour mb in Live()) if (mb.mStarted) Send(mb, "FixedUpdate", null);
            foreach (MonoBehaviour mb in Live()) if (mb.mStarted) Send(mb, "Update", null);
            RunCoroutines(false);
            foreach (MonoBehaviour mb in Live()) if (mb.mStarted) Send(mb, "LateUpdate", null);
            sInEndOfFrame = true;
            RunCoroutines(true);
            sInEndOfFrame = false;
            FlushDestroyed();
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++) Step();
        }

        public static void RunFor(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 0.0001));
            RunFrames(frames);
        }

        // Sends a message (OnApplicationPause, OnApplicationQuit ...) to every live behaviour.
        public static void SendToAll(string message, object arg)
        {
            foreach (MonoBehaviour mb in Live()) Send(mb, message, arg);
        }

        // Forgets every object and coroutine: a fresh start of the engine in the same process.
        public static void Reset()
        {
            lock (sLock)
            {
                sPosted.Clear();
                sPendingWork = 0;
            }
            foreach (GameObject go in sObjects) go.mDestroyed = true;
            sObjects.Clear();
            sBehaviours.Clear();
            sCoroutines.Clear();
            sToDestroy.Clear();
            EveryFrame.Clear();
            Errors.Clear();
            Time.Reset();
        }

        private static void RunPosted()
        {
            DateTime limit = DateTime.UtcNow.AddSeconds(15);
            while (true)
            {
                Action action;
                lock (sLock)
                {
                    while (sPosted.Count == 0 && sPendingWork > 0 && DateTime.UtcNow < limit)
                    {
                        Monitor.Wait(sLock, 100);
                    }
                    if (sPosted.Count == 0) return;
                    action = sPosted.Dequeue();
                }
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Report(e);
                }
            }
        }

        private static List<MonoBehaviour> Live()
        {
            var list = new List<MonoBehaviour>();
            foreach (MonoBehaviour mb in sBehaviours.ToArray())
            {
                if (!mb.mDestroyed && mb.mAwoken && mb.enabled && mb.gameObject.activeInHierarchy) list.Add(mb);
            }
            return list;
        }

        internal static void Spawn(GameObject go)
        {
            Transform parent = go.transform.parent;
            if (parent != null && !parent.gameObject.mInScene) return;
            var all = new List<GameObject>();
            Collect(go, all);
            foreach (GameObject g in all)
            {
                g.mInScene = true;
                sObjects.Add(g);
            }
            foreach (GameObject g in all)
            {
                if (!g.activeInHierarchy) continue;
                foreach (Component c in g.Components.ToArray()) Awaken(c);
            }
        }

        private static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.transform) Collect(child.gameObject, all);
        }

        internal static void Awaken(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.mAwoken || mb.mDestroyed) return;
            mb.mAwoken = true;
            sBehaviours.Add(mb);
            Send(mb, "Awake", null);
            if (mb.enabled && !mb.mDestroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable", null);
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            if (go.mActiveSelf == false && active) return;
            foreach (Component c in go.Components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.mDestroyed) continue;
                if (active)
                {
                    if (!mb.mAwoken) Awaken(mb);
                    else if (mb.enabled) Send(mb, "OnEnable", null);
                }
                else if (mb.mAwoken)
                {
                    if (mb.enabled) Send(mb, "OnDisable", null);
                    StopCoroutines(mb);
                }
            }
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.mActiveSelf) ActiveChanged(child.gameObject, active);
            }
        }

        internal static void Destroy(Object obj, bool immediate)
        {
            if (ReferenceEquals(obj, null) || obj.mDestroyed) return;
            if (immediate)
            {
                DestroyNow(obj);
            }
            else if (!sToDestroy.Contains(obj))
            {
                sToDestroy.Add(obj);
            }
        }

        private static void FlushDestroyed()
        {
            while (sToDestroy.Count > 0)
            {
                Object obj = sToDestroy[0];
                sToDestroy.RemoveAt(0);
                DestroyNow(obj);
            }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.mDestroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                foreach (Component c in go.Components.ToArray()) DestroyComponent(c);
                go.mDestroyed = true;
                go.transform.mDestroyed = true;
                go.transform.SetParent(null, false);
                sObjects.Remove(go);
            }
            else if (obj is Transform t)
            {
                DestroyNow(t.gameObject);
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.gameObject.RemoveComponent(c);
            }
            else
            {
                obj.mDestroyed = true;
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c is Transform || c.mDestroyed) return;
            if (c is MonoBehaviour mb && mb.mAwoken)
            {
                if (mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "OnDisable", null);
                Send(mb, "OnDestroy", null);
                StopCoroutines(mb);
                sBehaviours.Remove(mb);
            }
            c.mDestroyed = true;
        }

        // Calls a message method (Awake, Update, OnClick ...) by name, as Unity does, if the type has it.
        internal static void Send(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return;
            try
            {
                object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e);
            }
        }

        private static MethodInfo FindMethod(Type type, string name)
        {
            if (sMethods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null) break;
            }
            sMethods[(type, name)] = found;
            return found;
        }

        internal static void Report(Exception e)
        {
            Errors.Add(e);
            Debug.LogException(e);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            if (routine == null) return co;
            sCoroutines.Add(co);
            Resume(co);
            return co;
        }

        internal static void StopCoroutine(Coroutine co)
        {
            if (co == null) return;
            co.mDone = true;
            sCoroutines.Remove(co);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in sCoroutines.ToArray())
            {
                if (co.mOwner == owner) StopCoroutine(co);
            }
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in sCoroutines.ToArray())
            {
                if (co.mDone || co.mStartFrame == Time.frameCount && !endOfFrame) continue;
                if (co.mEndOfFrame != endOfFrame) continue;
                if (co.mOwner.mDestroyed || !co.mOwner.gameObject.activeInHierarchy)
                {
                    StopCoroutine(co);
                    continue;
                }
                if (co.mWaitUntil > Time.time) continue;
                if (co.mWaitFor is Coroutine other && !other.mDone) continue;
                if (co.mWaitFor is AsyncOperation op && !op.isDone) continue;
                if (co.mWaitFor is CustomYieldInstruction custom && custom.keepWaiting) continue;
                Resume(co);
            }
        }

        private static void Resume(Coroutine co)
        {
            co.mWaitUntil = 0;
            co.mWaitFor = null;
            co.mEndOfFrame = false;
            co.mStartFrame = Time.frameCount;
            while (co.mStack.Count > 0)
            {
                IEnumerator top = co.mStack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e);
                    StopCoroutine(co);
                    return;
                }
                if (co.mDone) return;
                if (!more)
                {
                    co.mStack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    co.mStack.Push(nested);
                    continue;
                }
                if (current is WaitForSeconds wait)
                {
                    co.mWaitUntil = Time.time + wait.Seconds;
                    co.mStartFrame = -1;
                }
                else if (current is WaitForEndOfFrame)
                {
                    co.mEndOfFrame = true;
                    co.mStartFrame = sInEndOfFrame ? Time.frameCount : -1;
                }
                else if (current != null && !(current is WaitForFixedUpdate))
                {
                    co.mWaitFor = current;
                    co.mStartFrame = -1;
                }
                return;
            }
            co.mDone = true;
            sCoroutines.Remove(co);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour mOwner;
        internal readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
        internal bool mDone;
        internal float mWaitUntil;
        internal object mWaitFor;
        internal bool mEndOfFrame;
        internal int mStartFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            mOwner = owner;
            if (routine != null) mStack.Push(routine);
            else mDone = true;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float fixedDeltaTime { get { return Engine.FrameTime; } set { } }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            unscaledTime += step;
            deltaTime = step * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            time = 0;
            deltaTime = 0;
            unscaledTime = 0;
            frameCount = 0;
            timeScale = 1f;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("[error] " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine("[exception] " + exception);
        }
    }
}
