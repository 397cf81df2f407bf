/*
 * Static entry points on GameClientAdapter take event data whose signatures use interop marshaling
 * (IntPtr records, fixed-size arrays, LPWStr strings) and pass it to the GameClient found by the
 * local client id. Each one first looks up the GameClient for the id and returns silently when
 * there is none. It then converts raw pointers and parallel arrays into managed structs, lists or
 * dictionaries and calls the matching GameClient handler. Some entry points first write
 * client-held state, such as the pet bag, wishing-tree records, backflow info or the player's
 * flag, so the handler runs against state that is already updated. Every body sits in a try/catch
 * that writes the exception text through outputLog, so a failure in one event does not escape the
 * method.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System;
using System.Collections.Generic;

partial class GameClientAdapter
{
    /// <summary>
    /// Forwards the end time unchanged. The Normal log line is written before the handler runs, so
    /// it appears even when the handler then throws.
    /// </summary>
    private static void handlePickEndTimeCmd(int local_client_id, long end_time)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            // A missing client for this id is not treated as an error. The method returns without
            // logging and without touching any state, the same as every other entry point here.
            if (game_client == null)
            {
                return;
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handlePickEndTime");
            game_client.handlePickEndTime(end_time);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }
    /// <summary>
    /// Carries no payload beyond the client id. The log line is written before the handler, so it
    /// shows up even if the handler fails.
    /// </summary>
    private static void handleEnterFormationCmd(int local_client_id)  
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if(game_client == null){
                return;
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleEnterFormation");
            game_client.handleEnterFormation();
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }

    #region 消费豪礼相关

    /// <summary>
    /// Converts one unmanaged reward record into a managed SConsumeRewardData copy and forwards it
    /// with the type and consume value. The success log comes after the handler call, so it appears
    /// only when the handler returned normally. Exceptions in this handler are logged at Normal
    /// level, not Error.
    /// </summary>
    private static void HandleConsumeItemStatusCmd(int local_client_id, int type, IntPtr item, int consume_value)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }

            // PtrToStructure copies the bytes at item into a new struct. The layout of
            // SConsumeRewardData must match what the sender wrote, or fields are read from the
            // wrong offsets.
            GameClient.SConsumeRewardData consume_reward = (GameClient.SConsumeRewardData) System.Runtime.InteropServices.Marshal.PtrToStructure(item, typeof(GameClient.SConsumeRewardData));
            game_client.HandleConsumeItemStatusCmd(type, consume_reward, consume_value);
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleConsumeItemStatusCmd");
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, ex.ToString());
        }
    }

    /// <summary>
    /// Builds an ordered reward list from the first size pointers in items and forwards it with
    /// type, status, end time and consume value. The array is declared with 50 elements. A size
    /// above the array length makes items[i] throw, the catch logs it, and the handler is not
    /// called. A size of zero or less gives an empty list.
    /// </summary>
    private static void HandleConsumeTotalStatusCmd(int local_client_id, int type, int status, long end_time, [MarshalAs(UnmanagedType.LPArray, SizeConst = 50)] IntPtr[]items, int consume_value, int size)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }

            List<GameClient.SConsumeRewardData> reward_list = new List<GameClient.SConsumeRewardData>();
            // The list keeps the index order of items. For example, size 2 yields the converted
            // records of items[0] and then items[1].
            for (int i = 0; i < size; ++ i)
            {
                GameClient.SConsumeRewardData consume_reward = (GameClient.SConsumeRewardData)System.Runtime.InteropServices.Marshal.PtrToStructure(items[i], typeof(GameClient.SConsumeRewardData));
                reward_list.Add(consume_reward);
            }

            game_client.HandleConsumeTotalStatusCmd(type, status, end_time, reward_list, consume_value);
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleConsumeTotalStatusCmd");
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, ex.ToString());
        }
    }
    #endregion

    #region 月卡相关

    /// <summary>
    /// Passes the month-card system state and the first-time byte straight through. is_first_time
    /// stays a byte and is not turned into a bool here.
    /// </summary>
    private static void HandleMonthCardSysInfoCmd(int local_client_id, int state, byte is_first_time)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }

            game_client.HandleMonthCardSysInfoCmd(state, is_first_time);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }

    /// <summary>
    /// Forwards every month-card field in the order received. Several adjacent parameters are ints,
    /// so a swapped argument in this call would still compile and silently mix up the values the
    /// client gets.
    /// </summary>
    private static void HandleMonthCardInfoCmd(int local_client_id, int card_id, int state, long duration,
        int get_money, int cost_money, int duratoin_days, int reward_money)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
                return;

            game_client.HandleMonthCardInfoCmd(card_id, state, duration, get_money, cost_money, duratoin_days, reward_money);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }

    /// <summary>
    /// Reads one reward record from item and forwards it. As with the consume handlers above, the
    /// success log follows the handler and exceptions are logged at Normal level.
    /// </summary>
    private static void HandleGetActivityRewardCmd(int local_client_id, IntPtr item)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }

            GameClient.SConsumeRewardData reward_data = (GameClient.SConsumeRewardData)System.Runtime.InteropServices.Marshal.PtrToStructure(item, typeof(GameClient.SConsumeRewardData));
            game_client.HandleGetActivityRewardCmd(reward_data);
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleGetActivityRewardCmd");
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, ex.ToString());
        }
    }


    #endregion

    #region 好友体力相关

    /// <summary>
    /// This and the following friend-power entry points are pure pass-throughs. They store nothing
    /// here, write no log on success, and log only the exception text at Error level.
    /// </summary>
    private static void HandleUpdateFriendPowerCmd(int local_client_id, long sender_id, int num, int state, int type)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
                return;
            game_client.HandleUpdateFriendPowerCmd(sender_id, num, state, type);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }

    /// <summary>
    /// p_id and state are handed on exactly as received.
    /// </summary>
    private static void HandleReceievePowerCmd(int local_client_id, long p_id, int state)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
                return;
            game_client.HandleReceievePowerCmd(p_id, state);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }

    /// <summary>
    /// Carries no data beyond the client id; the daily reset itself is left to the client handler.
    /// </summary>
    private static void HandleFriendSysResetDailyCmd(int local_client_id)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
                return;
            game_client.HandleFriendSysResetDailyCmd();
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }

    /// <summary>
    /// oper is forwarded without any check of its value.
    /// </summary>
    private static void HandleSendFriendPowerCmd(int local_client_id, int oper)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
                return;

            game_client.HandleSendFriendPowerCmd(oper);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }

    /// <summary>
    /// Same shape as the single-friend send above, with only the oper value forwarded.
    /// </summary>
    private static void HandleSendAllFriendsPowerCmd(int local_client_id, int oper)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
                return;

            game_client.HandleSendAllFriendsPowerCmd(oper);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }

    /// <summary>
    /// Both oper and type are passed through unchanged.
    /// </summary>
    private static void HandleReceieveAllPowerCmd(int local_client_id, int oper, int type)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
                return;

            game_client.HandleReceieveAllPowerCmd(oper, type);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }

    #endregion
    #region 渔场
    /// <summary>
    /// The result struct arrives by value, so no pointer conversion is needed. The reward list is
    /// looked up from result.num_ first. The reset total is then written into backflow_info, so
    /// that field already holds the new value when handleSlotResultCmd runs.
    /// </summary>
    private static void handleSlotResultCmd(int local_client_id, GameClient.SSlotResult result)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            // getSlotReward is called on the type, so this lookup does not read any per-client
            // state.
            List<GameClient.PlayerReward> rewards = GameClient.getSlotReward(result.num_);
            game_client.backflow_info.slotResetTotal = result.slot_reset_total;
            game_client.handleSlotResultCmd(result.num_, result.left_play_num_, result.left_reset_num, rewards);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }

    }

    /// <summary>
    /// Forwards only the result code; no slot state is changed here.
    /// </summary>
    private static void handleRewardSlotCmd(int local_client_id, int ret)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            game_client.handleRewardSlotCmd(ret);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }
    #endregion

    #region 活动副本获取宝箱结果
    /// <summary>
    /// Converts the first count reward pointers into PlayerReward values and keeps only entries
    /// with a non-negative type and a positive count. For example, count 3 with (type 2, count 5),
    /// (type -1, count 1) and (type 4, count 0) yields a list holding only the first. The scene
    /// name is forwarded unchanged.
    /// </summary>
    private static void handleGeneralStoryOpenChestCmd(int local_client_id, int ret, string scene_name, int field_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 100)]IntPtr[] reward)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            List<GameClient.PlayerReward> r_list = new List<GameClient.PlayerReward>();
            for (int i = 0; i < count; i++)
            {
                GameClient.PlayerReward rr = (GameClient.PlayerReward)System.Runtime.InteropServices.Marshal.PtrToStructure(reward[i], typeof(GameClient.PlayerReward));
                // Entries with a negative type or a zero count are dropped, and the remaining
                // entries keep their order. An empty result list is still forwarded to the
                // handler.
                if (rr.reward_type_ >= 0 && rr.reward_count_ > 0)
                    r_list.Add(rr);
            }
            game_client.handleGeneralStoryOpenChestCmd(ret, scene_name, field_id, r_list);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }
    #endregion 

    #region ping

    /// <summary>
    /// When USE_NETSESSION is set, the value goes first to the network QoS tracker through recvPong
    /// and then to the client's own ping handler. The client handler runs in both modes.
    /// </summary>
    private static void handlePingRspCmd(int local_client_id, double dv)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            if (GameClient.USE_NETSESSION)
            {
                game_client.Net.Qos.recvPong(dv);
            }
            game_client.handlePingRsp(dv);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }

    #endregion

    #region 高级宝箱活动

    /// <summary>
    /// Forwards the activity id, buyable count, end time and total count unchanged; nothing is
    /// cached here.
    /// </summary>
    private static void handleSeniorChestDataCmd(int local_client_id, int activity_id_, int can_buy_chest_count_, long activity_end_time_, int total_counts)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            game_client.handleSeniorChestData(activity_id_, can_buy_chest_count_, activity_end_time_, total_counts);
        }
        catch(Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }

    /// <summary>
    /// The rewards array is declared with 10 elements. A size above that makes rewards[i] throw
    /// before the handler is reached, and the catch logs it.
    /// </summary>
    private static void handleSeniorChestRequestCmd(int local_client_id, int result, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)]IntPtr[] rewards)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            List<GameClient.PlayerReward> rewardlist = new List<GameClient.PlayerReward>();
            // Null pointers are skipped. The client handler runs once, after the loop, with every
            // non-null reward, and with an empty list when size is zero.
            for (int i = 0; i < size; ++i) {
                if (rewards[i] == System.IntPtr.Zero)
                {
                    continue;
                }
                GameClient.PlayerReward rw_tmp =
                    (GameClient.PlayerReward)System.Runtime.InteropServices.Marshal.PtrToStructure(rewards[i],
                    typeof(GameClient.PlayerReward));
                rewardlist.Add(rw_tmp);
                // This log line is written once per converted reward, not once per call.
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handlePvpExReward");
            }
            game_client.handleSeniorChestRequest(result, rewardlist);

        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }
    #endregion

    #region 双倍掉落活动

    /// <summary>
    /// Passes the begin time, end time, remaining time and system type straight through; no time
    /// arithmetic happens here.
    /// </summary>
    private static void handleDoubleDropActivityDataCmd(int local_client_id, int open_activity_id_,
        long activity_begin_time_, long activity_end_time_, int remain_time, int sys_type)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            game_client.handleDoubleDropActivityData(open_activity_id_,
                activity_begin_time_, activity_end_time_, remain_time, sys_type);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }

    #endregion

    #region 东游中国活动

    /// <summary>
    /// Takes client_id rather than local_client_id but resolves the client the same way.
    /// </summary>
    private static void handleBuyTravelChinaTimesCmd(int client_id, int result, int buy_times)
    {
        try
        {
            GameClient game_client = getGameClient(client_id);
            if (game_client == null)
            {
                return;
            }
            game_client.handleBuyTravelChinaTimes(result, buy_times);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }

    /// <summary>
    /// Forwards result, chosen index and total round without checking them.
    /// </summary>
    private static void handleChooseTravelChinaRewardsCmd(int client_id, int result, int index, int total_round)
    {
        try
        {
            GameClient game_client = getGameClient(client_id);
            if (game_client == null)
            {
                return;
            }
            game_client.handleChooseTravelChinaReward(result, index, total_round);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }

    /// <summary>
    /// Packs the twelve flat dice-roll ints into a fresh CTravelChinaData, so the client handler
    /// gets one object. result is passed separately and is not stored in that object.
    /// </summary>
    private static void handleRollTravelChinaDiceCmd(int client_id, int result,
        int current_dice, int current_round, int current_index, int current_index_npc, int travel_times,
        int max_travel_times, int buy_times, int max_buy_times, int buy_consume, int buy_consume_type,
        int total_round, int reward_round)
    {
        try
        {
            GameClient game_client = getGameClient(client_id);
            if (game_client == null)
            {
                return;
            }

            // A new object is built on every call, so no field carries over from an earlier roll.
            GameClient.CTravelChinaData data = new GameClient.CTravelChinaData();
            data.current_dice_ = current_dice;
            data.current_round_ = current_round;
            data.current_index_ = current_index;
            data.current_index_npc_ = current_index_npc;
            data.travel_times_ = travel_times;
            data.max_travel_times_ = max_travel_times;
            data.buy_times_ = buy_times;
            data.max_buy_times_ = max_buy_times;
            data.buy_consume_ = buy_consume;
            data.buy_consume_type_ = buy_consume_type;
            data.total_round_ = total_round;
            data.reward_round_ = reward_round;

            game_client.handleRollTravelChinaDice(result, data);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }

    #endregion

    #region 家园许愿系统
    /// <summary>
    /// Builds a HomeLandWishTreeInfo from the scalar arguments and two parallel arrays, stores it
    /// on the client, then calls the handler. p_id 0 fills the single m_homeWishTreeInfo slot. Any
    /// other id replaces the entry in m_homeWishTreesInfo with the same m_player_id, or appends one
    /// if there is none, so this path keeps one record per id.
    /// </summary>
    private static void handleWishingTreeInfo(int local_client_id, long p_id, int home_cur_wish_count, int home_wish_lev, int home_wish_stat, long home_wish_time, int max_count, long fresh_daily_time, int player_wish_count, long player_wish_time, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = 100)]long[] family_player_id, [MarshalAs(UnmanagedType.LPArray, SizeConst = 100)]long[] family_player_wish_time)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }

            GameClient.HomeLandWishTreeInfo homeLandWishTreeInfo = new GameClient.HomeLandWishTreeInfo();
            homeLandWishTreeInfo.m_player_id = p_id;
            homeLandWishTreeInfo.home_cur_wish_count = home_cur_wish_count;
            homeLandWishTreeInfo.home_wish_lev = home_wish_lev;
            homeLandWishTreeInfo.home_wish_stat = home_wish_stat;
            homeLandWishTreeInfo.home_wish_time = home_wish_time;
            homeLandWishTreeInfo.home_max_count = max_count;
            homeLandWishTreeInfo.fresh_daily_time = fresh_daily_time;
            homeLandWishTreeInfo.player_wish_count = player_wish_count;
            homeLandWishTreeInfo.player_wish_time = player_wish_time;
            homeLandWishTreeInfo.player_id_to_time_map = new Dictionary<long, long>();
            // family_player_id and family_player_wish_time are parallel, so index i of one pairs
            // with index i of the other. Zero ids are skipped: size 3 with ids {5, 0, 7} gives the
            // map {5: time[0], 7: time[2]}. A repeated non-zero id makes Dictionary.Add throw, and
            // the catch then logs it before anything is stored or the handler runs.
            for (int i = 0; i < size; ++i)
            {
                if (family_player_id[i] != 0)
                {
                    homeLandWishTreeInfo.player_id_to_time_map.Add(family_player_id[i], family_player_wish_time[i]);
                }
            }
            // Storage happens only after the map is fully built, so a failure while reading the
            // arrays leaves the stored records unchanged.
            if (p_id == 0)
            {
                game_client.m_homeWishTreeInfo = homeLandWishTreeInfo;
            }
            else
            {
                bool sign = false;
                // Linear search by player id. The first match is replaced in place and the loop
                // stops.
                for (int i = 0; i < game_client.m_homeWishTreesInfo.Count; i++)
                {
                    if (p_id == game_client.m_homeWishTreesInfo[i].m_player_id)
                    {
                        game_client.m_homeWishTreesInfo[i] = homeLandWishTreeInfo;
                        sign = true;
                        break;
                    }
                }
                // No match means this id has not been stored yet, so the new record goes to the
                // end of the list.
                if (!sign)
                {
                    game_client.m_homeWishTreesInfo.Add(homeLandWishTreeInfo);
                }
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleWishingTreeInfo");
            game_client.handleWishingTreeInfo(p_id, homeLandWishTreeInfo);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }



    /// <summary>
    /// Converts up to count log pointers, skipping zero pointers, then forwards both count and the
    /// list. count is passed as received, so it can exceed the list length when some pointers were
    /// zero.
    /// </summary>
    private static void handleWishingTreeBrowseLogs(int local_client_id, int ret, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 100)]IntPtr[] logs)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            List<GameClient.HomeLandWishTreeLog> wishingTreeLogs = new List<GameClient.HomeLandWishTreeLog>();
            for (int i = 0; i < count; ++i)
            {
                if (logs[i] == System.IntPtr.Zero)
                {
                    continue;
                }
                GameClient.HomeLandWishTreeLog wishingTreeLog = (GameClient.HomeLandWishTreeLog)System.Runtime.InteropServices.Marshal.PtrToStructure(logs[i], typeof(GameClient.HomeLandWishTreeLog));
                wishingTreeLogs.Add(wishingTreeLog);
            }
            game_client.handleWishingTreeBrowseLogs(ret, count, wishingTreeLogs);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }

    /// <summary>
    /// Replaces the stored player-state map with the pairs from these two parallel arrays, then
    /// calls the handler with no arguments. The map is created on first use and cleared on every
    /// call, so states from earlier calls never survive.
    /// </summary>
    private static void handleReqPlayerWishingStat(int local_client_id, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)]long[] family_player_id, [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)]int[] player_stats)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            if (game_client.m_homeWishPlayerStateDic == null)
            {
                game_client.m_homeWishPlayerStateDic = new Dictionary<long, int>();
            }
            game_client.m_homeWishPlayerStateDic.Clear();
            // Zero ids are not filtered here. A repeated id throws from Add, which leaves the map
            // holding only the pairs added before it, and the handler is not called. The arrays
            // are declared with 20 elements, so a larger size throws as well.
            for (int i = 0; i < size; ++i)
            {
                game_client.m_homeWishPlayerStateDic.Add(family_player_id[i], player_stats[i]);
            }
            game_client.handleReqWishingFriendsStat();
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }

    /// <summary>
    /// Logs and forwards the result code only; no wishing-tree state is stored here.
    /// </summary>
    private static void handleDoWishingTree(int local_client_id, int ret)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleDoWishingTree");
            game_client.handleDoWishingTree(ret);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }

    /// <summary>
    /// Skips zero pointers among the first size entries and forwards the rest with the trigger
    /// type. A size of zero still calls the handler, with an empty list.
    /// </summary>
    private static void handleDoWishingTreeRewards(int local_client_id, int trigger_type, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)]IntPtr[] rewards)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            List<GameClient.PlayerReward> rewardlist = new List<GameClient.PlayerReward>();
            for (int i = 0; i < size; ++i) {
                if (rewards[i] == System.IntPtr.Zero)
                {
                    continue;
                }
                GameClient.PlayerReward rw_tmp =
                    (GameClient.PlayerReward)System.Runtime.InteropServices.Marshal.PtrToStructure(rewards[i],
                    typeof(GameClient.PlayerReward));
                rewardlist.Add(rw_tmp);
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleDoWishingTreeRewards");
            game_client.handleDoWishingTreeRewards(trigger_type, rewardlist);

        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }
    #endregion

    #region 宠物系统相关
    #region // 宠物进阶、分解

    /// <summary>
    /// Here the first zero pointer ends the read, and later entries are ignored even when they are
    /// non-zero. For example, size 3 with pointers {p0, 0, p2} yields only p0's reward.
    /// </summary>
    private static void HandlePetDecomposeCmd(int local_client_id, int pet_pid, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)]IntPtr[] serial_rewards)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            List<GameClient.PlayerReward> rewards = new List<GameClient.PlayerReward>();
            for (int i = 0; i < size; ++i)
            {
                if (serial_rewards[i] == System.IntPtr.Zero)
                {
                    break;
                }
                GameClient.PlayerReward reward = (GameClient.PlayerReward)Marshal.PtrToStructure(serial_rewards[i],
                    typeof(GameClient.PlayerReward));
                rewards.Add(reward);
            }
            // The log reports size as received, which can be larger than the number of rewards
            // actually read.
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandlePetDecomposeCmd [pet_pid = {0}, reward_size = {1}]", pet_pid, size));
            game_client.HandlePetDecomposeCmd(pet_pid, rewards);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }


    #endregion

    #region // 添加/删除  等级/经验变化  升级
    /// <summary>
    /// Wraps the received struct in a GamePet, attaches the pet data looked up by pet_sid_, and
    /// adds it to pet_bag_ before the client handler runs, so the bag already holds the pet at that
    /// point. The handler receives the raw struct, not the wrapper.
    /// </summary>
    private static void HandleAddPetCmd(int local_client_id, GameClient.SGamePet pet)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }

            GamePet g_pet = new GamePet();
            g_pet.game_pet_ = pet;
            g_pet.pet_data_ = GameClient.getPetData(pet.pet_sid_);
            game_client.pet_bag_.addGamePet(g_pet);

            game_client.HandleAddPetCmd(pet);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }

    /// <summary>
    /// Writes the new level into the bag entry's game_pet_ before notifying the client. If
    /// getGamePet yields null, the assignment throws, the catch logs it and the client handler is
    /// not called.
    /// </summary>
    private static void HandlePetLevelUpCmd(int local_client_id, int pet_pid, byte level)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }

            GamePet g_pet = game_client.pet_bag_.getGamePet(pet_pid);
            g_pet.game_pet_.pet_level_ = level;
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandlePetLevelUpCmd: [pet_id = {0}, level={1}] ", pet_pid, level));
            game_client.HandlePetLevelUpCmd(pet_pid, level);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }

    /// <summary>
    /// Same order as the level update: the bag entry's exp is set first, then the client is
    /// notified. A null bag entry ends the call in the catch.
    /// </summary>
    private static void HandlePetExpChangeCmd(int local_client_id, int pet_pid, float exp)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }

            GamePet g_pet = game_client.pet_bag_.getGamePet(pet_pid);
            g_pet.game_pet_.pet_exp_ = exp;
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandlePetExpChangeCmd: [pet_id = {0}, exp={1}] ", pet_pid, exp));
            game_client.HandlePetExpChangeCmd(pet_pid, exp);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }

    /// <summary>
    /// The star level is written to the bag entry before the handler runs, with the same null
    /// behaviour as the level and exp updates.
    /// </summary>
    private static void HandlePetStarUpCmd(int local_client_id, int pet_pid, byte star_level)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }

            GamePet g_pet = game_client.pet_bag_.getGamePet(pet_pid);
            g_pet.game_pet_.pet_star_level_ = star_level;
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandlePetStarUpCmd: [pet_id = {0}, star_level={1}] ", pet_pid, star_level));
            game_client.HandlePetStarUpCmd(pet_pid, star_level);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }

    /// <summary>
    /// The bag removal happens before the client handler runs.
    /// </summary>
    private static void HandleDelPetCmd(int local_client_id, int pet_pid)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }

            game_client.pet_bag_.removeGamePet(pet_pid);
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleDelPetCmd " + pet_pid));
            game_client.HandleDelPetCmd(pet_pid);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }

    /// <summary>
    /// Updates the awaken rank on the bag entry first, then notifies the client; a null entry ends
    /// in the catch.
    /// </summary>
    private static void HandlePetAwakenRankUpCmd(int local_client_id, int pet_pid, byte new_rank)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }

            GamePet g_pet = game_client.pet_bag_.getGamePet(pet_pid);
            g_pet.game_pet_.pet_awaken_rank_ = new_rank;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandlePetAwakenRankUpCmd: [pet_id = {0}, awaken_rank={1}]", pet_pid, new_rank));
            game_client.HandlePetAwakenRankUpCmd(pet_pid, new_rank);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }

    /// <summary>
    /// Only logs and forwards; the pet bag is not touched when a card is combined.
    /// </summary>
    private static void HandlePetCombineCardCmd(int local_client_id, int card_id, int pet_pid, byte slot)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandlePetCombineCardCmd: [card_id = {0}, pet_id={1}], slot = {2}", card_id, pet_pid, slot));
            game_client.HandlePetCombineCardCmd(card_id, pet_pid, slot);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
     }

    /// <summary>
    /// Like the combine case, this leaves the pet bag alone and only forwards card id and slot.
    /// </summary>
    private static void HandlePetUncombineCardCmd(int local_client_id, int card_id, byte slot)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandlePetUncombineCardCmd: [card_id = {0}, slot = {1}]", card_id, slot));
            game_client.HandlePetUncombineCardCmd(card_id, slot);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }

    /// <summary>
    /// Collects active pet ids from the first size entries, capped at 100 to stay within the
    /// declared array, and keeps only positive ids. For example, size 4 with {3, 0, -1, 8} gives
    /// [3, 8], and a size of 150 reads only 100 entries.
    /// </summary>
    private static void HandleActivePetCmd(int local_client_id, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = 100)]int[]pet_pids)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleActivePetCmd: [pet_count = {0}] ", size));
            List<int> list_act_pet_pids = new List<int>();
            for (int i = 0; i < size && i < 100; ++i)       // 100 数组大小
            {
                if (pet_pids[i] > 0)
                {
                    list_act_pet_pids.Add(pet_pids[i]);
                }
            }

            game_client.HandleActivePetCmd(list_act_pet_pids);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }

    /// <summary>
    /// The name arrives as a UTF-16 string and is passed through transToUTF8 before use. The
    /// converted value is stored on the bag entry and also forwarded. A missing pet is tolerated:
    /// the name is still forwarded, just not stored.
    /// </summary>
    private static void HandlePetRenameCmd(int local_client_id, int pet_pid, [MarshalAs(UnmanagedType.LPWStr)] string new_name)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }

            new_name = game_client.transToUTF8(new_name);
            GamePet g_pet = game_client.pet_bag_.getGamePet(pet_pid);
            if (g_pet != null)
            {
                g_pet.game_pet_.petName_ = new_name;
            }
            
            game_client.HandlePetRenameCmd(pet_pid, new_name);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }


    #endregion

    #endregion

    /// <summary>
    /// Forwards the shop type byte unchanged after a Normal log line.
    /// </summary>
    private static void handleShopDiscountActivityStat(int local_client_id, byte shoptype)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleShopDiscountActivityStat");
            game_client.handleShopDiscountStat(shoptype);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }

    /// <summary>
    /// Copies at most min(tlist.Length, tcnt) bytes into a list, so the declared 100-byte array
    /// bounds the copy even when tcnt is larger. For example, tcnt 30 copies 30 bytes, tcnt 250
    /// copies 100, and tcnt 0 or less forwards an empty list with the file name.
    /// </summary>
    private static void handleCommerceConfigHotUpdate(int local_client_id, string filename, [MarshalAs(UnmanagedType.LPArray, SizeConst = 100)]byte[] tlist, int tcnt)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            List<byte> luaBytes = new List<byte>();
            for (int i = 0; i < tlist.Length && i < tcnt; ++i)
            {
                luaBytes.Add(tlist[i]);
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleCommerceConfigHotUpdate");
            game_client.handleCommerceConfigFileHotUpdate(filename, luaBytes);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }

    /// <summary>
    /// Carries no data; the log line is written before the handler so it appears even if the
    /// handler throws.
    /// </summary>
    private static void handlePlayerLotteryLimitUpdate(int local_client_id)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handlePlayerLotteryLimitUpdate");
            game_client.handlePlayerLotteryLimitUpdate();
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }

    #region //登录队列
    /// <summary>
    /// Logs the queue position through the format-argument overload of outputLog, then forwards it
    /// unchanged.
    /// </summary>
    private static void handleLoginQueueInfoCmd(int local_client_id, int pos)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleLoginQueueInfo pos={0}", pos);

            game_client.handleLoginQueueInfo(pos);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }
    #endregion

    #region 实名认证相关
    /// <summary>
    /// Stores the flag on player_ first, then calls the handler with no arguments, so the handler
    /// gets no copy of the new flag.
    /// </summary>
    private static void handleResetRealNameFlagCmd(int local_client_id, byte flag)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            game_client.player_.real_name_flag_ = flag;
            game_client.handleResetRealNameFlag();            
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }
    #endregion
};
