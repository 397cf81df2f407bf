/*
 * Coordinates a drag-and-drop swap UI: each drag transform gets a ReplaceItem carrying its list
 * index, and each slot's Collider2D bounds are cached in Start. When an item is released after a
 * drag, ReplaceFinish converts the mouse position through the layer's camera, finds the slot under
 * it and reports the dragged number and slot index through onReplaceFinish. A release without a
 * drag is forwarded as a click through onItemClcik.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReplaceContainer : MonoBehaviour {

    [SerializeField]
    private List<Transform> DragList;
    [SerializeField]
    private List<Transform> SlotList;

    /// <summary>
    /// num1 is the dragged item's number; num2 is the slot index hit, or num1 again when no slot
    /// contains the pointer.
    /// </summary>
    public delegate void OnReplaceFinish(int num1, int num2);
    public OnReplaceFinish onReplaceFinish;

    public delegate void OnItemClick(int num);
    public OnItemClick onItemClcik;

    /// <summary>
    /// When true, removing an item renumbers the rest to match their list positions.
    /// </summary>
    public bool ResetNum = false;

    // To not rely on camera.main (which is slow), we set the camera manually
    private Camera m_camera;
    /// <summary>
    /// Parallel to SlotList: entry i is the world bounds of slot i as captured when it was added,
    /// so later slot movement is not reflected.
    /// </summary>
    private List<Bounds> m_boundList;

    void Awake()
    {
        // Camera that ReplaceFinish uses to turn the mouse position into world coordinates.
        m_camera = NGUITools.FindCameraForLayer(gameObject.layer);
        for(int i = 0; i < DragList.Count; i++)
        {
            ReplaceItem item = DragList[i].gameObject.AddComponent<ReplaceItem>();
            item.Init(i, this);
        }
    }

    void Start()
    {
        m_boundList = new List<Bounds>();
        for (int i = 0; i < SlotList.Count; i++)
        {
            // Every slot needs a Collider2D, otherwise GetComponent returns null and reading
            // bounds throws.
            m_boundList.Add(SlotList[i].gameObject.GetComponent<Collider2D>().bounds);
        }
    }

    public void AddDragItem(Transform trans)
    {
        DragList.Add(trans);
        ReplaceItem item = trans.gameObject.AddComponent<ReplaceItem>();
        // The new item's number is its index, the last one in the list.
        item.Init(DragList.Count-1,this);
    }

    public void RemoveDragItem(Transform trans)
    {
        DragList.Remove(trans);
        ReplaceItem item = trans.gameObject.GetComponent<ReplaceItem>();
        if (item != null)
            Destroy(item);
        // Without renumbering, numbers keep their old values: removing index 1 of three leaves the
        // former item 2 at index 1 still numbered 2, while ResetNum makes it 1.
        if (ResetNum)
        {
            for(int i = 0 ; i < DragList.Count ; i ++)
            {
                DragList[i].gameObject.GetComponent<ReplaceItem>().Num = i;
            }
        }
    }

    public void AddSlot(Transform trans)
    {
        SlotList.Add(trans);
        // Before Start runs there is no cache yet; Start builds it from SlotList.
        if (m_boundList != null)
            m_boundList.Add(trans.gameObject.GetComponent<Collider2D>().bounds);
    }

    public void RemoveSlot(Transform trans)
    {
        // Transforms not in the list are ignored.
        int index = SlotList.IndexOf(trans);
        if (index < 0)
            return;
        SlotList.RemoveAt(index);
        // Removes the cached entry at the slot's index, keeping both lists parallel.
        m_boundList.RemoveAt(index);
    }
    
    public void OnReplaceItemClick(int num)
    {
        if (onItemClcik != null)
            onItemClcik(num);
    }

    /// <summary>
    /// Tests the pointer against each slot's bounds with strict comparisons, so a point exactly on
    /// an edge misses; the first slot in list order that contains it wins. For a pointer at (1,1)
    /// and slot 0 spanning 0..2 on both axes, SlotNum becomes 0.
    /// </summary>
    public void ReplaceFinish(int dragNum)
    {
        Vector3 pos = m_camera.ScreenToWorldPoint(Input.mousePosition);
        int SlotNum = dragNum;
        for(int i = 0; i < SlotList.Count; i++)
        {
            if(m_boundList[i].max.x > pos.x )
            {
                if (m_boundList[i].min.x < pos.x)
                {
                    if (m_boundList[i].max.y > pos.y)
                    {
                        if (m_boundList[i].min.y < pos.y)
                        {
                            SlotNum = i;
                            break;
                        }
                    }
                }
            }
        }
        if (onReplaceFinish != null)
            onReplaceFinish(dragNum, SlotNum);
    }

}
