/*
 * Lets the player drag one slot's item onto another slot to swap them, or tap a slot. Start pairs
 * each child index i with a collider named ColliderObjNamePre+i and its draggable DragObjtName
 * child, and routes press and release on that collider to OnPressGo and OnReleaseGo with that
 * index. Update makes the pressed item follow the pointer once it has moved m_dragThresholds
 * pixels. Release then reports ReplaceAction(from, to) for the slot under the pointer, or
 * ClickAction(index) when no drag happened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 替换法贝列表
/// </summary>
public class ReplaceFashionList : MonoBehaviour
{
    public System.Action<int> ClickAction;      // 单击空的剔除

    public System.Action<int, int> ReplaceAction;   // 替换操作

    //碰撞体名字前缀
    public string ColliderObjNamePre = "EquipFashion";
    //被拖动物体的名字
    public string DragObjtName = "Equip";

    private const float m_dragThresholds = 40f; //拖拽的判定长度

    private List<GameObject> m_colliders;

    private List<Transform> m_dragList;

    private List<List<UIWidget>> m_widgets;

    private Transform m_curTrans;   //当前拖动的物体，仅在存在拖拽判定时不为null
    private List<UIWidget> m_curWidgets;

    //绘制ui时使用的相机和平面
    private Camera m_camera;
    private UnityEngine.Plane m_plane;

    private Vector3 m_lastPos;  //用于判定拖拽
    private bool m_isDrag;
    private float m_totalDrag;

    void Start()
    {
        m_colliders = new List<GameObject>();

        m_dragList = new List<Transform>();

        m_widgets = new List<List<UIWidget>>();

        // One collider per child is expected, named with suffixes 0 to childCount-1.
        for (int i = 0, imax = (transform.childCount); i < imax; ++i)
        {
            var coll = TGCommonFunc.GetGameObjectByName(gameObject, ColliderObjNamePre + i);
            // A copy of i is made for each iteration so each closure reports its own slot.
            var copyi = i;
            TGCommonFunc.AddBtnMsg(coll, (go) => { OnPressGo(copyi); }, UIButtonMsg.Trigger.OnPress);
            TGCommonFunc.AddBtnMsg(coll, (go) => { OnReleaseGo(copyi); }, UIButtonMsg.Trigger.OnRelease);

            Transform comp = TGCommonFunc.GetComponentByName<Transform>(coll, DragObjtName);
            //保存所有可拖动的物体
            m_dragList.Add(comp);
            m_colliders.Add(coll);

            // Widget lists are added only for slots that have a drag object.
            if (comp != null)
            {
                var widgets = comp.GetComponentsInChildren<UIWidget>(true);
                m_widgets.Add(widgets.ToList());
            }
        }

        //初始化鼠标及各种
        m_curTrans = null;//当前无拖动
        m_camera = EldaRaCore.GetIntance().GetUICameraGO().GetComponent<Camera>();
        // A plane at z = 0 with normal -Z; OnReleaseGo casts pointer rays onto it.
        m_plane = new UnityEngine.Plane(UnityEngine.Vector3.back, 0.0f);
    }

    void Update()
    {
        //物体被拖动
        if (m_curTrans!= null)
        {
            //拖拽判定
            if (m_totalDrag < m_dragThresholds)
            {
                // Pointer travel is summed until it reaches 40. Example: moves of 15, 15 and 12
                // pixels give 42, so from the next frame the item follows the pointer.
                m_totalDrag += (Input.mousePosition - m_lastPos).magnitude;
                m_lastPos = Input.mousePosition;
            }
            else
            {
                //已拖拽，则将物体放到鼠标所在的点
                UnityEngine.Vector3 p = m_camera.ScreenToWorldPoint(Input.mousePosition);
                m_curTrans.position = p;

                m_isDrag = true;
            }
        }
    }


    private void OnPressGo(int index)
    {
        //当没有拖拽的时候，可以拖动，否则取消按下
        if (m_dragList.Count > index && m_dragList[index] != null && m_dragList[index].gameObject.activeInHierarchy)
        {
            // A press is ignored if the slot's drag object is missing or inactive; its release
            // then falls through to ClickAction.
            m_curTrans = m_dragList[index];
            m_lastPos = Input.mousePosition;
            m_isDrag = false;
            m_totalDrag = 0.0f;
            if (m_widgets.Count> index&& m_widgets[index] != null)
            {
                m_curWidgets = m_widgets[index];

                for (int i = 0, imax = m_curWidgets.Count; i < imax; ++i)
                {
                    // Raising depth by 10 draws the dragged item above its neighbours; OnReleaseGo
                    // subtracts the same 10.
                    m_curWidgets[i].depth += 10;
                }
            }
        }
    }

    private void OnReleaseGo(int index)
    {
        if (m_curWidgets != null)
        {
            for (int i = 0, imax = m_curWidgets.Count; i < imax; ++i)
            {
                m_curWidgets[i].depth -= 10;
            }
        }

        // A release without a drag, including one after an ignored press, counts as a click.
        if (m_curTrans != null && m_isDrag)
        {
            //还原，重叠判定
            m_curTrans.localPosition = Vector3.zero;

            Vector3 p;
            // The pointer ray is projected onto the z = 0 plane, then Physics2D finds the collider
            // there. Only a different slot triggers ReplaceAction; dropping on the same slot or on
            // empty space just snaps the item back.
            UnityEngine.Ray r = m_camera.ScreenPointToRay(Input.mousePosition);
            float enter;
            if (m_plane.Raycast(r, out enter))
            {
                p = r.GetPoint(enter);
                var coll2d = Physics2D.OverlapPoint(p);
                if (coll2d != null)
                {
                    for (int i = 0; i < m_colliders.Count; i++)
                    {
                        if (m_colliders[i].transform == coll2d.transform)
                        {
                            if (index != i && ReplaceAction != null)
                            {
                                ReplaceAction(index, i);
                            }
                            break;
                        }
                    }
                }
            }
        }
        else
        {
            if (ClickAction != null)
            {
                ClickAction(index);
            }
        }

        // Clears the drag state so Update stops moving anything until the next press.
        m_curTrans = null;
        m_curWidgets = null;
    }
}
