using UnityEngine;
using System;

/// <summary>
/// 运营活动（配置文件LazyUp.csv）的数据
/// </summary>
[Serializable]
public class LazyUpConfigData : LocalDataBase
{
    /// <summary>
    /// 事件类型
    /// </summary>
    public ELazyUpEvent eventType;
    /// <summary>
    /// 排序
    /// </summary>
    public int sort;
    /// <summary>
    /// 图标名字
    /// </summary>
    public string iconName;
    /// <summary>
    /// 事件名字
    /// </summary>
    public string eventName;
    /// <summary>
    /// 事件描述
    /// </summary>
    public string description;

    public override void initWithStr(string strData, char splitChar = Cst.CSV_SPLIT)
    {
        string[] arr = strData.Split(splitChar);
        // The first column must be an ELazyUpEvent name exactly as spelled, case-sensitive;
        // anything else throws.
        eventType = (ELazyUpEvent)Enum.Parse(typeof(ELazyUpEvent), arr[0]);
        sort = getInt(arr[1]);
        iconName = arr[2];
        eventName = arr[3];
        // Rows need at least five columns, or indexing throws.
        description = arr[4];
    }
}
