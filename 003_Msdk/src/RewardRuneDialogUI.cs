using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Wraps the rune reward dialog object. It passes rune details to an embedded ChatRuneDialogUI and
/// activates the dialog. Taps on "Container" and on "Button_Close" both call the owner's close
/// callback, which either shows another rune or tears the dialog down.
/// </summary>
public class RewardRuneDialogUI
{
    GameObject m_runeInfoGo;
    ChatRuneDialogUI m_dialogUI = null;
    Action m_closeCall;
    Animation m_anim;

    public RewardRuneDialogUI(GameObject go, Action closeCall)
    {
        m_runeInfoGo = go;
        m_anim = m_runeInfoGo.GetComponent<Animation>();
        m_closeCall = closeCall;

        GameObject dialogGo = TGCommonFunc.GetGameObjectByName(m_runeInfoGo, "ChatRuneDialog");
        m_dialogUI = new ChatRuneDialogUI(dialogGo);

        GameObject btnContainer = TGCommonFunc.GetGameObjectByName(m_runeInfoGo, "Container");
        TGCommonFunc.AddBtnMsg(btnContainer,OnClickCloseBtn);

        GameObject btnClose = TGCommonFunc.GetGameObjectByName(m_runeInfoGo, "Button_Close");
        TGCommonFunc.AddBtnMsg(btnClose,OnClickCloseBtn);

        // A tap on CloseBg does not close the dialog; it only fast-forwards the open animation.
        btnClose = TGCommonFunc.GetGameObjectByName(m_runeInfoGo, "CloseBg");
        TGCommonFunc.AddBtnMsg(btnClose,AnimEnd);        
    }

    public void SetDialogInfo(FuWenSysItemData itemData, string fuWenName, string quality, string equipState, List<FuWenPropData> runeProps, List<FuWenPropData> suitProps)
    {
        m_runeInfoGo.SetActive(true);
        m_dialogUI.SetDialogInfo(itemData, fuWenName, quality, equipState, runeProps, suitProps);
    }

    public void Hide()
    {
        m_runeInfoGo.SetActive(false);
    }

    void OnClickCloseBtn(GameObject go)
    {
        m_closeCall();
    }

    void AnimEnd(GameObject go)
    {
        // Setting the clip's time to its length jumps the open animation to its last frame; for a
        // 0.5-second clip the time is set to 0.5.
        m_anim["RewardRuneDialog_Open"].time = m_anim["RewardRuneDialog_Open"].length;
    }
}
