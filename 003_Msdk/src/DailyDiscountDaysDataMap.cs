/*
 * Loads per-day discount rows into a ScriptableObject list, skipping the CSV header. Each row
 * holds a title, a description, a day number and then any number of item ids. getDataByDay returns
 * the first row whose day matches, or null. getDatas returns the live list itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DailyDiscountDayData : LocalDataBase
{
    public string title;
    public string description;
    public int day;
    //1-3四个特权Id
    public List<int> items;

    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] strings = strData.Split(splitChar);
        // id is always 0 for these rows, so lookups go by day instead.
        id = 0;
        title = strings[0];
        description = strings[1];
        day = getInt(strings[2]);

        items = new List<int>();
        // Every field from index 3 to the end becomes an item id, and an empty field becomes 0
        // through getInt. For example, "T,D,2,5,,7" gives 5, 0 and 7.
        for (int i = 3; i < strings.Length; i ++)
        {
            items.Add(getInt(strings[i]));
        }
    }
}

public class DailyDiscountDaysDataMap : ScriptableObject, LocalDataMapBase
{
    public List<DailyDiscountDayData> datas = new List<DailyDiscountDayData>();

    public void SetMapCsv(string[] rows)
    {
        datas.Clear();

        for (int i = 1; i < rows.Length; i++)
        {
            DailyDiscountDayData data = new DailyDiscountDayData();
            data.initWithStr(rows[i], ',');
            datas.Add(data);
        }
    }

    public DailyDiscountDayData getDataByDay(int _day)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            if (datas[i].day == _day)
            {
                return datas[i];
            }
        }
        return null;
    }

    public List<DailyDiscountDayData> getDatas()
    {
        return this.datas;
    }
}
