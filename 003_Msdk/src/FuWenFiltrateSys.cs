/*
 * Drives a rune filter panel. Show opens FuWenFiltrateUI reset to normal sort and suit 0. The
 * Show*Btn methods open a popup list of either sort labels or suit names and record which kind is
 * open. SubmitFiltrateType turns the picked index into m_sortType or m_suitID and redraws the
 * panel. m_curType is the shared state that decides how an index is read, and StartFiltrate hands
 * the chosen criteria to the IFuWenHandler and then destroys the panel.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 符文过滤系统
/// </summary>
public class FuWenFiltrateSys : IFuwenFiltrate
{
    private FuWenFiltrateUI m_filtrateUI;                //符文过滤系统UI
    private FuWenFiltrateTypeUI m_typeUI;                //符文过滤类型UI
    private FuwenFiltrateType m_curType;                 //当前点击类型
    private EFuWenSortType m_sortType;                  //点击排序类型
    private int m_suitID;                                //套装ID
    /// <summary>
    /// Lines up with the popup labels minus the leading 全部 entry, so label n (n ≥ 1) stands for
    /// m_suitLabelIDs[n - 1].
    /// </summary>
    private List<int> m_suitLabelIDs = new List<int>();  //套装列表项对应的套装ID
    private IFuWenHandler m_callBack;

    public FuWenFiltrateSys(IFuWenHandler callBack)
    {
        m_callBack = callBack;
    }

    #region 实现 IFuwenFiltrate 接口
    void IFuwenFiltrate.ShowIncludeSuitBtn()
    {
        m_curType = FuwenFiltrateType.SuitInclude;

        // The list is built only when no popup exists; CloseFiltrateType clears m_typeUI so the
        // next call rebuilds it.
        if (m_typeUI == null)
        {
            m_typeUI = new FuWenFiltrateTypeUI();
            List<string> list = new List<string>();
            // getRuneSuitIds fills this 20-slot buffer, and its return value is used as the count
            // of valid entries for the loop below.
            int [] suit_ids = new int [20];
            int size = GameClient.game_client_.getRuneSuitIds(suit_ids);
            list.Add("全部");
            m_suitLabelIDs.Clear();
            for (int i = 0; i < size; ++i)
            {
                GameClient.SFuwenSuitData suit_data = GameClient.game_client_.getRuneSuitData(suit_ids[i]);
                // Suits without data are skipped in both lists together, which keeps labels and
                // ids aligned: ids 5, 7, 9 with no data for 7 give labels 全部, name of 5, name of 9
                // and m_suitLabelIDs 5, 9.
                if (null != suit_data)
                {
                    list.Add(suit_data.suit_name_);
                    m_suitLabelIDs.Add(suit_ids[i]);
                }
            }
            m_typeUI.Init(list, this);
        }
    }

    void IFuwenFiltrate.ShowSortFuWenBtn()
    {
        m_curType = FuwenFiltrateType.Sort;

        if (m_typeUI == null)
        {
            m_typeUI = new FuWenFiltrateTypeUI();
            List<string> list = new List<string>();
            // Labels follow the dictionary's enumeration order, and GetSortTypeID casts the picked
            // index straight to EFuWenSortType, so position n in this list selects enum value n.
            foreach (var item in FuWenFiltrateUI.m_sortTypeToLabelDic)
            {
                list.Add(item.Value);
            }
            m_typeUI.Init(list, this);
        }
    }

    void IFuwenFiltrate.StartFiltrate(List<string> includeProp, EFuWenSortType sortType, int suitID,bool includeEquipRune)
    {
        m_callBack.StartFiltrate(includeProp,sortType, suitID, includeEquipRune);
        Destroy();
    }

    void IFuwenFiltrate.SubmitFiltrateType(int index)
    {
        // Index mapping must agree with the popup list. For suits, 0 means all and index n maps to
        // the config entry whose server id is the suit id shown at label n.
        FreshID(index);
        m_filtrateUI.Show(m_sortType, m_suitID);
    }

    void IFuwenFiltrate.CloseFiltrateType()
    {
        // MaxValue matches neither branch in FreshID, so an index submitted with no popup open
        // changes nothing.
        m_curType = FuwenFiltrateType.MaxValue;
        m_typeUI = null;
    }

    void IFuwenFiltrate.OnResetUI()
    {
        m_filtrateUI.ResetUI();
    }
    #endregion


    #region 提供接口方法

    public void Destroy()
    {
        if (m_filtrateUI != null)
        {
            m_filtrateUI.Destroy();
            m_filtrateUI = null;
        }
    }

    public void Show()
    {
        if (m_filtrateUI == null)
        {
            m_filtrateUI = new FuWenFiltrateUI(this);
            m_filtrateUI.Init();
        }

        // Every Show restarts from normal sort and suit 0 (all suits), even when the panel already
        // exists.
        m_sortType = EFuWenSortType.Normal;
        m_suitID = 0;

        m_filtrateUI.Show(m_sortType, m_suitID);
    }

    public void Hide()
    {
        if (m_filtrateUI != null)
        {
            m_filtrateUI.Hide();
        }
    }
    #endregion

    #region 私有方法
    private void FreshID(int index)
    {
        if (m_curType == FuwenFiltrateType.SuitInclude)
        {
            GetIncludeSuitID(index);
        }
        else if (m_curType == FuwenFiltrateType.Sort)
        {
            GetSortTypeID(index);
        }
    }

    private int GetSortTypeID(int index)
    {
        // Only indices 0 to 3 are accepted; anything else returns -1 and leaves m_sortType as it
        // was.
        if (index >= 0 && index <= 3)
        {
            m_sortType = (EFuWenSortType)index;
            return index;
        }

        return -1;
    }

    private int GetIncludeSuitID(int index)
    {
        FuWenSysConfigDataMap dataMap = TGLocalDataManager.GetLocalDataMap<FuWenSysConfigDataMap>();
        if (dataMap != null)
        {
            Dictionary<int, FuWenSysConfigData> dicFuWenConfig = dataMap.GetFuwenSuitConfigData();
            int i = 0;
            // Index 0 is the 全部 label and clears the suit filter; if the config map is missing,
            // m_suitID keeps its previous value even for 0.
            if (index == 0)
            {
                m_suitID = 0;
            }
            else
            {
                foreach (var item in dicFuWenConfig)
                {
                    // Looks for the config entry whose server id equals the label's suit id, e.g.
                    // index 2 with m_suitLabelIDs 5, 9 matches the entry with m_serverID 9; with
                    // no match m_suitID stays unchanged and -1 is returned.
                    if (index > 0 && index - 1 < m_suitLabelIDs.Count && item.Value.m_serverID == m_suitLabelIDs[index - 1])
                    {
                        m_suitID = item.Value.m_serverID;
                        return m_suitID;
                    }
                    ++i;
                }
            }
        }

        return -1;
    }
    #endregion
}
