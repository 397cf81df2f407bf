/*
 * Shows the outcome of a recast as two side-by-side panels, the rune before and after, each with
 * an item view and a property list, plus cost, select, recast-again and back controls. Select
 * sends a recastRuneSelect command for the current rune, destroys the panel and advances the
 * guide. Recast-again invokes the callback once and stays locked until ReCastBtnEnable is called.
 * Back shows a confirmation dialog unless the player chose earlier to skip it, and confirming
 * destroys the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

public class FuwenRecastResultUI
{
    private const string m_selectFuwenInfoStr = "SelectFuwenInfo";
    private const string m_fuwenFuncItemStr = "FuWenFuncItem";
    public GameObject m_ui;

    // 重铸前的符文
    private GameObject m_originalRune;
    private FuwenFunctionItemUI m_originalItemUI;
    private FuWenPropsListUI m_originalPropListUI;
    //重铸后的符文
    private GameObject m_recastRune;
    private FuwenFunctionItemUI m_recastItemUI;
    private FuWenPropsListUI m_recastPropListUI;
    private int m_runeID;
    // 特效
    private GameObject m_recastEffect;
    private GameObject m_recastAgainEffect;
    // /重铸消耗游戏币
    private UILabel m_costVal;
    private Action m_callBack;
    /// <summary>
    /// Latch for the recast-again button: it is set on the first click and cleared only by
    /// ReCastBtnEnable.
    /// </summary>
    private bool recastBtnDisable;

    public FuwenRecastResultUI(GameObject go, Action callBack)
    {
        m_ui = go;
        m_callBack = callBack;
        recastBtnDisable = false;

        m_originalRune = TGCommonFunc.GetGameObjectByName(m_ui, "OriginalRune");
        GameObject itemGo = TGCommonFunc.GetGameObjectByName(m_originalRune, m_fuwenFuncItemStr);
        m_originalItemUI = new FuwenFunctionItemUI(itemGo, null);
        GameObject propListGo = TGCommonFunc.GetGameObjectByName(m_originalRune, m_selectFuwenInfoStr);
        m_originalPropListUI = new FuWenPropsListUI(propListGo, false);

        m_recastRune = TGCommonFunc.GetGameObjectByName(m_ui, "RecastRune");
        itemGo = TGCommonFunc.GetGameObjectByName(m_recastRune, m_fuwenFuncItemStr);
        m_recastItemUI = new FuwenFunctionItemUI(itemGo, null);
        propListGo = TGCommonFunc.GetGameObjectByName(m_recastRune, m_selectFuwenInfoStr);
        m_recastPropListUI = new FuWenPropsListUI(propListGo, false);
        GameObject selectBtn = TGCommonFunc.GetGameObjectByName(m_ui, "Button_Select");
        TGCommonFunc.AddBtnMsg(selectBtn, OnClickSelectBtn, UIButtonMsg.Trigger.OnClick, AudioType.AT_BUTTON_High);
        GameObject recastBtn = TGCommonFunc.GetGameObjectByName(m_ui, "Button_Recast");
        TGCommonFunc.AddBtnMsg(recastBtn, OnClickRecastBtn, UIButtonMsg.Trigger.OnClick, AudioType.AT_BUTTON_High);

        m_recastEffect = TGCommonFunc.GetGameObjectByName(m_ui, "FXU_RecastEffect");
        m_recastAgainEffect = TGCommonFunc.GetGameObjectByName(m_ui, "FXU_RecastEffect_again");
        m_costVal = TGCommonFunc.GetComponentByName<UILabel>(m_ui, "Label_CostValue");

        GameObject backBtn = TGCommonFunc.GetGameObjectByName(m_ui, "Button_Back");
        TGCommonFunc.AddBtnMsg(backBtn, obj =>
        {
            ShowTextDialog();
        }, UIButtonMsg.Trigger.OnClick, AudioType.AT_BUTTON_High);

        // Only the repeat effect starts hidden; the first recast effect keeps its prefab state
        // until ShowAgainEffect.
        m_recastAgainEffect.SetActive(false);
    }
    

    public bool Active
    {
        get
        {
            // False after Destroy, because Destroy clears m_ui.
            return m_ui != null && m_ui.activeSelf;
        }
    }

    public void Destroy()
    {
        if (m_ui != null)
        {
            GameObject.Destroy(m_ui);
            m_ui = null;
        }
    }

    public void SetActive(bool active)
    {
        m_ui.SetActive(active);
    }
    
    public void SetData(FuwenFunctionItemData item, string costVal)
    {
        // Both panels get the same item; with null the ID drops to 0 and the item views keep their
        // previous content.
        m_runeID = 0;
        if(item != null)
        {
            m_runeID = item.m_fuwenID;
            m_recastItemUI.SetData(item);
            m_originalItemUI.SetData(item);
        }

        if(m_costVal != null)
        {
            m_costVal.text = costVal;
        }
    }


    public void SetPropListUI(int type, string fuWenName, string quality, string equipState,
        List<FuWenPropData> runeProps, List<FuWenPropData> suitProps)
    {
        // Type 1 fills the original-rune list; every other value fills the recast list.
        FuWenPropsListUI ui = type == 1 ? m_originalPropListUI : m_recastPropListUI;
        ui.SetData(fuWenName, quality, equipState, runeProps, suitProps);
    }

    #region 包件相关

    private void OnClickSelectBtn(GameObject go)
    {
        // With m_runeID 1203 the command is "recastRuneSelect 1203 1"; after SetData(null) the ID
        // sent is 0.
        string cmd = string.Format("recastRuneSelect {0} {1}", m_runeID.ToString(), "1");
        EldaRaCore.HandleGMCmd(cmd);
        Destroy();
        GuideSys.GetInstance().ExcuteNextGuide();
    }
    
    #endregion

    private void OnClickRecastBtn(GameObject go)
    {
        if (!recastBtnDisable)
        {
            recastBtnDisable = true;
            m_callBack.Invoke();
        }
    }

    public void ShowAgainEffect()
    {
        m_recastEffect.SetActive(false);
        m_recastAgainEffect.SetActive(false);
        // Turning the effect off before turning it on restarts it even if it was already showing.
        m_recastAgainEffect.SetActive(true);
    }

    public void ReCastBtnEnable()
    {
        recastBtnDisable = false;
    }

    /// <summary>
    /// text弹框
    /// </summary>
    private void ShowTextDialog()
    {
        // A stored 1 means the player asked not to see the dialog again, so Back destroys the
        // panel at once.
        bool show = PlayerPrefs.GetInt("ShowFuwenDialog", 0) == 1;
        if (!show)
        {
            // The dialog warns that going back discards the new recast attributes and keeps the
            // original ones.
            PublicDialogSys.GetInstance().ShowTextDialog("如果返回上一级，您将放弃重铸的新属性，选择原始属性，是否返回？",
                (DialogEventType type, object o) =>
                {
                    // Only the right button saves the dialog's toggle as 1 or 0 and closes the
                    // panel; any other button leaves the panel open.
                    if (type == DialogEventType.RightBtn)
                    {
                        int _show = PublicDialogSys.GetInstance().GetTextToggleValue() ? 1 : 0;
                        PlayerPrefs.SetInt("ShowFuwenDialog", _show);
                        this.Destroy();
                    }
                }, TextDialogType.TwoBtn, 100, false, false, false, true, "确定");
        }
        else
        {
            this.Destroy();
        }
    }
}
