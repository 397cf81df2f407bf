// Stand-in for NGUI's UIPanel: a layer of widgets with depth, alpha and, when baseClipRegion has a
// size, a clip rectangle (centre x, y and size z, w in the panel's space, moved by clipOffset).
// Nothing is drawn.
using UnityEngine;

public class UIPanel : UIRect
{
    [SerializeField] float mAlpha = 1f;
    [SerializeField] int mDepth;
    [SerializeField] Vector4 mClipRange;
    [SerializeField] Vector2 mClipOffset;

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
    public int depth { get { return mDepth; } set { mDepth = value; } }
    public Vector4 baseClipRegion { get { return mClipRange; } set { mClipRange = value; } }
    public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }

    internal bool clips { get { return mClipRange.z > 0f && mClipRange.w > 0f; } }

    // The clip rectangle with the offset applied; without clipping, the screen in UI units.
    public Vector4 finalClipRegion
    {
        get
        {
            Vector2 size = clips ? new Vector2(mClipRange.z, mClipRange.w) : ScreenSize();
            return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, size.x, size.y);
        }
    }

    public float width { get { return finalClipRegion.z; } }
    public float height { get { return finalClipRegion.w; } }

    public override Vector3[] worldCorners
    {
        get
        {
            Vector4 c = finalClipRegion;
            return NGUIMath.WorldCorners(transform, new Vector4(c.x - c.z * 0.5f, c.y - c.w * 0.5f, c.x + c.z * 0.5f, c.y + c.w * 0.5f));
        }
    }

    // Sets the clip rectangle: centre (x, y), size (width, height).
    public void SetRect(float x, float y, float width, float height) { mClipRange = new Vector4(x, y, width, height); }

    Vector2 ScreenSize()
    {
        UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
        float adjust = root != null ? root.pixelSizeAdjustment : 1f;
        return new Vector2(Screen.width * adjust, Screen.height * adjust);
    }

    // True when part of the widget lies inside the clip rectangle (always without clipping).
    internal bool IsVisible(UIWidget w)
    {
        if (!clips) return true;
        Vector4 clip = finalClipRegion;
        float xMin = float.MaxValue, yMin = float.MaxValue, xMax = float.MinValue, yMax = float.MinValue;
        foreach (Vector3 corner in w.worldCorners)
        {
            Vector3 p = transform.InverseTransformPoint(corner);
            xMin = Mathf.Min(xMin, p.x); xMax = Mathf.Max(xMax, p.x);
            yMin = Mathf.Min(yMin, p.y); yMax = Mathf.Max(yMax, p.y);
        }
        return xMax > clip.x - clip.z * 0.5f && xMin < clip.x + clip.z * 0.5f
            && yMax > clip.y - clip.w * 0.5f && yMin < clip.y + clip.w * 0.5f;
    }
}
