/*
 * Detail dialog for an equipped fashion item. The constructor finds four child sections by name
 * and wraps each in its own view class, using the long layout (isShort false). It then binds the
 * remove, upgrade and close buttons to the IPlayerFashionSysCallback. Refresh hands each part of
 * FashionItemData to its section, then repositions the outer table and resizes the window to fit
 * the new content. Destroy tears down the sections and drops references, leaving the dialog object
 * in place.
 */
using UnityEngine;

public class EquipFashionDialog
{
    private GameObject m_dialog;

    private FashionItemHeader m_itemHeader;
    private FashionBasePropertyList m_basePropertyList;
    private FashionCardPropertyList m_cardPropertyList;
    private FashionEffectList m_effectList;

    private UITable m_table;
    private AdaptiveWindow m_adaptiveWindow;

    public EquipFashionDialog(GameObject dialog, IPlayerFashionSysCallback callback)
    {
        m_dialog = dialog;

        // AdaptiveWindow must sit on the dialog root itself, not on a child.
        m_adaptiveWindow = m_dialog.GetComponent<AdaptiveWindow>();

        GameObject gameObject = TGCommonFunc.GetGameObjectByName(m_dialog, "FashionItemHeader");
        m_itemHeader = new FashionItemHeader(gameObject);

        gameObject = TGCommonFunc.GetGameObjectByName(m_dialog, "BasePropertyList");
        m_basePropertyList = new FashionBasePropertyList(gameObject, false, callback);

        gameObject = TGCommonFunc.GetGameObjectByName(m_dialog, "CardPropertyList");
        m_cardPropertyList = new FashionCardPropertyList(gameObject, false);

        gameObject = TGCommonFunc.GetGameObjectByName(m_dialog, "EffectList");
        m_effectList = new FashionEffectList(gameObject, false, callback);

        m_table = TGCommonFunc.GetComponentByName<UITable>(m_dialog, "Panel_Content");
        // The table is initialised once here; Refresh only repositions it.
        m_table.ManuallyInit();

        gameObject = TGCommonFunc.GetGameObjectByName(m_dialog, "Btn_Remove");
        TGCommonFunc.AddBtnMsg(gameObject, (GameObject obj) =>
        {
            // Remove only notifies the callback and leaves the dialog open.
            callback.OnRemoveFashion();
        });

        gameObject = TGCommonFunc.GetGameObjectByName(m_dialog, "Btn_Upgrade");
        TGCommonFunc.AddBtnMsg(gameObject, (GameObject obj) =>
        {
            // Upgrade switches the fashion sub-system first and then hides this dialog.
            callback.OnChangeSubSys(FashionSubSys.Upgrade);
            Show(false);
        });

        gameObject = TGCommonFunc.GetGameObjectByName(m_dialog, "Btn_Close");
        TGCommonFunc.AddBtnMsg(gameObject, (GameObject obj) =>
        {
            Show(false);
        });
    }

    public void Show(bool show)
    {
        m_dialog.SetActive(show);
    }

    public void Refresh(FashionItemData data)
    {
        m_itemHeader.Refresh(data);

        m_basePropertyList.Refresh(data.PropertyDatas);

        m_cardPropertyList.Refresh(data.BuffProperty);

        m_effectList.Refresh(data.EffectDatas);

        // Runs after every section is filled, so the outer layout and window size use the
        // sections' new sizes.
        m_table.Reposition();
        m_adaptiveWindow.ReSize();
    }

    public void Destroy()
    {
        // Only references are released; the dialog GameObject is not destroyed here.
        m_dialog = null;
        m_table = null;
        m_adaptiveWindow = null;

        if (m_itemHeader != null)
        {
            m_itemHeader.Destroy();
            m_itemHeader = null;
        }

        if (m_basePropertyList != null)
        {
            m_basePropertyList.Destroy();
            m_basePropertyList = null;
        }

        if (m_cardPropertyList != null)
        {
            m_cardPropertyList.Destroy();
            m_cardPropertyList = null;
        }

        if (m_effectList != null)
        {
            m_effectList.Destroy();
            m_effectList = null;
        }
    }
}
