/*
 * Parses one row of the card reward CSV: column 0 is the id, 1 the reward type name, 2 the reward
 * id, 3 the count and 4 the rarity.
 */
using UnityEngine;
using System;

/// <summary>
/// 卡牌祈福奖励界面（配置文件LotteryCardReward.csv）的数据
/// </summary>
[Serializable]
public class LotteryCardRewardData : LocalDataBase
{
    /// <summary>
    /// 奖励物品
    /// </summary>
    public GameClient.PlayerReward item;
    /// <summary>
    /// 稀有度
    /// </summary>
    public string rare;

    public LotteryCardRewardData()
    { }

    public override void initWithStr(string strData, char splitChar=Cst.CSV_SPLIT)
    {
        item = new GameClient.PlayerReward();
        string[] arr = strData.Split(splitChar);
        id = getInt(arr[0]);
        // The type name is parsed without regard to case and stored as its byte value; an unknown
        // name throws.
        item.reward_type_ = (byte)(int)Enum.Parse(typeof(GameClient.ERewardType),arr[1], true);
        item.reward_id_ = getInt(arr[2]);
        item.reward_count_ = getInt(arr[3]);
        rare = arr[4];
    }
}
