/*
 * Builds chest tab data from the chest records that EldaRaCore holds. When the backflow conditions
 * hold, it applies a ten-draw discount to the gold box for returning players.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 宝箱抽奖页签数据（配置文件LotteryBoxItem.csv）管理类
/// </summary>
public class LotteryBoxItemDataMap
{
    public LotteryBoxItemDataMap()
    {

    }

    public static List<LotteryBoxItemData> GetDataList()
    {
        List<LotteryBoxItemData> dataList = new List<LotteryBoxItemData>();
        int chestDataCount = EldaRaCore.GetIntance().getChestDataCount();
        // Chest ids are requested from 1 to getChestDataCount(), and ids with no record are
        // skipped.
        for (int i = 1; i <= chestDataCount; ++i)
        {
            LotteryBoxItemData data = GetDataById(i);
            if (data != null)
            {
                dataList.Add(data);
            }
        }
        return dataList;
    }

    public static LotteryBoxItemData GetDataById(int id)
    {
        LotteryBoxItemData data = null;
        GameClient.SChestData sChestData = EldaRaCore.GetIntance().getChestData(id);
        if (sChestData != null)
        {
            // All three conditions must hold: backflow info exists, is_open is 1, and logout_days_
            // reaches level2Days.
            if (GameClient.game_client_.backflow_info != null && GameClient.game_client_.backflow_info.is_open == 1 && GameClient.game_client_.backflow_info.logout_days_ >= GameClient.game_client_.backflow_info.level2Days)
            {
                if (sChestData.guid_ == (byte)GameClient.ENewLotteryType.ENLT_BOX_GOLD)
                {
                    if (GameClient.game_client_.backflow_info.goldexplore == 0)
                    {
                        // Integer math: 1000 becomes 300 and 95 becomes 28. The new value is
                        // written into the sChestData object itself before it is copied into the
                        // tab data.
                        sChestData.cost_10_ = sChestData.cost_10_ * 3 / 10;
                    }
                }
            }
            data = new LotteryBoxItemData(sChestData);
        }
        return data;
    }
}
