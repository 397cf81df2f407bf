// Stand-in for NGUI's UITable: lays its children out in a table, `columns` to a row (0: one row),
// each cell as wide as its column's widest child and as high as its row's highest child (by the
// bounds of the widgets in the child), with `padding` around each child; rows go down (or up).
// Inactive children are skipped when hideInactive is set. It lays out at Start, on Reposition, and
// on the next Update after repositionNow, then calls onReposition.
// Children keep the hierarchy's order whatever `sorting` says (as Sorting.None does).
using System.Collections.Generic;
using UnityEngine;

public class UITable : UIWidgetContainer
{
    public delegate void OnReposition();

    public enum Direction { Down, Up }
    public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

    public int columns;
    public Direction direction = Direction.Down;
    public Sorting sorting = Sorting.None;
    public Vector2 padding = Vector2.zero;
    public bool hideInactive = true;
    public OnReposition onReposition;

    protected bool mReposition;

    public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

    // The game's NGUI readies the table here before its Start (finding the panel that keeps it in
    // view, which the game does not ask for); the stand-in needs nothing readied to lay out.
    public void ManuallyInit() { }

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

    public List<Transform> GetChildList()
    {
        var list = new List<Transform>();
        foreach (Transform t in transform)
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        return list;
    }

    public virtual void Reposition()
    {
        mReposition = false;
        List<Transform> list = GetChildList();
        int cols = columns > 0 ? columns : Mathf.Max(1, list.Count);
        var bounds = new Bounds[list.Count];
        var colWidth = new float[cols];
        var rowHeight = new float[(list.Count + cols - 1) / cols];
        for (int i = 0; i < list.Count; ++i)
        {
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(list[i]);
            Vector3 scale = list[i].localScale;
            b.SetMinMax(Vector3.Scale(b.min, scale), Vector3.Scale(b.max, scale));
            bounds[i] = b;
            colWidth[i % cols] = Mathf.Max(colWidth[i % cols], b.size.x);
            rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], b.size.y);
        }
        float y = 0f;
        for (int row = 0; row < rowHeight.Length; ++row)
        {
            float x = 0f;
            for (int col = 0; col < cols && row * cols + col < list.Count; ++col)
            {
                int i = row * cols + col;
                Vector3 p = list[i].localPosition;
                p.x = x + padding.x - bounds[i].min.x;
                p.y = direction == Direction.Down ? -(y + padding.y) - bounds[i].max.y : y + padding.y - bounds[i].min.y;
                list[i].localPosition = p;
                x += colWidth[col] + padding.x * 2f;
            }
            y += rowHeight[row] + padding.y * 2f;
        }
        if (onReposition != null) onReposition();
    }
}
