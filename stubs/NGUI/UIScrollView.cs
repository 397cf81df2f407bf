// Stand-in for NGUI's UIScrollView: moves its content (the widgets under it) inside the clip
// rectangle of its panel. Moving the content by d moves the object by d and the panel's clipOffset
// by -d, so the visible region stays where it is. The content's bounds are measured on every read.
// A drag (Press, Drag from UICamera.currentTouch.delta in UI units, release) moves it along the
// allowed axes; on release it is pulled back within the clip region (restrictWithinPanel) and
// onOverBoundary reports the edge it was pulled past. A content smaller than the view rests where
// contentPivot puts it. Moves are immediate (NGUI springs them over frames).
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

    // The edge that a drag pulled the content past (this game's addition to NGUI): Up when the
    // space above the content's top came into view, Down below its bottom, Left, Right likewise.
    public enum OverBoundary { Up, Down, Left, Right }

    public delegate void OnDragNotification();
    public delegate void OnOverBoundaryNotification(OverBoundary side);

    // Scroll(delta) moves the content delta x scrollWheelFactor x WheelStep units.
    public const float WheelStep = 100f;

    public Movement movement = Movement.Horizontal;
    public Vector2 customMovement = new Vector2(1f, 0f);
    public bool restrictWithinPanel = true;
    public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
    public float scrollWheelFactor = 0.25f;
    public OnDragNotification onDragStarted;
    public OnDragNotification onDragFinished;
    public OnOverBoundaryNotification onOverBoundary;

    bool mPressed, mDragStarted;

    public UIPanel panel { get { return NGUITools.Get<UIPanel>(gameObject); } }

    public Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); } }

    internal bool canMoveHorizontally
    {
        get { return movement == Movement.Horizontal || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.x != 0f); }
    }

    internal bool canMoveVertically
    {
        get { return movement == Movement.Vertical || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.y != 0f); }
    }

    // Bounds are not cached here, so there is nothing to forget.
    public void InvalidateBounds() { }

    // The clip rectangle in the scroll view's space: (left, bottom, right, top).
    Vector4 ClipRect()
    {
        UIPanel p = panel;
        Vector4 c = p != null ? p.finalClipRegion : Vector4.zero;
        return new Vector4(c.x - c.z * 0.5f, c.y - c.w * 0.5f, c.x + c.z * 0.5f, c.y + c.w * 0.5f);
    }

    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        UIPanel p = panel;
        if (p != null) p.clipOffset = new Vector2(p.clipOffset.x - relative.x, p.clipOffset.y - relative.y);
    }

    // Puts the view at x (0 left .. 1 right) and y (0 top .. 1 bottom) of the content, on the axes it moves along.
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        Bounds b = bounds;
        Vector4 clip = ClipRect();
        float halfW = (clip.z - clip.x) * 0.5f, halfH = (clip.w - clip.y) * 0.5f;
        float cx = Mathf.Lerp(b.min.x + halfW, b.max.x - halfW, x);
        float cy = Mathf.Lerp(b.max.y - halfH, b.min.y + halfH, y);
        MoveRelative(new Vector3(canMoveHorizontally ? clip.x + halfW - cx : 0f, canMoveVertically ? clip.y + halfH - cy : 0f, 0f));
    }

    // Back to the start of the content, as contentPivot says (top left by default).
    public void ResetPosition()
    {
        Vector2 po = NGUIMath.GetPivotOffset(contentPivot);
        SetDragAmount(po.x, 1f - po.y, false);
    }

    public bool RestrictWithinBounds(bool instant) { return RestrictWithinBounds(instant, true, true); }

    // Moves the content back within the clip rectangle; true when it had to move.
    public bool RestrictWithinBounds(bool instant, bool horizontal, bool vertical)
    {
        Vector3 offset = ConstrainOffset(horizontal, vertical);
        if (offset.sqrMagnitude <= 0.1f) return false;
        MoveRelative(offset);
        return true;
    }

    // What moves the content within the clip rectangle: a larger content must cover it, a smaller
    // one must lie inside it where contentPivot puts it.
    Vector3 ConstrainOffset(bool horizontal, bool vertical)
    {
        Bounds b = bounds;
        Vector4 clip = ClipRect();
        Vector2 po = NGUIMath.GetPivotOffset(contentPivot);
        float x = Constrain(b.min.x, b.max.x, clip.x, clip.z, po.x);
        float y = Constrain(b.min.y, b.max.y, clip.y, clip.w, po.y);
        return new Vector3(horizontal && canMoveHorizontally ? x : 0f, vertical && canMoveVertically ? y : 0f, 0f);
    }

    static float Constrain(float min, float max, float areaMin, float areaMax, float pivot)
    {
        if (max - min <= areaMax - areaMin) return Mathf.Lerp(areaMin - min, areaMax - max, pivot);
        if (min > areaMin) return areaMin - min;
        if (max < areaMax) return areaMax - max;
        return 0f;
    }

    // Moves the content to show its end (bottom, or right end when it scrolls sideways); a content
    // smaller than the view stays at its start. The move is immediate either way.
    public void ShowLastOne(bool instant = false)
    {
        SetDragAmount(1f, 1f, false);
        RestrictWithinBounds(true);
    }

    // Moves the content so that the index-th item starts at the view's top (left when it scrolls
    // sideways), as far as the content reaches. The items are the children of the grid or table
    // under the scroll view, else the scroll view's own active children.
    public void ShowSpecialOne(int index)
    {
        System.Collections.Generic.List<Transform> items;
        UIGrid grid = GetComponentInChildren<UIGrid>();
        UITable table = grid == null ? GetComponentInChildren<UITable>() : null;
        if (grid != null) items = grid.GetChildList();
        else if (table != null) items = table.GetChildList();
        else
        {
            items = new System.Collections.Generic.List<Transform>();
            foreach (Transform t in transform) if (t.gameObject.activeSelf) items.Add(t);
        }
        if (index < 0 || index >= items.Count) return;
        ShowSpecialOne(items[index].gameObject);
    }

    // The same for an item given as itself (any object under the scroll view).
    public void ShowSpecialOne(GameObject item)
    {
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform, item.transform);
        if (b.size == Vector3.zero) b.center = transform.InverseTransformPoint(item.transform.position);
        Vector4 clip = ClipRect();
        MoveRelative(new Vector3(canMoveHorizontally ? clip.x - b.min.x : 0f, canMoveVertically ? clip.w - b.max.y : 0f, 0f));
        RestrictWithinBounds(true);
    }

    // A wheel (or arrow) scroll: positive delta shows what comes later (right or down).
    public void Scroll(float delta)
    {
        if (!enabled || !gameObject.activeInHierarchy) return;
        float step = delta * scrollWheelFactor * WheelStep;
        MoveRelative(canMoveVertically ? new Vector3(0f, step, 0f) : new Vector3(-step, 0f, 0f));
        if (restrictWithinPanel) RestrictWithinBounds(true);
    }

    public void Press(bool pressed)
    {
        if (!enabled || !gameObject.activeInHierarchy) return;
        if (pressed)
        {
            mPressed = true;
            mDragStarted = false;
            return;
        }
        if (!mPressed) return;
        mPressed = false;
        if (!mDragStarted) return;
        mDragStarted = false;
        Vector3 offset = ConstrainOffset(true, true);
        if (restrictWithinPanel) RestrictWithinBounds(true);
        if (onOverBoundary != null && offset.sqrMagnitude > 0.1f)
        {
            if (Mathf.Abs(offset.y) >= Mathf.Abs(offset.x)) onOverBoundary(offset.y > 0f ? OverBoundary.Up : OverBoundary.Down);
            else onOverBoundary(offset.x < 0f ? OverBoundary.Left : OverBoundary.Right);
        }
        if (onDragFinished != null) onDragFinished();
    }

    public void Drag()
    {
        if (!mPressed || !enabled || !gameObject.activeInHierarchy || UICamera.currentTouch == null) return;
        if (!mDragStarted)
        {
            mDragStarted = true;
            if (onDragStarted != null) onDragStarted();
        }
        Vector2 d = UICamera.currentTouch.delta;
        MoveRelative(new Vector3(canMoveHorizontally ? d.x : 0f, canMoveVertically ? d.y : 0f, 0f));
    }
}
