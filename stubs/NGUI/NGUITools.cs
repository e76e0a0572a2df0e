// Stand-in for NGUI's NGUITools (adding a prefab's copy or an empty object under a parent, destroying
// objects and a parent's children) and NGUIText (a label's text alignment).
using System;
using UnityEngine;

public static class NGUITools
{
    // A copy of the prefab under the parent, placed at the parent's origin with no rotation and unit scale.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        if (prefab == null)
        {
            throw new ArgumentException("The Object you want to instantiate is null.");
        }
        GameObject go = parent != null ? UnityEngine.Object.Instantiate(prefab, parent.transform) : UnityEngine.Object.Instantiate(prefab);
        ResetLocal(go.transform);
        return go;
    }

    // An empty object under the parent.
    public static GameObject AddChild(GameObject parent)
    {
        var go = new GameObject();
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
            ResetLocal(go.transform);
        }
        return go;
    }

    // Destroys the object at the end of the frame, taking it out of its parent now so that the
    // parent's children (and a grid's or table's layout) no longer count it.
    public static void Destroy(UnityEngine.Object obj)
    {
        if (obj == null)
        {
            return;
        }
        GameObject go = obj as GameObject ?? (obj as Transform)?.gameObject;
        if (go != null)
        {
            go.transform.SetParent(null, false);
            UnityEngine.Object.Destroy(go);
        }
        else
        {
            UnityEngine.Object.Destroy(obj);
        }
    }

    public static void DestroyChildren(Transform t)
    {
        if (t == null)
        {
            return;
        }
        while (t.childCount > 0)
        {
            Destroy(t.GetChild(t.childCount - 1).gameObject);
        }
    }

    private static void ResetLocal(Transform t)
    {
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
    }
}

public static class NGUIText
{
    public enum Alignment
    {
        Automatic,
        Left,
    }
}
