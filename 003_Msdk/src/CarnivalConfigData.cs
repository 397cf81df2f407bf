/*
 * Parses carnival configuration rows into CarnivalConfigData objects held by
 * CarnivalConfigDataMap. Each row starts with a max point value, a title and a description. After
 * those come repeating groups of four fields: a checkpoint threshold, a reward type name, a count
 * and an id. SetMapCsv skips row 0 as a header, and getData returns only the first parsed row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

[Serializable]
public class CarnivalConfigData : LocalDataBase
{
    public float maxPoint;
    public string title;
    public string description;
    public List<int> checkPoint;
    public List<PlayerReward> checkItems;

    public override void initWithStr(string strData, char splitChar = ',')
    {
        if (checkItems == null)
        {
            checkItems = new List<PlayerReward>();
        }
        if(checkPoint == null)
        {
            checkPoint = new List<int>();
        }
        string[] strings = strData.Split(splitChar);
        id = 0;

        maxPoint = getFloat(strings[0]);
        title = strings[1];
        description = strings[2];

        // The bound Length - 3 keeps i + 3 in range, so a trailing group of fewer than four fields
        // is dropped. For example, with 10 fields one group is read from fields 3 to 6, then i = 7
        // fails 7 < 7 and fields 7 to 9 are ignored.
        for (int i = 3; i < strings.Length - 3; i += 4)
        {
            checkPoint.Add(getInt(strings[i]));
            PlayerReward item = new PlayerReward();
            // The type name is matched case-insensitively, and a name not in ERewardType throws.
            item.reward_type_ = (byte)(int)Enum.Parse(typeof(ERewardType), strings[i + 1], true);
            item.reward_count_ = getInt(strings[i + 2]); 
            item.reward_id_ = getInt(strings[i + 3]);
            checkItems.Add(item);
        }
    }
}

public class CarnivalConfigDataMap
{
    [SerializeField]
    private List<CarnivalConfigData> datas = new List<CarnivalConfigData>();
    
    public void SetMapCsv(string[] rows)
    {
        datas.Clear();

        for (int i = 1; i < rows.Length; i++)
        {
            CarnivalConfigData data = new CarnivalConfigData();
            data.initWithStr(rows[i], ',');
            datas.Add(data);
        }
    }

    public CarnivalConfigData getData()
    {
        // Throws when no data rows were loaded, because the list is then empty.
        return datas[0];
    }
}
