// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour and Transform (the parent/child
// tree with names, found by path, with local position, scale and rotation kept as plain values).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject mGameObject;

        public GameObject gameObject
        {
            get { return mGameObject; }
        }

        public Transform transform
        {
            get { return mGameObject.transform; }
        }

        public override string name
        {
            get { return mGameObject != null ? mGameObject.name : base.name; }
            set { if (mGameObject != null) mGameObject.name = value; else base.name = value; }
        }

        public string tag
        {
            get { return mGameObject.tag; }
            set { mGameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return mGameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return mGameObject.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return mGameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return mGameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return mGameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public void SendMessage(string methodName, object value = null)
        {
            mGameObject.SendMessage(methodName, value);
        }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        private bool mEnabled = true;

        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value) return;
                mEnabled = value;
                if (this is MonoBehaviour mb && mGameObject != null && mGameObject.mInScene && mGameObject.activeInHierarchy && mb.mAwoken)
                {
                    Engine.Send(mb, value ? "OnEnable" : "OnDisable", null);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool mAwoken;
        internal bool mStarted;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Engine.StopCoroutine(routine);
        }

        public void Invoke(string methodName, float time)
        {
            StartCoroutine(InvokeLater(methodName, time));
        }

        private IEnumerator InvokeLater(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Send(this, methodName, null);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Transform : Component, IEnumerable
    {
        private Transform mParent;
        private readonly List<Transform> mChildren = new List<Transform>();

        public Vector3 localPosition { get; set; } = Vector3.zero;
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return mParent == null ? localPosition : mParent.position + localPosition; }
            set { localPosition = mParent == null ? value : value - mParent.position; }
        }

        public Quaternion rotation
        {
            get { return localRotation; }
            set { localRotation = value; }
        }

        public Vector3 eulerAngles
        {
            get { return localEulerAngles; }
            set { localEulerAngles = value; }
        }

        public Transform parent
        {
            get { return mParent; }
            set { SetParent(value); }
        }

        public Transform root
        {
            get { return mParent == null ? this : mParent.root; }
        }

        public int childCount
        {
            get { return mChildren.Count; }
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (mParent == newParent) return;
            bool before = gameObject.activeInHierarchy;
            if (mParent != null) mParent.mChildren.Remove(this);
            mParent = newParent;
            if (newParent != null) newParent.mChildren.Add(this);
            bool after = gameObject.activeInHierarchy;
            if (gameObject.mInScene && before != after)
            {
                Engine.ActiveChanged(gameObject, after);
            }
        }

        public Transform GetChild(int index)
        {
            return mChildren[index];
        }

        public void SetSiblingIndex(int index)
        {
            if (mParent == null) return;
            mParent.mChildren.Remove(this);
            mParent.mChildren.Insert(Math.Min(index, mParent.mChildren.Count), this);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.mChildren)
                {
                    if (child.gameObject.name == part && !child.gameObject.mDestroyed)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null) return null;
                current = next;
            }
            return current;
        }

        public IEnumerator GetEnumerator()
        {
            return mChildren.ToArray().GetEnumerator();
        }

        internal List<Transform> Children
        {
            get { return mChildren; }
        }
    }
}
