/*
 * Groups pack task entries by first-level type, then by second-level type. getDatas returns the
 * live nested dictionary, so a caller's changes alter this map's contents.
 */
using System.Collections.Generic;
using UnityEngine;
using static GameClient;


public class RegressPackItemsDataMap
{
    /// <summary>
    /// 一级类型 -》 二级类型 -》 数据列表
    /// </summary>
    private Dictionary<int, Dictionary<int, List<RegressPackItemsData>>> datas = new Dictionary<int, Dictionary<int, List<RegressPackItemsData>>>();

    #region 方法

    public Dictionary<int, Dictionary<int, List<RegressPackItemsData>>> getDatas()
    {
        return datas;
    }

    #endregion
}
