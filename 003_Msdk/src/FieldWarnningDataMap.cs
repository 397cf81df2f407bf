/*
 * Holds field warning rows loaded from CSV and looks one up by its string id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FieldWarnningDataMap : ScriptableObject, LocalDataMapBase
{
    [SerializeField]
    private List<FieldWarnningData> dataList;

    public FieldWarnningDataMap()
    {
        dataList = new List<FieldWarnningData>();
    }

    public FieldWarnningData GetDataById(string id)
    {
        FieldWarnningData data = null;
        for (int i = 0; i < dataList.Count; ++i)
        {
            // Uses case-sensitive string equality and returns the first match, or null if none
            // matches.
            if (dataList[i].idStr.Equals(id))
            {
                data = dataList[i];
                break;
            }
        }
        return data;
    }

    #region LocalDataMapBase 接口函数
    public void SetMapCsv(string[] rows)
    {
        for (int i = 1; i < rows.Length; i++)
        {
            FieldWarnningData data = new FieldWarnningData();
            data.initWithStr(rows[i]);
            dataList.Add(data);
        }
    }
    #endregion
}
