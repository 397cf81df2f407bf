// Stand-in for NGUI's NGUIMath: the geometry helpers the widgets and the game use.
using UnityEngine;

public static class NGUIMath
{
    // Where the pivot sits in a rectangle: x 0 left .. 1 right, y 0 bottom .. 1 top.
    public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
    {
        int i = (int)pv;
        return new Vector2((i % 3) * 0.5f, 1f - (i / 3) * 0.5f);
    }

    // The corners of a rectangle (left, bottom, right, top) in t's space, in world space:
    // bottom-left, top-left, top-right, bottom-right.
    internal static Vector3[] WorldCorners(Transform t, Vector4 r)
    {
        return new[] {
            t.TransformPoint(new Vector3(r.x, r.y, 0f)), t.TransformPoint(new Vector3(r.x, r.w, 0f)),
            t.TransformPoint(new Vector3(r.z, r.w, 0f)), t.TransformPoint(new Vector3(r.z, r.y, 0f)) };
    }

    public static Bounds CalculateRelativeWidgetBounds(Transform trans) { return CalculateRelativeWidgetBounds(trans, trans); }

    // The bounds of the enabled widgets in content's active hierarchy, in relativeTo's space; empty
    // bounds at the origin when there are none.
    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
    {
        bool any = false;
        Vector3 min = Vector3.zero, max = Vector3.zero;
        if (content != null && relativeTo != null)
            foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>())
            {
                if (!w.enabled) continue;
                foreach (Vector3 corner in w.worldCorners)
                {
                    Vector3 p = relativeTo.InverseTransformPoint(corner);
                    min = any ? Vector3.Min(min, p) : p;
                    max = any ? Vector3.Max(max, p) : p;
                    any = true;
                }
            }
        var b = new Bounds(min, Vector3.zero);
        b.Encapsulate(max);
        return b;
    }
}
