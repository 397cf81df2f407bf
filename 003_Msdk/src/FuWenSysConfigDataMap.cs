/*
 * Holds rune config rows split by type into prefix and suit dictionaries keyed by server id.
 * SetMapCsv fills them from CSV rows. For Unity serialization, OnBeforeSerialize merges both into
 * one dictionary keyed by id, and OnAfterDeserialize splits the restored list back by type.
 */
using System.Collections.Generic;
using UnityEngine;

public class FuWenSysConfigDataMap : SerializableDictionary<int, FuWenSysConfigData>,LocalDataMapBase, ISerializationCallbackReceiver
{
    private Dictionary<int, FuWenSysConfigData> m_prefixDataDic;
    private Dictionary<int, FuWenSysConfigData> m_suitDataDic;
    
    public void SetMapCsv(string[] rows)
    {
        m_prefixDataDic = new Dictionary<int, FuWenSysConfigData>();
        m_suitDataDic = new Dictionary<int, FuWenSysConfigData>();

        // Row 0 is a header and is skipped. Rows of other types are parsed and dropped, and a
        // repeated server id within one type makes Add throw.
        for (int i = 1; i < rows.Length; ++i)
        {
            FuWenSysConfigData data = new FuWenSysConfigData();
            data.initWithStr(rows[i], ',');
            if (data.m_type == FuWenPropType.Prefix)
            {
                m_prefixDataDic.Add(data.m_serverID, data);
            }
            else if (data.m_type == FuWenPropType.Suit)
            {
                m_suitDataDic.Add(data.m_serverID, data);
            }
        }
    }

    /// <summary>
    /// Returns null when the id is not in that type's dictionary.
    /// </summary>
    public FuWenSysConfigData GetFuWenSysConfigData(FuWenPropType type,int id)
    {
        Dictionary<int, FuWenSysConfigData> typeConfigDic=null ;
        if (type == FuWenPropType.Prefix)
        {
            typeConfigDic = m_prefixDataDic;
        }
        else if (type == FuWenPropType.Suit)
        {
            typeConfigDic = m_suitDataDic;
        }

        if (typeConfigDic.ContainsKey(id))
        {
            return typeConfigDic[id];
        }

        return null;
    }

    /// <summary>
    /// Returns the live dictionary, so changes made by callers affect the map.
    /// </summary>
    public Dictionary<int, FuWenSysConfigData> GetFuwenSuitConfigData()
    {
        return m_suitDataDic;
    }

    public void OnBeforeSerialize()
    {
        Dictionary<int, FuWenSysConfigData> tempDic = new Dictionary<int, FuWenSysConfigData>();

        // Prefix and suit rows share one id space here, so the same id in both would make Add
        // throw.
        foreach (var data in m_prefixDataDic)
        {
            tempDic.Add(data.Value.id, data.Value);
        }
        foreach (var data in m_suitDataDic)
        {
            tempDic.Add(data.Value.id, data.Value);
        }

        SerializeDictionary(tempDic);
    }

    public void OnAfterDeserialize()
    {
        List<FuWenSysConfigData> tempList = null;
        DeserializeList(ref tempList);

        m_prefixDataDic = new Dictionary<int, FuWenSysConfigData>();
        m_suitDataDic = new Dictionary<int, FuWenSysConfigData>();
        for (int i = 0; i < tempList.Count; ++i)
        {
            FuWenSysConfigData data = tempList[i];
            if(data.m_type == FuWenPropType.Prefix)
            {
                m_prefixDataDic.Add(data.m_serverID, data);
            }
            else if(data.m_type == FuWenPropType.Suit)
            {
                m_suitDataDic.Add(data.m_serverID, data);
            }
        }
    }
    
}
