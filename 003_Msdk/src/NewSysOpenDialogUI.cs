/*
 * Drives the new-system popup. Show writes the system name and picks the centre button text from
 * showType, and the centre button hides the popup and reports through the callback from
 * NewSysOpenDialog.
 */
using System;
using static GameClient;
using UnityEngine;

public class NewSysOpenDialogUI
{
    private GameObject m_sysGO;
    private UILabel m_sysName;
    private UILabel m_centerLabel;

    private Action<bool> m_eventCall;

    private int m_showType;
    public NewSysOpenDialogUI(GameObject sysGO, Action<bool> eventCall)
    {
        m_eventCall = eventCall;

        m_sysGO = sysGO;
        m_sysName = TGCommonFunc.GetComponentByName<UILabel>(m_sysGO, "Label_SysName");
        m_centerLabel = TGCommonFunc.GetComponentByName<UILabel>(m_sysGO, "Label_BtnCenter");

        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_sysGO, "Btn_Center"), OnCenterBtn, UIButtonMsg.Trigger.OnClick, AudioType.AT_UI_BUTTON);
    }

    public void Show(string sysName, int showType)
    {
        m_showType = showType;
        m_sysName.text = sysName;
        m_centerLabel.text = m_showType == 0 ? "返回大厅" : "确定";
        m_sysGO.SetActive(true);
    }


    private void OnCloseBtn(GameObject btnGO)
    {
        m_sysGO.SetActive(false);
        if (m_eventCall != null)
        {
            m_eventCall(false);
        }
    }

    private void OnCenterBtn(GameObject btnGO)
    {
        m_sysGO.SetActive(false);
        if (m_eventCall != null)
        {
            // The callback gets true only when showType was 0; any other showType gives false.
            m_eventCall(m_showType == 0);
        }
    }
}
