/*
 * Lets the player swap or tap entries in a row of hero cards by drag and drop. For each child
 * index i, Start hooks press and release on "HeroInfo_i/ActivedHeroInfo", records the card head
 * that moves, and collects the widgets whose depth is raised during a drag. A press picks the
 * card, Update moves it with the pointer once it has travelled far enough, and a release either
 * reports a swap through ReplaceAction or a tap through ClickAction. Callers set both delegates,
 * and the indices passed to them are the child indices used in Start.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ReplaceKnockoutEmbattleList : MonoBehaviour
{
    /// <summary>
    /// Screen pixels the pointer must travel before a press becomes a drag. Moves of 15, 15 and 15
    /// total 45, which reaches 40, so the card starts following on the next frame.
    /// </summary>
    private const float m_dragThresholds = 40.0f;

    /// <summary>
    /// m_colliders, m_dragList and m_widgets are parallel lists indexed by card.
    /// </summary>
    private List<GameObject> m_colliders;
    private List<Transform> m_dragList;
    private List<List<UIWidget>> m_widgets;

    private Transform m_curTrans;
    private List<UIWidget> m_curWidgets;

    private Camera m_camera;
    private Plane m_plane;
    private Vector3 m_lastPos;

    private bool m_isDrag;
    private float m_totalDrag;

    public Action<int> ClickAction;
    public Action<int, int> ReplaceAction;

    void Start()
    {
        m_colliders = new List<GameObject>();
        m_dragList = new List<Transform>();
        m_widgets = new List<List<UIWidget>>();

        // 初始化拖动信息
        for(int i = 0; i < transform.childCount; ++i)
        {
            GameObject heroInfo = TGCommonFunc.GetGameObjectByName(gameObject, "HeroInfo_" + i);
            GameObject test = TGCommonFunc.GetGameObjectByName(heroInfo, "ActivedHeroInfo");
            // A fresh copy per pass, so each lambda captures its own index rather than the shared
            // loop variable.
            int index = i;
            TGCommonFunc.AddBtnMsg(test, (GameObject obj) => { OnPressGo(index); }, UIButtonMsg.Trigger.OnPress, AudioType.BTN_COMMON);
            TGCommonFunc.AddBtnMsg(test, (GameObject obj) => { OnReleaseGo(index); }, UIButtonMsg.Trigger.OnRelease, AudioType.BTN_COMMON);

            Transform drag = TGCommonFunc.GetComponentByName<Transform>(test, "NormalCardHead");
            m_dragList.Add(drag);
            m_colliders.Add(test);

            // Gathers the UIWidget on every direct child of the card head, plus the widgets on the
            // children of "StarInfo" and "Label_Level".
            List<UIWidget> widgets = new List<UIWidget>();
            if(drag != null)
            {
                for(int j = 0; j < drag.childCount; ++j)
                {
                    Transform child = drag.GetChild(j);
                    if(child.gameObject.name == "StarInfo")
                    {
                        for(int k = 0; k < child.childCount; ++k)
                        {
                            Transform star = child.GetChild(k);
                            widgets.Add(star.gameObject.GetComponent<UIWidget>());
                        }
                    }
                    if(child.gameObject.name == "Label_Level")
                    {
                        for(int k = 0; k < child.childCount; ++k)
                        {
                            Transform label = child.GetChild(k);
                            widgets.Add(label.gameObject.GetComponent<UIWidget>());
                        }
                    }
                    widgets.Add(child.gameObject.GetComponent<UIWidget>());
                }
            }
            m_widgets.Add(widgets);
        }
        
        m_curTrans = null;
        m_camera = EldaRaCore.GetIntance().GetUICameraGO().GetComponent<Camera>();
        // A plane through the origin facing -Z, used on release to turn the pointer position into
        // a world point.
        m_plane = new Plane(Vector3.back, 0.0f);
    }
    
    // Update is called once per frame
    void Update ()
    {
        if(m_curTrans != null)
        {           
            // Until the threshold is reached, only the pointer travel is added up and the card
            // stays put.
            if(m_totalDrag < m_dragThresholds)
            {              
                m_totalDrag += (Input.mousePosition - m_lastPos).magnitude;
                m_lastPos = Input.mousePosition;
            }
            else
            {
                // Past the threshold, the card follows the pointer every frame and the press
                // counts as a drag.
                Vector3 worldPosition = m_camera.ScreenToWorldPoint(Input.mousePosition);
                m_curTrans.position = worldPosition;
                m_isDrag = true;
            }
        }
    }

    /// <summary>
    /// Out-of-range indices and inactive cards are ignored. Depth is raised by 40 so the dragged
    /// card draws above its neighbours, and OnReleaseGo lowers it by the same amount.
    /// </summary>
    private void OnPressGo(int index)
    {
        if(m_dragList.Count > index)
        {
            // 点击或者开始拖拽事件，拿取当前拖拽队列的节点，记录鼠标当前位置并且提高层级
            if(m_dragList[index].gameObject.activeInHierarchy)
            {
                m_curTrans = m_dragList[index];
                m_lastPos = Input.mousePosition;
                m_isDrag = false;
                m_totalDrag = 0.0f;
                if(m_widgets.Count > index && m_widgets[index] != null)
                {
                    m_curWidgets = m_widgets[index];
                    for(int i = 0, count = m_curWidgets.Count; i < count; ++i)
                    {
                        m_curWidgets[i].depth += 40;
                    }
                }
            }
        }
    }

    private void OnReleaseGo(int index)
    {
        //判定层级关系
        if(m_curWidgets != null)
        {
            for(int i = 0, count = m_curWidgets.Count; i < count; ++i)
            {
                m_curWidgets[i].depth -= 40;
            }
        }

        // A drag snaps the card back to its slot and then looks for a registered card under the
        // drop point. Dragging card 0 onto card 2 calls ReplaceAction(0, 2). Dropping on the
        // card's own slot or on empty space does nothing.
        if(m_curTrans != null && m_isDrag)
        {
            // 判定最终位置是否可用
            m_curTrans.localPosition = Vector3.zero;

            // 拖拽结束
            Ray ray = m_camera.ScreenPointToRay(Input.mousePosition);
            float distance;
            if (m_plane.Raycast(ray, out distance))
            {
                Vector3 worldPosition = ray.GetPoint(distance);
                Collider2D coll2D = Physics2D.OverlapPoint(worldPosition);
                if (coll2D != null)
                {
                    for (int i = 0; i < m_colliders.Count; i++)
                    {
                        if (m_colliders[i].transform == coll2D.transform)
                        {
                            if (index != i)
                            {
                                if (ReplaceAction != null)
                                {
                                    ReplaceAction(index, i);
                                }
                            }
                            break;
                        }
                    }
                }
            }
        }
        else if(ClickAction != null)
        {
            ClickAction(index);
        }

        // Cleared so Update stops moving the card.
        m_curTrans = null;
        m_curWidgets = null;
    }
}
