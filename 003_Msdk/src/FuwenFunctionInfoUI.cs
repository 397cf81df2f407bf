/*
 * Shows the selected rune in the info panel: one FuwenFunctionItemUI for its icon and a
 * FuWenPropsListUI for its properties, plus a UIPlayTween for showing and hiding. m_runeID holds
 * the ID of the rune last shown.
 */
using UnityEngine;
using static GameClient;
using Protocol;
using System.Collections.Generic;

public class FuwenFunctionInfoUI
{
    const string m_selectFuwenInfoStr = "SelectFuwenInfo";

    const string m_fuwenFuncItemStr = "FuWenFuncItem";

    GameObject m_ui;

    FuwenFunctionItemUI m_itemUI;

    FuWenPropsListUI m_propListUI;

    UIPlayTween m_playTween;

    public int m_runeID;

    public FuwenFunctionInfoUI(GameObject go)
    {
        m_ui = go;
        GameObject fuwenFuncItem = TGCommonFunc.GetGameObjectByName(m_ui, m_fuwenFuncItemStr);
        // Built without a callback, so clicks on this item do nothing.
        m_itemUI = new FuwenFunctionItemUI(fuwenFuncItem, null);
        GameObject go_propList = TGCommonFunc.GetGameObjectByName(m_ui, m_selectFuwenInfoStr);
        m_propListUI = new FuWenPropsListUI(go_propList, false);
        m_playTween = m_ui.GetComponent<UIPlayTween>();
    }

    public void SetFuncItemData(FuwenFunctionItemData itemData)
    {
        // The ID drops to 0 first, so null data leaves 0 while the item keeps its previous
        // visuals.
        m_runeID = 0;
        if (itemData != null)
        {
            m_runeID = itemData.m_fuwenID;
            m_itemUI.SetData(itemData);
        }
    }

    public void SetPropListUI(string fuWenName,string quality, string equipState, List<FuWenPropData> runeProps, List<FuWenPropData> suitProps)
    {
        m_propListUI.SetData(fuWenName,quality, equipState, runeProps, suitProps);
    }

    public void PlayTween(bool forward)
    {
        m_playTween.Play(forward);
    }
}
