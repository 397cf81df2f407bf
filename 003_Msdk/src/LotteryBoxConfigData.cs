/*
 * Parses one row of LotteryBoxConfig.csv into a list of rewards, reading the columns as
 * consecutive (type, id, count) triples.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 宝箱抽奖奖励界面（配置文件LotteryBoxConfig.csv）数据
/// </summary>
[Serializable]
public class LotteryBoxConfigData : LocalDataBase
{
    /// <summary>
    /// 奖励物品
    /// </summary>
    public List<GameClient.PlayerReward> items;
    
    public LotteryBoxConfigData()
    {
        items = new List<GameClient.PlayerReward>();
    }

    public override void initWithStr(string strData, char splitChar=Cst.CSV_SPLIT)
    {
        string[] arr = strData.Split(splitChar);

        // Example: 7 columns give triples starting at 0 and 3, and the seventh column is ignored.
        // Fewer than 3 columns give no items.
        for (int i = 0; i < arr.Length - 2; i = i + 3)
        {
            GameClient.PlayerReward item = new GameClient.PlayerReward();
            // The type name is parsed as ERewardType without regard to case and stored as its byte
            // value.
            item.reward_type_ = (byte)(int)Enum.Parse(typeof(GameClient.ERewardType), arr[i], true);
            item.reward_id_ = getInt(arr[i + 1]);
            item.reward_count_ = getInt(arr[i + 2]);
            items.Add(item);
        }
    }
}
