/*
 * Holds recommended formations per scene, read from CSV. RecommendFormationDataMap.SetMapCsv skips
 * the header and blank rows, parses each remaining row with RecommendFormationData.initWithStr,
 * and appends it. GetDataBySceneName then looks rows up by exact scene name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static GameClient;

/// <summary>
/// 特殊系统进入的推荐阵型配置
/// </summary>

[Serializable]
public class RecommendFormationData : LocalDataBase
{
    /// <summary>
    /// 场景名
    /// </summary>
    public string sceneName;
    /// <summary>
    /// 品质
    /// </summary>
    public GameClient.EQualityLevel quality;
    /// <summary>
    /// 人物卡表Id
    /// </summary>
    public List<int> cards;
    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] atoms = strData.Split(splitChar);
        sceneName = atoms[0];
        quality = (EQualityLevel)Enum.Parse(typeof(EQualityLevel), atoms[1], true);
        cards = new List<int>();
        int cardIndex = 2;
        // Columns 2 through 7 are read as exactly six card ids, so every row needs at least eight
        // cells; the quality above is parsed ignoring case.
        for (int i = cardIndex; i < 8; i++)
        {
            cards.Add(getInt(atoms[i].Trim()));
        }
    }
}

public class RecommendFormationDataMap : ScriptableObject, LocalDataMapBase
{
    [SerializeField]
    private List<RecommendFormationData> m_list;
    public RecommendFormationDataMap()
    {
        m_list = new List<RecommendFormationData>();
    }

    public RecommendFormationData GetDataBySceneName(string sceneName)
    {
        RecommendFormationData data = null;
        // The loop never breaks, so with repeated scene names the last row wins; null means no
        // match.
        for (int i = 0; i < m_list.Count; i++)
        {
            if (m_list[i].sceneName == sceneName)
            {
                data = m_list[i];
            }
        }
        return data;
    }
    public void SetMapCsv(string[] rows)
    {
        for (int i = 1; i < rows.Length; i++)
        {
            if (!string.IsNullOrEmpty(rows[i].Trim()))
            {
                RecommendFormationData data = new RecommendFormationData();
                data.initWithStr(rows[i], ',');
                m_list.Add(data);
            }
        }
    }
}
