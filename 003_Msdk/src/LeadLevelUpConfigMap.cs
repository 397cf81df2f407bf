/*
 * Holds the level-up guide rows on a ScriptableObject and answers queries by level range or by the
 * next level limit above a given level. GetLevelData filters on Level and can collapse rows that
 * share a nonzero SameTag. GetNearestLevelData finds the smallest LevelLimit above the current
 * level, and GetNearestLevelDataList returns the rows that share that limit.
 */
using System.Collections.Generic;
using UnityEngine;

public class LeadLevelUpConfigMap : ScriptableObject, LocalDataMapBase
{
    public List<LeadLevelUpConfigData> m_leadLevelUpDataList = new List<LeadLevelUpConfigData>();

    public void SetMapCsv(string[] rows)
    {
        // Rows that failed to parse are still added, with Level and LevelLimit left at 0.
        m_leadLevelUpDataList.Clear();
        for (int index = 1; index < rows.Length; ++index)
        {
            LeadLevelUpConfigData data = new LeadLevelUpConfigData();
            data.initWithStr(rows[index]);
            m_leadLevelUpDataList.Add(data);
        }
    }

    //true:相同TAG只读取第一个
    public List<LeadLevelUpConfigData> GetLevelData(int minLevel, int maxLevel, bool noSame = true)
    {
        // Both level bounds are inclusive.
        List<LeadLevelUpConfigData> list = new List<LeadLevelUpConfigData>();

        if (noSame)
        {
            // Keeps the first row in list order for each nonzero tag, while untagged rows are all
            // added directly.
            Dictionary<int, LeadLevelUpConfigData> sametagDict = new Dictionary<int, LeadLevelUpConfigData>();
            for (int index = 0; index < m_leadLevelUpDataList.Count; ++index)
            {
                if (m_leadLevelUpDataList[index].Level >= minLevel && m_leadLevelUpDataList[index].Level <= maxLevel)
                {
                    if (m_leadLevelUpDataList[index].SameTag == 0)
                    {
                        list.Add(m_leadLevelUpDataList[index]);
                    }
                    else if (!sametagDict.ContainsKey(m_leadLevelUpDataList[index].SameTag))
                    {
                        sametagDict[m_leadLevelUpDataList[index].SameTag] = m_leadLevelUpDataList[index];
                    }
                }
            }
            // Tagged rows are appended after all untagged ones. For example, rows (level 2, tag
            // 0), (level 3, tag 7) and (level 4, tag 7) with range 1 to 5 give [level 2, level 3].
            list.AddRange(sametagDict.Values);
        }
        else
        {
            for (int index = 0; index < m_leadLevelUpDataList.Count; ++index)
            {
                if (m_leadLevelUpDataList[index].Level >= minLevel && m_leadLevelUpDataList[index].Level <= maxLevel)
                {
                    list.Add(m_leadLevelUpDataList[index]);
                }
            }
        }

        return list;
    }

    public LeadLevelUpConfigData GetNearestLevelData(int curLevel)
    {
        LeadLevelUpConfigData config = null;
        // Starting at int.MaxValue lets any smaller qualifying limit replace it. With limits 10,
        // 20, 10 and curLevel 12 the result is the row with 20; when no limit exceeds curLevel,
        // the result is null.
        int minLevel = int.MaxValue;
        for (int index = 0; index < m_leadLevelUpDataList.Count; ++index)
        {
            int levelLimit = m_leadLevelUpDataList[index].LevelLimit;//重用策划字段
            // Zero and negative limits are ignored, and the strict less-than keeps the first row
            // among equal limits.
            if (levelLimit > 0 && levelLimit > curLevel && levelLimit < minLevel)
            {
                config = m_leadLevelUpDataList[index];
                minLevel = levelLimit;
            }
        }

        return config;
    }

    public List<LeadLevelUpConfigData> GetNearestLevelDataList(int curLevel)
    {
        List<LeadLevelUpConfigData> configList = new List<LeadLevelUpConfigData>();
        // A null result gives an empty list. Otherwise every row with the same LevelLimit,
        // including the one found, comes back in list order.
        LeadLevelUpConfigData firstConfig = GetNearestLevelData(curLevel);
        if (firstConfig != null)
        {
            for (int index = 0; index < m_leadLevelUpDataList.Count; ++index)
            {
                if (m_leadLevelUpDataList[index].LevelLimit == firstConfig.LevelLimit)
                {
                    configList.Add(m_leadLevelUpDataList[index]);
                }
            }
        }

        return configList;
    }
}
