// Stand-in for the Unity engine (UnityEngine.Object): the base of every engine object, with
// Unity's "destroyed object equals null" rule, Destroy and Instantiate (a copy of a whole tree,
// serialized fields copied and references inside the tree pointed at the copy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string mName = "";
        internal bool mDestroyed;

        public virtual string name
        {
            get { return mName; }
            set { mName = value ?? ""; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.mDestroyed;
            bool bNull = ReferenceEquals(b, null) || b.mDestroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.mDestroyed;
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj, false);
        }

        public static void Destroy(Object obj, float t)
        {
            Engine.Destroy(obj, false);
        }

        public static void DestroyImmediate(Object obj)
        {
            Engine.Destroy(obj, true);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null)
            {
                go.transform.root.gameObject.mDontDestroy = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (go is T) return go as T;
                foreach (Component c in go.Components)
                {
                    if (c is T t) return t;
                }
            }
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, parent);
        }

        public static Object Instantiate(Object original)
        {
            return Instantiate(original, null);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                return original;
            }
            var map = new Dictionary<object, object>();
            GameObject copy = CopyTree(source, map);
            foreach (var pair in map)
            {
                if (pair.Key is Component src && !(src is Transform))
                {
                    CopyFields(src, (Component)pair.Value, map);
                }
            }
            copy.name = source.name + "(Clone)";
            copy.transform.SetParent(parent, false);
            Engine.Spawn(copy);
            return original is Component ? (Object)map[original] : copy;
        }

        private static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name, false);
            copy.mActiveSelf = source.mActiveSelf;
            copy.tag = source.tag;
            copy.layer = source.layer;
            Transform t = copy.transform;
            t.localPosition = source.transform.localPosition;
            t.localScale = source.transform.localScale;
            t.localRotation = source.transform.localRotation;
            map[source] = copy;
            map[source.transform] = t;
            foreach (Component c in source.Components)
            {
                if (c is Transform) continue;
                Component n = null;
                foreach (Component have in copy.Components)
                {
                    if (have.GetType() == c.GetType() && !map.ContainsValue(have))
                    {
                        n = have;
                        break;
                    }
                }
                if (n == null) n = copy.AttachNew(c.GetType());
                map[c] = n;
            }
            foreach (Transform child in source.transform)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.SetParent(t, false);
            }
            return copy;
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized) return false;
            if (typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        internal static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    yield return f;
                }
            }
        }

        private static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in AllFields(src.GetType()))
            {
                if (!IsSerialized(f)) continue;
                f.SetValue(dst, CopyValue(f.GetValue(src), map));
            }
        }

        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (value is Object o)
            {
                return map.TryGetValue(o, out object mapped) ? mapped : o;
            }
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            return value;
        }
    }
}
