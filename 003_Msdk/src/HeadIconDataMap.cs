/*
 * Holds head icon rows loaded from CSV, looks one up by id, and lists the icons marked usable.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeadIconDataMap : ScriptableObject, LocalDataMapBase
{
    [SerializeField]
    private List<HeadIconData> datas;

    public HeadIconDataMap()
    {
        datas = new List<HeadIconData>();
    }

    public HeadIconData GetDataById(int id)
    {
        HeadIconData data = null;
        for (int i = 0; i < datas.Count; i++)
        {
            if (datas[i].id == id)
            {
                data = datas[i];
                break;
            }
        }
        return data;
    }

    public List<HeadIconData> GetUsableDatas()
    {
        // Builds a new list on each call, in table order, so callers may change it freely.
        List<HeadIconData> list = new List<HeadIconData>();
        for (int i = 0; i < datas.Count; i++)
        {
            if (datas[i].usable)
            {
                list.Add(datas[i]);
            }
        }
        return list;
    }
    #region LocalDataMapBase 接口函数
    public void SetMapCsv(string[] rows)
    {
        // Cleared first, so a second load replaces the rows instead of appending to them.
        datas.Clear();
        for (int i = 1; i < rows.Length; ++i)
        {
            if (!string.IsNullOrEmpty(rows[i].Trim()))
            {
                HeadIconData data = new HeadIconData();
                data.initWithStr(rows[i]);
                datas.Add(data);
            }
        }
    }
    #endregion
}
