/*
 * Serves icon and atlas choices for rewards by reward type, plan and amount. SetMapCsv parses
 * every row after the header into RewardSpeciallShowData and groups it in a PlanListData under its
 * reward type cast to int, adding to earlier loads. GetDataList narrows a group to one plan, and
 * GetShowData picks the tier for a count. The dictionary survives Unity serialization through the
 * base class lists.
 */
using System;
using System.Collections.Generic;
using static GameClient;
using UnityEngine;


public class RewardSpecialShowConfigMap : SerializableDictionary<int, PlanListData>, LocalDataMapBase, ISerializationCallbackReceiver
{
    [NonSerialized] public Dictionary<int, PlanListData> m_specialRewardDic = new Dictionary<int, PlanListData>();


    public void SetMapCsv(string[] rows)
    {
        for (int i = 1; i < rows.Length; i++)
        {
            // Blank or short rows are not skipped: initWithStr logs them, and they are still filed
            // with default field values.
            var data = new RewardSpeciallShowData();
            data.initWithStr(rows[i], ',');

            if (!m_specialRewardDic.ContainsKey((int)data.RewardType))
            {
                m_specialRewardDic[(int)data.RewardType] = new PlanListData();
            }

            m_specialRewardDic[(int)data.RewardType].Add(data);
        }
    }

    public List<RewardSpeciallShowData> GetDataList(ERewardType rewardType, string plan)
    {
        List<RewardSpeciallShowData> dataList = new List<RewardSpeciallShowData>();
        // A reward type with no rows yields an empty list, not null.
        if (m_specialRewardDic.ContainsKey((int)rewardType))
        {
            dataList = m_specialRewardDic[(int)rewardType].Get(plan);
        }

        return dataList;
    }
    /// <summary>
    /// Returns the first entry in list order whose MaxCount is at least count. If none qualifies,
    /// it returns the first entry with the largest MaxCount, and null when the list is empty. With
    /// MaxCounts 10, 50, 100 in that order, count 30 gives the 50 entry and count 200 gives the 100
    /// entry. Order matters: with 50 listed before 10, count 5 gives 50.
    /// </summary>
    public RewardSpeciallShowData GetShowData(ERewardType rewardType, string plan, int count)
    {
        RewardSpeciallShowData data = null;

        var dataList = GetDataList(rewardType, plan);
        RewardSpeciallShowData tempData = null;
        if (dataList != null)
        {
            for (int i = 0; i < dataList.Count; i++)
            {
                if (tempData == null)
                {
                    tempData = dataList[i];
                }

                if (tempData.MaxCount < dataList[i].MaxCount)
                {
                    tempData = dataList[i];
                }

                if (count <= dataList[i].MaxCount && data == null)
                {
                    data = dataList[i];
                }
            }
        }

        if (data == null)
        {
            data = tempData;
        }



        return data;
    }

    public void OnAfterDeserialize()
    {
        DeserializeDictionary(ref m_specialRewardDic);
    }

    public void OnBeforeSerialize()
    {
        SerializeDictionary(m_specialRewardDic);
    }
}


[Serializable]
public class PlanListData
{
    [SerializeField]
    public List<RewardSpeciallShowData> PlanList = new List<RewardSpeciallShowData>();


    public void Add(RewardSpeciallShowData showData)
    {
        PlanList.Add(showData);
    }

    /// <summary>
    /// Matches plan by exact, case-sensitive string equality in insertion order and returns a new
    /// list, empty when nothing matches.
    /// </summary>
    public List<RewardSpeciallShowData> Get(string plan)
    {
        List<RewardSpeciallShowData> list = new List<RewardSpeciallShowData>();

        for (int i = 0; i < PlanList.Count;i++ )
        {
            if (PlanList[i].Plan != null && PlanList[i].Plan.Equals(plan))
            {
                list.Add(PlanList[i]);
            }
        }

        return list;
    }
}

[Serializable]
public class RewardSpeciallShowData : LocalDataBase
{
    /// <summary>
    /// 展示奖励类型
    /// </summary>
    public GameClient.ERewardType RewardType;

    /// <summary>
    /// 档位
    /// </summary>
    public string Plan;

    /// <summary>
    /// 档位最大值
    /// </summary>
    public int MaxCount;

    /// <summary>
    /// 图集
    /// </summary>
    public string Atlas;

    /// <summary>
    /// 图标
    /// </summary>
    public string Icon;

    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] atoms = strData.Split(splitChar);

        // Needs five cells; the reward type ignores case, and MaxCount goes through getInt.
        if (atoms.Length >= 5)
        {
            RewardType = (GameClient.ERewardType)Enum.Parse(typeof(GameClient.ERewardType), TGCommonFunc.RemoveBlankChar(atoms[0]), ignoreCase: true);
            Plan = TGCommonFunc.RemoveBlankChar(atoms[1]);
            MaxCount = getInt(atoms[2]);
            Atlas = TGCommonFunc.RemoveBlankChar(atoms[3]);
            Icon = TGCommonFunc.RemoveBlankChar(atoms[4]);
        }
        else
        {
            EldaRaCore.LogError("Debug : 表格长度不符合，存在错误行");
        }
    }
}
