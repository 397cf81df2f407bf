/*
 * Binds the hub prefab's buttons to RiskActivityBtnType values by GameObject name and shows each
 * box's open state. The constructor attaches the click callback to every named button. It collects
 * the state label and sprite for the eight box buttons only. OnBtnClick maps a clicked GameObject
 * back to its type and forwards it to the owner's callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;
using Network;

public class RiskActivitySysUI
{
    public enum RiskActivityBtnType
    {
        Button0,
        Button1,
        Button2,
        Button3,
        Button4,
        Button5,
        Button6,
        Button7,
        Back,
    }

    class BtnStateInfoUI
    {
        public UILabel StateLabel;
        public UISprite StateSprite;
    }

    /// <summary>
    /// Keys must match the child GameObject names in the prefab, since both lookup and click
    /// dispatch go by name.
    /// </summary>
    Dictionary<string, RiskActivityBtnType> m_btnNameDic = new Dictionary<string, RiskActivityBtnType>()
    {
        { "Btn_RiskBox0", RiskActivityBtnType.Button0 },
        { "Btn_RiskBox1", RiskActivityBtnType.Button1 },
        { "Btn_RiskBox2", RiskActivityBtnType.Button2 },
        { "Btn_RiskBox3", RiskActivityBtnType.Button3 },
        { "Btn_RiskBox4", RiskActivityBtnType.Button4 },
        { "Btn_RiskBox5", RiskActivityBtnType.Button5 },
        { "Btn_RiskBox6", RiskActivityBtnType.Button6 },
        { "Btn_RiskBox7", RiskActivityBtnType.Button7 },
        { "Button_Back", RiskActivityBtnType.Back },
    };

    private GameObject m_sysGO;
    /// <summary>
    /// Keyed by the int value of the button type; Back has no entry, so SetBtnType ignores it.
    /// </summary>
    private Dictionary<int, BtnStateInfoUI> m_typeToLabelDic;
    private Action<RiskActivityBtnType> m_btnEventCall;

    public RiskActivitySysUI(GameObject sysGO, Action<RiskActivityBtnType> btnEventCall)
    {
        m_sysGO = sysGO;
        m_btnEventCall = btnEventCall;
        m_typeToLabelDic = new Dictionary<int, BtnStateInfoUI>();
        foreach (var btnName in m_btnNameDic.Keys)
        {
            GameObject btnGo = TGCommonFunc.GetGameObjectByName(m_sysGO, btnName);
            TGCommonFunc.AddBtnMsg(btnGo, OnBtnClick, UIButtonMsg.Trigger.OnClick,AudioType.WindowOpenOrClose);
            if (m_btnNameDic[btnName] >= RiskActivityBtnType.Button0 && m_btnNameDic[btnName] <= RiskActivityBtnType.Button7)
            {
                BtnStateInfoUI stateInfo = new BtnStateInfoUI();
                stateInfo.StateLabel = TGCommonFunc.GetComponentByName<UILabel>(btnGo, "Label_State");
                stateInfo.StateSprite = TGCommonFunc.GetComponentByName<UISprite>(btnGo, "Sprite_BoxBottom");
                m_typeToLabelDic.Add((int)m_btnNameDic[btnName], stateInfo);
            }
        }
    }

    /// <summary>
    /// State codes: 0 gives the not-started text, 1 the in-progress text, anything else the
    /// not-open default; only state 1 gets the OpenBg sprite.
    /// </summary>
    public void SetBtnType(RiskActivityBtnType type, byte state)
    {
        string stateStr = "暂未开放";
        if (state == 0)
        {
            stateStr = "未开启";
        }
        else if (state == 1)
        {
            stateStr = "进行中";
        }
        string resName = state == 1 ? "OpenBg" : "UnOpenBg";
        if (m_typeToLabelDic.ContainsKey((int)type))
        {
            m_typeToLabelDic[(int)type].StateLabel.text = stateStr;
            m_typeToLabelDic[(int)type].StateSprite.spriteName = resName;
        }
    }

    private void OnBtnClick(GameObject btnGO)
    {
        // Clicks from objects whose names are not in the map are ignored.
        if (m_btnNameDic.ContainsKey(btnGO.name))
        {
            m_btnEventCall(m_btnNameDic[btnGO.name]);
        }
    }
}
