/*
 * Holds the pet screens' state: the tab order of the bag view and of the info view, the pet list,
 * the fragment list, the current tab and the selected indices. InitPetItemDataList fills and sorts
 * the pet list, and the pid methods then find, add or remove entries in it. NextPet and PrevPet
 * move curPetIndex around the list and wrap at both ends. The fragment list is filled from the
 * client's fragment ids and is sorted only on request. Clear empties both lists.
 */
using System.Collections.Generic;

public class PetSysDataHolder
{
    /// <summary>
    /// Tab order of the bag view; the array index is the tab index used by the index/type lookups
    /// below.
    /// </summary>
    PetChildSysType[] m_bagChildSys;
    /// <summary>
    /// Tab order of the info view; it is read the same way as the bag array.
    /// </summary>
    PetChildSysType[] m_infoChildSys;

    //同proto.bag.PetBag属性
    List<PetItemData> m_petItemDataList;
    /// <summary>
    /// Filled only by InitPetFragmentDataList.
    /// </summary>
    List<PetFragmentData> m_petFragmentDataList;


    public PetSysDataHolder()
    {
        m_bagChildSys = new PetChildSysType[] {
            PetChildSysType.BagList, 
            PetChildSysType.BagFragment,
        };

        m_infoChildSys = new PetChildSysType[] {
            PetChildSysType.InfoBase,
            PetChildSysType.InfoStrengthen,
            PetChildSysType.InfoStarUp,
            PetChildSysType.InfoAwakening,
        };

        m_petItemDataList = new List<PetItemData>();
        m_petFragmentDataList = new List<PetFragmentData>();
    }


    public PetChildSysType curType { get; set; }
    /// <summary>
    /// Lists can change without this index being adjusted; GetCurPetItemData goes through the range
    /// check, so an index left past the end yields null.
    /// </summary>
    public int curPetIndex { get; set; }
    public int curPetFragmentIndex { get; set; }

    /// <summary>
    /// Empties both lists but leaves curType and both indices unchanged.
    /// </summary>
    public void Clear()
    {
        if (null != m_petItemDataList)
            m_petItemDataList.Clear();
        if (null != m_petFragmentDataList)
            m_petFragmentDataList.Clear();
    }

    /// <summary>
    /// This replaces the list object with the one PetDataHelper returns, so a list handed out
    /// earlier by GetPetItemDataList no longer belongs to this holder.
    /// </summary>
    public void InitPetItemDataList()
    {
        m_petItemDataList = PetDataHelper.GetAllPetItemData();
        SortPetItemDataList();
    }
    public List<PetItemData> GetPetItemDataList()
    {
        return m_petItemDataList;
    }
    public PetItemData GetCurPetItemData()
    {
        return GetPetItemDataByIndex(curPetIndex);
    }
    public PetItemData GetPetItemDataByIndex(int index)
    {
        PetItemData petItemData = null;
        // With 3 pets, index 3 or -1 yields null.
        if (m_petItemDataList.Count > index && index >= 0)
        {
            petItemData = m_petItemDataList[index];
        }
        return petItemData;
    }

    ///<summary>根据pid查找index</summary>
    public int GetPetIndexByPid(int pid)
    {
        int index = -1;
        // The scan does not stop at a match, so if pids repeat, the last match wins; the result is
        // -1 when there is no match.
        for (int i = 0; i < m_petItemDataList.Count;i++ )
		{
			if(m_petItemDataList[i].pid == pid)
            {
                index = i;
            }

		}
        return index;
    }

    ///<summary>增加宠物</summary>
    public PetItemData AddPetItemData(int pid)
    {
        // Builds an entry from the pet bag's GamePet and appends it unsorted. It returns null and
        // adds nothing when the bag or the pet is missing.
        PetItemData ret = null;
        PetBag petbag = EldaRaCore.GetIntance().pet_bag_;
        if (null != petbag)
        {
            GamePet data = petbag.getGamePet(pid);
            if (null != data)
            {
                ret = new PetItemData(data);
                m_petItemDataList.Add(ret);
            }
        }
        return ret;
    }

    ///<summary>刪除宠物</summary>
    public PetItemData DeletePetItemData(int pid)
    {
        // Returns the removed entry, or null when no pet has that pid.
        PetItemData ret = null;

       
        for (int i = 0; i < m_petItemDataList.Count; i++)
        {
            if (m_petItemDataList[i].pid == pid)
            {
                ret = m_petItemDataList[i];
                m_petItemDataList.Remove(ret);
            }
        }

        return ret;
    }

    ///<summary>根据pid查找宠物</summary>
    public PetItemData GetPetItemDataByPid(int pid)
    {
        PetItemData ret = null;

        // The search stops at the first match.
        for (int i = 0; i < m_petItemDataList.Count; i++)
        {
            if (m_petItemDataList[i].pid == pid)
            {
                ret = m_petItemDataList[i];
                break;
            }
        }

        return ret;
    }

    /// <summary>更新指定sId的碎片</summary>
    public void RefreshPetFragmentData(int sId)
    {

        // Refreshes the counts of fragments with this sId in place; the list is not re-sorted.
        for (int i = m_petFragmentDataList.Count-1; i >=0; i--)
        {
            if (m_petFragmentDataList[i].sId == sId)
            {
                m_petFragmentDataList[i].RefreshCount();
            }
        }
    }

    /// 初始化宠物碎片列表
    public void InitPetFragmentDataList()
    {
        // New entries are appended without clearing the list, so a second call without Clear adds
        // every fragment again.
        List<int> petFragList = GameClient.getAllPetFragIds(GameClient.game_client_.local_client_id_);  
        if(petFragList!=null)
        {
            for(int i=0;i< petFragList.Count;i++)
            {
                // The id is narrowed to ushort for the item lookup.
                GameClient.ItemData itemData =EldaRaCore.GetIntance().getItemData((ushort) petFragList[i]);
                PetFragmentData petFragData = new PetFragmentData(itemData);
                m_petFragmentDataList.Add(petFragData);
            }
        }
    }
    public PetFragmentData GetPetFragmentDataByIndex(int index)
    {
        PetFragmentData petFragmentData = null;
        if (m_petFragmentDataList.Count > index&&index>=0)
        {
            petFragmentData = m_petFragmentDataList[index];
        }
        return petFragmentData;
    }
    public List<PetFragmentData> GetPetFragmentDataList()
    {
        return m_petFragmentDataList;
    }


    public PetChildSysType GetBagChildSysTypeByIndex(int index)
    {
        // Out-of-range indices fall back to BagList; for example, index 5 gives BagList.
        PetChildSysType childSys = PetChildSysType.BagList;
        if (m_bagChildSys.Length > index && index >= 0)
        {
            childSys = m_bagChildSys[index];
        }
        return childSys;
    }

    public PetChildSysType GetInfoChildSysTypeByIndex(int index)
    {
        // Out-of-range indices fall back to InfoBase.
        PetChildSysType childSys = PetChildSysType.InfoBase;
        if (m_infoChildSys.Length > index && index >= 0)
        {
            childSys = m_infoChildSys[index];
        }
        return childSys;
    }
    public int GetBagIndexByChildSysType(PetChildSysType type)
    {
        // Returns -1 when the type is not one of the bag tabs.
        int index = -1;
        for (int i = 0; i < m_bagChildSys.Length; i++)
        {
            if (m_bagChildSys[i] == type)
            {
                index = i;
                break;
            }
        }
        return index;
    }
    public int GetInfoIndexByChildSysType(PetChildSysType type)
    {
        // Returns -1 when the type is not one of the four info tabs.
        int index = -1;
        if (index == -1)
        {
            for (int i = 0; i < m_infoChildSys.Length; i++)
            {
                if (m_infoChildSys[i] == type)
                {
                    index = i;
                    break;
                }
            }
        }
        return index;
    }


    public void NextPet()
    {
        // Wraps past the end: with 3 pets, index 2 goes to 0. With an empty list, the index
        // becomes 0.
        ++curPetIndex;
        if (curPetIndex >= m_petItemDataList.Count)
        {
            curPetIndex = 0;
        }
    }

    public void PrevPet()
    {
        // Wraps below zero: with 3 pets, index 0 goes to 2. With an empty list, the index becomes
        // -1.
        --curPetIndex;
        if (curPetIndex < 0)
        {
            curPetIndex = m_petItemDataList.Count - 1;
        }
    }

    public void SortPetItemDataList()
    {
        // List.Sort is not stable, so pets that compare equal may swap places.
        m_petItemDataList.Sort(PetDataHelper.PetItemDataComparison);
    }
    public void SortPetFragmentDataList()
    {
        // InitPetFragmentDataList does not call this method, so fragments stay in load order until
        // it is called.
        m_petFragmentDataList.Sort(PetDataHelper.PetFragmentDataComparison);
    }
}
