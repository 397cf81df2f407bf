/*
 * Shows six switch toggles; their order sets each switch's index in the status list and in the
 * commands sent. RefreshPushInfo stores the status list and draws each entry. A click sends
 * XGModifySwitch with the toggle's index and the flipped value, and records that index.
 * RefreshSingleStatu then sends XGRequestSwitch and flips and redraws that one entry locally.
 * RefreshPushInfo must run before any click, because SetBtnEvt reads the stored list.
 */
using System.Collections.Generic;
using UnityEngine;
using static GameClient;
using ProtoBuf;

public class PushSettingUI
{
	public GameObject spt_close;
	public GameObject btn_close;

    GameObject pushGameObject;

    /// <summary>
    /// Status per toggle: 1 is drawn as on, any other value as off. It is the caller's own list, so
    /// flips in RefreshSingleStatu change it too.
    /// </summary>
    List<int> m_statuInfos;

    public List<UIToggle> tgs_push = new List<UIToggle>();

    /// <summary>
    /// -1 until the first click. After that it holds the last clicked index.
    /// </summary>
    int m_index = -1; //更改推送的推送类型 索引用于更改button上显示文字

    public PushSettingUI(GameObject go)
    {
        pushGameObject = go;

        tgs_push.Add(TGCommonFunc.GetComponentByName<UIToggle>(pushGameObject, "tg_ReciveStamina"));
        tgs_push.Add(TGCommonFunc.GetComponentByName<UIToggle>(pushGameObject, "tg_ForthwithJJC"));
        tgs_push.Add(TGCommonFunc.GetComponentByName<UIToggle>(pushGameObject, "tg_Stairway"));
        tgs_push.Add(TGCommonFunc.GetComponentByName<UIToggle>(pushGameObject, "tg_SanGuo"));
        tgs_push.Add(TGCommonFunc.GetComponentByName<UIToggle>(pushGameObject, "tg_Stamina"));
        tgs_push.Add(TGCommonFunc.GetComponentByName<UIToggle>(pushGameObject, "tg_JJC"));

        for (int i = 0; i < tgs_push.Count; i++)
        {
            TGCommonFunc.AddBtnMsg(tgs_push[i].gameObject, SetBtnEvt, UIButtonMsg.Trigger.OnClick, AudioType.SureBtn);
        }

        spt_close = TGCommonFunc.GetGameObjectByName(pushGameObject, "Spt_ClosePush");
        TGCommonFunc.AddBtnMsg(spt_close, OnExit, UIButtonMsg.Trigger.OnClick, AudioType.SureBtn);

        btn_close = TGCommonFunc.GetGameObjectByName(pushGameObject, "Btn_ClosePush");
        TGCommonFunc.AddBtnMsg(btn_close, OnExit, UIButtonMsg.Trigger.OnClick, AudioType.SureBtn);
    }

    public void RefreshPushInfo(List<int> pushStatus)
    {
        m_statuInfos = pushStatus;

        bool isOpen;
        UILabel lab;
        GameObject labBg;

        // Entry i is drawn on toggle i. For example, status {1, 0} draws the first two toggles as
        // on and off and leaves the rest unchanged.
        for (int i = 0; i < pushStatus.Count; i++)
        {
            isOpen = pushStatus[i] == 1;

            lab = TGCommonFunc.GetComponentByName<UILabel>(tgs_push[i].gameObject, "Label_EffectMark");
            lab.text = isOpen ? "开" : "关";

            labBg = TGCommonFunc.GetGameObjectByName(tgs_push[i].gameObject, "Sprite_EffectMark");

            // The mark slides to x 262.3 when on and to x 200.2 when off.
            labBg.transform.localPosition = isOpen ? new Vector3(262.3f, 0, 0) : new Vector3(200.2f, 0, 0);

        }
    }

    /// <summary>
    /// Sends XGRequestSwitch on every call. When SetBtnEvt has recorded an index, it flips that
    /// entry (0 becomes 1, any other value becomes 0) and redraws only that toggle.
    /// </summary>
    public void RefreshSingleStatu()  //刷新一个一个推送
    {
        EldaRaCore.HandleGMCmd("XGRequestSwitch ");

        if (m_index != -1)
        {
            m_statuInfos[m_index] = m_statuInfos[m_index] == 0 ? 1 : 0;

            bool isOpen = m_statuInfos[m_index] == 1;

            UILabel lab;
            GameObject labBg;

            lab = TGCommonFunc.GetComponentByName<UILabel>(tgs_push[m_index].gameObject, "Label_EffectMark");
            lab.text = isOpen ? "开" : "关";

            labBg = TGCommonFunc.GetGameObjectByName(tgs_push[m_index].gameObject, "Sprite_EffectMark");

            labBg.transform.localPosition = isOpen ? new Vector3(262.3f, 0, 0) : new Vector3(200.2f, 0, 0);
        }
    }

    void SetBtnEvt(GameObject btn)
    {
        // The stored status is not changed here, only in RefreshSingleStatu. For example, clicking
        // the third toggle while its status is 0 sends "XGModifySwitch 2 1".
        int index = tgs_push.IndexOf(btn.GetComponent<UIToggle>());

        int statu = m_statuInfos[index] == 0 ? 1 : 0;

        EldaRaCore.HandleGMCmd("XGModifySwitch " + index + " " + statu);

        m_index = index;
    }

    void OnExit(GameObject go)
    {
        NGUITools.SetActive(pushGameObject, false);
    }

}
