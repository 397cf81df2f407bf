/*
 * Drives the rune recast panel: one slot that shows the rune to recast or an empty placeholder, a
 * cost label, a recast button and a particle effect. Clicking recast calls the owner's callback
 * only while the effect is hidden, so PlayerAnim and EndAnim bracket a period in which further
 * clicks are ignored. ResultUI lazily builds the result panel under the same root and passes it
 * the same callback. Clicking the background collider hands control back through the handler's
 * OnFuwenPlayTween(null).
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

public class FuwenFunctionRecastUI
{
    private const string m_recastBtnStr = "Button_Recast";
    private const string m_costValueStr = "Label_CostValue";
    private const string m_recastFuwenStr = "RecastFuWen";
    private const string m_fuwenItemStr = "FuWenItem";
    private const string m_qualityStr = "Sprite_Question";
    private GameObject m_ui;

    private FuWenSynthItemUI m_fuwenRecast;
    private FuwenRecastResultUI m_resultUI;
    /// <summary>
    /// 0 while the slot is empty; otherwise the ID of the rune last passed to SetData.
    /// </summary>
    public int m_runeID;
    private UILabel m_costValue;
    private Action m_callBack;

    private List<ScreenPannerHelper> m_helpers;
    private GameObject m_particle;

    private IFuWenHandler m_handler;

    public FuwenFunctionRecastUI(GameObject parent, Action callBack, IFuWenHandler handler)
    {
        m_ui = PubMethod.GetInstanceGObyPath("FuWenSys/FuwenFunctionUI/Recast", parent);
        m_callBack = callBack;
        m_handler = handler;
        m_fuwenRecast = GetSynthItemUI(m_recastFuwenStr);
        m_costValue = TGCommonFunc.GetComponentByName<UILabel>(m_ui, m_costValueStr);
        GameObject go = TGCommonFunc.GetGameObjectByName(m_ui, m_recastBtnStr);
        TGCommonFunc.AddBtnMsg(go, OnRecastBtn, UIButtonMsg.Trigger.OnClick, AudioType.AT_BUTTON_High);

        m_particle = TGCommonFunc.GetGameObjectByName(m_ui, "FXU_FuWenChongZhu");

        m_helpers = new List<ScreenPannerHelper>();
        // Only direct children of the effect are checked for helpers that PlayerAnim restarts;
        // deeper descendants are not collected.
        for (int i = 0; i < m_particle.transform.childCount; i++)
        {
            ScreenPannerHelper helper = m_particle.transform.GetChild(i).GetComponent<ScreenPannerHelper>();
            if (helper != null)
            {
                m_helpers.Add(helper);
            }
        }
        // The effect starts hidden, which is also what lets OnRecastBtn fire the first time.
        m_particle.SetActive(false);
        
        //Fuwen recast page close
        GameObject closeObj = TGCommonFunc.GetGameObjectByName(m_ui, "ContainerCollider");
        TGCommonFunc.AddBtnMsg(closeObj, obj =>
        {
            m_handler.OnFuwenPlayTween(null);
        }, UIButtonMsg.Trigger.OnClick, AudioType.AT_BUTTON_High);
    }

    #region ExtraUIBind
    /// <summary>
    /// Result UI
    /// </summary>
    public FuwenRecastResultUI ResultUI
    {
        get
        {
            // Rebuilt when it was never created or after its own Destroy cleared m_ui; a new
            // instance starts hidden.
            if(m_resultUI == null || m_resultUI.m_ui == null)
            {
                GameObject go = PubMethod.GetInstanceGObyPath("FuWenSys/FuwenFunctionUI/FuwenRecastResult", m_ui);
                m_resultUI = new FuwenRecastResultUI(go, m_callBack);
                m_resultUI.SetActive(false);
            }
            return m_resultUI;
        }
    }
    #endregion

    public void SetData(FuWenSysItemData fuwenItemData, string costValue)
    {
        if (fuwenItemData == null)
        {
            // With no rune, show the placeholder sprite, hide the item and reset the ID to 0.
            m_fuwenRecast.m_synthFlag.SetActive(true);
            m_fuwenRecast.m_synthUI.SetActive(false, true, false);
            m_runeID = 0;
        }
        else
        {
            m_fuwenRecast.m_synthFlag.SetActive(false);
            m_fuwenRecast.m_synthUI.SetActive(true, true, true);
            m_fuwenRecast.m_synthUI.SetData(fuwenItemData, false, false, false);
            m_runeID = fuwenItemData.m_fuWenID;
        }
        m_costValue.text = costValue;
    }

    public void SetCostValue(string costValue)
    {
        m_costValue.text = costValue;
    }

    /// <summary>
    /// Always returns the slot to its empty placeholder state but leaves m_runeID and the cost
    /// label as they were.
    /// </summary>
    public void SetActive(bool active)
    {
        m_ui.SetActive(active);
        m_fuwenRecast.m_synthFlag.SetActive(true);
        m_fuwenRecast.m_synthUI.SetActive(false, true, false);
    }

    #region Fuwen Synth Item
    /// <summary>
    /// Looks up the named container, then its FuWenItem and Sprite_Question children, and wraps
    /// them as one slot with null as the third argument.
    /// </summary>
    private FuWenSynthItemUI GetSynthItemUI(string synthItemName)
    {
        GameObject go = TGCommonFunc.GetGameObjectByName(m_ui, synthItemName);
        GameObject subGo = TGCommonFunc.GetGameObjectByName(go, m_fuwenItemStr);
        FuWenSysItemUI itemUi = new FuWenSysItemUI(subGo);
        GameObject subGo1 = TGCommonFunc.GetGameObjectByName(go, m_qualityStr);
        FuWenSynthItemUI fuwenSynthItemUI = new FuWenSynthItemUI(itemUi, subGo1, null);
        return fuwenSynthItemUI;
    }
    #endregion

    private void OnRecastBtn(GameObject go)
    {
        if(m_callBack != null && m_particle != null)
        {
            if (!m_particle.activeSelf)
            {
                m_callBack.Invoke();
            }
        }
    }

    /// <summary>
    /// Toggling each helper's object off and then on after Reset restarts its animation from the
    /// beginning; the effect stays active until EndAnim.
    /// </summary>
    public void PlayerAnim()
    {
        m_particle.SetActive(true);
        for (int i = 0; i < m_helpers.Count; i++)
        {
            m_helpers[i].Reset();
            m_helpers[i].gameObject.SetActive(false);
            m_helpers[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 动画播放完毕,不说明玩家操作结束,只是动画播放完毕
    /// </summary>
    public void EndAnim()
    {
        m_particle.SetActive(false);
    }

    public void Destroy()
    {
        if(m_ui != null)
        {
            GameObject.Destroy(m_ui);
            m_ui = null;
        }
    }
}
