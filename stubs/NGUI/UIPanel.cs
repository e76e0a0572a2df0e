// Stand-in for NGUI's UIPanel (draw depth and alpha), UIScrollView, UIDragScrollView (which scroll view
// a drag moves) and SpringPanel (eases a scroll view's panel to a position). Nothing is drawn or dragged.
using System;
using UnityEngine;

public class UIPanel : UIRect
{
    [SerializeField]
    private int mDepth;
    [SerializeField]
    private float mAlpha = 1f;

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }
}

// NGUI's scroll view sits on an object with a UIPanel; a prefab lists both.
public class UIScrollView : MonoBehaviour
{
    // Scrolls back to the start of the content. Nothing is ever dragged here, so the content is
    // always at its start; where the scripts or a SpringPanel put the view stays as it is.
    public void ResetPosition()
    {
    }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

public class SpringPanel : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    // Moves the object's local position towards pos, faster for a larger strength, until it is there.
    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null)
        {
            sp = go.AddComponent<SpringPanel>();
        }
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }

    private void Update()
    {
        Vector3 before = transform.localPosition;
        float step = 1f - (float)Math.Exp(-strength * Time.deltaTime);
        Vector3 after = before + (target - before) * step;
        Vector3 left = target - after;
        if (left.x * left.x + left.y * left.y + left.z * left.z < 0.01f)
        {
            after = target;
            enabled = false;
        }
        transform.localPosition = after;
    }
}
