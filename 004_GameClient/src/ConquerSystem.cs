/*
 * Holds the client-side state of the champion contest: stage, round, join flag, the player's own
 * battles, peak-round info, bets, rankings and shop items. Server data comes in through the
 * setters, chiefly setConquerInfo, which reads native structures by pointer and chooses by stage
 * which parts to refresh. Battles are stored by ID in battles_, updated in place by the result,
 * status and reward calls, and read back filtered by stage and sorted by round. The static send
 * methods build space-separated text commands and pass them to GameClient.setCommand.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// 冠军争霸
/// </summary>
public class ConquerSystem
{
    /// <summary>
    /// Written only by setConquerInfo; the constructor starts it at 0.
    /// </summary>
    public long sys_token_ { get; private set; } //冠军争霸数据是否被改变

    public GameClient game_client_ = null;

    public EConquerStage stage_ = EConquerStage.EConquerStage_Idle;
    public byte round_ = 0;
    public bool self_joined_ = false;
    public int conqueror_count_ = 0; //冠军争霸参与人数

    public ConquerFormation my_formation_ = new ConquerFormation();

    /// <summary>
    /// Each countdown pairs a remaining time with the local clock reading, in seconds, taken when
    /// it was set; see setEmbattleTime.
    /// </summary>
    public CountdownTime embattle_time_ = new CountdownTime();
    public CountdownTime prepare_time_ = new CountdownTime();

    /// <summary>
    /// Keyed by ConquerBattleInfo.ID, so a repeated ID overwrites the earlier entry.
    /// </summary>
    public Dictionary<int, ConquerBattleInfo> battles_ = new Dictionary<int, ConquerBattleInfo>(); //本人相关的对战

    //积分赛信息
    public ConquerPeakInfo peak_info_ = new ConquerPeakInfo();

    //积分赛前三排名
    public ConquerPeakTop3Info peak_top3_ = new ConquerPeakTop3Info();

    //回顾中观看的排名
    public int review_ranking_ = 0;

    public int isBet_ = -1;            //购买界面用- -1代表没买  0~n代表 购买的队伍
    public int normal_jackpot_Money_ = 0;    //奖池钞票金额
    public int senior_jackpot_Money_ = 0;    //奖池水晶金额


    public List<ConquerRealBetInfo> bet_infos_ = new List<ConquerRealBetInfo>();
    public SconquerRankList rank_info_ = new SconquerRankList();
    public List<SconquerRankList> rank_infos_ = new List<SconquerRankList>();
    public List<ConquerShopInfo> shop_infos_ = new List<ConquerShopInfo>();
 
    public ConquerSystem(GameClient game_client)
    {
        game_client_ = game_client;
        sys_token_ = 0;
    }

    public SConquerConf getConquerConf()
    {
        // Returns null when the native side gives a zero pointer. Otherwise Marshal.PtrToStructure
        // builds a new managed SConquerConf from the native memory, so each call reads the current
        // native data.
        IntPtr ptr = ClientImport.getConquerConf();
        if (ptr == IntPtr.Zero)
        {
            return null;
        }
        SConquerConf conf_info = (SConquerConf)Marshal.PtrToStructure(ptr, typeof(SConquerConf));
        return conf_info;
    }

    public EConquerStage getStage()
    {
        return stage_;
    }

    public void setStage(EConquerStage stage)
    {
        stage_ = stage;
    }

    public byte getRound()
    {
        return round_;
    }

    public void setRound(byte round)
    {
        round_ = round;
    }

    public bool getSelfJoined()
    {
        return self_joined_;
    }

    public void setSelfJoined(byte joinded)
    {
        // Any nonzero byte counts as joined; only 0 means not joined.
        self_joined_ = (joinded > 0) ? true : false;
    }

    public int getConquerorCount()
    {
        return conqueror_count_;
    }

    public void setConquerorCount(int conqueror_count)
    {
        conqueror_count_ = conqueror_count;
    }

    /// <summary>
    /// Copies the token and stage first, then refreshes only the parts that fit that stage. End and
    /// Idle reload peak info and the battle list. Join does the same and also sets the join flag
    /// and participant count. Elimination and Peak refresh the join flag, round and battle list,
    /// then request a battle sync with ID 0. Any other stage changes only the token and stage.
    /// </summary>
    public void setConquerInfo(SConquerInfo info)
    {
        sys_token_ = info.token_;
        stage_ = (EConquerStage)info.stage_;

        if (getStage() == EConquerStage.EConquerStage_End
            || getStage() == EConquerStage.EConquerStage_Idle)
        {
            // A zero peak_info_ pointer keeps the previous peak_info_ contents.
            if (info.peak_info_ != System.IntPtr.Zero)
            {
                SConquerPeakInfo peak_info = (SConquerPeakInfo)Marshal.PtrToStructure(info.peak_info_, typeof(SConquerPeakInfo));
                setPeakInfo(peak_info);
            }

            // The list is cleared even when my_retrospect_ is a zero pointer, so an update without
            // battle data leaves battles_ empty.
            clearBattleList();
            if (info.my_retrospect_ != System.IntPtr.Zero)
            {
                SConquerBattleList battle_list = (SConquerBattleList)Marshal.PtrToStructure(info.my_retrospect_, typeof(SConquerBattleList));
                addBattleInfo(battle_list);
            }
        }
        else if (getStage() == EConquerStage.EConquerStage_Join)
        {
            if (info.peak_info_ != System.IntPtr.Zero)
            {
                SConquerPeakInfo peak_info = (SConquerPeakInfo)Marshal.PtrToStructure(info.peak_info_, typeof(SConquerPeakInfo));
                setPeakInfo(peak_info);
            }

            clearBattleList();
            if (info.my_retrospect_ != System.IntPtr.Zero)
            {
                SConquerBattleList battle_list = (SConquerBattleList)Marshal.PtrToStructure(info.my_retrospect_, typeof(SConquerBattleList));
                addBattleInfo(battle_list);
            }

            setSelfJoined(info.joined_);
            setConquerorCount(info.conqueror_count_);
        }
        else if (getStage() == EConquerStage.EConquerStage_Elimination
            || getStage() == EConquerStage.EConquerStage_Peak)
        {
            setSelfJoined(info.joined_);
            setRound(info.round_);
            clearBattleList();
            if (info.my_retrospect_ != System.IntPtr.Zero)
            {
                SConquerBattleList battle_list = (SConquerBattleList)Marshal.PtrToStructure(info.my_retrospect_, typeof(SConquerBattleList));
                addBattleInfo(battle_list);
            }

            sendSyncBattleInfoMessage(0);
        }
    }


    public void ClearTop3Info()
    {
        // Replaces the list with a new empty one rather than clearing it, so a reference taken
        // earlier to the old list keeps its entries.
        peak_top3_.rank_top3_ = new List<SconquerRankList>();
    }

    public void setTop3Info(SConquerPeakTop3Info info)
    {
        peak_top3_.CopyFrom(info);
    }

    public void setMyRank(int my_rank)
    {
        // Writes only sort_index. A later updateRankInfos replaces rank_info_ entirely and so
        // discards this value.
        rank_info_.sort_index = my_rank;
    }

    public void setPeakInfo(SConquerPeakInfo peakinfo)
    {
        peak_info_.CopyFrom(peakinfo);
    }

    //购买相关信息
    public void clearBetInfos()
    {
        // Returns to the no-bet marker -1 with zero jackpots, and empties bet_infos_.
        isBet_ = -1;         
        normal_jackpot_Money_ = 0;  
        senior_jackpot_Money_ = 0;
        bet_infos_.Clear();
    }

    public void setBetIndex(int index)  //设置自己购买
    {
        isBet_ = index;
    }

    public void setBetInfos(SConquerBetInfo info)
    {
        // Each call appends one converted entry without checking for duplicates; clearBetInfos is
        // the method here that empties the list.
        ConquerRealBetInfo bet_info = new ConquerRealBetInfo();
        bet_info.CopyFrom(info);

        bet_infos_.Add(bet_info);
    }
    /// <summary>
    /// 购买的消息返回
    /// </summary>
    /// <param name="bet_index"> 购买的队伍</param>
    public void setBetIn(int bet_index)
    {
        // Same effect as setBetIndex: stores the team index, where -1 means no bet.
        isBet_ = bet_index;
    }

    public void clearShopInfo()
    {
        shop_infos_.Clear();
    }
    public void setShopInfo(ConquerShopInfo shopinfo)
    {
        // Appends without checking for duplicates; clearShopInfo empties the list.
        shop_infos_.Add(shopinfo);
    }

    public void setBetOthersInfo(int isBet, int normal_jackpot_Money, int senior_jackpot_Money)
    {
        isBet_ = isBet;
        normal_jackpot_Money_ = normal_jackpot_Money;
        senior_jackpot_Money_ = senior_jackpot_Money;
    }

    public void updateRankInfos(SconquerRankList m_rank)
    {
        rank_info_ = m_rank;
    }

    public void ClearRankInfos()
    {
        rank_infos_.Clear();
    }

    public void AddRankInfos(SconquerRankList rank_)
    {
        // Appends without checking for duplicates; ClearRankInfos empties the list.
        rank_infos_.Add(rank_);
    }

    public ConquerFormation getMyFormation()
    {
        return my_formation_;
    }

    public void setMyFormation(ConquerFormation formation)
    {
        // Stores the given reference, so later changes made to that object are seen here.
        my_formation_ = formation;
    }

    public CountdownTime getEmbattleTime()
    {
        return embattle_time_;
    }

    /// <summary>
    /// Stores the remaining time together with the current local time as whole seconds since 1970,
    /// measured against the epoch converted to local time. Two stamps taken this way differ by the
    /// elapsed seconds; for example, readings of 1000 and 1045 are 45 seconds apart.
    /// </summary>
    public void setEmbattleTime(long remain_time)
    {
        embattle_time_.remain_time_ = remain_time;
        TimeSpan ts = DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime();
        embattle_time_.time_stamp_ = (long)ts.TotalSeconds;
    }

    public CountdownTime getPrepareTime()
    {
        return prepare_time_;
    }

    /// <summary>
    /// Uses the same clock rule as setEmbattleTime, for the preparation countdown.
    /// </summary>
    public void setPrepareTime(long remain_time)
    {
        prepare_time_.remain_time_ = remain_time;
        TimeSpan ts = DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime();
        prepare_time_.time_stamp_ = (long)ts.TotalSeconds;
    }

    /// <summary>
    /// Converts each native battle entry into a ConquerBattleInfo and stores it by ID, overwriting
    /// an entry with the same ID and leaving the others in place. Both countdowns are reset from
    /// the list even when it holds no battles.
    /// </summary>
    public void addBattleInfo(SConquerBattleList lst)
    {
        List<SConquerBattleInfo> battles = lst.getBattleInfos();
        for (int i = 0; i < battles.Count; i++)
        {
            ConquerBattleInfo battle_info = new ConquerBattleInfo(battles[i]);
            battles_[battle_info.ID] = battle_info;
        }

        setEmbattleTime(lst.embattle_time_);
        setPrepareTime(lst.prepare_time_);
    }

    //擂台赛 -积分赛- 更新战斗结果
    public void updateBattleResult(int battleId, SConquerorBattleResult result)
    {
        // Unknown IDs are ignored. unit1_ takes the result status directly and unit2_ gets the
        // opposite side: Victory for unit1_ gives unit2_ Defeat, and any other status, not only
        // Defeat, gives unit2_ Victory.
        if (battles_.ContainsKey(battleId))
        {
            battles_[battleId].result_.CopyFrom(result);
            battles_[battleId].unit1_.status_ = result.status_;
            if (result.status_ == EConquerUnitStatus.EConquerUnitStatus_Victory)
            {
                battles_[battleId].unit2_.status_ = EConquerUnitStatus.EConquerUnitStatus_Defeat;
            }
            else
            {
                battles_[battleId].unit2_.status_ = EConquerUnitStatus.EConquerUnitStatus_Victory;
            }
        }
    }

    public void setBattleStatus(int battleId, EConquerBattleStatus status)
    {
        if (battles_.ContainsKey(battleId))
        {
            ConquerBattleInfo battle_info = battles_[battleId];
            // Unknown IDs are ignored. The stored object is changed in place, so references
            // obtained from getBattleByID see the new status.
            battle_info.status = status;
        }
    }

    public void setBattleDrawedReward(int battleId)
    {
        if (battles_.ContainsKey(battleId))
        {
            ConquerBattleInfo battle_info = battles_[battleId];
            // Marks the reward as drawn by setting the flag to 1; unknown IDs are ignored.
            battle_info.drawedRewardFlag = 1;
        }
    }

    public ConquerBattleInfo getBattleByID(int battleId)
    {
        if (battles_.ContainsKey(battleId))
        {
            // Returns the stored object itself, so changes a caller makes to it reach battles_.
            return battles_[battleId];
        }

        return null;
    }

    public void clearBattleList()
    {
        battles_.Clear();
    }


    //获取淘汰赛战斗
    public List<ConquerBattleInfo> getElimBattles()
    {
        // Collects battles whose stage is Elimination and orders them by round, ascending.
        // List.Sort is not stable, so battles with the same round come back in no fixed order.
        // Returns a new list, which is empty when nothing matches.
        List<ConquerBattleInfo> battles = new List<ConquerBattleInfo>();

        foreach (var kv in battles_)
        {
            if (kv.Value.stage == EConquerStage.EConquerStage_Elimination)
            {
                battles.Add(kv.Value);
            }
        }

        battles.Sort(delegate(ConquerBattleInfo a, ConquerBattleInfo b)
        {
            return a.round.CompareTo(b.round);
        });

        return battles;
    }

    //获取积分赛战斗
    public List<ConquerBattleInfo> getPeakBattles()
    {
        // Works the same way as getElimBattles, but selects Peak-stage battles.
        List<ConquerBattleInfo> battles = new List<ConquerBattleInfo>();

        foreach (var kv in battles_)
        {
            if (kv.Value.stage == EConquerStage.EConquerStage_Peak)
            {
                battles.Add(kv.Value);
            }
        }

        battles.Sort(delegate(ConquerBattleInfo a, ConquerBattleInfo b)
        {
            return a.round.CompareTo(b.round);
        });

        return battles;
    }

    public static void sendSyncInfoMessage(long cur_token, EConquerStage stage)
    {
        // The stage is sent as its enum name through ToString rather than as a number, e.g.
        // "conquerSyncInfo 5 EConquerStage_Join".
        GameClient.setCommand("conquerSyncInfo " + cur_token.ToString() + " " + stage.ToString());
    }

    public static void sendJoinMessage()
    {
        GameClient.setCommand("conquerJoin");
    }

    public static void sendGetFormationMessage()
    {
        GameClient.setCommand("conquerGetFormation");
    }

    public static void sendGetConquerorMessage(long id)
    {
        GameClient.setCommand("conquerGetConqueror " + id.ToString());
    }

    public static void sendEmbattleMessage(List<int> cardIDs)
    {
        // The count comes before the IDs: IDs 11, 12 and 13 give "conquerEmbattle 3 11 12 13", and
        // an empty list gives "conquerEmbattle 0".
        string cmd = "conquerEmbattle " + cardIDs.Count.ToString();
        for (int i = 0; i < cardIDs.Count; i++)
        {
            cmd += (" " + cardIDs[i].ToString());
        }
        GameClient.setCommand(cmd);
    }


    public static void sendSyncBattleInfoMessage(int battleId)
    {
        GameClient.setCommand("conquerSyncBattleInfo " + battleId.ToString());
    }

    public static void sendSyncBattleResultMessage(int battleId)
    {
        GameClient.setCommand("conquerSyncBattleResult " + battleId.ToString());
    }

    public static void sendDrawBattleReward(int battleId)
    {
        GameClient.setCommand("conquerDrawReward " + battleId.ToString());
    }

    public static void sendSyncRankingList()
    {
        GameClient.setCommand("conquerSyncRankList");
    }

    public static void sendBetInfoMessage()
    {
        GameClient.setCommand("conquerGetBetInfo");
    }

    public static void sendBetMessage(int bet_index, int bet_type)
    {
        // Sends the team index and then the bet type, e.g. "conquerBetIn 2 1".
        GameClient.setCommand("conquerBetIn " + bet_index.ToString() + " " + bet_type.ToString());
    }

    public static void sendConquerLogMessage(int log_begin_index, int log_count)
    {
        // Sends the first log index and then how many entries to fetch.
        GameClient.setCommand("conquerLogInfo " + log_begin_index.ToString() + " " + log_count.ToString());
    }

    public static void sendConquerShareVideo(int battle_id, int share_type)
    {
        GameClient.setCommand("conquerShareVideo " + battle_id.ToString() + " " + share_type.ToString());
    }

    public static void sendConquerShopInfo()
    {
        GameClient.setCommand("conquerShopInfo");
    }

    public static void sendConquerShopBuy(int item_sid)
    {
        GameClient.setCommand("conquerShopBuy " + item_sid.ToString());
    }

    public static void sendSyncPeakInfoMessage()
    {
        GameClient.setCommand("conquerSyncPeakInfo");
    }
}
