/*
 * Tracks a single rune quality picked from a row of NGUI toggles and reports every change through
 * a callback. The constructor wires each toggle found under the root to OnToggleChange. That
 * method keeps the toggles mutually exclusive, stores the chosen position as m_quality (ERQ_BUTT
 * when nothing is chosen), invokes the callback and then advances the guide. SetToggleActive shows
 * or hides the last toggle and shifts the row to match.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

public class FuwenFunctionQualityUI
{
    private const string m_toggleStr = "Toggle";
    /// <summary>
    /// Index of the last toggle; the constructor loop is inclusive, so the names Toggle0 through
    /// Toggle4 are looked up.
    /// </summary>
    private const int m_num = 4;

    private GameObject m_ui;
    private List<UIToggle> m_toggleList;
    private Action m_callBack;
    
    //品质
    private ERuneQuality m_quality;
    //布局
    private UIGrid m_grid;
    private const float m_qualityFourPosX = 4.7f;
    private const float m_qualityFivePosX = -82f;

    public FuwenFunctionQualityUI(GameObject go, Action callBack)
    {
        m_ui = go;
        m_callBack = callBack;

        m_toggleList = new List<UIToggle>();
        string tmp = string.Empty;
        // Missing toggles are skipped, so list positions, and with them quality values, shift down
        // when a name is absent.
        for (int i = 0; i <= m_num; i++)
        {
            tmp = m_toggleStr + i.ToString();
            UIToggle toggle = TGCommonFunc.GetComponentByName<UIToggle>(m_ui, tmp);
            if (toggle != null)
            {
                EventDelegate.Add(toggle.onChange, delegate(){
                    OnToggleChange(toggle);
                });
                m_toggleList.Add(toggle);
            }
        }
        m_grid = TGCommonFunc.GetComponentByName<UIGrid>(m_ui, "QualityToggle");
    }

    public ERuneQuality Quality
    {
        get
        {
            return m_quality;
        }
    }

    public void SetUIActive(bool active)
    {
        m_ui.SetActive(active);
        for (int i = 0; i < m_toggleList.Count; i++)
        {
            m_toggleList[i].value = false;
        }
    }

    /// <summary>
    /// With the defaults the fifth toggle (list index 4) is hidden and the offset 4.7 is used;
    /// index 5 gives -82, and any other index puts the row at x = 0.
    /// </summary>
    public void SetToggleActive(bool active = false, int index = 4)
    {
        // --------默认值false---------
        if (m_num < m_toggleList.Count){
            m_toggleList[m_num].gameObject.SetActive(active);
        }

        // 修改布局
        Vector3 pos = m_ui.transform.localPosition;
        float x = 0;
        if (index == 4){
            x = m_qualityFourPosX;
        }else if (index == 5){
            x = m_qualityFivePosX;
        }
        m_ui.transform.localPosition=new Vector3(x, pos.y, pos.z);
        // 排序
        m_grid.repositionNow = true;
    }

    void OnToggleChange(UIToggle toggle)
    {
        if (toggle.value)
        {
            for (int i = 0; i < m_toggleList.Count; i++)
            {
                bool isChosen = (m_toggleList[i] == toggle);
                m_toggleList[i].value = isChosen;
                if (isChosen)
                {
                    m_quality = (ERuneQuality)i;
                }
            }
            // This runs after the loop, so the stored quality is the list position of the toggle
            // that was turned on; for example, the third toggle gives (ERuneQuality)2.
            m_quality = (ERuneQuality)m_toggleList.IndexOf(toggle);
        }
        else
        {
            m_quality = ERuneQuality.ERQ_BUTT;
        }
        m_callBack.Invoke();

        if (toggle.value)
        {
            GuideSys.GetInstance().ExcuteNextGuide();
        }
    }

    public void ResetToggle()
    {
        for (int i = 0; i < m_toggleList.Count; i++)
        {
            m_toggleList[i].value = false;
        }
    }
}
