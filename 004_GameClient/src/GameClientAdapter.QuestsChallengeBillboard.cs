/*
 * Receives game-server events from a native client layer and applies them to the managed
 * GameClient that belongs to a local client id. The delegates give the callback shapes the native
 * side calls through, including fixed-size pointer and int arrays. Each handler looks up the
 * GameClient with getGameClient, returns at once when it is null, and catches any exception and
 * logs it at EGameLogLevel_0, so a bad event cannot escape back to the caller. Most handlers first
 * write the new values into player_, quests_, card data or scene nodes and then call the matching
 * GameClient method, so that method sees the updated state. Native structures reached through
 * IntPtr are copied into managed values with Marshal.PtrToStructure before they are passed on.
 */
using UnityEngine;
using System;
using System.Xml.XPath;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using static GameClient;

using BagCard = GameClient.BagCard;
using SSkillData = GameClient.SSkillData;
using SSceneData = GameClient.SSceneData;
using SSceneNode = GameClient.SSceneNode;
using SSceneActor = GameClient.SSceneActor;
using SceneGroupData = GameClient.SceneGroupData;
using SSceneJunctiondData = GameClient.SSceneJunctiondData;
using SActorActionCmd = GameClient.SActorActionCmd;
using SSyncActionCmd = GameClient.SSyncActionCmd;
using SSoundCmd = GameClient.SSoundCmd;
using BillboardData = GameClient.BillboardData;
using SBillBoardData = GameClient.SBillBoardData;
using MallItemsData = GameClient.MallItemsData;
using SChallegeInfo = GameClient.SChallegeInfo;
using SChallegeLog = GameClient.SChallegeLog;
using PlayerSkillInfo = GameClient.PlayerSkillInfo;
using ESkillType = GameClient.ESkillType;
using ESkillTarget = GameClient.ESkillTarget;
using SkillData = GameClient.SkillData;
using BillBoardData = GameClient.BillBoardData;
using PlayerListData = GameClient.PlayerListData;
using ESearchResult = GameClient.ESearchResult;
using ESkillSlot = GameClient.ESkillSlot;
using EBillBoardType = GameClient.EBillBoardType;

/// <summary>
/// Callback shapes for initialisation, player sync, raw packets and chat; parameters passed by ref
/// point at the caller's structure instead of taking a copy.
/// </summary>
delegate void DelegateOnBasyerinit(UInt64 color);
delegate void DelegateOnPlayerinit(ref PlayerData pdata);
delegate void DelegateOnSyncPlayer(int op_client_id, ref PlayerData pdata);
delegate void DelegateOnRecvPacket(UInt16 uId, IPointer<object> pPointer);
delegate void DelegateOnChatMessage(ref ChatInfoData player);

/// <summary>
/// Quest and achievement callbacks carry two ids: the server-side client_id and the local_client_id
/// that getGameClient uses to find the GameClient.
/// </summary>
delegate void DelegateOnFinishQuestCmd(int client_id, int local_client_id, ref SQuestFinished cmd);
delegate void DelegateOnRemoveQuestCmd(int client_id, int local_client_id, int quest_sid);
delegate void DelegateOnAchievementCmd(int client_id, int local_client_id, ref RetAddAchievementData cmd);
delegate void DelegateOnBranchCmd(int client_id, int local_client_id, ref RetAddAchievementData cmd);

/// <summary>
/// Card callbacks; bNormalTab separates the two kinds of bag tab that share one delegate shape.
/// </summary>
delegate void DelegateOnCardDataCmd(int client_id, int local_client_id, ref SCard card);
delegate void DelegateOnCardBrifeInfoCmd(int client_id, int local_client_id, ref SCardBrifeInfo cmd);
delegate void DelegateOnCardBagTabCmd(int client_id, int local_client_id, ref SCardBagTab tab, bool bNormalTab);

/// <summary>
/// Skill and challenge callbacks. Array parameters marked LPArray with SizeConst are marshalled as
/// fixed-length arrays whose length comes from the Data constants, whatever number of entries is
/// actually filled.
/// </summary>
delegate void DelegateOnSkillDataCmd(int local_client_id, int card_sid, int skill_id);
delegate void DelegateOnSkillCDTimeCmd(int local_client_id, ref SkillCDTimeData skillCD);
delegate void DelegateOnSkillLevelUp(int client_id, int local_client_id, int card_sid, ref SSkillData skill_data, byte skill_slot);
/// <summary>
/// pcard_infos holds one pointer per card slot; an empty slot arrives as IntPtr.Zero, which the
/// matching handler skips.
/// </summary>
delegate void DelegateHandleChallegeInfoCmd(int local_client_id, int slot, ref SChallegeInfo challege_info, [MarshalAs(UnmanagedType.LPArray, SizeConst = Data.MAX_CARD_COUNT)] IntPtr[] pcard_infos);
delegate void DelegateHandleChallegeInitCmd(int local_client_id);
delegate void DelegateHandleRestoreCmd(int local_client_id, int card_sid);
delegate void DelegateResetChallegeCountCmd(int local_client_id);
delegate void DelegateClearChallegeCooldownCmd(int local_client_id);
delegate void DelegateOnSkillOpen(int client_id, int local_client_id, int card_sid, byte skill_slot);
/// <summary>
/// Only the first count pointers in logs are meaningful; the array itself is always marshalled at
/// its fixed length.
/// </summary>
delegate void DelegateHandleChallegeLogsCmd(int local_client_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = Data.MAX_LOG_COUNT)] IntPtr[] logs);
delegate void DelegateHandleChallegeSortCmd(int local_client_id, int cur_sort, int old_sort, int new_sort_max, int win_count, int old_sort_max, int reward_money, int challege_grade);
delegate void DelegateHandleChallegeHistoryRankCmd(int local_client_id, int old_grade, int new_grade, int old_sort, int new_sort, int old_sort_max, int reward_money);
delegate void DelegateHandleChallegeTopCmd(int local_client_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = Data.LIST_COUNT_MAX)] IntPtr[] pchalleges);
delegate void DelegateHandleDayRewardCmd(int client_id, int reward_num);
/// <summary>
/// Sign-in callbacks repeat the same four leading values (day, today flag, VIP reward, reward time)
/// and differ only in their trailing data.
/// </summary>
delegate void DelegateHandleSignData(int sign_day, int sign_today, int sign_vip_reward, int sign_reward_time, int sign_exchange_num);
delegate void DelegateHandleSignTodayCmd(int sign_day, int sign_today, int sign_vip_reward, int sign_reward_time, int reissue_num);
delegate void DelegateHandleSignCountCmd(int sign_day, int sign_today, int sign_vip_reward, int sign_reward_time, [MarshalAs(UnmanagedType.LPArray, SizeConst = Data.SIGN_REWARD_NUM)] int[] select_sign_reward, int count);
delegate void DelegateHandleSignRewardCmd(int sign_day, int sign_today, int sign_vip_reward, int sign_reward_time, [MarshalAs(UnmanagedType.LPArray, SizeConst = Data.SIGN_REWARD_NUM)] int[] select_sign_reward, int count);
delegate void DelegateHandleExchangeCountCmd(int sign_day, int sign_today, int sign_vip_reward, int sign_reward_time, int exchange_count);
delegate void DelegateHandleSignVipSelectCmd(int sign_day, int sign_today, int sign_vip_reward, int sign_reward_time, int vip_select_id);
delegate void DelegateHandleChallegeAchievedAwardCmd(int client_id, int guid, byte flag);
delegate void DelegateChallegeCountChangeCmd(int client_id, int left_count, int reset_time);
delegate void DelegateChallegeCoolDownChangeCmd(int client_id, long next_challege_time);
/// <summary>
/// rate is a flat array of 60 ints that HandleTrueCoinReward reads two entries at a time.
/// </summary>
delegate void DelegateHandleTrueCoinReward(int client_id, int count, int money_cost, [MarshalAs(UnmanagedType.LPArray, SizeConst = 60)] int[] rate);
delegate void DelegateHandleDivinationReward(int client_id, [MarshalAs(UnmanagedType.LPArray, SizeConst = 3)] int[] reward);
delegate void DelegateHandleSceneGroupCmd(int local_client_id, ref SSceneData scene_data, int group_id);
delegate void DelegateHandleDailyCountCmd(int local_client_id, int count_key, byte count);
delegate void DelegateHandleDailyExtendCountCmd(int local_client_id, int count_key,byte count);
delegate void DelegateHandleSetNodeOwnerCmd(int local_client_id, int node_id, int owner_player_id);
delegate void DelegateHandleSetNodeTimerCmd(int local_client_id, int node_id,float left_sec);
delegate void DelegateHandleDianFengScoreCmd(int local_client_id, int old_score, int dianfeng_score, int dianfeng_win_count);
delegate void DelegateHandleFightCooldownCmd(int local_client_id, byte fight_cooldown);
/// <summary>
/// Rune and gift-box results come as fixed 100-entry arrays; the rune array uses zero to mark
/// unused entries, and the gift-box array is bounded by size.
/// </summary>
delegate void DelegateHandleUseRuneBoxCmd(int local_client_id, [MarshalAs(UnmanagedType.LPArray, SizeConst = 100)]int[] runes);
delegate void DelegateHandleUseGiftBoxCmd(int local_client_id, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = 100)]IntPtr[] rewards);

delegate void DelegateHandleExpRewardCmd(int local_client_id, int nType, int size,[MarshalAs(UnmanagedType.LPArray, SizeConst = 100)]IntPtr[] rewards);
delegate void DelegateHandleExpRefreshCmd(int local_client_id, int nType);

delegate void DelegateHandleDailyUpdatePropCmd(int local_client_id, int challege_count, int sign_today_, int sign_vip_reward_, long sign_time_, int num);

delegate void DelegateHandleStrikeGuideCmd(int local_client_id, int guide_id, int scene_id, int scene_node_id);

delegate void DelegateHandleChangeHeadIconCmd(int local_client_id, int head_icon, int is_success);

/// <summary>
/// LPWStr marshals new_name from a wide-character native string into a managed string.
/// </summary>
delegate void DelegateHandlePlayerRenameRspCmd(int local_client_id, [MarshalAs(UnmanagedType.LPWStr)]string new_name, int ret);

delegate void DelegateHandlePlayerRenameRetCmd(int local_client_id);

/// <summary>
/// Billboard and PVP rank callbacks; pchalleges holds up to LIST_COUNT_MAX entry pointers of which
/// count are read.
/// </summary>
delegate void DelegateHandleBillBoardTopCmd(int local_client_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = Data.LIST_COUNT_MAX)] IntPtr[] pchalleges);
delegate void DelegateHandlePvpSortInfoCmd(int local_client_id, Int64 target_db_id, [MarshalAs(UnmanagedType.LPArray, SizeConst = Data.MAX_CARD_COUNT)] IntPtr[] cards);

/// <summary>
/// Carries the current and the previous rank on four boards in a single call, in the order ability,
/// star, pvp, six.
/// </summary>
delegate void DelegateHandleSetBillBoardSortCmd(int local_client_id, int a_rank, int s_rank ,int p_rank,  int six_rank, int old_a_rank, int old_s_rank ,int old_p_rank,  int old_six_rank);

delegate void DelegateHandlePlayerSortChangeCmd(int client_id, int type, int cur_rank, int old_rank);
delegate void DelegateHandleReportPvpMatchCmd(int local_client_id, byte pvp_type);
/// <summary>
/// target_info is a native pointer to the opponent's data, copied only after it is checked for
/// IntPtr.Zero.
/// </summary>
delegate void DelegateHandleSuccessMatchPvpCmd(int local_client_id, int target_id, IntPtr target_info, byte attack_flag);
partial class GameClientAdapter
{
    /// <summary>
    /// Looks up the quest by quest_sid in the player's quest table and passes the quest object
    /// itself on, so the quest stays in quests_ after it is finished; it is removed only by
    /// HandleRemoveQuestCmd.
    /// </summary>
    public static void HandleFinishQuestCmd(int local_client_id, Int32 quest_sid)
    {
        try
        {
            GameClient player = getGameClient(local_client_id);
            if (player == null)
                return;

            GameClient.PlayerQuest player_quest = player.quests_[quest_sid];
            player.HandleFinishQuestCmd(player_quest);

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleFinishQuest: {0}", quest_sid));
        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());

        }
    }

    public static void HandleRemoveQuestCmd(int local_client_id, Int32 quest_sid)
    {
        try
        {
            GameClient player = getGameClient(local_client_id);
            if (player == null)
                return;

            // The entry is read before Remove so that its quest_data_ is still reachable for the
            // call below after the table no longer holds it.
            GameClient.PlayerQuest player_quest = player.quests_[quest_sid];
            player.quests_.Remove(quest_sid);
            player.HandleRemoveQuestCmd(player_quest.quest_data_);

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleRemoveQuest: {0}", quest_sid));
        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());

        }
    }

    /// <summary>
    /// Records an achievement value, updates the quest state and rebuilds the progress counter the
    /// quest shows for that achievement, then forwards everything to the GameClient.
    /// </summary>
    public static void HandleAchievementCmd(int local_client_id, Int32 quest_sid, byte achievement_id, Int32 achievement_val, Int32 quest_state)
    {
        try
        {
            GameClient player = getGameClient(local_client_id);
            if (player == null)
                return;

            // The raw value is kept per achievement id even though the quest counter below may
            // reduce it to 0 or 1.
            player.achievements[achievement_id] = achievement_val;

            GameClient.PlayerQuest player_quest = player.quests_[quest_sid];
            player_quest.quest_state_ = quest_state;

            GameClient.QuestCounter counter = new GameClient.QuestCounter();
            // Counter keys are offset by 256 so achievement counters sit in their own range: a
            // byte id of 0..255 gives keys 256..511, for example id 3 gives key 259.
            int hash = achievement_id + 256;

            // Ids 3, 4 and 5 are shown as done or not done: with a quest target achievement_ of
            // 10, a value of 7 gives 0 of 1 and a value of 10 or more gives 1 of 1. Every other id
            // shows the raw value against the target, such as 7 of 10.
            switch (achievement_id)
            {
                case 3:
                case 5:
                case 4:
                    counter.count_max_ = 1;
                    counter.count_ = achievement_val < player_quest.quest_data_.achievement_ ? 0 : 1;
                    break;
                default:
                    counter.count_max_ = player_quest.quest_data_.achievement_;
                    counter.count_ = achievement_val;
                    break;
            }

            // Assigning by key replaces any earlier counter for the same achievement, so a quest
            // holds one counter per achievement id.
            player_quest.counters_[hash] = counter;

            player.HandleAchievementCmd(player_quest.quest_data_, achievement_id, achievement_val, quest_state);

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleAchievement: {0} {1} {2} {3}", quest_sid, achievement_id, achievement_val, quest_state));
        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());

        }
    }

    /// <summary>
    /// Same flow as HandleAchievementCmd, but the raw value goes into branch_quests_ instead of
    /// achievements and id 25 joins the done-or-not-done group.
    /// </summary>
    public static void HandleBranchCmd(int local_client_id, Int32 quest_sid, byte achievement_id, Int32 achievement_val, Int32 quest_state)
    {
        try
        {
            GameClient player = getGameClient(local_client_id);
            if (player == null)
                return;

            player.branch_quests_[achievement_id] = achievement_val;

            GameClient.PlayerQuest player_quest = player.quests_[quest_sid];
            player_quest.quest_state_ = quest_state;

            GameClient.QuestCounter counter = new GameClient.QuestCounter();
            int hash = achievement_id + 256;

            // With a target of 1 and a value of 0 the binary cases give 0 of 1; a value of 1 or
            // more gives 1 of 1.
            switch (achievement_id)
            {
                case 3:
                case 5:
                case 4:
                case 25:
                    counter.count_max_ = 1;
                    counter.count_ = achievement_val < player_quest.quest_data_.achievement_ ? 0 : 1;
                    break;
                default:
                    counter.count_max_ = player_quest.quest_data_.achievement_;
                    counter.count_ = achievement_val;
                    break;
            }

            player_quest.counters_[hash] = counter;

            player.HandleBranchCmd(player_quest.quest_data_, achievement_id, achievement_val, quest_state);

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleBranchCmd: {0} {1} {2} {3}", quest_sid, achievement_id, achievement_val, quest_state));
        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());

        }
    }

    /// <summary>
    /// Stores the skill point count and its time in player_ before logging and calling the
    /// GameClient, so that call reads values that are already current.
    /// </summary>
    static void HandleGetSkillPoint(int client_id, float skill_Point_num, Int64 time)
    {
        try
        {
            GameClient player = getGameClient(client_id);
            if (player == null)
                return;

            player.player_.skill_Point_num_ = skill_Point_num;
            player.player_.skill_Point_time_ = time;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleGetSkillPoint: {0}-{1}", skill_Point_num, time));
            player.HandleGetSkillPoint(skill_Point_num, time);
        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());

        }
    }


    /// <summary>
    /// Writes the new skill data into the given slot of the card's official rank skills, then
    /// passes the slot on as an ESkillSlot value. If the card lookup yields null, the dereference
    /// throws and the catch logs it, so no GameClient call happens.
    /// </summary>
    static void HandleSkillLevelUp(int local_client_id, int card_sid, SSkillData skill_data, byte skill_slot)
    {
        try
        {
            GameClient player = getGameClient(local_client_id);
            if (player == null)
                return;

            GameCard card = player.card_bag_.getGameCard(card_sid);
            card.official_rank_skill_[skill_slot].skill_data_ = skill_data;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleSkillLevelUp: {0}-{1}", card_sid, skill_slot));
            // The byte slot is cast straight to the enum, so slot 2 becomes the ESkillSlot member
            // whose value is 2.
            player.HandleSkillLevelUp(card_sid, (GameClient.ESkillSlot)skill_slot);
        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());

        }
    }

    /// <summary>
    /// Turns one challenge opponent and up to eight card pointers into a list of ChallegeCardInfo
    /// and hands it to the GameClient together with the slot and the info.
    /// </summary>
    static void handleChallegeInfoCmd(int local_client_id, int slot, SChallegeInfo challege_info, [MarshalAs(UnmanagedType.LPArray, SizeConst = 8)] IntPtr[] pcard_infos)
    {
        try
        {
            GameClient player = getGameClient(local_client_id);
            if (player == null)
                return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("ChallegeInfo: {0} {1}", challege_info.sort_index_, challege_info.playerName_));

            List<ChallegeCardInfo> cards = new List<ChallegeCardInfo>();

            // Scans all eight pointer slots and skips empty ones, so the list holds only the cards
            // present and keeps their slot order; pointers at 0, 3 and 5 give three cards.
            for (int i = 0; i < 8; ++i)
            {
                if (pcard_infos[i] == IntPtr.Zero)
                    continue;

                // PtrToStructure copies the native card data into a managed SCardDisplayInfo, and
                // only six of its fields are carried into the ChallegeCardInfo.
                GameClient.SCardDisplayInfo card_info = (GameClient.SCardDisplayInfo)Marshal.PtrToStructure(pcard_infos[i], typeof(GameClient.SCardDisplayInfo));
                ChallegeCardInfo card = new ChallegeCardInfo();
                card.card_sid_ = card_info.card_sid_;
                card.fight_ability_ = card_info.fight_ability_;
                card.level_ = card_info.level_;
                card.rank_ = card_info.rank_;
                card.speed_ = card_info.speed_;
                card.star_ = card_info.star_;
                cards.Add(card);
            }

            player.HandleChallegeInfoCmd(slot, challege_info, cards);
        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());

        }
    }

    /// <summary>
    /// Carries no data beyond the client id; it logs and forwards.
    /// </summary>
    static void handleChallegeInitCmd(int local_client_id)
    {
        try
        {
            GameClient player = getGameClient(local_client_id);
            if (player == null)
                return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("ChallegeInit."));
            
            player.handleChallegeInitCmd();
        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// Unlike HandleSkillLevelUp this checks the card for null, so an unknown card_sid is ignored
    /// without an exception and without logging.
    /// </summary>
    static void HandleSkillOpen(int local_client_id, int card_sid, byte skill_slot)
    {
        try
        {
            GameClient player = getGameClient(local_client_id);
            if (player == null)
                return;

            GameCard game_card = player.card_bag_.getGameCard(card_sid);
            if (game_card != null)
            {
                // Setting flag_ to 0 marks the slot open before the GameClient is told about it.
                game_card.official_rank_skill_[skill_slot].flag_ = 0;
                player.HandleSkillOpen(card_sid, skill_slot);

                outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleSkillOpen: {0}-{1}", card_sid, skill_slot));
            }
        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());

        }
    }

    /// <summary>
    /// Copies the first count native log entries into a list, logging each entry's id and player
    /// name on the way. Entries are not checked for IntPtr.Zero here, so count must not exceed the
    /// number of filled pointers.
    /// </summary>
    static void handleChallegeLogsCmd(int local_client_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] logs)
    {
        try
        {
            GameClient player = getGameClient(local_client_id);
            if (player == null)
                return;

            List<SChallegeLog> clogs = new List<SChallegeLog>();
            for (int i = 0; i < count; ++i) 
            {
                GameClient.SChallegeLog log = (GameClient.SChallegeLog)Marshal.PtrToStructure(logs[i], typeof(GameClient.SChallegeLog));
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("ChallegeLogs: {0} {1}", log.log_id_, log.playerName_));
                clogs.Add(log);
            }

            player.HandleChallegeLogsCmd(clogs);
        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());

        }
    }

    /// <summary>
    /// Stores the new challenge ranking data in player_, refreshes the user player, and then caches
    /// a ChallegeMaxReward that describes the best-rank reward.
    /// </summary>
    public static void handleChallegeSortCmd(int local_client_id, int cur_sort, int old_sort, int new_sort_max, int win_count, int old_sort_max, int reward_money, int challege_grade)
    {
        try
        {
            GameClient player = getGameClient(local_client_id);
            if (player == null)
                return;

            player.player_.challege_sort_max_ = new_sort_max;
            player.player_.challege_sort_ = cur_sort;

            // A negative old_sort leaves the stored previous rank unchanged; only values of zero
            // or more replace it.
            if (old_sort >= 0) 
            {
                player.player_.challege_old_sort_ = old_sort;
            }

            player.player_.challege_win_count_ = win_count;
            player.player_.challege_grade_ = challege_grade;
          
            // The cached reward is cleared before refreshUserPlayer runs and set again after it,
            // so during the refresh the cacher holds no reward and a fresh object is stored
            // afterwards.
            player.client_cacher_.challege_reward_ = null;
            refreshUserPlayer(local_client_id);
            // The reward compares the earlier best rank with the current rank: old_sort_max 120,
            // cur_sort 85 and reward_money 500 give old 120, new 85, money 500. new_sort_max goes
            // into player_ but not into this record.
            ChallegeMaxReward cmr = new ChallegeMaxReward();
            cmr.old_sort_ = old_sort_max;
            cmr.new_sort_ = cur_sort;
            cmr.reward_money_ = reward_money;
            player.client_cacher_.challege_reward_ = cmr;
        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// Only old_sort, new_sort and old_sort_max are forwarded; the GameClient receives 0 in the
    /// place of both grades and of the reward money.
    /// </summary>
    public static void handleChallegeHistoryRankCmd(int local_client_id, int old_grade, int new_grade, int old_sort, int new_sort, int old_sort_max, int reward_money)
    {
        try
        {
            GameClient player = getGameClient(local_client_id);
            if (player == null)
                return;

            player.handleChallegeHistoryRankCmd(0, 0, old_sort, new_sort, old_sort_max, 0);
        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// Builds the challenge top list from the first count pointers and skips any that are
    /// IntPtr.Zero, so the list can be shorter than count.
    /// </summary>
    public static void handleChallegeTopCmd(int local_client_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 50)] IntPtr[] pchalleges)
    {
        try
        {
            GameClient player = getGameClient(local_client_id);
            if (player == null)
                return;

            List<GameClient.SChallegeInfo> challeges = new List<GameClient.SChallegeInfo>();

            for (int i = 0; i < count; ++i)
            {
                if (pchalleges[i] == IntPtr.Zero)
                    continue;

                GameClient.SChallegeInfo challege  = (GameClient.SChallegeInfo)Marshal.PtrToStructure(pchalleges[i], typeof(GameClient.SChallegeInfo));
                challeges.Add(challege);
            }

            player.handleChallegeTopCmd(challeges);
        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }


    /// <summary>
    /// Stores the remaining challenge count, then calls resetChallegeCountCmd so the GameClient
    /// acts on the new value.
    /// </summary>
    public static void challegeCountChangeCmd(int local_client_id, int left_count, int reset_time)
    {
        try
        {
            GameClient player = getGameClient(local_client_id);
            if (player == null)
                return;

            player.player_.challege_left_count_ = left_count;
            player.resetChallegeCountCmd();
        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// Only tells the GameClient that the award event arrived; nothing is stored here.
    /// </summary>
    public static void ChallegeAchievedAwardCmd(int client_id, int guid, byte flag)
    {
        try
        {
            GameClient player = getGameClient(client_id);
            if (player == null)
                return;

            player.ChallegeAchievedAwardCmd();
        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// Stores the next allowed challenge time before the GameClient clears the cooldown.
    /// </summary>
    public static void challegeCoolDownChangeCmd(int local_client_id, long next_challege_time)
    {
        try
        {
            GameClient player = getGameClient(local_client_id);
            if (player == null)
                return;

            player.player_.next_challege_time_ = next_challege_time;
            // Logs the current time from getDateSec minus the stored time; with a current value of
            // 1000 and a next time of 1060 the log shows -60.
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("challegeCoolDownChange: {0}", GameClient.getDateSec() - next_challege_time));
            player.clearChallegeCoolDownCmd();
        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());

        }
    }

    /// <summary>
    /// Turns the flat rate array into BuyCoinReward entries that share one money_cost.
    /// </summary>
    public static void HandleTrueCoinReward(int local_client_id, int count, int money_cost, [MarshalAs(UnmanagedType.LPArray, SizeConst = 60)] Int32[] rate)
    {
        try
        {
            GameClient player = getGameClient(local_client_id);
            if (player == null)
                return;

            List<GameClient.BuyCoinReward> rewards = new List<GameClient.BuyCoinReward>();
            // count is capped at 40 before the loop, so at most the first 40 rate entries are read
            // and the GameClient receives the capped value.
            count = count >= 40 ? 40 : count;
            // Each pass reads two entries because i also advances inside the body: count 6 reads
            // rate[0] and rate[1], rate[2] and rate[3], rate[4] and rate[5], giving three rewards,
            // while count 6 is what gets passed on. With count 5 the last pass reads rate[4] and
            // rate[5].
            for (int i = 0; i < count; i++)
            {
                 GameClient.BuyCoinReward tmp = new GameClient.BuyCoinReward();
                 tmp.money_cost_ = money_cost;
                 tmp.true_coin_reward_ = rate[i];
                 i++;
                 tmp.crit_rate_ = rate[i];
                 rewards.Add(tmp);
            }

            player.HandleTrueCoinReward(count,rewards);
        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());

        }
    }

    /// <summary>
    /// The three array slots map by position to reward type, item id and amount.
    /// </summary>
    public static void HandleDivinationReward(int local_client_id, [MarshalAs(UnmanagedType.LPArray, SizeConst = 3)] Int32[] reward)
    {
        try
        {
            GameClient player = getGameClient(local_client_id);
            if (player == null)
                return;

            GameClient.DivinationReward tmp = new GameClient.DivinationReward();
            tmp.reward_type_ = reward[0];
            tmp.reward_item_id = reward[1];
            tmp.reward_num = reward[2];

            player.HandleDivinationReward(tmp);
        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());

        }
    }

    /// <summary>
    /// Only logs the group id; the scene data is not stored or passed on.
    /// </summary>
    static void handleSceneGroupCmd(int local_client_id, SSceneData scene_data, int group_id)
    {
        try
        {
            GameClient player = getGameClient(local_client_id);
            if (player == null)
                return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleSceneGroup: {0}", group_id));
        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());

        }
    }

    /// <summary>
    /// Logs the count for the given key and passes both to the GameClient.
    /// </summary>
    static void handleDailyCountCmd(int local_client_id, int count_key, byte count)
    {
        try
        {
            GameClient player = getGameClient(local_client_id);
            if (player == null) return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleDailyCount: {0} {1}", count_key, count));
            player.handleDailyCount(count_key,count);
        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }


    /// <summary>
    /// Only logs the key and count; the GameClient is not called.
    /// </summary>
    static void handleDailyExtendCountCmd(int local_client_id, int count_key, byte count)
    {
        try
        {
            GameClient player = getGameClient(local_client_id);
            if (player == null) return;
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleDailyExtendCount: {0} {1}", count_key, count));
        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());

        }
    }

    /// <summary>
    /// Changes who owns a scene node. An owner of 0 clears the existing node entry; any other owner
    /// replaces the entry with a new one whose timer starts unpaused at 60 seconds. Events that
    /// arrive while the player has no game_scene_ are dropped.
    /// </summary>
    static void handleSetNodeOwnerCmd(int local_client_id, int node_id, int owner_player_id)
    {
        try
        {
            GameClient player = getGameClient(local_client_id);
            if (player == null) return;
            if (player.game_scene_ == null) return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleSetNodeOwner: {0} {1}", node_id, owner_player_id));


            if (owner_player_id == 0)
            {
                // The existing entry is changed in place: no owner, no time left, timer paused.
                SceneNodeInfo info = player.game_scene_.nodes_[node_id];
                if (info == null) return;
                info.player_ = null;
                info.left_sec_ = 0.0f;
                info.pause_flag_ = true;

                player.handleClearNodeOwnerCmd(node_id);
            }
            else
            {
                SceneNodeInfo info = new SceneNodeInfo();

                // adjoins_ gets a 16-byte buffer before getSceneNode fills the node by ref, so the
                // node already has room for its adjoining node data.
                GameClient.SSceneNode node = default(GameClient.SSceneNode);
                node.node_id_ = node_id;
                node.adjoins_ = new byte[16];

                player.getSceneNode(player.game_scene_.scene_data_.sceneName_, ref node);

                info.node_ = node;
                // The owner is looked up among the scene's players by id; the node info then holds
                // that player object.
                info.player_ = player.game_scene_.players_[owner_player_id];
                info.pause_flag_ = false;
                info.left_sec_ = 60f;

                // Assigning the whole entry replaces any earlier info for the node, including its
                // pause state and remaining time.
                player.game_scene_.nodes_[node_id] = info;

                player.handleSetNodeOwnerCmd(node_id, owner_player_id);
            }
            
            
        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());

        }
    }

    /// <summary>
    /// Updates the countdown of an existing node entry; a missing entry leaves the event without
    /// effect.
    /// </summary>
    static void handleSetNodeTimerCmd(int local_client_id, int node_id, float left_sec)
    {
        try
        {
            GameClient player = getGameClient(local_client_id);
            if (player == null) return;
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleSetNodeTimer: {0} {1}", node_id,left_sec));
            SceneNodeInfo info = player.game_scene_.nodes_[node_id];
            if (info == null) return;
            // A pause keeps the stored left_sec_ as it was, so a later non-negative time restarts
            // the timer from the value sent then, not from the paused value.
            if (left_sec < 0) // 表示暂停
            {
                info.pause_flag_ = true;
                player.handlePauseNodeTimerCmd(node_id);
                return;
            }
                
            // For example left_sec 30.5 stores 30.5, clears the pause flag and passes 30.5 on.
            info.left_sec_ = left_sec;
            info.pause_flag_ = false;

            player.handleSetNodeTimerCmd(node_id,left_sec);

        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());

        }
    }

    /// <summary>
    /// Refreshes the user player before forwarding, so the old score, new score and win count reach
    /// a GameClient whose player data is already refreshed.
    /// </summary>
    static void handleDianFengScoreCmd(int local_client_id, int old_score, int dianfeng_score, int dianfeng_win_count)
    {
        try
        {
            GameClient player = getGameClient(local_client_id);
            if (player == null)
                return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleDianFengScore: {0}", dianfeng_score));
            refreshUserPlayer(local_client_id);
            player.handleDianFengScore(old_score, dianfeng_score, dianfeng_win_count);

        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());

        }
    }

    static void handleFightCooldownCmd(int local_client_id, byte fight_cooldown)
    {
        try
        {
            GameClient player = getGameClient(local_client_id);
            if (player == null)
                return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleFightCooldown: {0}", fight_cooldown));

            // A non-zero cooldown is only logged and produces no further action.
            if(fight_cooldown == 0) //挑战CD清除时才刷新信息
                player.handleFightCooldown(fight_cooldown);
        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());

        }
    }

    /// <summary>
    /// Collects the non-zero rune ids from all 100 slots in slot order, for example 5, 0, 7
    /// followed by zeros gives the list 5, 7.
    /// </summary>
    static void handleUseRuneBoxCmd(int local_client_id, [MarshalAs(UnmanagedType.LPArray, SizeConst = 100)]int[] runes)
    {
        try
        {
            GameClient player = getGameClient(local_client_id);
            if (player == null)
                return;

            List<int> ret_runes = new List<int>();
            for (int i = 0; i < 100; ++i) 
            {
                if (runes[i] == 0)
                    continue;

                ret_runes.Add(runes[i]);
            }

            player.handleUseRuneBox(ret_runes);
        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());

        }
    }

    /// <summary>
    /// Copies size native reward structures into a list; pointers are not checked for IntPtr.Zero,
    /// so size must match the filled entries.
    /// </summary>
    static void handleUseGiftBoxCmd(int local_client_id, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = 100)]IntPtr[] rewards)
    {
        try
        {
            GameClient player = getGameClient(local_client_id);
            if (player == null)
                return;

            List<GameClient.PlayerReward> list = new List<GameClient.PlayerReward>();
            for (int i = 0; i < size; ++i)
            {
                GameClient.PlayerReward reward = (GameClient.PlayerReward)Marshal.PtrToStructure(rewards[i], typeof(GameClient.PlayerReward));
                list.Add(reward);
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleUseGiftBoxCmd");
            player.handleUseGiftBox(list);
        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        
        }	
    }


    /// <summary>
    /// Same copying as handleUseGiftBoxCmd, with the reward type nType passed on alongside the
    /// list.
    /// </summary>
    static void handleExpRewardCmd(int local_client_id, int nType, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = 100)]IntPtr[] rewards)
    {
        try
        {
            GameClient player = getGameClient(local_client_id);
            if (player == null)
                return;

            List<GameClient.PlayerReward> list = new List<GameClient.PlayerReward>();
            for (int i = 0; i < size; ++i)
            {
                GameClient.PlayerReward reward = (GameClient.PlayerReward)Marshal.PtrToStructure(rewards[i], typeof(GameClient.PlayerReward));
                list.Add(reward);
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleExpRewardCmd");
            player.handleExpReward(nType, list);
        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());

        }
    }

    /// <summary>
    /// Forwards only the reward type, so the GameClient refreshes that type without new data.
    /// </summary>
    static void handleExpRefreshCmd(int local_client_id, int nType)
    {
        try
        {
            GameClient player = getGameClient(local_client_id);

            if (player == null)
                return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleExpRefreshCmd");
            player.handleExpRefresh(nType);
        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// Writes the daily reset values into player_ and then calls handleDailyUpdateProp so it reads
    /// them; num is stored as the friend dungeon fatigue value.
    /// </summary>
    static void handleDailyUpdatePropCmd(int local_client_id, int challege_count, int sign_today_, int sign_vip_reward_, Int64 sign_time_, int num)
    {
        try
        {
            GameClient player = getGameClient(local_client_id);
            if (player == null)
                return;

            player.player_.challege_left_count_ = challege_count;
            player.player_.sign_today_ = sign_today_;
            player.player_.sign_vip_reward_ = sign_vip_reward_;
            player.player_.sign_time_ = sign_time_;
            player.player_.friend_dungeon_fatige_ = num;

            player.handleDailyUpdateProp();
        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// Passes the guide, scene and node ids through unchanged.
    /// </summary>
    static void handleStrikeGuideCmd(int local_client_id, int guide_id, int scene_id, int scene_node_id)
    {
        try
        {
            GameClient player = getGameClient(local_client_id);
            if (player == null)
                return;

            player.handleStrikeGuide(guide_id, scene_id, scene_node_id);
        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// Passes the icon and the result code through; the player's icon is not changed here.
    /// </summary>
    static void handleChangeHeadIconCmd(int local_client_id, int head_icon, int is_success)
    {
        try
        {
            GameClient player = getGameClient(local_client_id);
            if (player == null)
                return;

            player.handleChangeHeadIcon(head_icon, is_success);
        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// On a result of 0 the name is converted with transToUTF8 and stored as the player name before
    /// the GameClient call; on any other result the name is passed on as received and nothing is
    /// stored.
    /// </summary>
    static void handlePlayerRenameRspCmd(int local_client_id,[MarshalAs(UnmanagedType.LPWStr)]string new_name, int ret)
    {
        try
        {
            GameClient player = getGameClient(local_client_id);
            if (player == null)
                return;

            if (ret == 0)
            {
                new_name = player.transToUTF8(new_name);
                player.player_.playerName_ = new_name;
            }

            player.handlePlayerRenameRsp(new_name, ret);
        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
          
        }
    }

    /// <summary>
    /// Builds the billboard list from the first count pointers, skipping IntPtr.Zero, and hands it
    /// to the GameClient.
    /// </summary>
    static void handleBillBoardTopCmd(int local_client_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 50)] IntPtr[] billboard_info)
    {
        try
        {
            GameClient player = getGameClient(local_client_id);
            if (player == null)
                return;

            List<GameClient.SBillBoardData> billboardPlayers = new List<GameClient.SBillBoardData>();

            for (int i = 0; i < count; ++i)
            {
                if (billboard_info[i] == IntPtr.Zero)
                    continue;

                GameClient.SBillBoardData play = (GameClient.SBillBoardData)Marshal.PtrToStructure(billboard_info[i], typeof(GameClient.SBillBoardData));
                billboardPlayers.Add(play);
            }

            player.handleBillBoardTop(billboardPlayers);
        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// Collects the displayed cards of the target player from eight pointer slots, skipping empty
    /// slots, and forwards them with the target's database id.
    /// </summary>
    static void handlePvpSortInfoCmd(int local_client_id, Int64 target_db_id, [MarshalAs(UnmanagedType.LPArray, SizeConst = 8)] IntPtr[] cards)
    {
        try
        {
            GameClient player = getGameClient(local_client_id);
            if (player == null)
                return;

            List<GameClient.SCardDisplayInfo> card_list = new List<GameClient.SCardDisplayInfo>();

            for (int i = 0; i < 8; ++i)
            {
                if (cards[i] == IntPtr.Zero)
                    continue;

                GameClient.SCardDisplayInfo card_info = (GameClient.SCardDisplayInfo)Marshal.PtrToStructure(cards[i], typeof(GameClient.SCardDisplayInfo));
                card_list.Add(card_info);
            }

            player.handlePvpSortInfo(target_db_id, card_list);
        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// Only stores the ranks; no GameClient method is called, so any display reads these fields
    /// later. six_rank goes into player_fight_sort and old_six_rank into old_six_fight_sort.
    /// </summary>
    static void handleSetBillBoardSortCmd(int local_client_id,int a_rank, int s_rank , int p_rank, int six_rank, int old_a_rank, int old_s_rank , int old_p_rank, int old_six_rank)
    {
        try
        {
            GameClient player = getGameClient(local_client_id);
            if (player == null)
                return;

            player.player_.player_ability_sort = a_rank;
            player.player_.player_star_sort = s_rank;
            player.player_.player_pvp_sort = p_rank;
            player.player_.player_fight_sort = six_rank;

            player.player_.old_ability_sort = old_a_rank;
            player.player_.old_star_sort = old_s_rank;
            player.player_.old_pvp_sort = old_p_rank;
            player.player_.old_six_fight_sort = old_six_rank;
        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// Stores cur_rank in the player field that matches the board type; a type outside the listed
    /// cases changes nothing and raises no error.
    /// </summary>
    static void HandlePlayerSortChangeCmd(int local_client_id, int type, int cur_rank, int old_rank)
    {
        try
        {
            GameClient player = getGameClient(local_client_id);
            if (player == null)
                return;

            // The int is cast directly to EBillBoardType, so a type value has an effect only if it
            // equals one of the enum members handled below.
            switch((EBillBoardType)type)
            {
                case EBillBoardType.EBillBoardType_DropRank:
                    player.player_.drop_rank_sort_ = cur_rank;
                    break;
                case EBillBoardType.EBillBoardType_Fashion:
                    player.player_.fight_by_fashion_sort_ = cur_rank;
                    break;
                case EBillBoardType.EBillBoardType_Wing:
                    player.player_.fight_by_wing_sort_ = cur_rank;
                    break;
                case EBillBoardType.EBillBoardType_Rune:
                    player.player_.fight_by_rune_sort_ = cur_rank;
                    break;
                case EBillBoardType.EBillBoardType_Family:
                    player.player_.family_sort_ = cur_rank;
                    break;
                case EBillBoardType.EBillBoardType_SouthMember:
                    {
                        player.player_.south_member_sort_ = cur_rank;
                        break;
                    }
                case EBillBoardType.EBillBoardType_SouthFamily:
                    {
                        player.player_.south_family_sort_ = cur_rank;
                        break;
                    }
            }
        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// Passes the pvp type through to the GameClient.
    /// </summary>
    static void handleReportPvpMatchCmd(int local_client_id, byte pvp_type)
    {
        try
        {
            GameClient player = getGameClient(local_client_id);
            if (player == null)
                return;

            player.handleReportPvpMatch(pvp_type);
        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// Copies the matched opponent's data from native memory and forwards it with the target id and
    /// attack flag.
    /// </summary>
    static void handleSuccessMatchPvpCmd(int local_client_id, int target_id, IntPtr target_info, byte attack_flag)
    {
        try
        {
            GameClient player = getGameClient(local_client_id);
            if (player == null)
                return;

            // A zero pointer throws into this method's own catch, which logs it, so the GameClient
            // is not called for that match.
            if (IntPtr.Zero == target_info)
                throw new System.Exception("handleSuccessMatchPvpCmd");

            GameClient.Locate_PlayerInfo_Pack pack = (GameClient.Locate_PlayerInfo_Pack)Marshal.PtrToStructure(target_info, typeof(GameClient.Locate_PlayerInfo_Pack));
            player.handleSuccessMatchPvp(target_id, pack, attack_flag);
        }
        catch (System.Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

}
