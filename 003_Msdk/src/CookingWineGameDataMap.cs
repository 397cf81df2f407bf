/*
 * Parses cooking-wine game rows into CookingWineGameData and keeps them in a ScriptableObject list
 * after skipping the header row. Each row holds an id, a per-use consume count, an allowed loss
 * count, a run of item ids and, last, a time in seconds. The map finds entries by id and derives
 * an id range from the first row and the row count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

[Serializable]
public class CookingWineGameData : LocalDataBase
{
    public int subCount;//客户端每次消耗个数
    public int canLoseCount;//每次可以丢失的物品个数
    public int subTime;   //每次消耗的时间（单位：秒）
    public List<PlayerReward> itemList;

    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] strings = strData.Split(splitChar);
        id = getInt(strings[0]);
        subCount = getInt(strings[1]);
        canLoseCount = getInt(strings[2]);
        // subTime always comes from the last field, and the item ids are every field between index
        // 3 and that last one. For example, "1,2,1,10,11,12,30" gives items 10, 11 and 12 and a
        // subTime of 30.
        subTime = getInt(strings[strings.Length - 1]);
        itemList = new List<PlayerReward>();
        for(int i = 3 ; i < strings.Length - 1;i++)
        {
            PlayerReward item = new PlayerReward();
            // Every item gets reward type 9, and its count stays at the default.
            item.reward_type_ = 9;
            item.reward_id_ = getInt(strings[i]);
            itemList.Add(item);
        }
    }
}

public class CookingWineGameMap : ScriptableObject, LocalDataMapBase
{
    public List<CookingWineGameData> dataList = new List<CookingWineGameData>();

    public void SetMapCsv(string[] rows)
    {
        dataList.Clear();

        for (int i = 1; i < rows.Length; i++)
        {
            CookingWineGameData data = new CookingWineGameData();
            data.initWithStr(rows[i], ',');
            dataList.Add(data);
        }
    }

    public CookingWineGameData GetDataById(int _id)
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
        // This assumes ids run consecutively from the first row; for example, 5 rows starting at
        // id 100 give 104. Both properties throw on an empty list.
        get { return dataList.Count + dataList[0].id - 1; }
    }
}
