// Stand-in for NGUI's UIGrid: lays its children out in cells of cellWidth x cellHeight, maxPerLine
// to a line (0: one line), rows going down and columns going right from the grid's origin, shifted
// so that the pivot of the whole block sits at the origin. Inactive children are skipped when
// hideInactive is set; the order is the hierarchy's unless sorting says otherwise. It lays out at
// Start, on Reposition, and on the next Update after repositionNow, then calls onReposition.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
    public delegate void OnReposition();

    public enum Arrangement { Horizontal, Vertical, CellSnap }
    public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;
    public OnReposition onReposition;
    public Comparison<Transform> onCustomSort;

    protected bool mReposition;

    public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

    protected void Start()
    {
        Reposition();
        enabled = false;
    }

    protected void Update()
    {
        if (mReposition) Reposition();
        enabled = false;
    }

    // The children that the grid lays out, in layout order.
    public List<Transform> GetChildList()
    {
        var list = new List<Transform>();
        foreach (Transform t in transform)
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        Comparison<Transform> order = null;
        switch (sorting)
        {
            case Sorting.Alphabetic: order = (a, b) => string.CompareOrdinal(a.name, b.name); break;
            case Sorting.Horizontal: order = (a, b) => a.localPosition.x.CompareTo(b.localPosition.x); break;
            case Sorting.Vertical: order = (a, b) => b.localPosition.y.CompareTo(a.localPosition.y); break;
            case Sorting.Custom: order = onCustomSort; break;
        }
        return order == null ? list : list.OrderBy(t => t, Comparer<Transform>.Create(order)).ToList();
    }

    // Puts the object under the grid and lays the grid out again.
    public void AddChild(Transform trans)
    {
        if (trans == null) return;
        trans.SetParent(transform, false);
        Reposition();
    }

    // Lays the other children out as if the object had gone (it stays under the grid).
    public bool RemoveChild(Transform t)
    {
        List<Transform> list = GetChildList();
        if (!list.Remove(t)) return false;
        ResetPosition(list);
        return true;
    }

    public virtual void Reposition()
    {
        mReposition = false;
        ResetPosition(GetChildList());
        if (onReposition != null) onReposition();
    }

    void ResetPosition(List<Transform> list)
    {
        if (arrangement == Arrangement.CellSnap)
        {
            foreach (Transform t in list)
            {
                Vector3 p = t.localPosition;
                if (cellWidth > 0f) p.x = Mathf.Round(p.x / cellWidth) * cellWidth;
                if (cellHeight > 0f) p.y = Mathf.Round(p.y / cellHeight) * cellHeight;
                t.localPosition = p;
            }
            return;
        }
        int perLine = maxPerLine > 0 ? maxPerLine : int.MaxValue;
        int lastCol = 0, lastRow = 0;
        var cells = new Vector2[list.Count];
        for (int i = 0; i < list.Count; ++i)
        {
            int along = i % perLine, across = i / perLine;
            int col = arrangement == Arrangement.Horizontal ? along : across;
            int row = arrangement == Arrangement.Horizontal ? across : along;
            cells[i] = new Vector2(col, row);
            lastCol = Mathf.Max(lastCol, col);
            lastRow = Mathf.Max(lastRow, row);
        }
        Vector2 po = NGUIMath.GetPivotOffset(pivot);
        float shiftX = po.x * lastCol * cellWidth;
        float shiftY = (po.y - 1f) * lastRow * cellHeight;
        for (int i = 0; i < list.Count; ++i)
        {
            Vector3 p = list[i].localPosition;
            p.x = cells[i].x * cellWidth - shiftX;
            p.y = 0f - cells[i].y * cellHeight - shiftY;
            list[i].localPosition = p;
        }
    }
}
