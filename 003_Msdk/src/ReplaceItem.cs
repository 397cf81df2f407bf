/*
 * Gives one UI element drag and click behaviour for a ReplaceContainer. Init records the item's
 * number, the container, the UIRoot and the starting depth of every widget under it. The first
 * drag event saves the position and raises all those depths, further drag events move the item,
 * and releasing after a drag restores position and depths before asking the container to resolve
 * the drop. A release with no drag in between is reported as a click.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReplaceItem : MonoBehaviour {

    private ReplaceContainer m_container;
    private UIRoot m_root;
    /// <summary>
    /// True from the first drag event until release; it is what separates a drag from a click.
    /// </summary>
    private bool m_isDown;
    /// <summary>
    /// Local position before the drag, restored on release so the item snaps back.
    /// </summary>
    private Vector3 m_position;
    private int m_num;
    /// <summary>
    /// Write-only; the container uses it to renumber items after a removal.
    /// </summary>
    public int Num
    {
        set
        {
            m_num = value;
        }
    }

    // Save widgets and their depth in order for the depth changing magic work
    private class WidgetData
    {
        public UIWidget widget;
        public int depth;
    }

    // List of widgets affected by the drag operation
    private List<WidgetData> m_allWidgets;

    public void Init(int num, ReplaceContainer container)
    {
        m_num = num;
        m_container = container;
        m_root = NGUITools.FindInParents<UIRoot>(gameObject);

        m_allWidgets = new List<WidgetData>();

        // Collected once here, so widgets added to the item later are not raised or restored.
        UIWidget[] widgetList = transform.GetComponentsInChildren<UIWidget>();

        if(widgetList != null)
        {
            for (int i = 0; i < widgetList.Length; i ++)
            {
                WidgetData wd = new WidgetData();
                wd.widget = widgetList[i];
                wd.depth = widgetList[i].depth;
                m_allWidgets.Add(wd);
            }
        }
    }

    /// <summary>
    /// Only the release matters; the press itself does nothing.
    /// </summary>
    void OnPress (bool pressed)
    {
        if(!pressed){
            if (m_isDown)
            {
                // Restoring the position first does not change the drop result, since
                // ReplaceFinish tests the mouse position rather than the item.
                transform.localPosition = m_position;
                for (int i = 0; i < m_allWidgets.Count; i++)
                    m_allWidgets[i].widget.depth = m_allWidgets[i].depth;

                m_container.ReplaceFinish(m_num);

                m_isDown = false;
            }
            else
            {
                m_container.OnReplaceItemClick(m_num);
            }
        }
    }

    void OnDrag (Vector2 delta)
    {
        // A disabled component ignores drags, so a release after one counts as a click.
        if (enabled)
        {
            if (!m_isDown)
            {
                m_isDown = true;

                m_position = transform.localPosition;
 
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);

                for (int i = 0; i < m_allWidgets.Count; i++)
                {
                    // Raises each depth by 10 so the dragged item draws above its neighbours, e.g.
                    // 3 becomes 13 until release.
                    m_allWidgets[i].widget.depth = m_allWidgets[i].depth + 10;
                }
            }
            if(m_root == null)
            {
                m_root = NGUITools.FindInParents<UIRoot>(gameObject);
            }
            // Scales the screen-pixel delta into UI units: a delta of (10,0) with
            // pixelSizeAdjustment 2 moves the item 20 units along x.
            transform.localPosition += (Vector3)delta * m_root.pixelSizeAdjustment;
        }
    }
}
