/*
 * Holds festival resource rows and picks one by key: either the entry whose time window contains a
 * given moment, or a default entry whose begin and end times are equal.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class FestivalResDataMap : ScriptableObject, LocalDataMapBase
{
    [SerializeField]
    private List<FestivalResData> dataList;

    public FestivalResDataMap()
    {
        dataList = new List<FestivalResData>();
    }

    public FestivalResData GetFestivalResDataByKeyAndCurTime(string key, DateTime curTime)
    {
        FestivalResData data = null;
        for (int i = 0; i < dataList.Count; i++)
        {
            // The window includes its start and excludes its end. With begin 100 and end 200
            // seconds, a curTime 150 s past d_1970 matches, and one 200 s past does not.
            if (curTime >= BulletinData.d_1970.AddSeconds(dataList[i].beginTimeSeconds))
            {
                if (curTime < BulletinData.d_1970.AddSeconds(dataList[i].endTimeSeconds))
                {
                    if (key.Equals(dataList[i].key))
                    {
                        data = dataList[i];
                        break;
                    }
                }
            }
        }
        return data;
    }

    public FestivalResData GetDefaultFestivalResDataByKey(string key)
    {
        FestivalResData data = null;
        for (int i = 0; i < dataList.Count; i++)
        {
            // Entries whose begin equals their end count as defaults; this includes rows whose two
            // times both failed to parse.
            if (dataList[i].beginTimeSeconds == dataList[i].endTimeSeconds)
            {
                if (key.Equals(dataList[i].key))
                {
                    data = dataList[i];
                    break;
                }
            }
        }
        return data;
    }

    #region LocalDataMapBase 接口函数
    public void SetMapCsv(string[] rows)
    {
        for (int i = 1; i < rows.Length; i++)
        {
            // Blank rows are skipped, and the first row is never read as data.
            if (!string.IsNullOrEmpty(rows[i].Trim()))
            {
                FestivalResData data = new FestivalResData();
                data.initWithStr(rows[i]);
                dataList.Add(data);
            }
        }
    }
    #endregion
}
