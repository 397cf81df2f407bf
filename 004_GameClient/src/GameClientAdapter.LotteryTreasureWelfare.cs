/*
 * Receives native callbacks for lottery, treasure chest, platform, friend search, carnival,
 * welfare, online reward, card gathering, timed login and fight rank messages, and passes each one
 * to the GameClient found by client id. Each handler looks up the client and returns quietly when
 * none matches. It turns native pointers and fixed-size arrays into managed structs, lists or
 * dictionaries with Marshal.PtrToStructure, then forwards them. Any exception is caught and logged
 * so it never leaves the callback. Several features arrive as a Begin, per-item, End sequence:
 * Begin creates or resets a static buffer, item calls fill it, and End hands it over, so that call
 * order matters. Those static buffers live on the class, so one buffer is shared across every
 * client id and also serves later single-item reward updates.
 */
using System;
using System.Collections.Generic;

using System.Runtime.InteropServices;
using UnityEngine;

partial class GameClientAdapter
{
    //抽奖终结
    private static void HandleLotteryResultCmd(int local_client_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] items,
        int need_times, byte type)
    {
        // Copies the first count pointers in items, each read as an SLotteryResultItem, into a
        // list in arrival order, then forwards the list with need_times and type. A count of 0
        // forwards an empty list. The parameter is declared with SizeConst 10, so a count above 10
        // throws IndexOutOfRangeException, which the catch logs.
        try
        {
            // An unknown client id drops the message without logging anything; every handler below
            // follows this same lookup and early return.
            GameClient game_client = getGameClient(local_client_id);
            if (null == game_client)
            {
                return;
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleLotteryResultCmd cout:{0}", count));

            List<GameClient.SLotteryResultItem> items_list = new List<GameClient.SLotteryResultItem>();
            for (int i = 0; i < count; i++)
            {
                // Each slot holds its own pointer, so each item is read separately rather than as
                // one contiguous block.
                GameClient.SLotteryResultItem raw_item = (GameClient.SLotteryResultItem)Marshal.PtrToStructure(items[i],
                            typeof(GameClient.SLotteryResultItem));
                items_list.Add(raw_item);
            }

            game_client.HandleLotteryResultCmd(items_list,need_times, type);
        }
        catch (Exception e)
        {
            // Failures such as a bad pointer or an index past the array end are logged as errors
            // and swallowed, so the native caller never sees a managed exception.
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
        }
    }
    //十次必出初始化
    private static void HandleLotteryMustDataCmd(int local_client_id,
        int need_times,byte type)
    {
        // Only plain values arrive here, so need_times and type go straight to the client with no
        // conversion.
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (null == game_client)
            {
                return;
            }

            game_client.HandleLotteryMustDataCmd(need_times,type);

        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
        }
    }
    
    /// <summary>
    /// Rebuilds grouped results from two arrays. keys[i] points to the number of items in group i,
    /// and items is one flat array read with a running cursor across all groups. Example: count 2
    /// with keys reading 3 and 2 puts items[0..2] under key 1 and items[3..4] under key 2. The key
    /// values must add up to no more than the 50 slots of items; otherwise the read throws and the
    /// handler only logs.
    /// </summary>
    private static void HandleLotteryActivitySoulBoxDataCmd(int local_client_id, int msgType, int errCode, int count, int costType, int costNum,int soulBoxcount,int restTime,
        [MarshalAs(UnmanagedType.LPArray, SizeConst = 50)] IntPtr[] items,
        [MarshalAs(UnmanagedType.LPArray, SizeConst = 50)] IntPtr[] keys)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (null == game_client)
            {
                return;
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleLotteryActivitySoulBoxDataCmd cout:{0}", count));
            Dictionary<int, List<GameClient.SLotteryResultItem>> items_data = new Dictionary<int, List<GameClient.SLotteryResultItem>>();
            // The cursor is not reset for each group, which is what lets the flat items array be
            // split according to the key counts.
            int itemPluse = 0;
            for (int i = 0; i < count; i++)
            {
                // Each key pointer is read as a single int, giving the item count for this group.
                int key_num = (int)Marshal.PtrToStructure(keys[i],
                            typeof(int));
                List<GameClient.SLotteryResultItem> items_list = new List<GameClient.SLotteryResultItem>();
                for (int j = 0; j < key_num; j++)
                {
                    GameClient.SLotteryResultItem raw_item = (GameClient.SLotteryResultItem)Marshal.PtrToStructure(items[itemPluse++],
                                typeof(GameClient.SLotteryResultItem));
                    items_list.Add(raw_item);
                }
                // Group keys are 1-based (i+1), and Add cannot collide because each i is visited
                // once, so the dictionary ends with exactly count entries.
                items_data.Add(i+1, items_list);
            }

            game_client.HandleLotteryActivitySoulBoxDataCmd(msgType, errCode, count, costType, costNum,soulBoxcount, restTime, items_data);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
        }
    }
    
    //宝箱交互
    private static void HandleSendTreasureChestInfoCmd(int local_client_id, IntPtr chest_info)
    {
        // Reads one STreasureChest from the native pointer and forwards the managed copy.
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (null == game_client)
            {
                return;
            }
            GameClient.STreasureChest treasure_chest = (GameClient.STreasureChest)Marshal.PtrToStructure(chest_info, typeof(GameClient.STreasureChest));
            game_client.HandleSendTreasureChestInfoCmd(treasure_chest);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
        }
    }

    /// <summary>
    /// rewards holds count reward pointers, read in order. reward_size holds up to 10 group sizes,
    /// of which only the positive ones are kept, in their original order. Example: reward_size 2,
    /// 0, 3 followed by zeros gives a split list of 2, 3, which is forwarded with the rewards. The
    /// rewards parameter is declared with 100 slots, so count must not go above 100.
    /// </summary>
    private static void HandleOpenTreasureChestCmd(int local_client_id, 
        [MarshalAs(UnmanagedType.LPArray, SizeConst = 100)] IntPtr[] rewards, 
        [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] int[] reward_size, 
        int count)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (null == game_client)
            {
                return;
            }

            List<GameClient.PlayerReward> reward_arr = new List<GameClient.PlayerReward>();
            for (int i = 0; i < count; ++i)
            {
                GameClient.PlayerReward reward = (GameClient.PlayerReward)Marshal.PtrToStructure(rewards[i], typeof(GameClient.PlayerReward));
                reward_arr.Add(reward);
            }

            List<int> rewards_split = new List<int>();
            // All 10 slots are scanned rather than stopping at the first zero, so a zero in the
            // middle does not hide later sizes.
            for (int i = 0; i < 10; ++i)
            {
                if (reward_size[i] > 0)
                {
                    rewards_split.Add(reward_size[i]);
                }
            }

            game_client.HandleOpenTreasureChestCmd(reward_arr, rewards_split);
        }

        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
        }
    }
    //宝箱钥匙集齐
    private static void HandleTreasureKeyChangeCmd(int local_client_id, int type, int num)
    {
        // Forwards the key type and number unchanged.
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (null == game_client)
            {
                return;
            }

            game_client.HandleTreasureKeyChangeCmd(type, num);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
        }
    }

    private static void HandleTreasureSysInfoCmd(int local_client_id, int gold_key, int silver_key)
    {
        // Forwards the gold and silver key counts as received.
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (null == game_client)
            {
                return;
            }
            game_client.HandleTreasureSysInfoCmd(gold_key, silver_key);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
        }
    }
    //演武台
    private static void HandleSendLectureSysInfoCmd(int local_client_id, int player_hp, int day_times, int deal_card_times, int cost)
    {
        // Four plain values are forwarded; no pointers are involved.
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (null == game_client)
            {
                return;
            }

            game_client.HandleSendLectureSysInfoCmd(player_hp, day_times, deal_card_times, cost);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
        }
    }

    /// <summary>
    /// Normal and extra rewards arrive as two separate 10-slot pointer arrays with their own
    /// lengths, n_size and e_size. Each is converted into its own list, so either list can be empty
    /// while the other is not, and their order is kept.
    /// </summary>
    private static void HandleSettleFightResultCmd(int local_client_id, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] normal_rewards, 
        int n_size,
        [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] extra_rewards,
        int e_size)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (null == game_client)
            {
                return;
            }

            List<GameClient.PlayerReward> reward_arr_n = new List<GameClient.PlayerReward>();
            for (int i = 0; i < n_size; ++i)
            {
                GameClient.PlayerReward reward = (GameClient.PlayerReward)Marshal.PtrToStructure(normal_rewards[i], typeof(GameClient.PlayerReward));
                reward_arr_n.Add(reward);
            }

            List<GameClient.PlayerReward> reward_arr_e = new List<GameClient.PlayerReward>();
            for (int i = 0; i < e_size; ++i)
            {
                GameClient.PlayerReward reward = (GameClient.PlayerReward)Marshal.PtrToStructure(extra_rewards[i], typeof(GameClient.PlayerReward));
                reward_arr_e.Add(reward);
            }

            game_client.HandleSettleFightResultCmd(reward_arr_n, reward_arr_e);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
        }
    }

    /// <summary>
    /// Reads one SRolePlatform struct from the pointer and forwards it.
    /// </summary>
    private static void HandleSendRolePlatformInfoCmd(int local_client_id, IntPtr platform)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (null == game_client)
            {
                return;
            }

            GameClient.SRolePlatform role_platform = (GameClient.SRolePlatform)Marshal.PtrToStructure(platform, typeof(GameClient.SRolePlatform));

            game_client.HandleSendRolePlatformInfoCmd(role_platform);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
        }
    }

    /// <summary>
    /// No payload besides the client id, so the call only signals to the client that the message
    /// arrived.
    /// </summary>
    private static void HandlePracticedSysInfoCmd(int local_client_id)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (null == game_client)
            {
                return;
            }

            game_client.HandlePracticedSysInfoCmd();
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
        }
    }

    /// <summary>
    /// Forwards the platform id unchanged.
    /// </summary>
    private static void HandleUnlcokPlatformCmd(int local_client_id, int platform_id)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (null == game_client)
            {
                return;
            }

            game_client.HandleUnlcokPlatformCmd(platform_id);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
        }
    }

    /// <summary>
    /// Forwards the settled exp value unchanged.
    /// </summary>
    private static void HandleSettlePracticeCmd(int local_client_id, int exp)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (null == game_client)
            {
                return;
            }

            game_client.HandleSettlePracticeCmd(exp);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
        }
    }

    /// <summary>
    /// No payload besides the client id; the client handler is simply invoked.
    /// </summary>
    private static void HandleSetCardCmd(int local_client_id)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (null == game_client)
            {
                return;
            }

            game_client.HandleSetCardCmd();
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
        }
    }
    //玩家查找
    private static void HandleSearchFriendsResultCmd(int local_client_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] IntPtr[] infos)
    {
        // Replaces the client's recommendation list with the search result. The list is cleared
        // first, so a count of 0 leaves it empty. Then each info pointer up to count is read in
        // order, and null results are skipped instead of added. The client handler runs only after
        // the list is filled, so it sees the complete result. The parameter holds 20 slots.
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (null == game_client)
            {
                return;
            }

            // Clearing first keeps entries from an earlier search from mixing with this one.
            game_client.friend_sys_.friend_recommends_.Clear();

            for (int i = 0; i < count; i++)
            {
                GameClient.SPlayerFriendInfo raw_item = (GameClient.SPlayerFriendInfo)Marshal.PtrToStructure(infos[i],
                            typeof(GameClient.SPlayerFriendInfo));
                if (raw_item == null)
                    continue;

                game_client.friend_sys_.friend_recommends_.Add(raw_item);
            }

            game_client.HandleSearchFriendsResultCmd();
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
        }
    }
    //嘉年华
    private static void HandleCarnivalItemStatusCmd(int client_id,int guid, int status, int value, int cur_total_weight)
    {
        // Forwards one carnival item's guid, status, value and the current total weight unchanged.
        try
        {
            GameClient game_client = getGameClient(client_id);
            if (null == game_client)
            {
                return;
            }

            game_client.HandleCarnivalItemStatusCmd(guid, status, value, cur_total_weight);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
        }
    }

    /// <summary>
    /// Forwards the carnival-wide status fields unchanged.
    /// </summary>
    private static void HandleCarnivalGlobaleStatusCmd(int client_id, int system_status, int cur_total_weight,int award_flag,
        int period_day,int over_cd_time,int stage_reward_counts)
    {
        try
        {
            GameClient game_client = getGameClient(client_id);
            if (null == game_client)
            {
                return;
            }

            game_client.HandleCarnivalGlobaleStatusCmd(system_status, cur_total_weight,award_flag,
                period_day,over_cd_time, stage_reward_counts);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
        }
    }
    //周一福利
    private static void HandleBeginMondayWelfareStatusCmd(int client_id, long activity_end_time,
        int activity_type, int sys_status, int  activity_sub_id, int item_count)
    {
        // Starts a Monday welfare batch. The shared buffer is created on first use, its header
        // fields are overwritten, and its task map is emptied so the per-task calls that follow
        // start from nothing. Nothing reaches the client here; HandleEndMondayWelfareStatusCmd
        // delivers the buffer.
        try
        {
            GameClient game_client = getGameClient(client_id);
            if (null == game_client)
            {
                return;
            }

            if (null == monday_welfare_data_)
            {
                monday_welfare_data_ = new MondayWelfareData();
            }

            monday_welfare_data_.activity_end_time_ = activity_end_time;
            monday_welfare_data_.activity_type_ = activity_type;
            monday_welfare_data_.sys_status_ = sys_status;
            monday_welfare_data_.activity_sub_id_ = activity_sub_id;
            // A missing map is created and an existing one is cleared, so
            // HandleSingleMondayWelfareStatusCmd can always index into it after this call.
            if (null == monday_welfare_data_.tasks_status_)
            {
                monday_welfare_data_.tasks_status_ = new Dictionary<int, GameClient.OnedayWelfareInfo>();
            }
            else
            {
                monday_welfare_data_.tasks_status_.Clear();
            }
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, e.ToString());
        }
    }

    /// <summary>
    /// Stores one task entry by index. A task that arrives before any Begin call, when the buffer
    /// is still null, is dropped without notice.
    /// </summary>
    private static void HandleSingleMondayWelfareStatusCmd(int client_id, int index, int target_type, int task_status, int current_value)
    {
        try
        {
            GameClient game_client = getGameClient(client_id);
            if (null == game_client)
            {
                return;
            }

            if (null != monday_welfare_data_)
            {
                // A fresh entry is built on every call, so a repeated index replaces the whole
                // earlier entry rather than merging fields with it.
                GameClient.OnedayWelfareInfo task_data = new GameClient.OnedayWelfareInfo();
                task_data.current_value = current_value;
                task_data.target_type = target_type;
                task_data.task_status = task_status;

                // The indexer adds a new index or overwrites a repeated one, so duplicates do not
                // throw.
                monday_welfare_data_.tasks_status_[index] = task_data;
            }
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, e.ToString());
        }
    }
    //节日嘉年华
    private static void HandleHoildayCarnivalItemStatusCmd(int client_id, int guid, int status, int value, int cur_total_weight)
    {
        // Forwards one holiday carnival item's values unchanged.
        try
        {
            GameClient game_client = getGameClient(client_id);
            if (null == game_client)
            {
                return;
            }

            game_client.HandleHoildayCarnivalItemStatusCmd(guid, status, value, cur_total_weight);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
        }
    }

    private static void HandleHoildayCarnivalGlobaleStatusCmd(int client_id, int system_status, int cur_total_weight, int award_flag,
        int period_day, int over_cd_time, int overed_times)
    {
        // Forwards the holiday carnival global status fields unchanged.
        try
        {
            GameClient game_client = getGameClient(client_id);
            if (null == game_client)
            {
                return;
            }

            game_client.HandleHoildayCarnivalGlobaleStatusCmd(system_status, cur_total_weight, award_flag,
                period_day, over_cd_time, overed_times);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
        }
    }

    private static void HandleHoildayCarnGlobalRewardStatusCmd(int client_id, int status)
    {
        // Forwards the global reward status unchanged.
        try
        {
            GameClient game_client = getGameClient(client_id);
            if (null == game_client)
            {
                return;
            }

            game_client.HandleHoildayCarnGlobalRewardStatusCmd(status);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
        }
    }

    private static void HandleEndMondayWelfareStatusCmd(int client_id)
    {
        // Ends the Monday welfare batch by handing the shared buffer to the client. Without a
        // prior Begin call the buffer is null and nothing is forwarded.
        try
        {
            GameClient game_client = getGameClient(client_id);
            if (null == game_client)
            {
                return;
            }

            if (null != monday_welfare_data_)
            {
                game_client.HandleMondayWelfareStatusCmd(monday_welfare_data_);
            }
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, e.ToString());
        }
    }

    //领取周一福利回应

    private static void HandleSendMondayWelfareSingleStatusCmd(int client_id, int activity_type, int id, int i_ret)
    {
        // Reply to a single claim: the activity type, id and result code pass straight through
        // without touching the shared buffer.
        try
        {
            GameClient game_client = getGameClient(client_id);
            if (null == game_client)
            {
                return;
            }

            game_client.HandleMondayWelfareSingleStatusCmd(activity_type,id, i_ret);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, e.ToString());
        }
    }

    private static void HandleAddSmartName(int client_id)
    {
        // Signals the client with no payload besides the client id.
        try
        {
            GameClient game_client = getGameClient(client_id);
            if (null == game_client)
            {
                return;
            }

            game_client.HandleAddSmartName();
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, e.ToString());
        }
    }

    private static void HandleRemoveSmartName(int client_id, byte type)
    {
        // Forwards the removal type unchanged.
        try
        {
            GameClient game_client = getGameClient(client_id);
            if (null == game_client)
            {
                return;
            }

            game_client.HandleRemoveSmartName(type);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, e.ToString());
        }
    }

    private static void HandleChangeActiveState(int client_id, int name_id, byte type)
    {
        // Forwards the name id and state type unchanged.
        try
        {
            GameClient game_client = getGameClient(client_id);
            if (null == game_client)
            {
                return;
            }

            game_client.HandleChangeActiveState(name_id, type);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, e.ToString());
        }
    }

    private static void HandleEuipSmartName(int client_id, int name_id)
    {
        // Forwards the name id to equip unchanged.
        try
        {
            GameClient game_client = getGameClient(client_id);
            if (null == game_client)
            {
                return;
            }

            game_client.HandleEuipSmartName(name_id);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, e.ToString());
        }
    }

    private static void HandleBeginVipWelfareDataStatusCmd(int client_id, int vip_first_buy_count)
    {
        // Starts a VIP first-buy batch by making sure the shared dictionary exists. An existing
        // dictionary is kept without clearing, so any index not resent in this batch keeps its
        // earlier status.
        try
        {
            GameClient game_client = getGameClient(client_id);
            if (null == game_client)
            {
                return;
            }

            if (null == vip_first_buy_dic)
            {
                vip_first_buy_dic = new Dictionary<int, int>();
            }
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, e.ToString());
        }
    }

    private static void HandleVipWelfareDataStatusCmd(int client_id, int money_index, int buy_status)
    {
        // Stores one buy status by money index, overwriting a repeated index. Before any Begin
        // call the dictionary is null and the status is dropped.
        try
        {
            GameClient game_client = getGameClient(client_id);
            if (null == game_client)
            {
                return;
            }

            if (null != vip_first_buy_dic)
            {
                vip_first_buy_dic[money_index] = buy_status;
            }
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, e.ToString());
        }
    }

    private static void HandleEndVipWelfareDataStatusCmd(int client_id)
    {
        // Ends the batch by passing the accumulated first-buy dictionary to the client.
        try
        {
            GameClient game_client = getGameClient(client_id);
            if (null == game_client)
            {
                return;
            }

            if (null != vip_first_buy_dic)
            {
                game_client.HandleVipFirstButStatus(vip_first_buy_dic);
            }
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, e.ToString());
        }
    }

    private static void HandleBeginVipShopDataStatusCmd(int client_id, int vip_shop_count)
    {
        // Starts a VIP shop batch by creating the shared dictionary on first use. Existing entries
        // are kept, so indices not resent keep their earlier status.
        try
        {
            GameClient game_client = getGameClient(client_id);
            if (null == game_client)
            {
                return;
            }

            if (null == vip_shop_buy_dic)
            {
                vip_shop_buy_dic = new Dictionary<int, int>();
            }
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, e.ToString());
        }
    }

    private static void HandleVipShopDataStatusCmd(int client_id, int vip_index, int buy_status)
    {
        // Stores one shop status by index through the indexer, so repeats overwrite. The status is
        // dropped if the dictionary was never created.
        try
        {
            GameClient game_client = getGameClient(client_id);
            if (null == game_client)
            {
                return;
            }

            if (null != vip_shop_buy_dic)
            {
                vip_shop_buy_dic[vip_index] = buy_status;
            }
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, e.ToString());
        }
    }

    private static void HandleEndVipShopDataStatusCmd(int client_id)
    {
        // Ends the shop batch by passing the accumulated dictionary to the client.
        try
        {
            GameClient game_client = getGameClient(client_id);
            if (null == game_client)
            {
                return;
            }

            if (null != vip_shop_buy_dic)
            {
                game_client.HandleVipExtraShopStatusCmd(vip_shop_buy_dic);
            }
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, e.ToString());
        }
    }

    private static void HandleSendVipWelfareSingleStatusCmd(int client_id, int money_index, int i_ret)
    {
        // Single first-buy reply; it passes through without updating the shared dictionary.
        try
        {
            GameClient game_client = getGameClient(client_id);
            if (null == game_client)
            {
                return;
            }

            game_client.HandleSendVipWelfareSingleStatusCmd(money_index, i_ret);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, e.ToString());
        }
    }

    private static void HandleSendVipShopSingleStatusCmd(int client_id, int vip_index, int i_ret)
    {
        // Single shop reply; it passes through without updating the shared dictionary.
        try
        {
            GameClient game_client = getGameClient(client_id);
            if (null == game_client)
            {
                return;
            }

            game_client.HandleSendVipShopSingleStatusCmd(vip_index, i_ret);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, e.ToString());
        }
    }


    private static void HandleBeginOnlineRewardStatusCmd(int client_id, int total_online_time, int online_sys_status)
    {
        // Starts an online reward batch. The shared buffer is created if needed, its total time
        // and status are overwritten, and its item map is created or cleared so the item calls
        // that follow fill it from scratch.
        try
        {
            GameClient game_client = getGameClient(client_id);
            if (null == game_client)
            {
                return;
            }

            if (null == online_reward_data_)
            {
                online_reward_data_ = new OnlineRewardData();
            }

            online_reward_data_.total_online_time_ = total_online_time;
            online_reward_data_.online_sys_status_ = online_sys_status;
            if (null == online_reward_data_.online_items_)
            {
                online_reward_data_.online_items_ = new Dictionary<int, OnlineRewardStatusItem>();
            }
            else
            {
                online_reward_data_.online_items_.Clear();
            }

                
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, e.ToString());
        }
    }

    private static void HandleOnlineRewardStatusCmd(int client_id, int item_id, int award_seconds, int item_status)
    {
        try
        {
            GameClient game_client = getGameClient(client_id);
            if (null == game_client)
            {
                return;
            }

            // Items that arrive before any Begin call, while the buffer is still null, are
            // dropped.
            if (null != online_reward_data_)
            {
                OnlineRewardStatusItem status_item = new OnlineRewardStatusItem();
                status_item.item_id_ = item_id;
                status_item.award_seconds_ = award_seconds;
                status_item.rec_status_ = item_status;
                // Add throws ArgumentException for an item id already in the map. The catch then
                // logs it and that item is skipped. Clearing the map in the Begin call keeps ids
                // from earlier batches from colliding here.
                online_reward_data_.online_items_.Add(status_item.item_id_, status_item);
            }         
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, e.ToString());
        }
    }

    private static void HandleEndOnlineRewardStatusCmd(int client_id)
    {
        // Hands the filled buffer to the client once all items have arrived.
        try
        {
            GameClient game_client = getGameClient(client_id);
            if (null == game_client)
            {
                return;
            }

            if (null != online_reward_data_)
            {
                game_client.HandleLoadOnlineRewardStatusCmd(online_reward_data_);
            }
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, e.ToString());
        }
    }
    private static void HandleSingleOnlineRewardStatusCmd(int client_id, int item_id,
        int award_seconds, int item_status)
    {
        // Updates one item after the initial load. An id already in the map is changed in place;
        // the indexer can set fields because the stored value is a reference type. An unknown id
        // is added only if it is positive. Example: present id 3 gets new seconds and status,
        // absent id 7 is added, and absent id 0 is not stored. The freshly built status_item is
        // forwarded whether or not the map was touched.
        try
        {
            GameClient game_client = getGameClient(client_id);
            if (null == game_client)
            {
                return;
            }
            OnlineRewardStatusItem status_item = new OnlineRewardStatusItem();
            status_item.item_id_ = item_id;
            status_item.award_seconds_ = award_seconds;
            status_item.rec_status_ = item_status;
            // If no batch has been loaded yet, the map update is skipped but the client is still
            // notified below.
            if (null != online_reward_data_ && null != online_reward_data_.online_items_)
            {
                if (online_reward_data_.online_items_.ContainsKey(item_id))
                {
                    online_reward_data_.online_items_[item_id].award_seconds_ = award_seconds;
                    online_reward_data_.online_items_[item_id].rec_status_ = item_status;
                }
                else
                {
                    if (status_item.item_id_ > 0)
                    {
                        online_reward_data_.online_items_.Add(status_item.item_id_, status_item);
                    }
                }


            }
            game_client.HandleSingleOnlineRewardStatusCmd(status_item);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, e.ToString());
        }
    }

    private static void HandleGatherCardStatusCmd(int client_id, int open, long end_time, 
        [MarshalAs(UnmanagedType.LPArray, SizeConst = 50)]IntPtr[] states,
        int count)
    {
        // Merges card states into the shared gather-card buffer by card id. Present ids are
        // overwritten and new ids are added. Ids missing from this message keep their earlier
        // state, because this method never clears the map. open and end_time are stored after the
        // loop, and the whole merged map is forwarded, not only this message's states.
        try
        {
            GameClient game_client = getGameClient(client_id);
            if (null == game_client)
            {
                return;
            }

            if (null == gather_card_data_)
            {
                gather_card_data_ = new GatherCardData();
            }
            
            if (null == gather_card_data_.award_states)
            {
                gather_card_data_.award_states = new Dictionary<int, int>();
            }
            
            
            // count must stay within the 50 slots declared for states, or the read throws and only
            // a log entry results.
            for (int i = 0;i < count;i++)
            {
                GameClient.SGatherCardState raw_state = (GameClient.SGatherCardState)Marshal.
                    PtrToStructure(states[i], typeof(GameClient.SGatherCardState));
                if (null == raw_state)
                {
                    continue;
                }
                if (!gather_card_data_.award_states.ContainsKey(raw_state.card_id_))
                {
                    gather_card_data_.award_states.Add(raw_state.card_id_, raw_state.state_);
                }
                else
                {
                    gather_card_data_.award_states[raw_state.card_id_] = raw_state.state_;
                }
            }

            gather_card_data_.open_ = open;
            gather_card_data_.end_time_ = end_time;

            game_client.handleGatherCardStatusCmd(open, end_time,gather_card_data_.award_states);

        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, e.ToString());
        }
    }
    /// <summary>
    /// Records a claim result only for a card id that a status message has already placed in the
    /// map. A missing buffer or an unknown id ends the handler without notifying the client. The
    /// result replaces the stored state, so later status forwards carry it.
    /// </summary>
    private static void HandleGatherCardRewardCmd(int client_id, int card_id, int result)
    {
        try
        {
            GameClient game_client = getGameClient(client_id);
            if (null == game_client)
            {
                return;
            }
            if(null == gather_card_data_ || !gather_card_data_.award_states.ContainsKey(card_id))
            {
                return;
            }

            gather_card_data_.award_states[card_id] = result;
            game_client.handleGatherCardRewardCmd(card_id, result);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, e.ToString());
        }
    }
    private static void handleTimeLimitedLoginStatusCmd(int client_id, int open,
        long end_time,int login_days
        ,[MarshalAs(UnmanagedType.LPArray, SizeConst = 10)]IntPtr[] states,
        int size)
    {
        // Uses the same merge as the gather-card handler, keyed by day. The indexer adds or
        // overwrites each days_ entry, and days not in the message keep their states. Example: a
        // stored map of 1→1 and a message with 1→2 and 2→0 leaves 1→2 and 2→0. The parameter holds
        // 10 slots, so size must not go above 10.
        try
        {
            GameClient game_client = getGameClient(client_id);
            if (null == game_client)
            {
                return;
            }

            if (null == time_limited_login_data_)
            {
                time_limited_login_data_ = new TimeLimitedLoginData();
            }
            if (null == time_limited_login_data_.award_states)
            {
                time_limited_login_data_.award_states = new Dictionary<int, int>();
            }
            for (int i = 0; i < size; i++)
            {
                GameClient.STimeLimitedLoginState raw_state = (GameClient.STimeLimitedLoginState)Marshal.PtrToStructure(states[i], typeof(GameClient.STimeLimitedLoginState));
                if (null == raw_state)
                {
                    continue;
                }
                time_limited_login_data_.award_states[raw_state.days_] = raw_state.state_ ;
                   
            }

            // Header fields are written after the loop, so a failure while reading states leaves
            // the previous login days, open flag and end time as they were.
            time_limited_login_data_.login_days_ = login_days;
            time_limited_login_data_.open_ = open;
            time_limited_login_data_.end_time_ = end_time;

            game_client.handleTimeLimitedLoginStatusCmd(open, login_days, time_limited_login_data_.award_states, end_time);

        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, e.ToString());
        }
    }

    private static void handleTimeLimitedLoginRewardCmd(int client_id, int days, int result)
    {
        // Accepts a claim result only for a day already in the map, then stores it and forwards it
        // to the client.
        try
        {
            GameClient game_client = getGameClient(client_id);
            if (null == game_client)
            {
                return;
            }
            if (null == time_limited_login_data_ || !time_limited_login_data_.award_states.ContainsKey(days))
            {
                return;
            }

            time_limited_login_data_.award_states[days] = result;
            game_client.handleTimeLimitedLoginRewardCmd(days, result);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, e.ToString());
        }
    }
    /// <summary>
    /// Reads the SFightRankData header first and returns before touching the state map if it comes
    /// back null. States are merged into the shared six_fight_states_ by score_, and scores not
    /// resent are kept. The whole map is forwarded with the header. states holds 20 slots.
    /// </summary>
    private static void handleFightRankStatusCmd(int client_id, IntPtr data,
        [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)]IntPtr[] states, int count)
    {
        try
        {
            GameClient game_client = getGameClient(client_id);
            if (null == game_client)
            {
                return;
            }
            GameClient.SFightRankData raw_data = (GameClient.SFightRankData)Marshal.PtrToStructure(data, typeof(GameClient.SFightRankData));
            if (null == raw_data )
            {
                return;
            }
            if (null == six_fight_states_)
            {
                six_fight_states_ = new Dictionary<int, byte>();
            }
           
            for (int i = 0; i < count; i++)
            {
                GameClient.SFightRankState raw_state = (GameClient.SFightRankState)Marshal.
                    PtrToStructure(states[i], typeof(GameClient.SFightRankState));
                if(null == raw_state)
                {
                    continue;
                }
                // Adding or overwriting by score means a score repeated within one message ends
                // with its last state.
                if (!six_fight_states_.ContainsKey(raw_state.score_))
                {
                    six_fight_states_.Add(raw_state.score_, raw_state.state_);
                }
                else
                {
                    six_fight_states_[raw_state.score_] = raw_state.state_;
                }

            }

            game_client.HandleFightRankStatusCmd(raw_data, six_fight_states_);

        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, e.ToString());
        }
    }

    /// <summary>
    /// Accepts a reward result only for a score already known from a status message. The byte
    /// result replaces the stored state and is then forwarded; unknown scores are dropped without
    /// notifying the client.
    /// </summary>
    private static void handleFightRankRewardCmd(int client_id, int score, byte result)
    {
        try
        {
            GameClient game_client = getGameClient(client_id);
            if (null == game_client)
            {
                return;
            }
            if (null == six_fight_states_ || !six_fight_states_.ContainsKey(score))
            {
                return;
            }

            six_fight_states_[score] = result;
            game_client.HandleFightRankRewardCmd(score, result);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, e.ToString());
        }
    }
}
