// Stand-in for NGUI's UIWidget: a rectangle of the UI with colour, alpha, size, pivot and depth (nothing is drawn).
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public delegate void OnDimensionsChanged();

    // Called when the width or height changes.
    public OnDimensionsChanged onChange;

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth;

    public virtual Color color { get { return mColor; } set { mColor = value; } }

    public override float alpha
    {
        get { return mColor.a; }
        set { Color c = mColor; c.a = value; color = c; }
    }

    public Pivot pivot { get { return mPivot; } set { mPivot = value; } }
    public int depth { get { return mDepth; } set { mDepth = value; } }
    public int width { get { return mWidth; } set { SetDimensions(value, mHeight); } }
    public int height { get { return mHeight; } set { SetDimensions(mWidth, value); } }
    public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

    // The panel that holds the widget: the nearest one above it.
    public UIPanel panel { get { return NGUITools.FindInParents<UIPanel>(gameObject); } }

    // Shown: enabled, active, not transparent and inside its panel's clip region.
    public bool isVisible
    {
        get
        {
            if (!enabled || !gameObject.activeInHierarchy || finalAlpha < 0.001f) return false;
            UIPanel p = panel;
            return p == null || p.IsVisible(this);
        }
    }

    // Sizes are whole pixels, at least 2, as NGUI keeps them.
    protected void SetDimensions(int w, int h)
    {
        w = Mathf.Max(2, w);
        h = Mathf.Max(2, h);
        if (w == mWidth && h == mHeight) return;
        mWidth = w;
        mHeight = h;
        OnResize();
        if (onChange != null) onChange();
    }

    protected virtual void OnResize() { }

    // The rectangle in the widget's own space: (left, bottom, right, top), placed by the pivot.
    internal Vector4 LocalRect()
    {
        Vector2 po = NGUIMath.GetPivotOffset(mPivot);
        float x0 = -po.x * mWidth, y0 = -po.y * mHeight;
        return new Vector4(x0, y0, x0 + mWidth, y0 + mHeight);
    }

    public override Vector3[] worldCorners { get { return NGUIMath.WorldCorners(transform, LocalRect()); } }

    // Fits the object's box collider, if it has one, to the widget's rectangle.
    public void ResizeCollider()
    {
        BoxCollider box = NGUITools.Get<BoxCollider>(gameObject);
        if (box == null) return;
        Vector4 r = LocalRect();
        box.center = new Vector3((r.x + r.z) * 0.5f, (r.y + r.w) * 0.5f, box.center.z);
        box.size = new Vector3(r.z - r.x, r.w - r.y, box.size.z);
    }

    // Snaps the widget to whole pixels.
    public virtual void MakePixelPerfect()
    {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
    }

    // NGUI rebuilds the widget's geometry here; nothing is drawn, so nothing is cached to refresh.
    public void Invalidate(bool includeChildren) { }
}
