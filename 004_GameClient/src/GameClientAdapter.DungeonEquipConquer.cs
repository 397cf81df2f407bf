/*
 * Receives callbacks from the native client layer for dungeon, equipment and ladder (conquer)
 * events and turns them into updates on the matching GameClient. bindDungeonFunc and bindEquipFunc
 * register the dungeon and equipment handlers through ClientImport setters, and those events can
 * only reach these handlers after registration. A callback handler looks up the GameClient by
 * local_client_id and drops the event if none is found. It then reads any native pointers into
 * managed structs with Marshal.PtrToStructure and writes the data into cached state such as card
 * equipment, dungeon reward lists or conquer_system_. Most handlers end by calling the GameClient
 * method of the same name. Each callback body sits in a try/catch that logs the exception at
 * EGameLogLevel_0, so exceptions stop here instead of reaching the native caller.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

partial class GameClientAdapter
{
    #region 地下城业务逻辑
    /// <summary>
    /// Registers the four dungeon callbacks with the native layer; until this runs, dungeon
    /// messages, lottery responses and reward results are not delivered to this class.
    /// </summary>
    public static void bindDungeonFunc()
    {
        // Each delegate is also stored in a static field, which keeps it reachable; a delegate
        // handed to native code and not referenced from managed code could be garbage-collected
        // while the native side still calls it.
        ClientImport.set_handleDungeonMsg(d_handleDungeonMsg = new ClientImport.ThandleDungeonMsg(handleDungeonMsgCmd));
        ClientImport.set_handleDungeonShowLotteryRsp(d_handleDungeonShowLotteryRsp = new ClientImport.ThandleDungeonShowLotteryRsp(handleDungeonShowLotteryRspCmd));
        ClientImport.set_handleDungeonLotteryRsp(d_handleDungeonLotteryRsp = new ClientImport.ThandleDungeonLotteryRsp(handleDungeonLotteryRspCmd));
        ClientImport.set_handleDungeonReward(d_handleDungeonReward = new ClientImport.ThandleDungeonReward(handleDungeonRewardCmd));
    }

    /// <summary>
    /// Helper used by the RuneUseShow case of handleDungeonMsgCmd; src and des are the user and
    /// target of the item, taken from p0 and p1 of the generic message.
    /// </summary>
    static void handleDungeonRuneUseShow(GameClient game_client,Int64 src, Int64 des, int itemId)
    {
        // For this one item id, the revive handler runs first on the target, and the generic show
        // handler below still runs afterwards; for any other id, only the show handler runs.
        if (itemId == 30161)       //战士复活道具
        {
            game_client.handleDungeonWarriorRevive(des);
        }
        
        game_client.handleDungeonRuneUseShow(src, des, itemId);
    }

    /// <summary>
    /// Single entry point for all dungeon messages; cmd selects the message kind, ret carries a
    /// result code, and p0 to p3 are a generic 64-bit payload whose meaning depends on the case, so
    /// each case narrows only the slots it needs.
    /// </summary>
    static void handleDungeonMsgCmd(int local_client_id, int cmd, int ret, Int64 p0, Int64 p1, Int64 p2, Int64 p3)
    {        
        try
        {            
            GameClient game_client = getGameClient(local_client_id);
            // An unknown local_client_id drops the message silently, before anything is logged.
            if (game_client == null)
            {
                return;
            }            
            // Every message for a known client is logged here, before the switch, including cmd
            // values that match no case.
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format(" handleDungeonMsg: cmd={0},ret={1}", cmd, ret));
            // There is no default branch, so a cmd value outside the listed enum members is logged
            // above and otherwise ignored.
            switch((EGC_DUNGEON_MSG)cmd)
            {                
                case EGC_DUNGEON_MSG.EGCDungeonMsg_MatchWaiting:
                    game_client.handleDungeonMatchWaiting(ret);
                    break;
                //单机：进入副本命令
                case EGC_DUNGEON_MSG.EGCDungeonMsg_DungeonInfo:
                    // The dungeon id is stored before handleDungeonInfo runs, so that handler and
                    // later calls can read the id of the dungeon just entered.
                    game_client.dungeon_id_ = (int)p0;
                    game_client.handleDungeonInfo(ret);
                    break;
                //单机：请求擂台启动游戏成功，通知客户端可以开始游戏
                case EGC_DUNGEON_MSG.EGCDungeonMsg_StartGame:
                    game_client.handleDungeonStartGame(ret);
                    break;
                //单机：刷新战士列表（列表信息由GameClient保存）
                case EGC_DUNGEON_MSG.EGCDungeonMsg_WarrirosSync:
                    game_client.handleDungeonWarriorsSync();
                    break;
                //请求战士使用道具的回应
                case EGC_DUNGEON_MSG.EGCDungeonMsg_RuneUseRsp:
                    // p0 is passed on as the full Int64, unlike most other cases, which narrow
                    // their payload to int.
                    game_client.handleDungeonRuneUseRsp(ret, p0);
                    break;
                //战士使用道具的通知（广播）
                case EGC_DUNGEON_MSG.EGCDungeonMsg_RuneUseShow:
                    // p2 is narrowed to the item id; in the default unchecked context a cast to
                    // int keeps only the low 32 bits, so p2 = 0x1_0000_0005 would arrive as 5.
                    handleDungeonRuneUseShow(game_client, p0, p1, (int)p2);
                    break;
                //请求取消执行中的匹配
                case EGC_DUNGEON_MSG.EGCDungeonMsg_CancelMatchRsp:
                    game_client.handleDungeonCancelMatchRsp(ret, (int)p0);
                    break;
                //匹配失败通知：原因、label、耗费价格
                case EGC_DUNGEON_MSG.EGCDungeonMsg_CancelMatchReason:
                    // p1 stays 64-bit here, which holds the cost value listed in the comment
                    // above, while p0 is narrowed to int.
                    game_client.handleDungeonCancelMatchReason(ret, (int)p0, p1);
                    break;
                //请求开始打怪的回应
                case EGC_DUNGEON_MSG.EGCDungeonMsg_LockMonsterRsp:
                    // Three payload slots are narrowed to int for the lock response; p3 is not
                    // read by any case.
                    game_client.handleDungeonLockMonsterRsp(ret, (int)p0, (int)p1, (int)p2);
                    break;
                //请求击杀怪物的回应
                case EGC_DUNGEON_MSG.EGCDungeonMsg_FightMonsterRsp:
                    game_client.handleDungeonFightMonsterRsp(ret, (int)p0, (int)p1);
                    break;
                //请求击杀Boss的回应
                case EGC_DUNGEON_MSG.EGCDungeonMsg_FightBossRsp:
                    game_client.handleDungeonFightBossRsp(ret);
                    break;                
                //怪物列表同步
                case EGC_DUNGEON_MSG.EGCDungeonMsg_MonstersSync:
                    game_client.handleDungeonMonstersSync();
                    break;
                //击杀怪物的结果（广播）
                case EGC_DUNGEON_MSG.EGCDungeonMsg_FightMonsterResult:
                    // The broadcast result passes p1 unchanged as Int64 between two narrowed
                    // values; the boss result below uses the same layout.
                    game_client.handleDungeonFightMonsterResult((int)p0, p1, (int)p2);
                    break;
                //击杀Boss的结果（广播）
                case EGC_DUNGEON_MSG.EGCDungeonMsg_FightBossResult:
                    game_client.handleDungeonFightBossResult((int)p0, p1, (int)p2);
                    break;
                //战场查询的数据返回
                case EGC_DUNGEON_MSG.EGCDungeonMsg_QueryRsp:
                    game_client.handleDungeonQueryRsp(ret);
                    break;
                //抽奖劵数量变化
                case EGC_DUNGEON_MSG.EGCDungeonMsg_LotteryCoinChange:
                    // The coin count is written to the player before the handler is called, so
                    // handleDungeonLotteryCoinChange sees the new value both in its argument and
                    // in player_.
                    game_client.player_.dungeon_lottery_coin = p0;
                    game_client.handleDungeonLotteryCoinChange(p0);
                    break;
            }
        }
        catch(Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }    

    //抽奖奖励展示
    static void handleDungeonShowLotteryRspCmd(int local_client_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] IntPtr[]ptr_award)
    {
        // Receives the lottery rewards to display; ptr_award is marshalled as a fixed array of 20
        // native pointers, and count says how many of them are valid.
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format(" handleDungeonShowLotteryRsp: count={0}", count));
            // A fresh list is built for each response, so rewards from an earlier display are not
            // carried over.
            List<GameClient.PlayerReward> list_award=new List<GameClient.PlayerReward>();
            // No bound check is made against the fixed size: a count above 20 throws
            // IndexOutOfRangeException on the 21st entry, which the catch logs, and
            // handleDungeonShowLotteryRsp is then not called; a count of 0 passes an empty list.
            for(int i=0;i<count;i++)
            {                
                // Each pointer is read into a managed PlayerReward, so the list does not depend on
                // the native memory after this call returns; unlike the equipment and conquer
                // loops, null entries are not skipped here.
                GameClient.PlayerReward tmp_award = (GameClient.PlayerReward)Marshal.PtrToStructure(ptr_award[i], typeof(GameClient.PlayerReward));
                list_award.Add(tmp_award);
            }
            game_client.handleDungeonShowLotteryRsp(count, list_award);
        }
        catch(Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }

    //抽奖请求的回应
    static void handleDungeonLotteryRspCmd(int local_client_id, int index, IntPtr award)
    {
        // Response to a single lottery draw; index identifies which draw was made, and award
        // points to one native PlayerReward.
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleDungeonLotteryRsp");            
            // Despite its name, list_award holds a single reward, read once from the award pointer
            // and forwarded with the index.
            GameClient.PlayerReward list_award = (GameClient.PlayerReward)Marshal.PtrToStructure(award, typeof(GameClient.PlayerReward));
            game_client.handleDungeonLotteryRsp(index, list_award);
        }
        catch(Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }

    //本次战场奖励信息返回
    static void handleDungeonRewardCmd(int local_client_id, IntPtr stats, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] IntPtr[] reward_arr,int count_kill,[MarshalAs(UnmanagedType.LPArray,SizeConst = 20)] IntPtr[] reward_kill_arr)
    {
        // Delivers the end-of-dungeon result: two pointer arrays of up to 20 rewards each (count
        // for win rewards, count_kill for kill rewards) plus a pointer to the stats struct.
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "handleDungeonReward");
            // The win reward list is replaced, not appended to, so only the latest dungeon's
            // rewards remain; if a later step throws, the lists stay partly filled and
            // handleDungeonReward is not called.
            game_client.dungeon_win_rewards_ = new List<GameClient.PlayerReward>();
            // A count above 20 throws on reward_arr[20] and ends the handler through the catch,
            // before the kill rewards or stats are read.
            for (int i = 0; i < count; i++)
            {
                GameClient.PlayerReward tmp_award = (GameClient.PlayerReward)Marshal.PtrToStructure(reward_arr[i], typeof(GameClient.PlayerReward));
                game_client.dungeon_win_rewards_.Add(tmp_award);
            }

            // Kill rewards get their own fresh list, filled the same way as the win rewards but
            // bounded by count_kill.
            game_client.dungeon_kill_rewards_ = new List<GameClient.PlayerReward>();
            for(int i=0;i<count_kill;i++)
            {
                GameClient.PlayerReward tmp_award = (GameClient.PlayerReward)Marshal.PtrToStructure(reward_kill_arr[i],typeof(GameClient.PlayerReward));
                game_client.dungeon_kill_rewards_.Add(tmp_award);
            }
            
            // Stats are read only after both reward lists are stored on game_client, so
            // handleDungeonReward can read dungeon_win_rewards_ and dungeon_kill_rewards_ as soon
            // as it is given the stats.
            GameClient.Dungeon_Stats p_stats = (GameClient.Dungeon_Stats)Marshal.PtrToStructure(
       stats, typeof(GameClient.Dungeon_Stats));
            game_client.handleDungeonReward(p_stats);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }
    #endregion

    #region 装备相关
    /// <summary>
    /// Registers the eight equipment callbacks; as in bindDungeonFunc, each delegate is kept in a
    /// static field so it stays reachable while native code holds it.
    /// </summary>
    public static void bindEquipFunc()
    {
        ClientImport.set_handleEquipStrengthen(d_handleEquipStrengthen = new ClientImport.ThandleEquipStrengthen(handleEquipStrengthen));
        ClientImport.set_handleEquipStrengthenBreak(d_handleEquipStrengthenBreak = new ClientImport.ThandleEquipStrengthenBreak(handleEquipStrengthenBreak));
        ClientImport.set_handleEquipFeedExp(d_handleEquipFeedExp = new ClientImport.ThandleEquipFeedExp(handleEquipFeedExp));
        ClientImport.set_handleEquipAwaken(d_handleEquipAwaken = new ClientImport.ThandleEquipAwaken(handleEquipAwaken));
        ClientImport.set_handleEquipDropStar(d_handleEquipDropStar = new ClientImport.ThandleEquipDropStar(handleEquipDropStar));
        ClientImport.set_handleEquipStrengthenAll(d_handleEquipStrengthenAll = new ClientImport.ThandleEquipStrengthenAll(handleEquipStrengthenAll));
        ClientImport.set_handleEquipStrengthenBreakAll(d_handleEquipStrengthenBreakAll = new ClientImport.ThandleEquipStrengthenBreakAll(handleEquipStrengthenBreakAll));
        ClientImport.set_handleEquipInfo(d_handleEquipInfo = new ClientImport.ThandleEquipInfo(handleEquipInfo));
    }

    /// <summary>
    /// Result of strengthening one equipment slot on one card; on success it refreshes the cached
    /// equipment from the native SEquip and then forwards ret, card_id, equip_slot and effect_time
    /// to the GameClient.
    /// </summary>
    static void handleEquipStrengthen(int local_client_id, int ret, int card_id, byte equip_slot, int effect_time, IntPtr equip)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            // A ret of 0 is treated as success; any other value skips the cache update, and the
            // code is still logged and forwarded so the GameClient can react to the failure.
            if (ret == 0)
            {
                // A success without equipment data is logged and the method returns, so the
                // GameClient handler is not called in this case.
                if (equip == IntPtr.Zero)
                {
                    outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleEquipStrengthen [card_id = {0}, equip_slot={1}] ret = OK but equip == IntPtr.Zero", card_id, equip_slot));
                    return;
                }
                GameClient.SEquip update_equip = (GameClient.SEquip)Marshal.PtrToStructure(equip, typeof(GameClient.SEquip));
                // An unknown card_id also returns without logging or notifying the GameClient,
                // leaving the cached equipment unchanged.
                GameCard card = game_client.card_bag_.getGameCard(card_id);
                if (card == null)
                {
                    return;
                }
                // A slot outside the card's equipment list skips the update but still reaches the
                // log and the GameClient call below; for example, with 6 equips, slot 6 is skipped
                // while slots 0 to 5 are updated.
                if (equip_slot >= 0 && equip_slot < card.equips_.Count)
                {
                    // Fields are copied into the existing equipment object instead of replacing
                    // it, so code holding a reference to card.equips_[equip_slot] sees the new id,
                    // level, star, full flags and exp.
                    card.equips_[equip_slot].id_ = update_equip.id_;
                    card.equips_[equip_slot].level_ = update_equip.level_;
                    card.equips_[equip_slot].star_ = update_equip.star_;
                    card.equips_[equip_slot].level_full_ = update_equip.level_full_;
                    card.equips_[equip_slot].star_full_ = update_equip.star_full_;
                    card.equips_[equip_slot].exp_ = update_equip.exp_;
                    // Attributes are the only field rebuilt, through getAttrs on the native
                    // struct, rather than copied directly.
                    card.equips_[equip_slot].attrs_ = update_equip.getAttrs();
                }
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleEquipStrengthen: ret = {0} [card_id = {1}, equip_slot={2}] effect_time={3}", ret, card_id, equip_slot, effect_time));
            // Called for both success and failure, after the cached equipment has been refreshed
            // on success.
            game_client.handleEquipStrengthen(ret, card_id, equip_slot, effect_time);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }

    /// <summary>
    /// Same flow as handleEquipStrengthen for a strengthen-break result; the only difference is
    /// that no effect_time is received or forwarded.
    /// </summary>
    static void handleEquipStrengthenBreak(int local_client_id, int ret, int card_id, byte equip_slot, IntPtr equip)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            if (ret == 0)
            {
                if (equip == IntPtr.Zero)
                {
                    outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleEquipStrengthenBreak [card_id = {0}, equip_slot={1}] ret = OK but equip == IntPtr.Zero", card_id, equip_slot));
                    return;
                }
                // The same seven-field copy into the cached slot follows; the same early returns
                // apply when the pointer is null on success or the card is unknown.
                GameClient.SEquip update_equip = (GameClient.SEquip)Marshal.PtrToStructure(equip, typeof(GameClient.SEquip));
                GameCard card = game_client.card_bag_.getGameCard(card_id);
                if (card == null)
                {
                    return;
                }
                if (equip_slot >= 0 && equip_slot < card.equips_.Count)
                {
                    card.equips_[equip_slot].id_ = update_equip.id_;
                    card.equips_[equip_slot].level_ = update_equip.level_;
                    card.equips_[equip_slot].star_ = update_equip.star_;
                    card.equips_[equip_slot].level_full_ = update_equip.level_full_;
                    card.equips_[equip_slot].star_full_ = update_equip.star_full_;
                    card.equips_[equip_slot].exp_ = update_equip.exp_;
                    card.equips_[equip_slot].attrs_ = update_equip.getAttrs();
                }
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleEquipStrengthenBreak: ret = {0} [card_id = {1}, equip_slot={2}]", ret, card_id, equip_slot));
            game_client.handleEquipStrengthenBreak(ret, card_id, equip_slot);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }

    /// <summary>
    /// Same flow as handleEquipStrengthenBreak, applied to an experience-feed result; ret 0
    /// refreshes the slot from the returned SEquip before the GameClient is notified.
    /// </summary>
    static void handleEquipFeedExp(int local_client_id, int ret, int card_id, byte equip_slot, IntPtr equip)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            // On success the returned SEquip carries the post-feed state, including exp_, which is
            // copied into the slot below.
            if (ret == 0)
            {
                if (equip == IntPtr.Zero)
                {
                    outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleEquipFeedExp [card_id = {0}, equip_slot={1}] ret = OK but equip == IntPtr.Zero", card_id, equip_slot));
                    return;
                }
                GameClient.SEquip update_equip = (GameClient.SEquip)Marshal.PtrToStructure(equip, typeof(GameClient.SEquip));
                GameCard card = game_client.card_bag_.getGameCard(card_id);
                if (card == null)
                {
                    return;
                }
                if (equip_slot >= 0 && equip_slot < card.equips_.Count)
                {
                    card.equips_[equip_slot].id_ = update_equip.id_;
                    card.equips_[equip_slot].level_ = update_equip.level_;
                    card.equips_[equip_slot].star_ = update_equip.star_;
                    card.equips_[equip_slot].level_full_ = update_equip.level_full_;
                    card.equips_[equip_slot].star_full_ = update_equip.star_full_;
                    card.equips_[equip_slot].exp_ = update_equip.exp_;
                    card.equips_[equip_slot].attrs_ = update_equip.getAttrs();
                }
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleEquipFeedExp: ret = {0} [card_id = {1}, equip_slot={2}]", ret, card_id, equip_slot));
            game_client.handleEquipFeedExp(ret, card_id, equip_slot);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }

    /// <summary>
    /// Same flow as handleEquipStrengthenBreak for an awakening result: refresh the slot on
    /// success, then log and notify with ret, card_id and equip_slot.
    /// </summary>
    static void handleEquipAwaken(int local_client_id, int ret, int card_id, byte equip_slot, IntPtr equip)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            if (ret == 0)
            {
                if (equip == IntPtr.Zero)
                {
                    outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleEquipAwaken [card_id = {0}, equip_slot={1}] ret = OK but equip == IntPtr.Zero", card_id, equip_slot));
                    return;
                }
                GameClient.SEquip update_equip = (GameClient.SEquip)Marshal.PtrToStructure(equip, typeof(GameClient.SEquip));
                GameCard card = game_client.card_bag_.getGameCard(card_id);
                if (card == null)
                {
                    return;
                }
                if (equip_slot >= 0 && equip_slot < card.equips_.Count)
                {
                    card.equips_[equip_slot].id_ = update_equip.id_;
                    card.equips_[equip_slot].level_ = update_equip.level_;
                    card.equips_[equip_slot].star_ = update_equip.star_;
                    card.equips_[equip_slot].level_full_ = update_equip.level_full_;
                    card.equips_[equip_slot].star_full_ = update_equip.star_full_;
                    card.equips_[equip_slot].exp_ = update_equip.exp_;
                    card.equips_[equip_slot].attrs_ = update_equip.getAttrs();
                }
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleEquipAwaken: ret = {0} [card_id = {1}, equip_slot={2}]", ret, card_id, equip_slot));
            game_client.handleEquipAwaken(ret, card_id, equip_slot);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }

    /// <summary>
    /// Same flow as handleEquipStrengthenBreak for a star-drop result; the star_ and star_full_
    /// values from native code overwrite the cached ones on success.
    /// </summary>
    static void handleEquipDropStar(int local_client_id, int ret, int card_id, byte equip_slot, IntPtr equip)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            if (ret == 0)
            {
                if (equip == IntPtr.Zero)
                {
                    outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleEquipDropStar [card_id = {0}, equip_slot={1}] ret = OK but equip == IntPtr.Zero", card_id, equip_slot));
                    return;
                }
                GameClient.SEquip update_equip = (GameClient.SEquip)Marshal.PtrToStructure(equip, typeof(GameClient.SEquip));
                GameCard card = game_client.card_bag_.getGameCard(card_id);
                if (card == null)
                {
                    return;
                }
                if (equip_slot >= 0 && equip_slot < card.equips_.Count)
                {
                    card.equips_[equip_slot].id_ = update_equip.id_;
                    card.equips_[equip_slot].level_ = update_equip.level_;
                    card.equips_[equip_slot].star_ = update_equip.star_;
                    card.equips_[equip_slot].level_full_ = update_equip.level_full_;
                    card.equips_[equip_slot].star_full_ = update_equip.star_full_;
                    card.equips_[equip_slot].exp_ = update_equip.exp_;
                    card.equips_[equip_slot].attrs_ = update_equip.getAttrs();
                }
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleEquipDropStar: ret = {0} [card_id = {1}, equip_slot={2}]", ret, card_id, equip_slot));
            game_client.handleEquipDropStar(ret, card_id, equip_slot);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }

    /// <summary>
    /// Batch strengthen result for one card: parallel fixed arrays of 6 slot numbers and 6 SEquip
    /// pointers, of which the first strengthened_count entries are used.
    /// </summary>
    static void handleEquipStrengthenAll(int local_client_id, int ret, int card_id, int strengthened_count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 6)] byte[] equips_strengthened_slot, [MarshalAs(UnmanagedType.LPArray, SizeConst = 6)] IntPtr[] equips_strengthened)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            // Collects only the slots actually written to the cache; it is passed to the
            // GameClient even when empty, for example when ret is non-zero.
            List<byte> equip_slots = new List<byte>();
            if (ret == 0)
            {
                // An unknown card returns before logging or notifying, as in the single-slot
                // handlers.
                GameCard card = game_client.card_bag_.getGameCard(card_id);
                if (card == null)
                {
                    return;
                }
                // Entry i of the slot array belongs to entry i of the pointer array; a
                // strengthened_count above 6 throws when index 6 is reached, and the catch skips
                // the notification.
                for (int i = 0; i < strengthened_count; i++)
                {
                    // A null pointer entry is skipped, so its slot is neither updated nor
                    // reported.
                    if (equips_strengthened[i] == IntPtr.Zero)
                    {
                        continue;
                    }
                    GameClient.SEquip update_equip = (GameClient.SEquip)Marshal.PtrToStructure(equips_strengthened[i], typeof(GameClient.SEquip));
                    // Example: with count 3, pointers [p, null, q], slots [0, 2, 9] and 6 equips,
                    // slot 0 is updated, entry 1 is skipped for its null pointer, and slot 9 is
                    // out of range, so equip_slots ends as {0}.
                    byte equip_slot = equips_strengthened_slot[i];
                    if (equip_slot >= 0 && equip_slot < card.equips_.Count)
                    {
                        card.equips_[equip_slot].id_ = update_equip.id_;
                        card.equips_[equip_slot].level_ = update_equip.level_;
                        card.equips_[equip_slot].star_ = update_equip.star_;
                        card.equips_[equip_slot].level_full_ = update_equip.level_full_;
                        card.equips_[equip_slot].star_full_ = update_equip.star_full_;
                        card.equips_[equip_slot].exp_ = update_equip.exp_;
                        card.equips_[equip_slot].attrs_ = update_equip.getAttrs();
                        // A slot is recorded only after its fields are copied, so the list tells
                        // the GameClient exactly which cached entries changed.
                        equip_slots.Add(equip_slot);
                    }
                }
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleEquipStrengthenAll: ret = {0} [card_id = {1}, strengthened_count = {2}, equips_strengthened_slot={3}]", ret, card_id, strengthened_count, equips_strengthened_slot));
            // The GameClient receives the filtered slot list, not the raw arrays or
            // strengthened_count.
            game_client.handleEquipStrengthenAll(ret, card_id, equip_slots);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }

    /// <summary>
    /// Batch strengthen-break result, handled exactly like handleEquipStrengthenAll: parallel
    /// arrays of up to 6 slots and SEquip pointers, null pointers and out-of-range slots skipped,
    /// updated slots collected.
    /// </summary>
    static void handleEquipStrengthenBreakAll(int local_client_id, int ret, int card_id, int strengthened_count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 6)] byte[] equips_strengthened_slot, [MarshalAs(UnmanagedType.LPArray, SizeConst = 6)] IntPtr[] equips_strengthened)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            // Stays empty when ret is non-zero, so the failure is forwarded with no slots.
            List<byte> equip_slots = new List<byte>();
            if (ret == 0)
            {
                GameCard card = game_client.card_bag_.getGameCard(card_id);
                if (card == null)
                {
                    return;
                }
                for (int i = 0; i < strengthened_count; i++)
                {
                    if (equips_strengthened[i] == IntPtr.Zero)
                    {
                        continue;
                    }
                    GameClient.SEquip update_equip = (GameClient.SEquip)Marshal.PtrToStructure(equips_strengthened[i], typeof(GameClient.SEquip));
                    byte equip_slot = equips_strengthened_slot[i];
                    if (equip_slot >= 0 && equip_slot < card.equips_.Count)
                    {
                        card.equips_[equip_slot].id_ = update_equip.id_;
                        card.equips_[equip_slot].level_ = update_equip.level_;
                        card.equips_[equip_slot].star_ = update_equip.star_;
                        card.equips_[equip_slot].level_full_ = update_equip.level_full_;
                        card.equips_[equip_slot].star_full_ = update_equip.star_full_;
                        card.equips_[equip_slot].exp_ = update_equip.exp_;
                        card.equips_[equip_slot].attrs_ = update_equip.getAttrs();
                        equip_slots.Add(equip_slot);
                    }
                }
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleEquipStrengthenBreakAll: ret = {0} [card_id = {1}, strengthened_count = {2}, equips_strengthened_slot={3}]", ret, card_id, strengthened_count, equips_strengthened_slot));
            game_client.handleEquipStrengthenBreakAll(ret, card_id, equip_slots);
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }

    /// <summary>
    /// Equipment info sync for one slot; it applies the same success checks and seven-field copy as
    /// the other single-slot handlers, but after logging it does not forward anything to the
    /// GameClient.
    /// </summary>
    static void handleEquipInfo(int local_client_id, int ret, int card_id, byte equip_slot, IntPtr equip)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            // Only ret 0 refreshes the slot; other codes are just logged below.
            if (ret == 0)
            {
                if (equip == IntPtr.Zero)
                {
                    outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleEquipInfo [card_id = {0}, equip_slot={1}] ret = OK but equip == IntPtr.Zero", card_id, equip_slot));
                    return;
                }
                GameClient.SEquip update_equip = (GameClient.SEquip)Marshal.PtrToStructure(equip, typeof(GameClient.SEquip));
                GameCard card = game_client.card_bag_.getGameCard(card_id);
                if (card == null)
                {
                    return;
                }
                if (equip_slot >= 0 && equip_slot < card.equips_.Count)
                {
                    card.equips_[equip_slot].id_ = update_equip.id_;
                    card.equips_[equip_slot].level_ = update_equip.level_;
                    card.equips_[equip_slot].star_ = update_equip.star_;
                    card.equips_[equip_slot].level_full_ = update_equip.level_full_;
                    card.equips_[equip_slot].star_full_ = update_equip.star_full_;
                    card.equips_[equip_slot].exp_ = update_equip.exp_;
                    card.equips_[equip_slot].attrs_ = update_equip.getAttrs();
                }
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleEquipInfo: ret = {0} [card_id = {1}, equip_slot={2}]", ret, card_id, equip_slot));
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }
    #endregion

    #region 天梯赛(征服)
    /// <summary>
    /// Result of placing a bet; the bet index is recorded in conquer_system_ only when bet_ret is
    /// 0, and the GameClient is notified in every case.
    /// </summary>
    static void handleConquerBetIn(int local_client_id, int bet_index, int bet_type, int bet_ret)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            // Non-zero bet_ret leaves the conquer state untouched, so a failed bet is not marked
            // as placed.
            if (bet_ret == 0)
            {
                game_client.conquer_system_.setBetIn(bet_index);
            }
            // The GameClient is called before the log line, so if its handler throws, this result
            // is logged only through the catch.
            game_client.handleConquerBetIn(bet_index,bet_type,bet_ret);
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleConquerBetIn: bet_index={0} bet_type={1} bet_ret={2}", bet_index,bet_type,bet_ret));
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }

    /// <summary>
    /// Ladder ranking response: m_rank points to the player's own rank entry, and rank_infos is a
    /// fixed array of 50 pointers of which count are used.
    /// </summary>
    static void handleConquerRankList(int local_client_id, int err_code, int count, IntPtr m_rank, [MarshalAs(UnmanagedType.LPArray, SizeConst = 50)] IntPtr[] rank_infos)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            // On a non-zero err_code the previous self rank and rank list are kept and only the
            // error is forwarded.
            if (err_code == 0)
            {
                SconquerRankList tmp_self = new SconquerRankList();
                // The player's own entry is read and stored before the list is cleared and
                // refilled.
                tmp_self = (SconquerRankList)Marshal.PtrToStructure(m_rank,typeof(SconquerRankList));
                game_client.conquer_system_.updateRankInfos(tmp_self);                
                // Clearing before the loop means the cached list holds only this response's
                // entries, not a merge with earlier ones.
                game_client.conquer_system_.ClearRankInfos();

                // A count above 50 throws on the 51st entry, leaving the list partly filled and
                // skipping handleConquerRankList; null pointers are skipped.
                for (int i = 0; i < count; i++) 
                {
                    if (rank_infos[i] == IntPtr.Zero)
                    {
                        continue;
                    }
                    SconquerRankList tmp_rank = (SconquerRankList)Marshal.PtrToStructure(rank_infos[i], typeof(SconquerRankList));
                    game_client.conquer_system_.AddRankInfos(tmp_rank);
                }
            }
            game_client.handleConquerRankList(err_code);
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleConquerRankList: err_code={0}",err_code));
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }

    /// <summary>
    /// Pass-through for the result of sharing a video: no state is read or stored, only err_code is
    /// forwarded and logged.
    /// </summary>
    static void handleConquerShareVideo(int local_client_id, int err_code)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            game_client.handleConquerShareVideo(err_code);
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleConquerShareVideo: err_code={0}", err_code));
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }

    /// <summary>
    /// Shop listing response with up to 30 entries; unlike the rank list, the cached shop is
    /// cleared and refilled whatever err_code says.
    /// </summary>
    static void handleConquerShopInfo(int local_client_id, int err_code, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 30)] IntPtr[] shop_infos)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            // Cleared first so each response replaces the previous shop contents; with count 0 the
            // shop ends up empty.
            game_client.conquer_system_.clearShopInfo();
            List<SConquerShopInfo> info_list = new List<SConquerShopInfo>();
            for (int i = 0; i < count; i++)
            {
                // Null entries are skipped, so info_list can be shorter than count.
                if(shop_infos[i]==IntPtr.Zero)
                {
                    continue;
                }
                SConquerShopInfo tmp_info = (SConquerShopInfo)Marshal.PtrToStructure(shop_infos[i],typeof(SConquerShopInfo));                
                ConquerShopInfo tmp_game_info = new ConquerShopInfo();
                // Each native entry is converted into a ConquerShopInfo for conquer_system_, while
                // the raw struct is kept separately for the GameClient callback.
                tmp_game_info.CopyFrom(tmp_info);
                
                game_client.conquer_system_.setShopInfo(tmp_game_info);
                info_list.Add(tmp_info);
            }
            // The GameClient receives the raw SConquerShopInfo list together with err_code, after
            // conquer_system_ has already been refilled.
            game_client.handleConquerShopInfo(err_code,info_list);
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleConquerShopInfo: err_code={0}", err_code));
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }

    /// <summary>
    /// Pass-through for a purchase result: err_code and the purchased item_sid are forwarded, and
    /// no shop state is changed here.
    /// </summary>
    static void handleConquerShopBuy(int local_client_id, int err_code, int item_sid)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            game_client.handleConquerShopBuy(err_code,item_sid);
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleConquerShopBuy: err_code={0}",err_code));
        }
        catch (Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }

    /// <summary>
    /// Sync of peak ladder data; pinfo is read only when ret is 0, and the GameClient is told the
    /// result either way.
    /// </summary>
    static void handleConquerSyncPeakInfo(int local_client_id,int ret,IntPtr pinfo)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
            {
                return;
            }
            // On failure the stored peak info keeps its previous value, since pinfo is not
            // touched.
            if (ret == 0)
            {
                SConquerPeakInfo peak_info = (SConquerPeakInfo)Marshal.PtrToStructure(pinfo, typeof(SConquerPeakInfo)) ;
                game_client.conquer_system_.setPeakInfo(peak_info);
            }
            // Called after setPeakInfo, so on success the handler can read the new peak data from
            // conquer_system_.
            game_client.handleConquerSyncPeakInfo(ret);

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleConquerSyncPeakInfo: ret={0}",ret));
        }
        catch(Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, ex.ToString());
        }
    }
    #endregion
}
