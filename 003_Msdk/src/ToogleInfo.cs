/*
 * Wraps one tab toggle, caching its red-point, selected and unselected children and routing its
 * clicks to the given delegate with the tab-change sound.
 */
using UnityEngine;

public class ToogleInfo
{
    public GameObject m_toggle;

    public GameObject m_point;

    public GameObject m_select;

    public GameObject m_unSelect;

    public ToogleInfo(GameObject toggle, UIMsgDelegate msg)
    {
        m_toggle = toggle;
        m_point = TGCommonFunc.GetGameObjectByName(toggle, "Sprite_Point");
        m_select = TGCommonFunc.GetGameObjectByName(toggle, "Selected");
        m_unSelect = TGCommonFunc.GetGameObjectByName(toggle, "UnSelected");
        TGCommonFunc.AddBtnMsg(m_toggle, msg, UIButtonMsg.Trigger.OnClick, AudioType.CHANGE_TAB);
    }

    /// <summary>
    /// Drops the child references and destroys the toggle object, which takes its children with it.
    /// </summary>
    public void Destroy()
    {
        m_point = null;
        m_select = null;
        m_unSelect = null;
        if (m_toggle != null)
        {
            GameObject.Destroy(m_toggle);
            m_toggle = null;
        }
    }
}
