// Stand-in for NGUI's UIGrid and UITable: they lay out their active children, in sibling order, on
// Start, on Reposition, and in the next Update after repositionNow is set. A grid puts them in one
// line of 200 by 200 cells (NGUI's defaults, which no prefab changes); a table puts them in columns
// (0: one row), each cell as large as its largest child's widgets plus padding on each side.
// Positions run right and down from the parent's origin.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    private const float CellSize = 200f;

    private bool mReposition;

    public bool repositionNow
    {
        get { return mReposition; }
        set { mReposition = value; }
    }

    // The children the grid lays out, in the order it lays them out.
    public List<Transform> GetChildList()
    {
        return NGUILayout.Children(transform);
    }

    // Takes the child out of the layout (not out of the parent) and lays out the rest.
    public bool RemoveChild(Transform t)
    {
        List<Transform> list = GetChildList();
        if (list.Remove(t))
        {
            ResetPosition(list);
            return true;
        }
        return false;
    }

    public void Reposition()
    {
        mReposition = false;
        ResetPosition(GetChildList());
    }

    // Lays out the given children in that order.
    public void ResetPosition(List<Transform> list)
    {
        int x = 0;
        foreach (Transform t in list)
        {
            if (t == null)
            {
                continue;
            }
            t.localPosition = new Vector3(CellSize * x++, 0f, t.localPosition.z);
        }
    }

    private void Start()
    {
        Reposition();
    }

    private void Update()
    {
        if (mReposition)
        {
            Reposition();
        }
    }
}

public class UITable : MonoBehaviour
{
    public int columns;
    public Vector2 padding = Vector2.zero;

    private bool mReposition;

    public bool repositionNow
    {
        get { return mReposition; }
        set { mReposition = value; }
    }

    public void Reposition()
    {
        mReposition = false;
        List<Transform> list = NGUILayout.Children(transform);
        int count = list.Count;
        int perRow = columns > 0 ? columns : count;
        int rows = perRow > 0 ? (count + perRow - 1) / perRow : 0;
        var bounds = new NGUILayout.Bounds[count];
        var widths = new float[perRow];
        var heights = new float[rows];
        for (int i = 0; i < count; i++)
        {
            bounds[i] = NGUILayout.RelativeBounds(list[i]);
            widths[i % perRow] = Mathf.Max(widths[i % perRow], bounds[i].MaxX - bounds[i].MinX);
            heights[i / perRow] = Mathf.Max(heights[i / perRow], bounds[i].MaxY - bounds[i].MinY);
        }
        for (int i = 0; i < count; i++)
        {
            float x = 0f;
            for (int c = 0; c < i % perRow; c++) x += widths[c] + padding.x * 2f;
            float y = 0f;
            for (int r = 0; r < i / perRow; r++) y += heights[r] + padding.y * 2f;
            Transform t = list[i];
            NGUILayout.Bounds b = bounds[i];
            float px = x + padding.x - b.MinX;
            t.localPosition = new Vector3(px, -y - padding.y - b.MaxY, t.localPosition.z);
        }
    }

    private void Start()
    {
        Reposition();
    }

    private void Update()
    {
        if (mReposition)
        {
            Reposition();
        }
    }
}

// What the grid and the table share: which children they lay out, and the room a child's widgets take.
internal static class NGUILayout
{
    internal struct Bounds
    {
        public float MinX;
        public float MaxX;
        public float MinY;
        public float MaxY;
    }

    internal static List<Transform> Children(Transform parent)
    {
        var list = new List<Transform>();
        foreach (Transform t in parent)
        {
            if (t.gameObject == null) continue;
            if (!t.gameObject.activeSelf) continue;
            list.Add(t);
        }
        return list;
    }

    // The rectangle the child's active widgets cover, in its parent's space, less the child's own
    // position; widgets are centred on their objects, rotations are left out.
    internal static Bounds RelativeBounds(Transform child)
    {
        var b = new Bounds();
        bool any = false;
        Collect(child, child, ref b, ref any);
        if (!any)
        {
            return new Bounds();
        }
        Vector3 own = child.localPosition;
        b.MinX -= own.x;
        b.MaxX -= own.x;
        b.MinY -= own.y;
        b.MaxY -= own.y;
        return b;
    }

    private static void Collect(Transform t, Transform root, ref Bounds b, ref bool any)
    {
        if (!t.gameObject.activeSelf) return;
        foreach (UIWidget w in t.GetComponents<UIWidget>())
        {
            if (!w.enabled) continue;
            Vector3 min = ToRootParent(t, root, new Vector3(-w.width * 0.5f, -w.height * 0.5f, 0f));
            Vector3 max = ToRootParent(t, root, new Vector3(w.width * 0.5f, w.height * 0.5f, 0f));
            Add(ref b, ref any, Mathf.Min(min.x, max.x), Mathf.Max(min.x, max.x), Mathf.Min(min.y, max.y), Mathf.Max(min.y, max.y));
        }
        foreach (Transform c in t)
        {
            Collect(c, root, ref b, ref any);
        }
    }

    private static Vector3 ToRootParent(Transform t, Transform root, Vector3 p)
    {
        for (Transform cur = t; ; cur = cur.parent)
        {
            Vector3 s = cur.localScale;
            p = cur.localPosition + new Vector3(p.x * s.x, p.y * s.y, p.z * s.z);
            if (cur == root) return p;
        }
    }

    private static void Add(ref Bounds b, ref bool any, float minX, float maxX, float minY, float maxY)
    {
        if (!any)
        {
            b.MinX = minX;
            b.MaxX = maxX;
            b.MinY = minY;
            b.MaxY = maxY;
            any = true;
            return;
        }
        b.MinX = Mathf.Min(b.MinX, minX);
        b.MaxX = Mathf.Max(b.MaxX, maxX);
        b.MinY = Mathf.Min(b.MinY, minY);
        b.MaxY = Mathf.Max(b.MaxY, maxY);
    }
}
