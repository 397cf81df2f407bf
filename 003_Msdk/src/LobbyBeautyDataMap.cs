/*
 * Keeps the parsed LobbyBeautyData rows in a serialized list and offers lookups over them by
 * position and by beautyId.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 卡牌失落美女
/// LobbyBeatyData.csv
/// </summary>
public class LobbyBeautyDataMap : ScriptableObject, LocalDataMapBase
{
    [SerializeField]
    private List<LobbyBeautyData> m_dataList;

    public LobbyBeautyDataMap()
    {
        m_dataList = new List<LobbyBeautyData>();
    }

    public int[] GetBeautyIds()
    {
        // Returns null, not an empty array, when no rows are loaded.
        int count = m_dataList.Count;
        int[] ids = null;
        if (count > 0)
        {
            ids = new int[count];
            for (int i = 0; i < m_dataList.Count; ++i)
            {
                ids[i] = m_dataList[i].beautyId;
            }
        }
        return ids;
    }

    public LobbyBeautyData GetDataById(int id)
    {
        LobbyBeautyData beautyData = null;
        // The loop does not stop at a match, so if an id repeats, the last row with that id wins.
        // Returns null when the id is absent.
        for (int i = 0; i < m_dataList.Count; ++i)
        {
            if (m_dataList[i].beautyId == id)
            {
                beautyData = m_dataList[i];
            }
        }
        return beautyData;
    }

    /// <summary>
    /// Does not clear the list, so rows are appended to any rows already loaded.
    /// </summary>
    public void SetMapCsv(string[] rows)
    {
        for (int i = Cst.VALID_DATA_BASE_LINE; i < rows.Length; ++i)
        {
            LobbyBeautyData data = new LobbyBeautyData();
            data.initWithStr(rows[i]);
            m_dataList.Add(data);
        }
    }
}
