/*
 * Reads CSV rows into lists of passive skill entries, one list per hero type, and orders each list
 * by ascending skill time. SetMapCsv parses each data row into a PassiveSkillInfo and groups it
 * under its hero type. It then sorts every list with the shared PassiveSkillInfoComparer. Callers
 * read the sorted lists through the public m_passiveInfo dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;




public class PassiveSkillInfo
{
    /// <summary>
    /// Skill Type
    /// </summary>
    public readonly int m_skillType;

    /// <summary>
    /// Skill Time
    /// </summary>
    public readonly double m_skillTime;

    public PassiveSkillInfo(int skillType, double skillTime)
    {
        m_skillType = skillType;
        m_skillTime = skillTime;
    }

    /// <summary>
    /// Copies both values field by field, so other must not be null.
    /// </summary>
    public PassiveSkillInfo(PassiveSkillInfo other)
    {
        m_skillType = other.m_skillType;
        m_skillTime = other.m_skillTime;
    }
}

/// <summary>
/// 被动技能升序排列接口实现类
/// </summary>
public class PassiveSkillInfoComparer : IComparer<PassiveSkillInfo>
{
    /// <summary>
    /// 比较两个PassiveSkillInfo对象，确定升序顺序
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public int Compare(PassiveSkillInfo x, PassiveSkillInfo y)
    {
        // Compares by m_skillTime only and ignores skill type. Equal times return 0, and because
        // List.Sort is not stable, entries with equal times may end up in any order.
        if (x.m_skillTime > y.m_skillTime)
        {
            return 1;
        }
        else if (x.m_skillTime < y.m_skillTime)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }
}

public class TGPassiveSkillMap : LocalDataMapBase
{
    /// <summary>
    /// Maps a hero type to its passive skills. SetMapCsv rebuilds this dictionary and sorts each
    /// list by time.
    /// </summary>
    public readonly Dictionary<int, List<PassiveSkillInfo>> m_passiveInfo;
    private PassiveSkillInfoComparer m_comparer;

    public TGPassiveSkillMap()
    {
        m_passiveInfo = new Dictionary<int, List<PassiveSkillInfo>>();

        m_comparer = new PassiveSkillInfoComparer();

    }

    /// <summary>
    /// 得到列表对象，每一行数据对象一一对应
    /// </summary>
    /// <param name="rows"></param>
    public void SetMapCsv(String[] rows)
    {
        char seperator = ',';
        if (rows != null && rows.Length > 0)
        {
            // The dictionary is cleared only when rows are present. With null or empty input the
            // previous entries are kept, and the loop below sorts them again.
            m_passiveInfo.Clear();
            // Starts at 1 to skip the header row. A row whose first three columns do not all parse
            // is dropped without notice.
            for (int i = 1; i < rows.Length; i++)
            {
                string row = rows[i];
                string[] fields = row.Split(seperator);
                int heroType = -1;
                int skillType = -1;
                // Parsed as a float, then widened to double when stored in PassiveSkillInfo.
                float skillTime = -1;
                // The invariant culture reads "1.5" the same way on every device locale.
                // NumberStyles.Float allows trailing white space, so a carriage return left after
                // splitting on '\n' still parses.
                if (!string.IsNullOrEmpty(fields[0]) && int.TryParse(fields[0], out heroType) &&
                    !string.IsNullOrEmpty(fields[1]) && int.TryParse(fields[1], out skillType) &&
                    !string.IsNullOrEmpty(fields[2]) && float.TryParse(fields[2], NumberStyles.Float, CultureInfo.InvariantCulture, out skillTime))
                {
                    if (!m_passiveInfo.ContainsKey(heroType))
                    {
                        m_passiveInfo.Add(heroType, new List<PassiveSkillInfo>());
                    }
                    m_passiveInfo[heroType].Add(new PassiveSkillInfo(skillType, skillTime));
                }
            }
        }

        // Example: rows "header", "3,10,1.5" and "3,11,0.5" give m_passiveInfo[3] = [(11, 0.5),
        // (10, 1.5)] after this sort.
        foreach (int heroType in m_passiveInfo.Keys)
        {
            List<PassiveSkillInfo> info = m_passiveInfo[heroType];
            info.Sort(m_comparer);
        }

    }
}
