/*
 * Controls a confirm dialog found under the given parent, which starts hidden. ShowDialog fills
 * the cost label and stores the action to run. Only the submit button runs that action, after
 * hiding the dialog; cancel, close and background clicks just hide it.
 */
using UnityEngine;
using System;

public class CardStarUpCheckDialog
{
    const string m_cardStarUpDialogStr = "CardStarUpCheckDialog";

    const string m_submitBtnStr = "Button_Submit";
    const string m_cancelBtnStr = "Button_Cancel";
    const string m_closeBtnStr = "Button_Close";
    const string m_closeBgStr = "Sprite_CloseBg";
    const string m_costStr = "Label_Cost";

    GameObject m_dialogGo;
    UILabel m_cost;
    System.Action m_callBack;

    public CardStarUpCheckDialog(GameObject parent)
    {
        m_dialogGo = TGCommonFunc.GetGameObjectByName(parent, m_cardStarUpDialogStr);

        GameObject submitBtn = TGCommonFunc.GetGameObjectByName(m_dialogGo, m_submitBtnStr);
        GameObject cancelBtn = TGCommonFunc.GetGameObjectByName(m_dialogGo, m_cancelBtnStr);
        GameObject closeBtn = TGCommonFunc.GetGameObjectByName(m_dialogGo, m_closeBtnStr);
        GameObject closeBgBtn = TGCommonFunc.GetGameObjectByName(m_dialogGo, m_closeBgStr);

        m_cost = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGo, m_costStr);

        TGCommonFunc.AddBtnMsg(submitBtn, OnSubmitBtn, UIButtonMsg.Trigger.OnClick, AudioType.CLICK);
        TGCommonFunc.AddBtnMsg(cancelBtn, OnCancelBtn, UIButtonMsg.Trigger.OnClick, AudioType.CLICK);
        TGCommonFunc.AddBtnMsg(closeBtn, OnCancelBtn, UIButtonMsg.Trigger.OnClick, AudioType.CLICK);
        TGCommonFunc.AddBtnMsg(closeBgBtn, OnCancelBtn, UIButtonMsg.Trigger.OnClick, AudioType.CLICK);

        HideDialog();
    }

    public void ShowDialog(System.Action callBack, string cost)
    {
        m_dialogGo.SetActive(true);
        m_cost.text = cost;
        // The stored action stays set after a cancel and is replaced by the next ShowDialog call.
        m_callBack = callBack;
    }

    public void HideDialog()
    {
        m_dialogGo.SetActive(false);
    }

    void OnCancelBtn(GameObject go)
    {
        HideDialog();
    }

    void OnSubmitBtn(GameObject go)
    {
        // Hides before invoking, so an action that opens the dialog again is not undone by this
        // hide.
        HideDialog();
        if (m_callBack != null)
            m_callBack();
    }

    /// <summary>
    /// Destroys the dialog object. Later ShowDialog or HideDialog calls would dereference the
    /// cleared field.
    /// </summary>
    public void Destroy()
    {
        m_cost = null;
        m_callBack = null;
        if (m_dialogGo != null)
        {
            GameObject.Destroy(m_dialogGo);
            m_dialogGo = null;
        }
    }
}
