/*
 * Holds one day's reward entry: its day number, a claimed flag, and its reward list. The entry is
 * compared against the player's logged-day count on the game client to decide whether the day is
 * reached or current.
 */
using System.Collections.Generic;
using UnityEngine;

public class DailyRewardItemData
{
    public int day;
    public int recivd; // 1 已领取
    public List<GameClient.PlayerReward> rewards;

    public DailyRewardItemData()
    {
        rewards = new List<GameClient.PlayerReward>();
    }

    public List<ItemNormalData> GetCellDatas()
    {
        return PubMethod.GetItemNormalDataList(rewards, false, "Plan1");
    }

    public bool isLoged()
    {
        // A day counts as reached once the logged-day count is at least the day number.
        return GameClient.game_client_.player_.player_log_days_ >= day;
    }

    public bool isGray()
    {
        return recivd == 1;
    }

    public int LogedDay()
    {
        return GameClient.game_client_.player_.player_log_days_;
    }
}
