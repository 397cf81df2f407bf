/*
 * Loads a gift-row prefab asynchronously and, once it arrives, builds one FamilyGiftInfo row under
 * the GiftList scroll for each FamilyGiftDataMap entry whose toggle type is Job. The chamber
 * callback travels through the loader's extra arguments, so OverBundle can hand it to every row.
 * ShowRedPoint later finds the row whose NPC name matches the config entry for a function type and
 * sets its red point and button background. Destory tears down every row and releases the cached
 * bundle for the same path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class FamilyActivityListUI
{
    private GameObject m_ui;
    private UIScrollView m_scroll;
    private List<FamilyGiftInfo> m_list;

    /// <summary>
    /// The callback is passed on as the loader's extra argument. Until OverBundle runs, m_list and
    /// m_scroll stay null, and ShowRedPoint and Destory check m_list for that.
    /// </summary>
    public FamilyActivityListUI(GameObject go, Family.FamilySysChamber.IFamilySysChamber callBack)
    {
        m_ui = go;
        EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("FamilySys/FamilySysChamber/GiftInfo", AssetType.AT_Ui, OverBundle, callBack);
    }

    private void OverBundle(UnityEngine.Object bundle, params object[] _params)
    {
        // Returns early without the loaded prefab or the forwarded callback. m_list then stays
        // null, so ShowRedPoint and Destory skip the rows.
        if (_params == null || _params.Length < 1 || bundle == null)
        {
            return;
        }

        Family.FamilySysChamber.IFamilySysChamber callBack = (Family.FamilySysChamber.IFamilySysChamber)_params[0];

        m_scroll = TGCommonFunc.GetComponentByName<UIScrollView>(m_ui, "GiftList");
        UIGrid grid = TGCommonFunc.GetComponentByName<UIGrid>(m_ui, "GiftList");
        m_list = new List<FamilyGiftInfo>();
        FamilyGiftDataMap map = TGLocalDataManager.GetLocalDataMap<FamilyGiftDataMap>();
        // m_list already exists by this point, so this return leaves an empty list rather than
        // null.
        if (map == null || m_scroll == null)
        {
            return;
        }
        foreach (var cur in map.m_dic)
        {
            if (cur.Value.m_toggleType == (int)FamilyToggleType.Job)
            {
                FamilyGiftInfo giftInfo = new FamilyGiftInfo(bundle, m_scroll.gameObject, callBack);
                giftInfo.SetData(cur.Value, true);
                m_list.Add(giftInfo);
            }
            if (grid)
            {
                grid.repositionNow = true;
            }
        }
    }
    public void SetActive(bool active)
    {
        if (m_ui != null)
        {
            m_ui.SetActive(active);
        }
    }

    /// <summary>
    /// Stops at the first row whose NPC name matches. For the South type the button background is
    /// always hidden. For any other type it is shown only while the red point is off.
    /// </summary>
    public void ShowRedPoint(bool active, FamilyFuncType type)
    {
        FamilySysInfoConfig config = TGLocalDataManager.GetLocalDataMap<FamilySysInfoConfig>();
        if (config != null)
        {
            FamilySysInfo info = config.GetFamilySysInfo(type);
            if (info == null || m_list == null)
            {
                return;
            }

            for (int i = 0; i < m_list.Count; i++)
            {
                if (m_list[i].m_npcName == info.m_npcName)
                {
                    if (type == FamilyFuncType.South)
                    {
                        m_list[i].ShowRedPoint(active);
                        m_list[i].SetBtnBgActive(false);
                    }
                    else
                    {
                        m_list[i].ShowRedPoint(active);
                        m_list[i].SetBtnBgActive(!active);
                    }
                    break;
                }
            }
        }
    }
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
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("FamilySys/FamilySysChamber/GiftInfo");
    }
}
