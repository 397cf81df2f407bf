/*
 * Shows a popup with one text label per given string in a grid, lets the player scroll a label
 * into the centre, and reports the chosen label's position back through the callback. Init must
 * run first: it instantiates the popup under the UI camera, wires the close and submit buttons,
 * builds the labels and marks the first one as chosen. UICenterOnChild reports each newly centred
 * label to OnCenterGameObject, which keeps it in m_label. Submit turns that label into an index
 * for the callback, and both buttons then destroy the popup and report the close.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static GameClient;
/// <summary>
/// 筛选属性
/// </summary>
public class FuWenFiltrateTypeUI
{
    const string m_fuwenFiltrateTypePath = "FuWenSys/FuWenFiltrateTypeUI";

    const string m_fuwenFiltrateLabelPath = "FuWenSys/FuWenFiltrateTypeLabel";

    const string m_scrollViewStr = "SrollView";

    const string m_gridStr = "Grid";

    const string m_curLightStr = "Sprite_CenterLight";

    Dictionary<string, UIMsgDelegate> m_uiBtnHandler;

    GameObject m_ui;

    UIScrollView m_scrollView;

    UIGrid m_grid;

    UICenterOnChild m_centerOnChild;

    List<UILabel> m_labelList;

    float m_curLightPosY = 0f;

    /// <summary>
    /// Receives SubmitFiltrateType and CloseFiltrateType; set in Init and used by both buttons.
    /// </summary>
    IFuwenFiltrate m_callBack;

    /// <summary>
    /// Label currently centred in the grid, which Submit turns into an index.
    /// </summary>
    UILabel m_label;

    public FuWenFiltrateTypeUI()
    {
        m_uiBtnHandler = new Dictionary<string, UIMsgDelegate>()
        {
            {"Button_Close", OnCloseBtn},
            {"Button_Submit", OnSubmitBtn},
        };
    }

    /// <summary>
    /// The list must hold at least one entry, because the first created label is selected straight
    /// away.
    /// </summary>
    public void Init(List<string> list, IFuwenFiltrate callBack)
    {
        m_callBack = callBack;
        GameObject rootUI = EldaRaCore.GetIntance().GetUICameraGO();
        m_ui = PubMethod.GetInstanceGObyPath(m_fuwenFiltrateTypePath, rootUI);
        m_scrollView = TGCommonFunc.GetComponentByName<UIScrollView>(m_ui, m_scrollViewStr);
        m_grid = TGCommonFunc.GetComponentByName<UIGrid>(m_ui, m_gridStr);
        m_centerOnChild = m_grid.gameObject.GetComponent<UICenterOnChild>();
        m_curLightPosY = TGCommonFunc.GetGameObjectByName(m_ui, m_curLightStr).transform.position.y;
        InitBtnMsg();
        InitLabelList(list);
        m_centerOnChild.onCenter = OnCenterGameObject;
        // Later centres arrive through onCenter, but this direct call makes the first label the
        // selection before any scrolling, so submitting at once sends index 0.
        OnCenterGameObject(m_labelList[0].gameObject);
    }

    public void Destroy()
    {
        if (m_labelList.Count > 0)
        {
            for (int i = 0; i < m_labelList.Count; i++)
            {
                UnityEngine.GameObject.Destroy(m_labelList[i].gameObject);
                m_labelList.Clear();
            }
        }

        if (m_ui != null)
        {
            UnityEngine.GameObject.Destroy(m_ui);
            m_ui = null;
        }
    }

    void InitBtnMsg()
    {
        GameObject go = null;
        foreach (KeyValuePair<string, UIMsgDelegate> iter in m_uiBtnHandler)
        {
            go = TGCommonFunc.GetGameObjectByName(m_ui, iter.Key);
            TGCommonFunc.AddBtnMsg(go, iter.Value, UIButtonMsg.Trigger.OnClick);
        }
    }

    void OnCloseBtn(GameObject go)
    {
        Destroy();
        m_callBack.CloseFiltrateType();
    }

    void OnSubmitBtn(GameObject go)
    {
        int index = -1;
        // IndexOf gives -1 if m_label is not one of the created labels, and that -1 is passed on
        // unchanged.
        index = m_labelList.IndexOf(m_label);
        m_callBack.SubmitFiltrateType(index);
        // The index is reported before closing, so the callback sees SubmitFiltrateType before
        // CloseFiltrateType; closing also destroys the popup.
        OnCloseBtn(null);
    }

    void InitLabelList(List<string> list)
    {
        m_labelList = new List<UILabel>();
        GameObject go = null;
        for (int i = 0; i < list.Count; i++)
        {
            // Labels are created as grid children in list order, so label i shows list[i] and the
            // submitted index maps back to the caller's list.
            go = PubMethod.GetInstanceGObyPath(m_fuwenFiltrateLabelPath, m_grid.gameObject);
            UILabel label = go.GetComponent<UILabel>();
            label.text = list[i];
            m_labelList.Add(label);
        }
        // The grid lays out the new children on its next update, not immediately.
        m_grid.repositionNow = true;
    }

    void OnCenterGameObject(GameObject go)
    {
        UILabel label = go.GetComponent<UILabel>();
        // Centred objects without a UILabel are ignored, so the previous selection stays.
        if (label != null)
        {
            m_label = label;
        }
    }
}
