/*
 * Loads the activity rows of the LazyUp CSV into a list of LazyUpConfigData and answers lookups by
 * event type. SetMapCsv skips blank rows and adds the rest to whatever the list already holds.
 * GetDataByEventType returns the first entry whose eventType matches, or null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 运营活动（配置文件LazyUpConfig.csv）的管理类
/// </summary>
public class LazyUpConfigMap : ScriptableObject, LocalDataMapBase
{
    [SerializeField]
    private List<LazyUpConfigData> list;

    public LazyUpConfigMap()
    {
        list = new List<LazyUpConfigData>();
    }

    /// <summary>
    /// 获取数据列表
    /// </summary>
    /// <returns>数据列表</returns>
    public List<LazyUpConfigData> GetDataList()
    {
        // Returns the internal list, not a copy.
        return list;
    }

    /// <summary>
    /// 通过事件类型获取运营活动数据
    /// </summary>
    /// <param name="type">事件类型</param>
    /// <returns>运营活动数据</returns>
    public LazyUpConfigData GetDataByEventType(ELazyUpEvent type)
    {
        LazyUpConfigData data = null;

        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i].eventType == type)
            {
                data = list[i];
                break;
            }
        }

        return data;
    }

    public void SetMapCsv(string[] rows)
    {
        for (int i = Cst.VALID_DATA_BASE_LINE; i < rows.Length; ++i)
        {
            if (string.IsNullOrEmpty(rows[i].Trim()))
            {
                continue;
            }

            LazyUpConfigData data = new LazyUpConfigData();
            data.initWithStr(rows[i]);
            list.Add(data);
        }
    }
}
