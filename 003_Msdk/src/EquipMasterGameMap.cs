/*
 * Parses equip-master game rows into EquipMasterGameData. Each row has an id first, a time in
 * milliseconds last, and item ids in between, each wrapped as a PlayerReward of type 4. The
 * ScriptableObject map stores the rows after the header and offers a lookup by id plus a first and
 * last id range.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

[Serializable]
public class EquipMasterGameData : LocalDataBase
{
    public int subTime;//客户端每次容量条变化的时间（单位：毫秒）
    public List<PlayerReward> itemList = new List<PlayerReward>();

    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] strings = strData.Split(splitChar);
        id = getInt(strings[0]);
        // For example, "3,40,41,500" gives items 40 and 41 and a subTime of 500, while a two-field
        // row gives no items.
        subTime = getInt(strings[strings.Length - 1]);
        // The list is replaced on every parse, so items from an earlier call do not carry over.
        itemList = new List<PlayerReward>();
        for (int i = 1; i < strings.Length - 1; i++)
        {
            PlayerReward item = new PlayerReward();
            item.reward_type_ = 4;
            item.reward_id_ = getInt(strings[i]);
            itemList.Add(item);
        }
    }
}

public class EquipMasterGameDataMap : ScriptableObject, LocalDataMapBase
{
    public List<EquipMasterGameData> dataList = new List<EquipMasterGameData>();

    public void SetMapCsv(string[] rows)
    {
        dataList.Clear();

        for (int i = 1; i < rows.Length; i++)
        {
            EquipMasterGameData data = new EquipMasterGameData();
            data.initWithStr(rows[i], ',');
            dataList.Add(data);
        }
    }

    public EquipMasterGameData getDataById(int _id)
    {
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].id == _id)
            {
                return dataList[i];
            }
        }
        return null;
    }

    public int FirstId
    {
        get { return dataList[0].id; }
    }

    public int LastId
    {
        // This assumes consecutive ids; for example, 3 rows starting at id 10 give 12. Both
        // properties throw on an empty list.
        get { return dataList.Count + dataList[0].id - 1; }
    }
}
