/*
 * Describes one treasure chest tab: its title, icon, one-draw and ten-draw costs, daily limit, key
 * usage and free-cooldown flag. It can be built from a server SChestData or from a CSV row, and
 * both paths fill the same fields. Both set costType to ERT_INVALID and make the ten-draw key cost
 * ten times the single cost.
 */
using UnityEngine;
using System;

/// <summary>
/// 宝箱抽奖页签数据
/// </summary>
[Serializable]
public class LotteryBoxItemData : LocalDataBase
{
    /// <summary>
    /// 页签标题
    /// </summary>
    public string title;
    /// <summary>
    /// 图标
    /// </summary>
    public string icon;
    /// <summary>
    /// 抽一次消耗货币类型
    /// </summary>
    public GameClient.ERewardType costType;
    /// <summary>
    /// 抽一次消耗货币数量
    /// </summary>
    public int costValue;
    /// <summary>
    /// 抽十次消耗货币数量
    /// </summary>
    public int cost10Value;
    /// <summary>
    /// 抽一次消耗钥匙类型
    /// </summary>
    public GameClient.ERewardType costKeyType;
    /// <summary>
    /// 抽一次消耗钥匙数量
    /// </summary>
    public int costKeyValue;
    /// <summary>
    /// 抽十次消耗钥匙数量
    /// </summary>
    public int costKey10Value;
    /// <summary>
    /// 每日限制抽奖次数
    /// </summary>
    public int limitTimes;
    /// <summary>
    /// 是否可以使用钥匙
    /// </summary>
    public GameClient.ETreasureChestKeyType useKeyType;
    /// <summary>
    /// 是否可以使用免费cd
    /// </summary>
    public bool useFreeCd;

    public LotteryBoxItemData()
    {

    }

    /// <summary>
    /// A null sChestData leaves every field at its default.
    /// </summary>
    public LotteryBoxItemData(GameClient.SChestData sChestData)
    {
        if (sChestData != null)
        {
            id = sChestData.guid_;
            title = sChestData.p_title_;
            icon = sChestData.p_icon_;
            costType = GameClient.ERewardType.ERT_INVALID;
            costValue = sChestData.cost_1_;
            cost10Value = sChestData.cost_10_;
            // p_reward_type_ is an ERewardType name, parsed without regard to case; an unknown
            // name throws.
            costKeyType = (GameClient.ERewardType)Enum.Parse(typeof(GameClient.ERewardType), sChestData.p_reward_type_, true);
            costKeyValue = sChestData.cost_num_;
            costKey10Value = costKeyValue * 10;
            limitTimes = sChestData.day_times_;
            // cost_type_ is cast straight to the key type enum, while the CSV path parses the key
            // type by name.
            useKeyType = (GameClient.ETreasureChestKeyType)sChestData.cost_type_;
            // Only the value 1 turns on the free cooldown.
            useFreeCd = sChestData.is_need_cd_ == 1;
        }
    }

    public override void initWithStr(string strData, char splitChar = Cst.CSV_SPLIT)
    {
        // Columns are read out of order: 0 is the id, 1 and 2 the one-draw and ten-draw costs, 3
        // the daily limit, 4 the key type, 5 the key cost, 11 the key reward type, 12 the title,
        // 13 the icon and 14 the free-cooldown flag. Columns 6 to 10 are not read, and a row needs
        // at least 15 columns.
        string[] arr = strData.Split(splitChar);
        id = getInt(arr[0]);
        title = arr[12];
        icon = arr[13].Trim();
        costType = GameClient.ERewardType.ERT_INVALID;
        costValue = getInt(arr[1]);
        cost10Value = getInt(arr[2]);
        costKeyType = (GameClient.ERewardType)Enum.Parse(typeof(GameClient.ERewardType), arr[11], true);
        costKeyValue = getInt(arr[5]);
        costKey10Value = costKeyValue * 10;
        limitTimes = getInt(arr[3]);
        useKeyType = (GameClient.ETreasureChestKeyType)Enum.Parse(typeof(GameClient.ETreasureChestKeyType), arr[4], true);
        // Only a trimmed "1" enables the free cooldown.
        useFreeCd = arr[14].Trim().Equals("1");
    }
}
