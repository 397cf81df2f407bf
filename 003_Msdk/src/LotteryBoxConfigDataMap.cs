/*
 * Loads every row of LotteryBoxConfig.csv, replacing earlier rows, but exposes only the first row
 * through GetData.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 宝箱抽奖奖励界面（配置文件LotteryBoxConfig.csv）管理类
/// </summary>
public class LotteryBoxConfigDataMap : ScriptableObject, LocalDataMapBase
{
    [SerializeField]
    private List<LotteryBoxConfigData> dataList;

    public LotteryBoxConfigDataMap()
    {
        dataList = new List<LotteryBoxConfigData>();
    }

    public LotteryBoxConfigData GetData()
    {
        LotteryBoxConfigData data = null;
        // Returns null when the table had no data rows.
        if (dataList.Count > 0)
        {
            data = dataList[0];
        }
        return data;
    }

    public void SetMapCsv(string[] rows)
    {
        dataList.Clear();
        for (int i = Cst.VALID_DATA_BASE_LINE; i < rows.Length; ++i)
        {
            LotteryBoxConfigData data = new LotteryBoxConfigData();
            data.initWithStr(rows[i]);
            dataList.Add(data);
        }
    }
}
