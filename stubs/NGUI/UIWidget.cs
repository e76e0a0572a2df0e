// Stand-in for NGUI's widgets: UIRect (alpha and the four anchors, kept as plain values), UIWidget
// (color, width, height), UIBasicSprite (fill amount), UISprite (atlas and sprite name), UILabel (text,
// alignment, font) and UITexture (material), with UIAtlas, the asset a sprite draws from. Nothing is
// drawn: each widget keeps what the scripts set, in serialized fields so that a copy keeps it too.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    // Where one edge of a rectangle is held: a fraction of the target's size plus a number of pixels.
    // A value, so that a copied widget's anchors are its own.
    public struct AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;

        public AnchorPoint(float relative)
        {
            target = null;
            this.relative = relative;
            absolute = 0;
        }
    }

    public AnchorPoint leftAnchor;
    public AnchorPoint rightAnchor;
    public AnchorPoint bottomAnchor;
    public AnchorPoint topAnchor;

    public abstract float alpha { get; set; }

    // NGUI recomputes what it draws; here there is nothing to recompute.
    public virtual void Invalidate(bool includeChildren)
    {
    }
}

public class UIWidget : UIRect
{
    [SerializeField]
    protected Color mColor = Color.white;
    [SerializeField]
    protected int mWidth = 100;
    [SerializeField]
    protected int mHeight = 100;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = value; }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = value; }
    }

    // Holds the widget's four edges to the target's edges.
    public void SetAnchor(GameObject go)
    {
        Transform target = go != null ? go.transform : null;
        leftAnchor = Anchor(target, 0f);
        rightAnchor = Anchor(target, 1f);
        bottomAnchor = Anchor(target, 0f);
        topAnchor = Anchor(target, 1f);
    }

    // NGUI redraws the widget; here there is nothing to redraw.
    public virtual void MarkAsChanged()
    {
    }

    private static AnchorPoint Anchor(Transform target, float relative)
    {
        var point = new AnchorPoint(relative);
        point.target = target;
        return point;
    }
}

public abstract class UIBasicSprite : UIWidget
{
    [SerializeField]
    protected float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}

public class UISprite : UIBasicSprite
{
    [SerializeField]
    private UIAtlas mAtlas;
    [SerializeField]
    private string mSpriteName = "";

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value ?? ""; }
    }
}

public class UITexture : UIBasicSprite
{
    [SerializeField]
    private Material mMaterial;

    public Material material
    {
        get { return mMaterial; }
        set { mMaterial = value; }
    }
}

public class UILabel : UIWidget
{
    [SerializeField]
    private string mText = "";
    [SerializeField]
    private NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;
    [SerializeField]
    private Font mTrueTypeFont;

    // Never null: a label set to null shows nothing.
    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    public NGUIText.Alignment alignment
    {
        get { return mAlignment; }
        set { mAlignment = value; }
    }

    public Font trueTypeFont
    {
        get { return mTrueTypeFont; }
        set { mTrueTypeFont = value; }
    }
}

// An atlas of sprites: art, so a blank placeholder here (Resources makes one per path).
public class UIAtlas : UnityEngine.Object
{
    public UIAtlas()
    {
    }
}
