/*
 * These static methods receive marshaled native arguments, such as a local client id, counts,
 * single native pointers or fixed-size pointer arrays, and pass each event on to the matching
 * GameClient. Most of them look up the client with getGameClient and return silently when it
 * yields null. They copy native structures into managed lists or dictionaries with
 * Marshal.PtrToStructure, then call a GameClient.handle… method. Some also write client state
 * directly (player_ fields, apply_pvp_list_, receive_pvp_list_) or append to the shared
 * accept_god_act_top_score list. Every method wraps its body in try/catch and logs any exception
 * through outputLog, so no exception leaves these entry points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using ProtoBuf;

partial class GameClientAdapter
{
    /// <summary>
    /// Passes a failed-match event to the client registered under local_client_id.
    /// </summary>
    static void handleFailedMatchCmd(int local_client_id)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            // A null from getGameClient means there is no client for this id, so the event is
            // dropped without a log entry; the handlers below repeat this check.
            if (client == null)
            {
                return;
            }
            client.handleFailedMatch();
        }
        catch (System.Exception exp)
        {
            // Exceptions from the lookup or from the client handler are logged at EGameLogLevel_0
            // with their full text and stack, and stop here instead of reaching the native caller.
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exp.ToString());
        }
    }

    static void handleRivalReadyCmd(int local_client_id)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }
        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exp.ToString());
        }
    }

    /// <summary>
    /// Turns native reward pointers into a managed PlayerReward list and hands it to
    /// client.handleSignActReward.
    /// </summary>
    static void handleSignActRewardCmd(int local_client_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] nint[] rewards)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }

            List<GameClient.PlayerReward> reward_list = new List<GameClient.PlayerReward>();
            // Only the first count pointers are read. The marshaled array always has the 10 slots
            // its attribute declares, so a count above 10 throws an index exception, which the
            // catch logs, and no rewards are delivered.
            for (int i = 0; i < count; ++i)
            {
                // PtrToStructure copies the native data into a new managed value, so the list no
                // longer depends on the native buffer once this method returns.
                GameClient.PlayerReward reward = (GameClient.PlayerReward)Marshal.PtrToStructure(rewards[i], typeof(GameClient.PlayerReward));
                reward_list.Add(reward);
            }
            // This trace line is written only after every reward has been copied, so a missing
            // entry in the log points to a failure inside the loop.
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleSignActRewardCmd");

            client.handleSignActReward(reward_list);
        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exp.ToString());
        }
    }

    static void handleRefreshLuckActivityCmd(int local_client_id)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }
            // No data comes with this event; the client decides what a refresh does.
            client.handleRefreshLuckActivity();
        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exp.ToString());
        }
    }

    /// <summary>
    /// The single reward arrives by value, already marshaled, so no pointer conversion is needed
    /// before forwarding it.
    /// </summary>
    static void handleLuckActivityRewardCmd(int local_client_id, byte reset_time, GameClient.PlayerReward reward)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleLuckActivityRewradCmd");
            client.handleLuckActivityReward(reward);
        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exp.ToString());
        }
    }

    static void handleSetLuckActivityOpenFlagCmd(int local_client_id, int act_type, byte open_flag)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleSetLuckActivityOpenFlag");
            // act_type and open_flag are forwarded unchanged; this method stores no state of its
            // own.
            client.handleSetLuckActivityOpenFlag(act_type, open_flag);
        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exp.ToString());
        }
    }

    /// <summary>
    /// Copies act-point rewards like the other reward handlers, and may also set a treasure-box
    /// marker on the player first.
    /// </summary>
    static void handleActPointRewardCmd(int local_client_id, int act_point_index, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] nint[] rewards)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }

            List<GameClient.PlayerReward> reward_list = new List<GameClient.PlayerReward>();
            for (int i = 0; i < count; ++i)
            {
                GameClient.PlayerReward reward = (GameClient.PlayerReward)Marshal.PtrToStructure(rewards[i], typeof(GameClient.PlayerReward));
                reward_list.Add(reward);
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleActPointRewardCmd");
            // tips_id is the offset of act_point_index from GameClient.ACT_POINT_ID_MAIN. For
            // example, an index equal to ACT_POINT_ID_MAIN + 2 gives tips_id 2.
            int tips_id = act_point_index - GameClient.ACT_POINT_ID_MAIN;
            // Only offsets 0 to 2 mark a box. Indices below the base, or more than two above it,
            // leave treasure_box_ unchanged, but their rewards are still delivered.
            if (tips_id >= 0 && tips_id <= 2)
            {
                // The slot is written before handleActPointReward is called, so it already reads 1
                // while that method runs.
                client.player_.treasure_box_[tips_id] = 1;
            }

            client.handleActPointReward(reward_list);
        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exp.ToString());
        }
    }

    /// <summary>
    /// Copies the first-charge award list, records the new state on the player, then calls the
    /// client with state, size and the list.
    /// </summary>
    static void handlePlayerFirstChargeAwardCmd(int local_client_id,int state, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] nint[] rewards)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }

            List<GameClient.PlayerReward> reward_list = new List<GameClient.PlayerReward>();
            // size counts how many of the fixed 10 pointers are valid; an empty list is passed
            // when size is 0.
            for (int i = 0; i < size; ++i)
            {
                GameClient.PlayerReward reward = (GameClient.PlayerReward)Marshal.PtrToStructure(rewards[i], typeof(GameClient.PlayerReward));
                reward_list.Add(reward);
            }
            // first_charge_state_ is updated before handlePlayerFirstChargeAward is called, so the
            // handler sees the new state on player_ as well as in its argument.
            client.player_.first_charge_state_ = state;
            client.handlePlayerFirstChargeAward(state, size, reward_list);

        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, exp.ToString());
        }
    }
    /// <summary>
    /// Same copy-and-forward shape as the first-charge award, but it also carries item_id and
    /// writes no player state itself.
    /// </summary>
    static void handlePlayerLargeChargeAwardCmd(int local_client_id,int item_id, int state, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] nint[] rewards)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }

            List<GameClient.PlayerReward> reward_list = new List<GameClient.PlayerReward>();
            for (int i = 0; i < size; ++i)
            {
                GameClient.PlayerReward reward = (GameClient.PlayerReward)Marshal.PtrToStructure(rewards[i], typeof(GameClient.PlayerReward));
                reward_list.Add(reward);
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handlePlayerLargeChargeAwardCmd");

            // size is passed along even though reward_list already holds that many entries, so the
            // two match only when no copy failed.
            client.handlePlayerLargeChargeAward(item_id, state, size, reward_list);

        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal,exp.ToString());
        }
    }

    /// <summary>
    /// Records the first-charge state and id sent by the native side and notifies the client.
    /// </summary>
    static void handlePlayerFirstChargeDataCmd(int local_client_id, int state, int id)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }
            // Unlike most handlers, this one also returns when the client has no player_, because
            // the next step writes into it.
            if (client.player_ == null)
            {
                return;
            }

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handlePlayerFirstChargeDataCmd");
            // The state is stored on player_ before handlePlayerFirstChargeData runs, in the same
            // order as the award handler above.
            client.player_.first_charge_state_ = state;
            client.handlePlayerFirstChargeData(state, id);

        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal,exp.ToString());
        }
    }

    //玩家 永久神卡 活动状态关闭 返回内容
    static void handlePlayerGodCardActStateCloseCmd(int local_client_id)
    {
        try
        {
            // The close notice has no payload; only the client lookup guards the call to
            // handlePlayerGodCardActStateClose.
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }

            client.handlePlayerGodCardActStateClose();
        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, exp.ToString());
        }
    }

    //获取永久神卡活动 前十排行榜
    static void HandleGodCardActTopListCmd(int client_id, long db_player_id, [MarshalAs(UnmanagedType.LPStr)]string name, int score, long time, int top)
    {
        try
        {
            GameClient client = getGameClient(client_id);
            if (client == null)
            {
                return;
            }

            // Each call adds a single ranked entry. When accept_god_act_top_score is null the
            // entry is discarded without a log line, so the list has to exist before the entries
            // arrive.
            if (accept_god_act_top_score != null)
            {
                // The marshaled name is re-decoded with transToUTF8 before it is stored, as the
                // other player-name paths in this file do.
                string tname = client.transToUTF8(name);
                GameClient.PlayerGodCardActTopItem godCardActTopItem = new GameClient.PlayerGodCardActTopItem();
                godCardActTopItem.db_player_id_ = db_player_id;
                godCardActTopItem.name_ = tname;
                godCardActTopItem.score_ = score;
                godCardActTopItem.time = time;
                godCardActTopItem.top_ = top;

                // Entries are appended in arrival order; nothing here sorts them or removes
                // duplicates, so the top field is the only ranking the item carries.
                accept_god_act_top_score.Add(godCardActTopItem);
            }

        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exp.ToString());
        }
    }

    //累计充值活动
    static void handlePlayerChargeTotalItemsCmd(int local_client_id, int limit, int curr_act_open, int curr_act_charge_money, long end_time,int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] nint[] ids, long time_begin, long time_end)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }

            // Reads up to the 20 pointers the ids array declares, each pointing to an
            // SPlayerChargeTotalItems record.
            List<GameClient.SPlayerChargeTotalItems> reward_list = new List<GameClient.SPlayerChargeTotalItems>();
            for (int i = 0; i < size; ++i)
            {
                GameClient.SPlayerChargeTotalItems reward = (GameClient.SPlayerChargeTotalItems)Marshal.PtrToStructure(ids[i], typeof(GameClient.SPlayerChargeTotalItems));
                reward_list.Add(reward);
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handlePlayerChargeTotalItemsCmd");

            // The activity limits, totals, end time and time window are forwarded together with
            // the copied items in one call; nothing is stored on the client here.
            client.handlePlayerChargeTotalItems(limit, curr_act_open, curr_act_charge_money, end_time,reward_list, time_begin, time_end);

        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, exp.ToString());
        }
    }

    //掉落翻倍状态检查
    static void handlePlayerDropDoubleStateCmd(int local_client_id,int open,long time,int item_id)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handlePlayerDropDoubleStateCmd");
            // open, time and item_id are forwarded unchanged to handlePlayerDropDoubleState.
            client.handlePlayerDropDoubleState(open, time, item_id);

        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, exp.ToString());
        }
    }

    /// <summary>
    /// Builds two arena lists from separate native pointer arrays with 20 and 50 slots, then passes
    /// both to the client together with type.
    /// </summary>
    static void handleRefreshArenaListCmd(int local_client_id, byte type, int t_size, int n_size, [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] nint[] t_arena_list, [MarshalAs(UnmanagedType.LPArray, SizeConst = 50)] nint[] n_arena_list)
    {
        try
        {
            // Begin is logged before the client lookup, so a Begin without a matching End means
            // either no client was found or the conversion threw.
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleRefreshArenaListCmd Begin");
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }
            List<GameClient.SArena> tarena_list = new List<GameClient.SArena>();
            List<GameClient.SArena> narena_list = new List<GameClient.SArena>();
            for (int i = 0; i < t_size; ++i)
            {
                // Zero pointers are skipped rather than copied, so tarena_list can be shorter than
                // t_size. For example, t_size 3 with a null middle slot yields 2 entries, and
                // their order is kept.
                if (t_arena_list[i] == IntPtr.Zero)
                {
                    continue;
                }
                GameClient.SArena sa = (GameClient.SArena)Marshal.PtrToStructure(t_arena_list[i], typeof(GameClient.SArena));
                tarena_list.Add(sa);
            }

            // The second list follows the same rule over n_arena_list. Its bound n_size must stay
            // within the 50 marshaled slots.
            for (int i = 0; i < n_size; ++i)
            {
                if (n_arena_list[i] == IntPtr.Zero)
                {
                    continue;
                }
                GameClient.SArena sa = (GameClient.SArena)Marshal.PtrToStructure(n_arena_list[i], typeof(GameClient.SArena));
                narena_list.Add(sa);
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleRefreshArenaListCmd End");
            // Both lists are delivered together; an exception in either loop skips the call
            // entirely.
            client.handleRefreshArenaList(type, tarena_list, narena_list);
        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exp.ToString());
        }
    }

    /// <summary>
    /// Copies up to 8 SCardDisplayInfo records for the pick screen and forwards them with
    /// ready_flag.
    /// </summary>
    static void handleShowPvpPickListCmd(int local_client_id, byte ready_flag, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = 8)] nint[] card_list)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }
            List<GameClient.SCardDisplayInfo> pick_list = new List<GameClient.SCardDisplayInfo>();
            // No null check is made here, so every one of the first size slots is expected to
            // point at a card.
            for (int i = 0; i < size; ++i)
            {
                GameClient.SCardDisplayInfo card = (GameClient.SCardDisplayInfo)Marshal.PtrToStructure(card_list[i], typeof(GameClient.SCardDisplayInfo));
                pick_list.Add(card);
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleShowPvpPickListCmd");
            client.handleShowPvpPickList(ready_flag, pick_list);
        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exp.ToString());
        }
    }

    /// <summary>
    /// camp_score is a flat array of camp/score pairs, and size counts pairs, not ints.
    /// </summary>
    static void handleReportPvpCampScoreCmd(int local_client_id, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] int[] camp_score)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }
            Dictionary<int, int> p_camp_score = new Dictionary<int, int>();
            int j = 0;
            // Each pass reads two entries, so size pairs read 2×size ints. With the 10 marshaled
            // ints, at most 5 pairs are available.
            for (int i = 0; i < size; ++i)
            {
                // C# evaluates arguments left to right, so the first j++ gives the key (camp) and
                // the second gives the value (score). For example, {3,120,5,80} with size 2 gives
                // {3:120, 5:80}. A repeated camp makes Dictionary.Add throw, and the whole report
                // is then logged instead of delivered.
                p_camp_score.Add(camp_score[j++], camp_score[j++]);
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleReportPvpCampScoreCmd");
            client.handleReportPvpCampScore(p_camp_score);
        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exp.ToString());
        }
    }

    /// <summary>
    /// Builds a map from each AI card to a status code, using a separate list of dead card ids.
    /// </summary>
    static void handleGetPvpAiInfoCmd(int local_client_id, int card_count, int dead_count, 
        [MarshalAs(UnmanagedType.LPArray, SizeConst = 8)] nint[] card_list,
        [MarshalAs(UnmanagedType.LPArray, SizeConst = 8)] int[] dead_card)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }
            // The dead ids are copied first so that each card can be checked against them in the
            // next loop.
            List<int> ldead_card = new List<int>();
            for (int i = 0; i < dead_count; ++i)
            {
                ldead_card.Add(dead_card[i]);
            }
            Dictionary<GameClient.SCardDisplayInfo, int> card_status = new Dictionary<GameClient.SCardDisplayInfo, int>();
            for (int i = 0; i < card_count; ++i)
            {
                // -1 is the default status; it becomes 0 only when the card's card_sid_ appears
                // among the dead ids. For example, dead {7} marks card 7 as 0 and every other card
                // as -1.
                int status = -1;
                GameClient.SCardDisplayInfo card = (GameClient.SCardDisplayInfo)Marshal.PtrToStructure(card_list[i], typeof(GameClient.SCardDisplayInfo));
                if (ldead_card.Contains(card.card_sid_))
                {
                    status = 0;
                }
                // Card structures are the dictionary keys, so two cards that compare equal make
                // Add throw, and the whole update is logged instead of forwarded.
                card_status.Add(card, status);
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleGetPvpAiInfoCmd");
            client.handleGetPvpAiInfo(card_status);
        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exp.ToString());
        }
    }

    static void handleShowPvpAiInfoCmd(int local_client_id, byte is_fight, nint ai_info)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }
            // A single native SArenaAiInfo is copied from ai_info and passed with is_fight.
            GameClient.SArenaAiInfo sai = (GameClient.SArenaAiInfo)Marshal.PtrToStructure(ai_info, typeof(GameClient.SArenaAiInfo));

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleShowPvpAiInfo");
            client.handleShowPvpAiInfo(sai, is_fight);
        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exp.ToString());
        }
    }

    static void handleRivalLeaveCmd(int local_client_id, byte is_win)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleRivalLeave");
            // is_win is passed through as a byte; the client interprets it.
            client.handleRivalLeave(is_win);
        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exp.ToString());
        }
    }

    static void handleInitArenaSuccessCmd(int local_client_id)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleInitArenaSuccess");
            // A success notice with no payload, forwarded after the lookup.
            client.handleInitArenaSuccess();
        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exp.ToString());
        }
    }

    static void handleStartPvpCmd(int local_client_id,int target_id,byte pick_flag)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleStartPvpCmd");
            // target_id and pick_flag are forwarded unchanged to start the match on the client.
            client.handleStartPvp(target_id, pick_flag);
        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exp.ToString());
        }
    }

    static void handleChangeAiStateCmd(int local_client_id, byte is_fight, long ai_dead_time)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleChangeAiStateCmd");
            // The AI state flag and ai_dead_time are forwarded as received.
            client.handleChangeAiState(is_fight,ai_dead_time);
        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exp.ToString());
        }
    }

    static void handleShowPvpListRewardScoreCmd(int local_client_id,int get_score)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleShowPvpListRewardScoreCmd");
            // The score from the list view and the score from the fight view below go to separate
            // client methods, although both carry only get_score.
            client.handleShowPvpListRewardScore(get_score);
        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exp.ToString());
        }
    }

    static void handleShowPvpFightRewardScoreCmd(int local_client_id, int get_score)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleShowPvpFightRewardScoreCmd");
            client.handleShowPvpFightRewardScore(get_score);
        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exp.ToString());
        }
    }

    static void handleTimeOutAttackAiCmd(int local_client_id)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleTimeOutAttackAi");
        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exp.ToString());
        }
    }

    static void handleShowFormationReadyCmd(int local_client_id,byte rival_ready, byte attack_flag)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleShowFormationReady");
            // Both ready flags are forwarded in the same order they arrive.
            client.handleShowFormationReady(rival_ready,attack_flag);
        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exp.ToString());
        }
    }

    static void handleLocateFreshNearbyRspCmd(int local_client_id,int ret)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }

            // ret is written into the log line before forwarding, so each nearby-refresh result
            // code appears in the log.
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleLocateFreshNearbyRsp: ret={0}",ret));
            client.handleLocateFreshNearbyRsp(ret);
        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exp.ToString());
        }
    }

    static void handleLocatePlayerGotoRspCmd(int local_client_id, int ret,int scene,float x,float y)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }

            // The full goto result, with code, scene and coordinates, is logged before the client
            // acts on it.
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleLocatePlayerGotoRsp: ret={0},scene={1},x={2},y={3}", ret,scene,x,y));
            client.handleLocatePlayerGotoRsp(ret, scene, x, y);
        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exp.ToString());
        }
    }

    static void handleLocatePlayerSyncCmd(int local_client_id,nint info)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }

            // sync_info stays null when the native pointer is zero, and that null is still passed
            // to the client, so handleLocatePlayerSync receives both cases.
            GameClient.Locate_PlayerSync sync_info = null;
            if (info != System.IntPtr.Zero)
            {
                sync_info = (GameClient.Locate_PlayerSync)Marshal.PtrToStructure(info, typeof(GameClient.Locate_PlayerSync));
                // The id and status are logged only when a structure was actually read.
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" Locate player sync: id={0},stat={1}", sync_info.id_, sync_info.stat_));
            }

            client.handleLocatePlayerSync(sync_info);
        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exp.ToString());
        }
    }

    static void handleLocatePlayerGotoInfoCmd(int local_client_id, long p_id,int scene,float x,float y,nint info)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }

            // As with the sync event, a zero info pointer leaves player_info null, and the goto is
            // still forwarded with just the id, scene and coordinates.
            GameClient.Locate_PlayerInfo_Pack player_info = null;
            if (info != System.IntPtr.Zero)
            {
                player_info = (GameClient.Locate_PlayerInfo_Pack)Marshal.PtrToStructure(info, typeof(GameClient.Locate_PlayerInfo_Pack));

                // Both name fields are re-decoded with transToUTF8 after the copy and before
                // logging, so the log and the client see the converted text.
                player_info.name_ = client.transToUTF8(player_info.name_);

                player_info.family_name_ = client.transToUTF8(player_info.family_name_);

                outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" player goto: id={0},scene={1},x={2},y={3},player={4} ",
                    p_id, scene, x, y, player_info.name_));
            }
            else
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" player goto: id={0},scene={1},x={2},y={3} ",
                    p_id, scene, x, y));
            }
            

            // The client receives the location values whether or not player details were
            // available.
            client.handleLocatePlayerGotoInfo(p_id, scene, x, y, player_info);
        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exp.ToString());
        }
    }

    /// <summary>
    /// Copies the visible leaderboard rows, skipping zero pointers, and forwards them with the
    /// user's own position and the list position.
    /// </summary>
    static void handleShowPvpBoardListCmd(int local_client_id, int user_pos, int pos, int list_size, [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] nint[] show_list)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }

            List<GameClient.SArena> sarena_list = new List<GameClient.SArena>();
            for (int i = 0; i < list_size; ++i)
            {
                // Skipped slots shrink sarena_list, so its count can be lower than list_size while
                // the remaining rows keep their order.
                if (show_list[i] == IntPtr.Zero)
                {
                    continue;
                }
                GameClient.SArena sa = (GameClient.SArena)Marshal.PtrToStructure(show_list[i], typeof(GameClient.SArena));
				sarena_list.Add(sa);
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleShowPvpBoardListCmd");
            client.handleShowPvpBoardList(user_pos, pos, sarena_list);
        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exp.ToString());
        }
    }

    static void handlePvpExRewardCmd(int local_client_id,byte drop_type, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] nint[] rewards)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }
            List<GameClient.PlayerReward> reward_list = new List<GameClient.PlayerReward>();
            for (int i = 0; i < size; ++i)
            {
                // Null reward pointers are skipped here, unlike in the activity reward handlers,
                // so size is an upper bound on the delivered count.
                if (rewards[i] == IntPtr.Zero)
                {
                    continue;
                }
                GameClient.PlayerReward reward = (GameClient.PlayerReward)Marshal.PtrToStructure(rewards[i], typeof(GameClient.PlayerReward));
				reward_list.Add(reward);
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handlePvpExReward");
            // drop_type is forwarded next to the rewards so the client can tell which kind of
            // extra drop this is.
            client.handlePvpExReward(drop_type, reward_list);
        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exp.ToString());
        }
    }

    static void handleReportPvpRollRecordCmd(int local_client_id)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }

            client.handleReportPvpRollRecord();
        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exp.ToString());
        }
    }

    /// <summary>
    /// Replaces the client's apply list with up to 10 id/end-time pairs taken from two parallel
    /// arrays.
    /// </summary>
    static void handleUpdatePvpApplyListCmd(int local_client_id, 
        [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] long[] end_time,
        [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] long[] db_id)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }
            // The list is cleared before it is refilled, so an exception partway through leaves
            // only the pairs added before the failure.
            client.apply_pvp_list_.Clear();
            for (int i = 0; i < 10; ++i)
            {
                // The first id that is zero or negative ends the list; any later slots are ignored
                // even if they hold positive ids.
                if (db_id[i] <= 0)
                {
                    break;
                }
                // db_id[i] and end_time[i] are paired by index, so both arrays must be in the same
                // order. No client handler is called after this update.
                client.apply_pvp_list_.Add(db_id[i],end_time[i]);
            }
        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exp.ToString());
        }
    }

    /// <summary>
    /// Rebuilds the received-challenge list from two parallel arrays, then notifies the client.
    /// </summary>
    static void handleUpdatePvpReceiveListCmd(int local_client_id, 
        [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] long[] end_time,
        [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] nint[] player_info)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }
            client.receive_pvp_list_.Clear();
            for (int i = 0; i < 10; ++i)
            {
                // The first zero pointer ends the list, so entries after a gap are never read.
                if (player_info[i] == System.IntPtr.Zero)
                {
                    break;
                }
                GameClient.Locate_PlayerInfo_Pack player = (GameClient.Locate_PlayerInfo_Pack)Marshal.PtrToStructure(player_info[i], typeof(GameClient.Locate_PlayerInfo_Pack));
                // The end time is the first argument to Add and the copied player info the second;
                // a duplicate end time would throw if this collection rejects repeated keys.
                client.receive_pvp_list_.Add(end_time[i], player);
            }
            // The client is notified only after the whole list has been rebuilt without an
            // exception.
            client.handleUpdatePvpReceiveList();
        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exp.ToString());
        }
    }

    static void handleResetApplyPvpSettingCmd(int local_client_id,byte apply_pvp_setting)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }
            // The new setting is stored on player_ first, so handleResetApplyPvpSetting reads the
            // updated value.
            client.player_.apply_pvp_setting_ = apply_pvp_setting;
            client.handleResetApplyPvpSetting();
        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exp.ToString());
        }
    }

	static void handleWorldBroadCastCmd(int local_client_id, [MarshalAs(UnmanagedType.LPWStr)]string bc_msg, int priority)
	{
		try
		{
			GameClient client = getGameClient(local_client_id);
			if (client == null)
			{
				return;
			}
			// 把客户端字节流转成utf8，C#的string是UCS2，intptr_to_string冲固定长度UTF16来转会因为截断UTF8字符令到转换失败
			bc_msg = client.transToUTF8(bc_msg);
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleWorldBroadCast");
			// priority is passed through unchanged together with the converted message.
			client.handleWorldBroadCast(bc_msg, priority);
		}
		catch (System.Exception exp)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exp.ToString());
		}
	}

	static void handleLinkMessageCmd(int local_client_id, int chat_type, [MarshalAs(UnmanagedType.LPWStr)]string template_str, [MarshalAs(UnmanagedType.LPWStr)]string src, [MarshalAs(UnmanagedType.LPWStr)]string str1, [MarshalAs(UnmanagedType.LPWStr)]string str2, long p1, long p2)
	{
		try
		{
		}
		catch (System.Exception exp)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exp.ToString());
		}
	}

    static void handleSetPvpRebornTimeCmd(int local_client_id)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleSetPvpRebornTime");
            // No arguments are passed; the client computes the reborn time itself.
            client.handleSetPvpRebornTime();
        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exp.ToString());
        }
    }

    static void handleClearPvpDeadCmd(int local_client_id)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleClearPvpDead");
            // Forwards the clear-dead event without a payload.
            client.handleClearPvpDead();
        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exp.ToString());
        }
    }

    static void handleEnterPvpPickCmd(int local_client_id,byte enter_pick_flag)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null)
            {
                return;
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleEnterPvpPick");
            // enter_pick_flag is forwarded unchanged to the client's pick-phase handler.
            client.handleEnterPvpPick(enter_pick_flag);
        }
        catch (System.Exception exp)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exp.ToString());
        }
    }
}
