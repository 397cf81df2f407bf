/*
 * Keeps a row of background items tiling endlessly along one axis as the camera moves. Each frame
 * the camera's movement along m_loopDirect is accumulated, and for every m_itemTotalOffset / count
 * units travelled, the item at the trailing end jumps by m_itemTotalOffset to the leading end.
 * m_cursorFirst and m_cursorLast track which list entries sit at each end, and they rotate
 * together through the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneLoopBg : MonoBehaviour 
{
    //观察摄像机
    public Camera m_camera;

    //item列表 按照index 0->size-1排序
    public List<GameObject> m_loopItemList;

    //item总宽度 毫无疑问你需要给定循环时候相邻Item间的偏差值
    public float m_itemTotalOffset;

    //循环方向
    public ELoopAxis m_loopDirect;

    //摄像机的上次坐标
    private Vector3 m_lastCameraPos;

    //摄像机多移动的距离
    private float m_cameraHasMove;

    private int m_cursorFirst;

    private int m_cursorLast;

    /// <summary>
    /// Camera travel that triggers one item jump, i.e. total offset divided by item count.
    /// </summary>
    private float m_needMoveItemOffset;

    void Awake()
    {
        if (m_camera != null)
        {
            m_lastCameraPos = m_camera.transform.position;
        }

        if (m_loopItemList.Count > 0)
        {
            m_cursorFirst = 0;

            m_cursorLast = m_loopItemList.Count - 1;

            // Example: a total offset of 30 with 3 items gives a step of 10.
            m_needMoveItemOffset = m_itemTotalOffset / m_loopItemList.Count;
        }
    }

    void Update()
    {
        if (m_camera != null && m_loopItemList != null && m_loopItemList.Count > 0)
        {
            //移动摄像机本次距离
            Vector3 dis = m_camera.transform.position - m_lastCameraPos;
            //item需要移动的偏移
            Vector3 moveOffset = Vector3.zero;
            int times = 0;
            switch (m_loopDirect)
            {
                case ELoopAxis.x:
                    m_cameraHasMove += dis.x;
                    // The jump direction follows the sign of the accumulated movement, so backward
                    // travel sends items the other way.
                    moveOffset.x = m_cameraHasMove > 0 ? m_itemTotalOffset : -m_itemTotalOffset;
                    break;
                case ELoopAxis.y:
                    m_cameraHasMove += dis.y;
                    moveOffset.y = m_cameraHasMove > 0 ? m_itemTotalOffset : -m_itemTotalOffset;
                    break;
                case ELoopAxis.z:
                    m_cameraHasMove += dis.z;
                    moveOffset.z = m_cameraHasMove > 0 ? m_itemTotalOffset : -m_itemTotalOffset;
                    break;
            }

            // Example with step 10: an accumulated 25 gives times = 2, so two items are moved by
            // +30 and 5 is carried over to the next frame.
            if (Mathf.Abs(m_cameraHasMove) >= m_needMoveItemOffset)
            {
                times = (int)(Mathf.Abs(m_cameraHasMove) / m_needMoveItemOffset);
                MoveItem(m_cameraHasMove > 0, moveOffset, times);
                // Only whole steps are removed, keeping the remainder so slow movement still adds
                // up over frames.
                m_cameraHasMove -= m_cameraHasMove > 0 ? times * m_needMoveItemOffset : -times * m_needMoveItemOffset;
            }

            m_lastCameraPos = m_camera.transform.position;
        }
    }

    /// <summary>
    /// Moving forward relocates the first item and advances both cursors with wrap-around; moving
    /// backward relocates the last item and steps both cursors back, wrapping from -1 to Count - 1.
    /// </summary>
    private void MoveItem(bool positive, Vector3 moveOffset, int times)
    {
        for (int i = 0; i < times; ++i)
        {
            int index = positive ? m_cursorFirst : m_cursorLast;
            m_loopItemList[index].transform.position += moveOffset;

            if (positive)
            {
                ++m_cursorFirst;
                if (m_cursorFirst == m_loopItemList.Count)
                {
                    m_cursorFirst = 0;
                }

                ++m_cursorLast;
                if (m_cursorLast == m_loopItemList.Count)
                {
                    m_cursorLast = 0;
                }
            }
            else
            {
                --m_cursorLast;
                if (m_cursorLast == -1)
                {
                    m_cursorLast = m_loopItemList.Count - 1;
                }

                --m_cursorFirst;
                if (m_cursorFirst == -1)
                {
                    m_cursorFirst = m_loopItemList.Count - 1;
                }
            }
        }
    }
}
