/*
 * Wraps the instantiated prayer panel. The constructor finds its labels, sprite, scroll view and
 * buttons by name and binds the start, introduce and back buttons, and FamilyFeteSys then pushes
 * data, logs, countdown text and tip visibility into it. Log lines reuse a growing pool of labels
 * cloned from the log template, and dragging the scroll view pauses log refreshes until the drag
 * ends.
 */
using System.Collections.Generic;
using UnityEngine;
using ProtoTable;

public class FamilyFeteSysUI
{
    private GameObject m_ui = null;
    private UILabel m_title = null;
    private UILabel m_unitTitle = null;
    private UILabel m_feteBtnLab = null;
    private UILabel m_contr = null;
    private UILabel m_curContr = null;
    private UILabel m_emptyTips = null;
    private UISprite m_feteBtnSpr = null;
    private UIScrollView m_scroll = null;
    private UITable m_table = null;
    private Object m_logItem = null;
    private List<UILabel> m_logs = null;

    /// <summary>
    /// Error type from the latest SetData; it is passed to the start callback on each click.
    /// </summary>
    private FamilyFeteErrorType m_type;
    //刷新日志的标志
    private bool m_freshLog = true;

    public FamilyFeteSysUI(GameObject ui, Object logItem,FamilyFeteBtnCall startFete, FamilyFeteBtnCall back)
    {
        var cameraGo = EldaRaCore.GetIntance().GetUICameraGO();

        // If the UI camera or the panel is missing, construction stops and the remaining fields
        // stay null.
        if (cameraGo == null)
            return;

        m_ui = ui;
        m_logItem = logItem;

        if (m_ui == null)
            return;

        m_title = TGCommonFunc.GetComponentByName<UILabel>(m_ui, FamilyFeteSysPredefine.m_titleStr);

        m_unitTitle = TGCommonFunc.GetComponentByName<UILabel>(m_ui, FamilyFeteSysPredefine.m_lastTimeStr);

        m_contr = TGCommonFunc.GetComponentByName<UILabel>(m_ui, FamilyFeteSysPredefine.m_contrStr);

        m_curContr = TGCommonFunc.GetComponentByName<UILabel>(m_ui, FamilyFeteSysPredefine.m_curContrStr);

        m_emptyTips = TGCommonFunc.GetComponentByName<UILabel>(m_ui,FamilyFeteSysPredefine.m_tipsStr);
        // The tip panel is the label's parent and starts hidden.
        m_emptyTips.transform.parent.gameObject.SetActive(false);

        m_scroll = TGCommonFunc.GetComponentByName<UIScrollView>(m_ui, FamilyFeteSysPredefine.m_scrollStr);

        m_table = m_scroll.gameObject.GetComponent<UITable>();
        m_scroll.onDragStarted = () =>
        {
            m_freshLog = false;
        };

        m_scroll.onDragFinished = () =>
        {
            m_freshLog = true;
        };

        GameObject startFeteBtn = TGCommonFunc.GetGameObjectByName(m_ui, FamilyFeteSysPredefine.m_feteBtnStr);

        // A missing start or back button stops setup early, which also leaves m_logs null.
        if (startFeteBtn == null)
            return;

        TGCommonFunc.AddBtnMsg(startFeteBtn, (GameObject obj) => 
        { 
            // m_type is read at click time, so the callback sees the latest SetData result.
            startFete(m_type); 
        },
            UIButtonMsg.Trigger.OnClick);

        m_feteBtnLab = TGCommonFunc.GetComponentByName<UILabel>(startFeteBtn, FamilyFeteSysPredefine.m_labelStr);
        m_feteBtnSpr = TGCommonFunc.GetComponentByName<UISprite>(startFeteBtn, FamilyFeteSysPredefine.m_sprStr);

        GameObject introduceBtn = TGCommonFunc.GetGameObjectByName(m_ui, "IntroduceBtn");
        TGCommonFunc.AddBtnMsg(introduceBtn, (btn) =>
        {
            Introduce();
        },
            UIButtonMsg.Trigger.OnClick);

        GameObject backBtn = TGCommonFunc.GetGameObjectByName(m_ui, FamilyFeteSysPredefine.m_backBtnStr);

        if (backBtn == null)
            return;

        TGCommonFunc.AddBtnMsg(backBtn, (GameObject obj) =>
        {
            // The back callback receives null; OnBack doesn't use its argument.
            back(null);
        },
           UIButtonMsg.Trigger.OnClick);

        m_logs = new List<UILabel>();
    }

    public void SetData(FamilyFeteSysData data)
    {
        if (data == null)
            return;

        if (m_title != null)
            m_title.text = data.m_title;

        if (m_title != null)
            m_unitTitle.text = data.m_unitTitle;

        // The first colour marks enough coin and the second too little: 30 of 50 gives
        // "[ff3a68]30[-]/50".
        string color = data.m_curContr >= data.m_contr ? "caefff" : "ff3a68";
        string info = string.Format("[{0}]{1}[-]/{2}",color, data.m_curContr, data.m_contr);
        if (m_contr != null)
            m_contr.text = info;

        if (m_curContr != null)
            m_curContr.text = data.m_curContr.ToString();

        if (m_emptyTips != null)
            m_emptyTips.text = data.m_emptyTips;

        if (m_feteBtnSpr != null)
        {
            // The greyed sprite only signals a blocked prayer; clicks still reach OnStartFete,
            // which decides by m_type.
            m_feteBtnSpr.spriteName = data.m_canFete ? "button1" : "button1_0";
        }

        if (m_feteBtnLab != null)
        {
            m_feteBtnLab.color = data.m_canFete ? FamilyBulidMgrSysPredefine.m_canClickColor : FamilyBulidMgrSysPredefine.m_noClickColor;
            m_feteBtnLab.text = "祭 祀";
        }

        m_type = data.m_type;
    }

    public void SetLogs(List<string> logs)
    {
        if (!m_freshLog)
            return;

        if (m_scroll == null)
            return;

        if (m_table == null)
            return;

        // Labels are added until the pool matches the log count and are never removed; with 5
        // labels and 3 logs, labels 3 and 4 are hidden.
        if (m_logs.Count < logs.Count)
        {
            int count = logs.Count - m_logs.Count;
            for (int i = 0; i < count; ++i)
            {
                var go = PubMethod.GetInstanceGobyPrefab(m_logItem as GameObject, m_scroll.gameObject);
                UILabel label = go.GetComponent<UILabel>();
                m_logs.Add(label);
            }
        }
        // Resets the scroll position and asks the table to lay out again, so new labels are
        // placed.
        m_scroll.ResetPosition();
        m_table.repositionNow = true;

        for (int i = 0; i < m_logs.Count; ++i)
        {
            m_logs[i].gameObject.SetActive(i < logs.Count);

            if (m_logs[i] != null && i < logs.Count)
            {
                m_logs[i].text = logs[i];
            }
        }
    }

    public void SetCantClickBtnState(string time)
    {
        // Used during the cooldown: greys the button and shows the remaining time as its label.
        if (m_feteBtnSpr != null)
        {
            m_feteBtnSpr.spriteName = "button1_0";
        }

        if (m_feteBtnLab != null)
        {
            m_feteBtnLab.color = FamilyBulidMgrSysPredefine.m_lastTimeColor;
            m_feteBtnLab.text = time;
        }
    }

    public void Destroy()
    {
        if (m_ui != null)
        {
            GameObject.Destroy(m_ui);
            m_ui = null;
            m_title = null;
            m_unitTitle = null;
            m_feteBtnLab = null;
            m_contr = null;
            m_curContr = null;
            m_emptyTips = null;
            m_feteBtnSpr = null;
            m_scroll = null;
            m_table = null;
            // After this m_logs is null, so the object must not be reused.
            m_logs.Clear();
            m_logs = null;
        }
    }

    public void SetEmptyTips(bool show, string content = "")
    {
        // Toggles the label's parent panel; the text is replaced only when showing.
        m_emptyTips.transform.parent.gameObject.SetActive(show);
        if (show)
        {
            m_emptyTips.text = content;
        }
    }

    private void Introduce()
    {
        string npcId = "Npc_GuanFeng";

        // Shows the explanation dialog for this NPC id.
        NPCWordInstructionDialog.GetInstance().ShowExplain(npcId, null);
    }
}
