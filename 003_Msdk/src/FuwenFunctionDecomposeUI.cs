/*
 * Builds the rune decompose panel under a given parent and shows one rune slot that is either
 * empty or holds a rune. The slot is a FuWenSynthItemUI assembled from the DecomposeFuWen child,
 * whose Animation and the separate FXU_FenJie effect make up the decompose visuals. The decompose
 * button only invokes the owner's callback, and clicks on ContainerCollider ask the handler to
 * play its tween with null. PlayAnim starts the visuals and EndAnim stops them, while SetData and
 * SetActive switch the slot between its empty and filled looks.
 */
using UnityEngine;
using System;
using static GameClient;
using Protocol;

public class FuwenFunctionDecomposeUI
{
    const string m_pathStr = "FuWenSys/FuwenFunctionUI/Decompose";

    //符文分解
    const string m_decomposFuwenStr = "DecomposeFuWen";

    const string m_decomposBtnStr = "Button_Decompose";

    const string m_fuwenItemStr = "FuWenItem";

    const string m_qualityStr = "Sprite_Question";

    GameObject m_ui;

    FuWenSynthItemUI m_fuwenDecompose;

    Action m_callBack;

    Animation m_anim;

    GameObject m_fenjieGo;

    IFuWenHandler m_handler;

    public FuwenFunctionDecomposeUI(GameObject parent, Action callBack,IFuWenHandler handler )
    {
        m_ui = PubMethod.GetInstanceGObyPath(m_pathStr, parent);
        m_callBack = callBack;
        m_handler = handler;
        m_fuwenDecompose = GetSynthItemUI(m_decomposFuwenStr);
        var go = TGCommonFunc.GetGameObjectByName(m_ui, m_decomposBtnStr);
        TGCommonFunc.AddBtnMsg(go, OnDecomposeBtn, UIButtonMsg.Trigger.OnClick);
        m_anim = TGCommonFunc.GetComponentByName<UnityEngine.Animation>(m_ui, m_decomposFuwenStr);
        // The Animation sits on the slot object and is disabled at once, so nothing plays until
        // PlayAnim.
        m_anim.enabled = false;
        m_fenjieGo = TGCommonFunc.GetGameObjectByName(m_ui, "FXU_FenJie");
        // The effect stays hidden until PlayAnim.
        m_fenjieGo.SetActive(false);
        var player = TGCommonFunc.GetGameObjectByName(m_ui, "ContainerCollider");
        TGCommonFunc.AddBtnMsg(player, (GameObject obj) =>
        {
            m_handler.OnFuwenPlayTween(null);
        }, UIButtonMsg.Trigger.OnClick);
    }

    public void Destroy()
    {
        if (m_ui != null)
        {
            UnityEngine.GameObject.Destroy(m_ui);
            m_ui = null;
        }
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="fuwenItemData"></param>
    public void SetData(FuWenSysItemData fuwenItemData, bool mulityItem = false)
    {
        // Null data means an empty slot: the placeholder shows and the multi marker follows
        // mulityItem, which has no effect when a rune is given.
        if (fuwenItemData == null)
        {
            m_fuwenDecompose.m_synthFlag.SetActive(true);
            m_fuwenDecompose.m_synthUI.SetActive(false, true, false);
            m_fuwenDecompose.m_mulityGo.SetActive(mulityItem);
        }
        else
        {
            m_fuwenDecompose.m_synthFlag.SetActive(false);
            m_fuwenDecompose.m_synthUI.SetActive(true, true, true);
            m_fuwenDecompose.m_synthUI.SetData(fuwenItemData, false, false, false);
            m_fuwenDecompose.m_mulityGo.SetActive(false);
        }
    }

    /// <summary>
    /// 当符文分解界面隐藏时重设分解符文
    /// </summary>
    public void SetActive(bool active)
    {
        // Whatever active is, the slot returns to its empty look with no multi marker, so a
        // reopened panel never shows the previous rune.
        m_ui.SetActive(active);
        m_fuwenDecompose.m_synthFlag.SetActive(true);
        m_fuwenDecompose.m_synthUI.SetActive(false, true, false);
        m_fuwenDecompose.m_mulityGo.SetActive(false);
    }

    FuWenSynthItemUI GetSynthItemUI(string synthItemName)
    {
        // Collects the rune item, quality placeholder and multi marker under the named slot and
        // bundles them.
        GameObject itemGo = TGCommonFunc.GetGameObjectByName(m_ui, synthItemName);
        GameObject fuwen = TGCommonFunc.GetGameObjectByName(itemGo, m_fuwenItemStr);
        FuWenSysItemUI ui = new FuWenSysItemUI(fuwen);
        var quality = TGCommonFunc.GetGameObjectByName(itemGo, m_qualityStr);
        var mulityItem= TGCommonFunc.GetGameObjectByName(itemGo, "Sprite_Mulity");
        FuWenSynthItemUI synthUI = new FuWenSynthItemUI(ui, quality, mulityItem);
        return synthUI;
    }

    void OnDecomposeBtn(GameObject go)
    {
        if (m_callBack != null)
        {
            m_callBack();
        }
    }

    /// <summary>
    /// 播放符文消失到下一个符文出现的动画
    /// </summary>
    public void PlayAnim()
    {
        if (!m_anim.enabled)
        {
            m_anim.enabled = true;
        }
        // Turning the slot object off and on makes it go through Unity's disable and enable even
        // when it was already active.
        m_anim.gameObject.SetActive(false);
        m_anim.gameObject.SetActive(true);
        
        m_fenjieGo.SetActive(true);
    }

    public void EndAnim()
    {
        // Stops the Animation component and hides the effect but leaves the slot object active.
        m_anim.enabled = false;
        m_fenjieGo.SetActive(false);
    }

}
