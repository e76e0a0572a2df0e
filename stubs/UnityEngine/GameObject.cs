// Stand-in for the Unity engine (UnityEngine.GameObject): a named object in the scene's tree with an
// active flag and its components. The lifecycle messages (Awake, OnEnable, OnDisable) are sent as Unity
// sends them when a component is added or the object is switched on or off.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal bool mActiveSelf = true;
        internal bool mDontDestroy;
        internal bool mInScene;
        private readonly List<Component> mComponents = new List<Component>();
        private readonly Transform mTransform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            mTransform = new Transform();
            mTransform.mGameObject = this;
            mComponents.Add(mTransform);
            if (inScene)
            {
                Engine.Spawn(this);
            }
        }

        internal List<Component> Components
        {
            get { return mComponents; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public Transform transform
        {
            get { return mTransform; }
        }

        public bool activeSelf
        {
            get { return mActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = mTransform; t != null; t = t.parent)
                {
                    if (!t.gameObject.mActiveSelf) return false;
                }
                return true;
            }
        }

        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public void SetActive(bool value)
        {
            if (mActiveSelf == value)
            {
                return;
            }
            bool before = activeInHierarchy;
            mActiveSelf = value;
            bool after = activeInHierarchy;
            if (mInScene && before != after)
            {
                Engine.ActiveChanged(this, after);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = AttachNew(type);
            if (mInScene && activeInHierarchy)
            {
                Engine.Awaken(c);
            }
            return c;
        }

        internal Component AttachNew(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.mGameObject = this;
            mComponents.Add(c);
            foreach (object attr in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type need in ((RequireComponent)attr).Types)
                {
                    if (need != null && GetComponent(need) == null)
                    {
                        AttachNew(need);
                    }
                }
            }
            return c;
        }

        internal void RemoveComponent(Component c)
        {
            mComponents.Remove(c);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in mComponents)
            {
                if (c is T t && !c.mDestroyed) return t;
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in mComponents)
            {
                if (type.IsInstanceOfType(c) && !c.mDestroyed) return c;
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in mComponents)
            {
                if (c is T t && !c.mDestroyed) list.Add(t);
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in mTransform)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            CollectInChildren(list, includeInactive);
            return list.ToArray();
        }

        private void CollectInChildren<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            list.AddRange(GetComponents<T>());
            foreach (Transform child in mTransform)
            {
                child.gameObject.CollectInChildren(list, includeInactive);
            }
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in mComponents.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    Engine.Send(mb, methodName, value);
                }
            }
        }

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string path = name.TrimStart('/');
            string first = path.Split('/')[0];
            foreach (GameObject root in Engine.SceneObjects())
            {
                if (root.transform.parent != null || !root.activeSelf || root.name != first) continue;
                if (first == path) return root;
                Transform found = root.transform.Find(path.Substring(first.Length + 1));
                if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
            }
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (go.name == name && go.activeInHierarchy) return go;
            }
            return null;
        }
    }
}
