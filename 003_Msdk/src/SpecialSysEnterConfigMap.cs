/*
 * Indexes special system entrance settings from CSV by id and by type string. SetMapCsv parses
 * each row after the header and keeps the first row for each id, logging later duplicates with
 * their row index; rows are added to earlier loads rather than replacing them. GetTypeList and
 * GetDataById read the dictionary, which survives Unity serialization through the base class
 * lists.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using static GameClient;

public class SpecialSysEnterConfigMap : SerializableDictionary<int, SpecailSysEnterConfigData>, LocalDataMapBase, ISerializationCallbackReceiver
{
    [NonSerialized] public Dictionary<int, SpecailSysEnterConfigData> m_dataDic = new Dictionary<int, SpecailSysEnterConfigData>();

    public void SetMapCsv(string[] rows)
    {

        for (int i = 1; i < rows.Length; i++)
        {
            var data = new SpecailSysEnterConfigData();
            data.initWithStr(rows[i],',');

            // A row with seven or fewer cells keeps Id 0, so the first such row is stored under 0
            // and later ones are logged as duplicates.
            if (!m_dataDic.ContainsKey(data.Id))
            {
                m_dataDic[data.Id] = data;
            }
            else
            {
                EldaRaCore.LogError("Debug : 具有重复id的行  " + i);
            }

        }
    }

    /// <summary>
    /// The type match is exact and case-sensitive; results come in dictionary enumeration order.
    /// </summary>
    public List<SpecailSysEnterConfigData> GetTypeList(string type)
    {
        List<SpecailSysEnterConfigData> dataList = new List<SpecailSysEnterConfigData>();

        foreach (var item in m_dataDic)
        {
            if (item.Value.Type != null && item.Value.Type.Equals(type))
            {
                dataList.Add(item.Value);
            }
        }

        return dataList;
    }

    /// <summary>
    /// Returns null for an unknown id.
    /// </summary>
    public SpecailSysEnterConfigData GetDataById(int id)
    {
        SpecailSysEnterConfigData data = null;
        if (m_dataDic.ContainsKey(id))
        {
            data = m_dataDic[id];
        }

        return data;
    }

    public void OnAfterDeserialize()
    {
        DeserializeDictionary(ref m_dataDic);
    }

    public void OnBeforeSerialize()
    {
        SerializeDictionary(m_dataDic);
    }
}


[Serializable]
public class SpecailSysEnterConfigData : LocalDataBase
{
    /// <summary>
    /// Id
    /// </summary>
    public int Id;

    /// <summary>
    /// 类型
    /// </summary>
    public string Type;

    /// <summary>
    /// 装饰图片路径
    /// </summary>
    public string TexturePath;

    public ELimitSystemType LimitType;

    /// <summary>
    /// 对话名
    /// </summary>
    public string NpcName;

    /// <summary>
    /// 未开启文本
    /// </summary>
    public string UnOpenWord;

    public string Decrip;

    /// <summary>
    /// Rewards are appended, so parsing twice into one object doubles the list.
    /// </summary>
    public List<PlayerReward> ItemList = new List<PlayerReward>();

    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] atoms = strData.Split(splitChar);
        if (atoms.Length > 6)
        {
            Id = getInt(atoms[0]);
            Type = atoms[1];
            TexturePath = atoms[2];
            string limitTypeStr = atoms[3];
            // The system type name ignores case and throws on an unknown name; text cells are kept
            // as written, without trimming.
            LimitType = (GameClient.ELimitSystemType)Enum.Parse(typeof(GameClient.ELimitSystemType), limitTypeStr, ignoreCase: true);
            NpcName = atoms[4];
            UnOpenWord = atoms[5];
            Decrip = atoms[6];
            // After column 6, cells come in pairs of reward type and id. Empty type cells are
            // skipped. A blank id, or none after a trailing type cell, leaves reward_id_ at its
            // default.
            for (int i = 7; i < atoms.Length; i += 2)
            {
                if (!string.IsNullOrEmpty(atoms[i]))
                {
                    var reward = new PlayerReward();
                    // The type name is parsed case-insensitively to its enum value, then stored
                    // narrowed to a byte.
                    reward.reward_type_ = (byte)(int)Enum.Parse(typeof(ERewardType), atoms[i], ignoreCase: true);
                    if (i + 1 < atoms.Length && !string.IsNullOrEmpty(TGCommonFunc.RemoveBlankChar(atoms[i + 1])))
                    {
                        reward.reward_id_ = getInt(TGCommonFunc.RemoveBlankChar(atoms[i + 1]));
                    }

                    ItemList.Add(reward);
                }
            }
        }
    }
}
