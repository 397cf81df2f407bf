/*
 * Shows the list of arena challenge records. Init instantiates the dialog under the UI camera on
 * the first SetRecordDialog, or again after Destroy. Rows are pooled in m_recordList and grow to
 * match the data; rows beyond the data are passed null. The close button and the background only
 * hide the dialog, so the pool survives until Destroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaRankChallegeRecordUI
{
    const string m_recordPanelStr = "RecordPanel";
    const string m_closeBtnStr = "Sprite_CloseBtn";
    const string m_closeBgStr = "Sprite_CloseBg";
    const string m_recordInfoStr = "ArenaRankSys/RecordInfo";
    GameObject m_recordDialog;
    GameObject m_recordPanel;
    List<ChallegeRecordInfoUI> m_recordList;
    IArenaRankEventCall m_callback;

    public ArenaRankChallegeRecordUI(IArenaRankEventCall callback)
    {
        m_callback = callback;
    }

    void Init()
    {
        if (m_recordDialog == null)
        {
            GameObject uiCameraGo = EldaRaCore.GetIntance().GetUICameraGO();
            m_recordDialog = PubMethod.GetInstanceGObyPath("ArenaRankSys/ArenaChallegeRecordUI", uiCameraGo);
            m_recordPanel = TGCommonFunc.GetGameObjectByName(m_recordDialog, m_recordPanelStr);
            GameObject closeBtn = TGCommonFunc.GetGameObjectByName(m_recordDialog, m_closeBtnStr);
            GameObject closeBg = TGCommonFunc.GetGameObjectByName(m_recordDialog, m_closeBgStr);
            m_recordList = new List<ChallegeRecordInfoUI>();
            TGCommonFunc.AddBtnMsg(closeBtn, OnCloseBtn);
            TGCommonFunc.AddBtnMsg(closeBg, OnCloseBtn);
            // Init hides the new dialog, but SetRecordDialog activates it again right away.
            HideDialog();
            m_recordPanel.SetActive(true);
        }
    }

    public void SetRecordDialog(List<ArenaRecordData> dataList)
    {
        Init();
        m_recordDialog.SetActive(true);
        m_recordPanel.SetActive(true);
        if (m_recordList.Count < dataList.Count)
        {
            int difCount = dataList.Count - m_recordList.Count;
            for (int i = 0; i < difCount; i++)
            {
                GameObject infoGo = PubMethod.GetInstanceGObyPath(m_recordInfoStr, m_recordPanel);
                ChallegeRecordInfoUI info = new ChallegeRecordInfoUI(infoGo, m_callback);
                m_recordList.Add(info);
            }
        }
        UIGrid grid = m_recordPanel.GetComponent<UIGrid>();
        // repositionNow asks NGUI's UIGrid to lay out its children on its next update, so the rows
        // filled below are included.
        grid.repositionNow = true;
        for (int i = 0; i < m_recordList.Count; i++)
        {
            ArenaRecordData data = null;
            if (i < dataList.Count)
            {
                data = dataList[i];
            }
            m_recordList[i].SetRecordInfo(data);
        }
    }

    public void Destroy()
    {
        Object.Destroy(m_recordDialog);
        // Clearing the reference makes the next SetRecordDialog run Init again, which also creates
        // a fresh row list.
        m_recordDialog = null;
    }

    void HideDialog()
    {
        if (m_recordDialog != null)
        {
            m_recordDialog.SetActive(false);
        }
    }

    void OnCloseBtn(GameObject go)
    {
        HideDialog();
    }
}
