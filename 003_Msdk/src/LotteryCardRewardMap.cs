/*
 * Holds the card draw reward rows and filters them in several ways. Each method walks the list in
 * file order and returns PlayerReward objects shared with the stored rows. SetMapCsv clears and
 * refills the list, so the filters see only the last load.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 卡牌祈福奖励界面（配置文件LotteryBoxReward.csv）管理类
/// </summary>
public class LotteryCardRewardMap : ScriptableObject, LocalDataMapBase
{
    [SerializeField]
    private List<LotteryCardRewardData> dataList;

    public LotteryCardRewardMap()
    {
        dataList = new List<LotteryCardRewardData>();
    }

    /// <summary>
    /// 根据类别获取对应的物品数据列表
    /// </summary>
    /// <param name="type">类别： 1—卡牌 2—道具</param>
    /// <returns>物品数据列表</returns>
    public List<GameClient.PlayerReward> GetDataByType(int type)
    {
        // Any type other than 1 selects items, the same as 2.
        GameClient.ERewardType rewardType = (type == 1 ? GameClient.ERewardType.ERT_CARD : GameClient.ERewardType.ERT_ITEM);
        List<GameClient.PlayerReward> list = new List<GameClient.PlayerReward>();
        for (int i = 0; i < dataList.Count; ++i)
        {
            if (dataList[i].item.reward_type_ == (int)rewardType)
            {
                list.Add(dataList[i].item);
            }
        }
        return list;
    }

    public List<GameClient.PlayerReward> GetItems(ShowRewardPanelType type)
    {
        List<GameClient.PlayerReward> list = new List<GameClient.PlayerReward>();
        for (int i = 0; i < dataList.Count; ++i)
        {
            // Keeps entries whose reward_count_ equals the numeric value of type.
            if (dataList[i].item.reward_count_ == (int)type)
            {
                list.Add(dataList[i].item);
            }
        }
        return list;
    }

    /// <summary>
    /// 第pag页的物品数据列表
    /// </summary>
    /// <param name="index">第几页</param>
    /// <returns>物品数据列表</returns>
    public List<GameClient.PlayerReward> GetItemsByPag(int index)
    {
        List<GameClient.PlayerReward> list = new List<GameClient.PlayerReward>();
        // index is a starting row, not a page number, and the method returns rows index through
        // index+10 inclusive, up to 11 items. For example, index 0 gives rows 0 to 10, and index 5
        // on an 8-row table gives rows 5 to 7.
        for (int i = index; i <= (index + 10) && i < dataList.Count; i++)
        {
            list.Add(dataList[i].item);
        }
        return list;
    }

    /// <summary>
    /// 根据物品的ID获取对应的稀有度
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetRareById(int id)
    {
        // The first entry with the reward id wins; an unknown id gives an empty string.
        for (int i = 0; i < dataList.Count; ++i)
        {
            if (dataList[i].item.reward_id_ == id)
            {
                return dataList[i].rare;
            }
        }
        return string.Empty;
    }

    public void SetMapCsv(string[] rows)
    {
        dataList.Clear();
        for (int i = Cst.VALID_DATA_BASE_LINE; i < rows.Length; ++i)
        {
            LotteryCardRewardData data = new LotteryCardRewardData();
            data.initWithStr(rows[i]);
            dataList.Add(data);
        }
    }
}
