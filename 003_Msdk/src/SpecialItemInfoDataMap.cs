/*
 * Describes special reward items from CSV and finds them by reward type or cost type.
 * SpecialItemInfoDataMap.SetMapCsv clears its list and parses every row after the header through
 * SpecialItemInfo.initWithStr. Each GetSpecialItemInfo overload scans the whole list and returns
 * the last matching row, or null, so when several rows share a type the later one wins.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using static GameClient;

[Serializable]
public class SpecialItemInfo : LocalDataBase
{
    /// <summary>
    /// 奖励类型
    /// </summary>
    public GameClient.ERewardType RewardType;

    /// <summary>
    /// 物品类型
    /// </summary>
    public GameClient.ECostType CostType;

    /// <summary>
    /// 图集名称
    /// </summary>
    public string Atlas;

    /// <summary>
    /// 图标
    /// </summary>
    public string Icon;

    /// <summary>
    /// 物品品级
    /// </summary>
    public EQualityLevel quality;

    /// <summary>
    /// 物品名称
    /// </summary>
    public string Name;

    /// <summary>
    /// 描述
    /// </summary>
    public string Des;

    /// <summary>
    /// 掉落系统
    /// </summary>
    public List<ELimitSystemType> dropSysList;

    /// <summary>
    /// 掉落系统描述
    /// </summary>
    public string dropDesc;

    public SpecialItemInfo()
    {
        dropSysList = new List<ELimitSystemType>();
    }

    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] atoms = strData.Split(splitChar);
        // Needs nine cells; short rows only log a warning and keep default fields, yet SetMapCsv
        // still adds them.
        if (atoms.Length >= 9)
        {
            // Reward, cost and quality names ignore case; Enum.Parse throws on an unknown name.
            this.RewardType = (GameClient.ERewardType)Enum.Parse(typeof(GameClient.ERewardType), atoms[0], ignoreCase: true);
            CostType = (GameClient.ECostType)Enum.Parse(typeof(GameClient.ECostType), atoms[1], ignoreCase: true);
            Atlas = atoms[2];
            Icon = atoms[3];
            quality = (EQualityLevel)Enum.Parse(typeof(EQualityLevel), atoms[4], ignoreCase: true);
            Name = atoms[5];
            Des = atoms[6];

            if (dropSysList == null)
            {
                dropSysList = new List<ELimitSystemType>();
            }
            // Column 7 lists drop systems separated by '|'. Empty parts are skipped, so two names
            // with a trailing bar give two entries, and an empty cell gives none.
            string[] sysTypeTmp = atoms[7].Split('|');
            // Entries are appended, so calling initWithStr twice on one object keeps the systems
            // from the first call as well.
            for (int i = 0; i < sysTypeTmp.Length; i++)
            {
                if (!string.IsNullOrEmpty(sysTypeTmp[i]))
                {
                    dropSysList.Add((ELimitSystemType)Enum.Parse(typeof(ELimitSystemType), sysTypeTmp[i], ignoreCase: true));
                }
            }

            dropDesc = atoms[8];
        }
        else
        {
            EldaRaCore.LogWarning("SpecialItemInfoDataMap 存在错误行！！！");
        }
        
    }
}

public class SpecialItemInfoDataMap : ScriptableObject, LocalDataMapBase
{
    [SerializeField]
    private List<SpecialItemInfo> m_dataList;

    public SpecialItemInfoDataMap()
    {
        m_dataList = new List<SpecialItemInfo>();
    }

    /// <summary>
    /// Returns the stored list itself, so changes made by callers reach the map.
    /// </summary>
    public List<SpecialItemInfo> GetDataList()
    {
        return m_dataList;
    }

    public SpecialItemInfo GetSpecialItemInfo(GameClient.ERewardType rewardType)
    {
        SpecialItemInfo info = null;
        for (int i = 0; i < m_dataList.Count; i++)
        {
            if (m_dataList[i].RewardType == rewardType)
            {
                info = m_dataList[i];
            }
        }

        return info;
    }

    public SpecialItemInfo GetSpecialItemInfo(GameClient.ECostType costType)
    {
        SpecialItemInfo info = null;
        for (int i = 0; i < m_dataList.Count; i++)
        {
            if (m_dataList[i].CostType == costType)
            {
                info = m_dataList[i];
            }
        }

        return info;
    }

    public void SetMapCsv(string[] rows)
    {
        m_dataList.Clear();
        for (int i = 1; i < rows.Length; i++)
        {
            SpecialItemInfo info = new SpecialItemInfo();
            info.initWithStr(rows[i], ',');
            m_dataList.Add(info);
        }
    }
}
