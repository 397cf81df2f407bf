/*
 * Reads drop-rank exchange rows into DropRankItemConfigData objects kept in a ScriptableObject
 * list, skipping the header row. Each row holds a guid, an activity id, an exchange count, a cost
 * item id and amount, and one reward given as a type name, an id and a count. getDataById matches
 * on guid rather than on the inherited id and returns the first hit, or null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

[Serializable]
public class DropRankItemConfigData : LocalDataBase
{
    public int guid;//guid
    public int activity_id;//activity_id
    public int exchange_times;//exchange_times
    public int cost_item_id;//cost_item_id
    public int cost_num;//cost_num
    public ERewardType items_type1;//items_type1
    public int items_id1;//items_id1
    public int items_num1;//items_num1

    public override void initWithStr(string strData, char splitChar = ',')
    {
        // The inherited id is never set and stays 0. Fields after index 7 are ignored, and a row
        // with fewer than 8 fields throws.
        string[] strings = strData.Split(splitChar);
        guid = getInt(strings[0]);
        activity_id = getInt(strings[1]);
        exchange_times = getInt(strings[2]);
        cost_item_id = getInt(strings[3]);
        cost_num = getInt(strings[4]);
        // The reward type name is matched case-insensitively and throws if it is not in
        // ERewardType.
        items_type1 = (ERewardType)Enum.Parse(typeof(ERewardType), strings[5], true);
        items_id1 = getInt(strings[6]);
        items_num1 = getInt(strings[7]);

    }
}

public class DropRankItemDataMap : ScriptableObject, LocalDataMapBase
{
    public List<DropRankItemConfigData> datas = new List<DropRankItemConfigData>();

    public void SetMapCsv(string[] rows)
    {
        datas.Clear();

        for (int i = 1; i < rows.Length; i++)
        {
            DropRankItemConfigData data = new DropRankItemConfigData();
            data.initWithStr(rows[i], ',');
            datas.Add(data);
        }
    }

    public DropRankItemConfigData getDataById(int _id)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            if (datas[i].guid == _id)
                return datas[i];
        }
        return null;
    }
}
