/*
 * A list of family gifts filled once the gift prefab loads asynchronously, with one FamilyGiftInfo
 * per table row of toggle type 1. The callback travels through the load parameters to each entry.
 * ShowItemPoint then sets the red point and gray state by gift type, and Destory releases the
 * entries and the pooled prefab.
 */
using UnityEngine;
using System.Collections.Generic;
using Family.FamilySysChamber;

public class FamilyGiftListUI
{
    GameObject m_ui;
    UIScrollView m_scroll;
    List<FamilyGiftInfo> m_list;

    public FamilyGiftListUI(GameObject go, IFamilySysChamber callBack)
    {
        m_ui = go;
        EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("FamilySys/FamilySysChamber/GiftInfo", AssetType.AT_Ui, OverBundle, callBack);
    }

    void OverBundle(UnityEngine.Object bundle, object[] _params)
    {
        object[] param = _params;
        if (param == null || param.Length < 1) { return; }
        if (bundle == null) { return; }
        // The callback comes back as the first load parameter; missing parameters or a missing
        // bundle stop the fill with m_list still null.
        IFamilySysChamber callBack = (IFamilySysChamber)param[0];

        m_scroll = TGCommonFunc.GetComponentByName<UIScrollView>(m_ui, "GiftList");
        UIGrid grid = TGCommonFunc.GetComponentByName<UIGrid>(m_ui, "GiftList");
        m_list = new List<FamilyGiftInfo>();

        FamilyGiftDataMap giftMap = TGLocalDataManager.GetLocalDataMap<FamilyGiftDataMap>();
        if (giftMap == null || m_scroll == null) { return; }
        foreach (var item in giftMap.m_dic)
        {
            // Only rows of toggle type 1 get an entry here.
            if (item.Value.m_toggleType == 1)
            {
                FamilyGiftInfo giftInfo = new FamilyGiftInfo(bundle, m_scroll.gameObject, callBack);
                giftInfo.SetData(item.Value);
                m_list.Add(giftInfo);
            }

            // The grid is flagged for repositioning on each pass through the loop.
            if (grid)
            {
                grid.repositionNow = true;
            }
        }
    }
    /// <summary>
    /// Sets the active.
    /// </summary>
    /// <param name="active">If set to <c>true</c> active.</param>
    public void SetActive(bool active)
    {
        if (m_ui != null)
        {
            m_ui.SetActive(active);
        }
    }

    /// <summary>
    /// Shows the item point.
    /// </summary>
    /// <param name="active">If set to <c>true</c> active.</param>
    /// <param name="type">Type.</param>
    public void ShowItemPoint(bool active, FamilyGiftType type, bool onlyShowBtn=false)
    {
        for (int i = 0; i < m_list.Count; i++)
        {
            // Every entry with a matching gift type is updated.
            if (m_list[i].GiftType == type)
            {
                if (onlyShowBtn)
                {
                    m_list[i].SetBtnBgActive(false);
                }
                else
                {
                    // The button is grayed when the point is off, for example active false shows
                    // no point and a gray button, while onlyShowBtn keeps the button normal either
                    // way.
                    m_list[i].SetBtnBgActive(!active);
                }
                m_list[i].ShowRedPoint(active);
            }
        }
    }


    /// <summary>
    /// Destory this instance.
    /// </summary>
    public void Destory()
    {
        m_ui = null;
        m_scroll = null;
        if (m_list != null)
        {
            for (int i = 0; i < m_list.Count; i++)
            {
                m_list[i].Destory();
            }
            m_list.Clear();
            m_list = null;
        }
        // The pooled GiftInfo bundle is released by its load path after the entries are dropped.
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("FamilySys/FamilySysChamber/GiftInfo");
    }
}
