/*
 * Binds one rune item prefab: looks up its sprites and labels by child name once, fills them from
 * FuwenFunctionItemData, and reports clicks with the rune ID. Children missing from the prefab are
 * skipped on every SetData, so the same class serves the bag list and the info panel. The ID comes
 * from the last SetData, and clicks reach the owner only while a callback is set.
 */
using UnityEngine;
using System;
using static GameClient;

public class FuwenFunctionItemUI
{
    const string m_fuwenBgStr = "Sprite_FuwenBg";

    const string m_fuwenFgStr = "Sprite_FuwenFg";

    const string m_suitIconStr = "Sprite_SuitIcon";

    const string m_qualityStr = "Sprite_Quality";

    const string m_selectionStr = "Sprite_Selection";

    const string m_checkStr = "Sprite_Check";

    const string m_newStr = "Sprite_New";

    const string m_fuwenLevStr = "Label_FuwenLevel";

    const string m_nameStr = "Label_Equiped";

    GameObject m_ui;

    UISprite m_fuwenBg;

    UISprite m_fuwenFg;

    UISprite m_suitIcon;

    UISprite m_quality;

    UISprite m_selection;

    UISprite m_check;

    UISprite m_new;

    UILabel m_name;

    UILabel m_fuwenLev;

    int m_fuwenID;

    Action<int> m_callBack;

    public FuwenFunctionItemUI(GameObject go,Action<int> callBack)
    {
        m_callBack = callBack;
        m_ui = go;
        m_fuwenBg = TGCommonFunc.GetComponentByName<UISprite>(m_ui, m_fuwenBgStr);
        m_fuwenFg = TGCommonFunc.GetComponentByName<UISprite>(m_ui, m_fuwenFgStr);
        m_suitIcon = TGCommonFunc.GetComponentByName<UISprite>(m_ui, m_suitIconStr);
        m_quality = TGCommonFunc.GetComponentByName<UISprite>(m_ui, m_qualityStr);
        m_selection = TGCommonFunc.GetComponentByName<UISprite>(m_ui, m_selectionStr);
        m_check = TGCommonFunc.GetComponentByName<UISprite>(m_ui, m_checkStr);
        m_new = TGCommonFunc.GetComponentByName<UISprite>(m_ui, m_newStr);
        m_fuwenLev = TGCommonFunc.GetComponentByName<UILabel>(m_ui, m_fuwenLevStr);
        m_name = TGCommonFunc.GetComponentByName<UILabel>(m_ui, m_nameStr);
        // The whole item object is the click target.
        TGCommonFunc.AddBtnMsg(m_ui, OnSelect, UIButtonMsg.Trigger.OnClick);
    }

    public void Destroy()
    {
        // The ID and callback are cleared so a later click returns early, and DestroyImmediate
        // removes the object at once rather than at the end of the frame.
        m_fuwenID = 0;
        m_callBack = null;
        if (m_ui != null)
        {
            UnityEngine.GameObject.DestroyImmediate(m_ui);
            m_ui = null;
        }
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    public void SetData(FuwenFunctionItemData itemData)
    {
        if (m_fuwenBg != null)
        {
            m_fuwenBg.spriteName = itemData.m_fuwenBg;
        }

        if (m_fuwenFg != null)
        {
            m_fuwenFg.spriteName = itemData.m_fuwenFg;
        }

        if (m_suitIcon != null)
        {
            m_suitIcon.spriteName = itemData.m_suitIcon;
        }

        if (m_quality != null)
        {
            m_quality.spriteName = itemData.m_quality;
        }

        if (m_fuwenLev != null)
        {
            m_fuwenLev.text = itemData.m_fuwenLev;
        }

        if (m_name != null)
        {
            // The label is shown only for a non-empty name.
            m_name.gameObject.SetActive(!string.IsNullOrEmpty(itemData.m_name));
            m_name.text = itemData.m_name;
        }

        if (m_selection != null)
        {
            m_selection.gameObject.SetActive(itemData.m_selection);
        }

        if (m_check != null)
        {
            m_check.gameObject.SetActive(itemData.m_check);
        }

        if (m_new != null)
        {
            m_new.gameObject.SetActive(itemData.m_new);
        }

        // Stored last; before the first SetData it is 0, and OnSelect would pass that 0 on.
        m_fuwenID = itemData.m_fuwenID;
    }

    void OnSelect(GameObject go)
    {
        if (m_callBack == null)
        {
            return;
        }
        m_callBack(m_fuwenID);
    }
}
