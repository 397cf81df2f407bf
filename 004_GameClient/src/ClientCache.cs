/*
 * Plain data holders with public fields and no behaviour of their own: shown cards and players,
 * online reward, gather card, time-limited login and Monday welfare activity state, activity time
 * windows and per-card challenge stats. No field is initialised here, so every Dictionary and List
 * starts null until a caller assigns one.
 */
using System.Collections.Generic;
using System;
using static GameClient;

public class ChallegeMaxReward
{
    public int old_sort_;
    public int new_sort_;
    public int reward_money_;
}

public class ClientCacher
{
    /// <summary>
    /// Starts null, and ClientCacher holds nothing but this one reference.
    /// </summary>
    public ChallegeMaxReward challege_reward_;
}

public class ShowGameCard
{
    public GameClient.SCardData card_data_;
    public GameClient.UnitSkill defualt_skill_;
    /// <summary>
    /// Keyed by skill slot, so a shown card holds at most one skill per slot.
    /// </summary>
    public Dictionary<GameClient.ESkillSlot, GameClient.UnitSkill> official_rank_skill_;
    public GameClient.SGameCard game_card_;
    public string cardName_;
    public RuneBag rune_bag_;
}

public class ShowGamePlayer
{
    public string player_name_;
    public List<ShowGameCard> cards_;
}

#region Activity
public class OnlineRewardStatusItem
{
    public int item_id_;
    public int award_seconds_;
    public int rec_status_;
}

public class OnlineRewardData
{
    public int total_online_time_;
    public int online_sys_status_;
    /// <summary>
    /// Starts null and must be assigned before items are added or looked up.
    /// </summary>
    public Dictionary<int, OnlineRewardStatusItem> online_items_;
}

public class GatherCardData
{
    public int open_;
    public Int64 end_time_;
    public Dictionary<int, int> award_states;
}

public class TimeLimitedLoginData
{
    public int open_;
    public int login_days_;
    public Dictionary<int, int> award_states;
    public Int64 end_time_;
}

public class MondayWelfareData
{
    public int activity_type_;
    public Int64 activity_end_time_;
    public int sys_status_;
    public int activity_sub_id_;
    public Dictionary<int, GameClient.OnedayWelfareInfo> tasks_status_;
}

public class ActivityInfo
{
    public int activity_id;
    public int activity_type;
    public Int64 activity_begin_time;
    public Int64 activity_end_time;
}

#endregion

public class ChallegeCardInfo
{
    public int card_sid_;
    public int fight_ability_;
    public int speed_;
    public int level_;
    public int rank_;
    public int star_;
}
