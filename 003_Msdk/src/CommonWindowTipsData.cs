/*
 * Loads tip-window texts from CSV rows into a ScriptableObject list, skipping the header row. Each
 * row holds an id, a window type number, a title and a description. Lookups by window type or by
 * id scan the list and return the first match, or null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CommonWindowTipsData : LocalDataBase
{
    public ETipWindownType type;
    public string title;
    public string description;

    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] strings = strData.Split(splitChar);
        id = getInt(strings[0]);
        // The integer is cast to ETipWindownType without checking that it names a defined member.
        type = (ETipWindownType) getInt(strings[1]);
        title = strings[2];
        description = strings[3];
    }
}

public class CommonWindowTipsDataMap : ScriptableObject, LocalDataMapBase
{
    public List<CommonWindowTipsData> TipsDataList = new List<CommonWindowTipsData>();
    
    public void SetMapCsv(string[] rows)
    {
        TipsDataList.Clear();

        for (int i = 1; i < rows.Length; i++)
        {
            CommonWindowTipsData data = new CommonWindowTipsData();
            data.initWithStr(rows[i], ',');
            TipsDataList.Add(data);
        }
    }

    public CommonWindowTipsData getDataByType(ETipWindownType type)
    {
        for (int i = 0; i < TipsDataList.Count; i++)
        {
            // When asked for None, every iteration continues, so the method returns null and never
            // matches rows whose type is None.
            if (type == ETipWindownType.None)
                continue;
            if (TipsDataList[i].type == type)
            {
                return TipsDataList[i];
            }
        }
        return null;
    }

    public CommonWindowTipsData getDataById(int id)
    {
        for (int i = 0; i < TipsDataList.Count; i++)
        {
            // If ids repeat, the earliest row in CSV order wins.
            if (TipsDataList[i].id == id)
            {
                return TipsDataList[i];
            }
        }
        return null;
    }
}
