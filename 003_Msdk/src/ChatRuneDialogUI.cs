/*
 * Wraps an existing popup object that shows one rune item and its property lists. The popup starts
 * hidden; SetDialogInfo fills the item view and the list view and then shows it. Clicking the
 * background container or the close button hides it again, and DestroyGo tears down both sub-views
 * before the object itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChatRuneDialogUI
{
    private GameObject m_go;
    private FuWenSysItemUI m_itemUI;
    private FuWenPropsListUI m_list;

    public ChatRuneDialogUI(GameObject go)
    {
        m_go = go;
        // Hidden until SetDialogInfo supplies data.
        m_go.SetActive(false);

        GameObject itemUI = TGCommonFunc.GetGameObjectByName(m_go, "FuWenItem");
        m_itemUI = new FuWenSysItemUI(itemUI);
        m_list = new FuWenPropsListUI(m_go, false);

        InitBtns();
    }

    void InitBtns()
    {
        GameObject content = TGCommonFunc.GetGameObjectByName(m_go, "Container");
        // The background container gets the same close handler as the button, so tapping it also
        // dismisses the popup.
        TGCommonFunc.AddBtnMsg(content, OnClickCloseBtn, UIButtonMsg.Trigger.OnClick, AudioType.Com);

        GameObject btn = TGCommonFunc.GetGameObjectByName(m_go, "Button_Close");
        TGCommonFunc.AddBtnMsg(btn, OnClickCloseBtn, UIButtonMsg.Trigger.OnClick, AudioType.Com);
    }

    public void SetDialogInfo(FuWenSysItemData itemData, string fuWenName, string quality, string equipState,
        List<FuWenPropData> runeProps, List<FuWenPropData> suitProps)
    {
        m_go.SetActive(true);
        m_itemUI.SetData(itemData, false, false, false);
        m_list.SetData(fuWenName, quality, equipState, runeProps, suitProps);
    }

    void OnClickCloseBtn(GameObject go)
    {
        m_go.SetActive(false);
    }

    /// <summary>
    /// Each reference is nulled after it is destroyed, so a second call skips what is already gone.
    /// </summary>
    public void DestroyGo()
    {
        if ( m_itemUI != null )
        {
            m_itemUI.Destroy();
            m_itemUI = null;
        }

        if ( m_list != null )
        {
            m_list.Destroy();
            m_list = null;
        }

        if ( m_go != null )
        {
            GameObject.Destroy( m_go );
            m_go = null;
        }
    }
}
