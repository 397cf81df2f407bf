/*
 * Shows a single shared dialog that counts down the time left until a zero-profit end time and
 * closes itself when the count reaches zero. GetInstance returns one lazily created instance. Show
 * builds the dialog on first use, picks one of two messages and starts a once-per-second countdown
 * coroutine on the dialog's panel. Destroy is reached either at the end of the countdown or by a
 * click on the black background. It removes the dialog and clears resources, and the next Show
 * rebuilds it.
 */
using static GameClient;
using ProtoTable;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///退出零元奖励提示
/// </summary>
public class ZeroRewardDialog
{
    private static ZeroRewardDialog m_instance;

    private GameObject m_dialogGO;
    private UIPanel m_panel;
    private GameObject m_content;
    private GameObject m_content1;
    private UILabel m_remainTime;

    public ZeroRewardDialog()
    {
    }
    public static ZeroRewardDialog GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new ZeroRewardDialog();
        }
        return m_instance;
    }

    private void Init()
    {
        // Builds widgets only when no dialog exists; once Destroy sets m_dialogGO to null, the
        // next Show recreates the dialog.
        if(m_dialogGO == null)
        {
            m_dialogGO = PubMethod.GetInstanceGObyPath("PublicDialog/ZeroRewardDialog", EldaRaCore.GetIntance().GetUICameraGO());
            m_panel = m_dialogGO.GetComponent<UIPanel>();
            m_content = TGCommonFunc.GetGameObjectByName(m_dialogGO, "Label_Content");
            m_content1 = TGCommonFunc.GetGameObjectByName(m_dialogGO, "Label_Content1");
            m_remainTime = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, "Label_Time");
            GameObject blackbg = TGCommonFunc.GetGameObjectByName(m_dialogGO, "Sprite_BlackBg");
            TGCommonFunc.AddBtnMsg(blackbg, OnClose, UIButtonMsg.Trigger.OnClick);
        }
    }

    public void Show(bool auto)
    {
        Init();
        m_content.SetActive(!auto);
        m_content1.SetActive(auto);

        int cutTime = GameClient.getIDIPZeroProfitEndTime(GameClient.game_client_.local_client_id_);
        DateTime dateTime = GameClient.getDateTime(cutTime);
        // Remaining time is the end time minus the server time; if it is zero or negative, the
        // countdown loop is skipped and the dialog is destroyed at once.
        TimeSpan timeSpan = dateTime - (GameClient.server_time);
        // The coroutine runs on the panel's MonoBehaviour, so destroying the dialog object also
        // stops it.
        m_panel.StartCoroutine(TimeDown((int)timeSpan.TotalSeconds));
    }

    IEnumerator TimeDown(int remainTime)
    {
        WaitForSeconds wait = new WaitForSeconds(1);
        for (int i = remainTime; i > 0; i--)
        {
            // TimeSpan formats as hh:mm:ss, so 3725 shows 01:02:05. A day or more adds a day
            // prefix, so 90061 shows 1.01:01:01.
            m_remainTime.text = TimeSpan.FromSeconds(i).ToString();
            yield return wait;
        }
        Destroy();
    }

    public void Destroy()
    {
        UnityEngine.Object.Destroy(m_dialogGO);
        m_dialogGO = null;
        m_panel = null;
        m_content = null;
        m_content1 = null;
        m_remainTime = null;

        EldaRaCore.GetIntance().GetResourceMgr().ClearResources(false);
    }
    private void OnClose(GameObject go)
    {
        Destroy();
    }
}
