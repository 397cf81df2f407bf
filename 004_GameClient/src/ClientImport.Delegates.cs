/*
 * Declares the callback signatures of the partial class ClientImport as nested delegate types,
 * grouped by game feature, and shaped for marshaling between managed and unmanaged code through
 * MarshalAs attributes and raw IntPtr parameters. Every delegate returns void except GetTimeAgent
 * and ReadFileAgent. Every delegate except GameOutputLog, THandleException, GetTimeAgent and
 * ReadFileAgent takes an int client id first; the five expedition delegates name it
 * local_client_id. None carries UnmanagedFunctionPointer, so the runtime's default platform
 * calling convention applies when one is marshaled. Any instance handed to unmanaged code must
 * stay referenced on the managed side while it may still be called, because the garbage collector
 * does not track the unmanaged copy.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

public partial class ClientImport
{
    #region delegate part

    //------------------------------------------------------------------------------------------
    public delegate void TadjustTime( int client_id,double server_time );
    /// <summary>
    /// Like THandleException below, this takes no client id, so one instance can serve every
    /// client. The string has no MarshalAs attribute and gets the runtime's default string
    /// marshaling, unlike the strings marked LPStr further down.
    /// </summary>
    public delegate void GameOutputLog(string log_str, int log_type);
    public delegate void THandleException( string what ) ;
    /// <summary>
    /// The payload arrives as a bare pointer plus a length. The handler must copy data_len bytes
    /// out itself, for example with Marshal.Copy, because an IntPtr carries neither a size nor an
    /// owner. When data_len is zero there is nothing to read.
    /// </summary>
    public delegate void SendGameMessage( int client_id,IntPtr data,int data_len );
    /// <summary>
    /// This is one of only two delegates with a return value. It hands back a double, the same type
    /// that TadjustTime receives as server_time.
    /// </summary>
    public delegate double GetTimeAgent();
    /// <summary>
    /// The caller supplies the destination pointer and data_size. Whatever implements this must not
    /// write more than data_size bytes into pdata, and its int result is the only value returned.
    /// </summary>
    public delegate int ReadFileAgent(string file_name, IntPtr pdata, int data_size);
    /// <summary>
    /// Both strings are marked LPStr. They are read as null-terminated single-byte strings and
    /// turned into new managed strings at call time. Content after the first zero byte of
    /// file_content therefore never reaches the handler.
    /// </summary>
    public delegate void TReceieveConfigFileFormServer(int client_id,[MarshalAs(UnmanagedType.LPStr)] string file_name,
        int file_version,[MarshalAs(UnmanagedType.LPStr)] string file_content );
    /// <summary>
    /// Same shape as SendGameMessage: a raw message pointer with its byte length. msg_len is the
    /// only bound a handler has when copying msg_data_ptr.
    /// </summary>
    public delegate void TReceieveMessageFormServer(int client_id,IntPtr msg_data_ptr,int msg_len );

    /// <summary>
    /// ThandleDelItem and ThandleChangeItem carry no item_sid. A handler that needs the sid on
    /// delete or change must look it up from data it stored earlier, keyed by item_id.
    /// </summary>
    public delegate void ThandleAddItem( int client_id,int item_id,int item_sid,int count );
    public delegate void ThandleDelItem( int client_id,int item_id );
    public delegate void ThandleChangeItem( int client_id,int item_id,int count );
    public delegate void ThandleBuyItem(int client_id, int item_sid, int code);
    /// <summary>
    /// The struct-typed parameters in this file, such as uu here, are passed without ref. Under
    /// default marshaling, changes a handler makes to them are not copied back to the caller.
    /// </summary>
    public delegate void ThandleAddRoundUnit( int client_id,int unit_id,GameClient.SGameUnit uu );
    /// <summary>
    /// Flags in this file are passed as byte, not bool, so they cross as one byte and a handler
    /// tests them against zero. ThandleFamilyBlesssPlayerInfo is the one place that uses bool.
    /// </summary>
    public delegate void ThandleDelUnit(int client_id, int unit_id, byte force_remove);
    /// <summary>
    /// The state arrives twice, as the raw pointer pstate and as the marshaled copy state_data.
    /// Only the pointer refers back to the caller's memory.
    /// </summary>
    public delegate void ThandleAddState(int client_id, int src_id, int target_id, IntPtr pstate, GameClient.SSkillStateData state_data);
    public delegate void ThandleCastOK(int client_id, int unit_id, GameClient.SSkillData skill_data);
    public delegate void ThandleCoolDown(int client_id, int unit_id, GameClient.SSkillData skill_data, int left_round);
    public delegate void ThandleConnectOK( int client_id, int client_net_id );
    public delegate void ThandleClientClose( int client_id, byte disconn_error );
    /// <summary>
    /// player_name is explicitly LPStr here and in ThandleEnterField. scene_name in
    /// ThandleEnterScene has no attribute and uses the default string marshaling.
    /// </summary>
    public delegate void ThandleCreatePlayer( int client_id, [MarshalAs(UnmanagedType.LPStr)] string player_name, byte result );
    public delegate void ThandleEnterScene( int client_id, GameClient.SGamePlayer player, string scene_name );
    public delegate void ThandleCreateScene(int client_id, int scene_id, GameClient.SSceneData scene_data);
    public delegate void ThandleCreateField( int client_id,GameClient.SFightFieldData field_data,int corp_id,int player_id_0,int player_id_1 );
    public delegate void ThandleEnterField( int client_id,int player_id,byte field_type,[MarshalAs(UnmanagedType.LPStr)] string player_name );
    public delegate void ThandleEnterShop( int client_id,int is_refresh );
    /// <summary>
    /// With SizeConst 30, objs always arrives as a 30-element array, whatever obj_count says. For
    /// example, with obj_count 2 the array still has length 30, so a loop must be bounded by
    /// obj_count and not by objs.Length.
    /// </summary>
    public delegate void ThandleCommonMessage( int client_id, int msg, int obj_count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 30)] IntPtr[] objs);

    public delegate void ThandleDialog(int client_id, GameClient.SDialogData dialog, int unit_id, int context_id, byte type);
	public delegate void ThandleAchievement( int client_id,int quest_sid,byte achievement_id,int achievement_val,int quest_state );
    public delegate void ThandleBranch(int client_id, int quest_sid, byte achievement_id, int achievement_val, int quest_state);
	public delegate void ThandleAddQuest( int client_id,IntPtr ptr_quest );

    /// <summary>
    /// There are eleven parameters, seven of them byte. Each of corps_id, slot_id, force,
    /// attribute, star, rank and add_type can only carry 0 to 255.
    /// </summary>
    public delegate void ThandleAddUnit(int client_id, int unit_id, GameClient.SCardData card_data, byte corps_id, byte slot_id, byte force, byte attribute, byte star, byte rank, int parent_unit_id, byte add_type);

    /// <summary>
    /// tlist is copied into a new 100-byte managed array, and tcnt is the only count given with it.
    /// fname has no MarshalAs attribute, unlike most named strings in this file.
    /// </summary>
    public delegate void ThandleCommerceConfigHotUpdate(int client_id, string fname, [MarshalAs(UnmanagedType.LPArray, SizeConst = 100)] byte[] tlist, int tcnt);
    public delegate void ThandleChangeGeneralState( int client_id,int field_id,int state );
    public delegate void ThandleEquipTeamSkill( int client_id,GameClient.SSkillData skill_data );
    public delegate void ThandleCastTeamSkill( int client_id,int corp_id,GameClient.SSkillData skill_data,int duration_round );
    public delegate void ThandleAddCard( int client_id,IntPtr card_ptr );
    public delegate void ThandleDelCard( int client_id,int card_id );
    public delegate void ThandleEquipCard( int client_id,byte army_formation_id,int card_id,byte slot_id );
	public delegate void ThandleCardAcitveOk( int client_id, int card );
	/// <summary>
	/// Per-card exp travels as a 32-bit float here, while ThandleCardExpPool carries the pool as a
	/// 64-bit double. The two values are not interchangeable without a conversion.
	/// </summary>
	public delegate void ThandleCardExpChange( int client_id, int card, float exp );
    public delegate void ThandleCardExpPool(int client_id, double card_exp_pool);
	public delegate void ThandleCardLevelUp( int client_id, int card, byte level );
	public delegate void ThandleCardStar( int client_id, int card, byte star_level );
    public delegate void ThandleCardOfficialRankUp(int client_id, int card, int old_rank, int new_rank);
    public delegate void ThandleClearPvpDead(int client_id);
    public delegate void ThandleFailedMatch(int client_id);
    public delegate void ThandleFieldProgress( int client_id,int normal_scene_id,int normal_node_id,int hard_scene_id,int hard_node_id );
    public delegate void ThandleFateActive( int client_id,int card_id,int index,int level );
    public delegate void ThandleFieldOK(int client_id);
    /// <summary>
    /// items is marshaled as 100 pointers. size is the only indication of how many of them a
    /// handler should dereference.
    /// </summary>
    public delegate void ThandleExpReward(int client_id, int nType, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = 100)] IntPtr[] items);
    public delegate void ThandleExpRefresh(int client_id, int nType);

    public delegate void ThandleChatMessage( int client_id, IntPtr info );

    public delegate void ThandleEquipItem( int client_id, int item_id, int card_id, byte equip_slot);
    public delegate void ThandleEquipAllItems(int client_id);
    public delegate void ThandleEquipRuneInst(int client_id, int rune_id, int card_sid, byte equip_slot);
    /// <summary>
    /// The equip result callbacks here share one shape: a ret code, card_id, a byte slot and a raw
    /// pointer to the equip data. ThandleEquipStrengthen adds effect_time before the pointer.
    /// </summary>
    public delegate void ThandleEquipInfo(int client_id, int ret, int card_id, byte equip_slot, IntPtr equip);
    public delegate void ThandleEquipAwaken(int client_id, int ret, int card_id, byte equip_slot, IntPtr equip);
    public delegate void ThandleEquipDropStar(int client_id, int ret, int card_id, byte equip_slot, IntPtr equip);
    public delegate void ThandleEquipFeedExp(int client_id, int ret, int card_id, byte equip_slot, IntPtr equip);
    public delegate void ThandleEquipStrengthen(int client_id, int ret, int card_id, byte equip_slot, int effect_time, IntPtr equip);
    /// <summary>
    /// The two arrays share SizeConst 6 and a single strengthened_count. Index i is valid in both,
    /// and only indices below strengthened_count should be read.
    /// </summary>
    public delegate void ThandleEquipStrengthenAll(int client_id, int ret, int card_id, int strengthened_count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 6)] byte[] equips_strengthened_slot, [MarshalAs(UnmanagedType.LPArray, SizeConst = 6)] IntPtr[] equips_strengthened);
    public delegate void ThandleEquipStrengthenBreak(int client_id, int ret, int card_id, byte equip_slot, IntPtr equip);
    /// <summary>
    /// Same layout as ThandleEquipStrengthenAll: two parallel six-element arrays bounded by one
    /// count.
    /// </summary>
    public delegate void ThandleEquipStrengthenBreakAll(int client_id, int ret, int card_id, int strengthened_count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 6)] byte[] equips_strengthened_slot, [MarshalAs(UnmanagedType.LPArray, SizeConst = 6)] IntPtr[] equips_strengthened);
    public delegate void ThandleEquipAutoRuneInst(int client_id);
    public delegate void ThandleDragEquipApperance(int client_id, int type, int result, byte src_index, byte tar_index);
    // 添加背景
    public delegate void ThandleBackground(int client_id, int background_id);
    /// <summary>
    /// camera_id is a byte, so only 0 to 255 fit, while ThandleBackground above takes a full int
    /// id.
    /// </summary>
    public delegate void ThandleCamera(int client_id, byte camera_id);

    /// <summary>
    /// ai_dead_time is a C# long, which is always 64 bits. A caller must supply a 64-bit value.
    /// </summary>
    public delegate void ThandleChangeAiState( int client_id, byte is_fight, long ai_dead_time );
    public delegate void ThandleAutoFight(int client_id, byte auto_fight_flag);
    /// <summary>
    /// This is the widest pointer array in the feature callbacks, at 255 slots. count limits which
    /// of them a handler reads.
    /// </summary>
    public delegate void ThandleAutoGetFightReward(int client_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 255)] IntPtr[] paccessorys);
    /// <summary>
    /// The length comes before the pointer here, the reverse of SendGameMessage. Argument order
    /// matters when wiring a handler.
    /// </summary>
    public delegate void ThandleAntiData(int client_id, int anti_data_len, IntPtr anti_data);

    /// <summary>
    /// The item count, size, is the last parameter and comes after consume_value, not next to the
    /// 50-slot items array.
    /// </summary>
    public delegate void ThandleConsumeTotalStatus(int client_id, int type, int status, long end_time, [MarshalAs(UnmanagedType.LPArray, SizeConst = 50)] IntPtr[] items, int consume_value, int size);
    public delegate void ThandleConsumeItemStatus(int client_id, int type, IntPtr item, int consume_value);
    /// <summary>
    /// The activity times are 64-bit longs, while remain_time is a 32-bit int.
    /// </summary>
    public delegate void ThandleDoubleDropActivityData(int client_id, int open_activity_id_, long activity_begin_time_, long activity_end_time_, int remain_time, int sys_type);

    /// <summary>
    /// pcard_infos has a fixed 8 slots and no count parameter. A handler has to tell used slots
    /// from empty ones, for example by testing for IntPtr.Zero.
    /// </summary>
    public delegate void ThandleChallegeInfo(int client_id, int slot, GameClient.SChallegeInfo c_info, [MarshalAs(UnmanagedType.LPArray, SizeConst = 8) ] IntPtr[] pcard_infos);
    public delegate void ThandleChallegeInit( int client_id );
    public delegate void ThandleChallegeTop(int client_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 50)] IntPtr[] pchalleges);
    public delegate void ThandleChallegeLogs(int client_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] logs);
    public delegate void ThandleChallegeSort(int client_id, int cur_sort, int old_sort, int new_sort_max, int win_count, int old_sort_max, int reward_money, int challege_grade);
    public delegate void ThandleChallegeHistoryRank(int client_id, int old_grade, int new_grade, int old_sort, int new_sort, int old_sort_max, int reward_money);

    public delegate void ThandleAddPet(int client_id, GameClient.SGamePet pet);
    public delegate void ThandleDelPet(int client_id, int pet_sid);
    /// <summary>
    /// pet_pids is copied into a new int[100]. size bounds the entries to read.
    /// </summary>
    public delegate void ThandleActivePet(int client_id, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = 100)] int[] pet_pids);

    //-----------------
    public delegate void ThandleEquipFashion(int client_id, byte index, int old_id, int new_id, int time_out, int guid_id);
    public delegate void ThandleBuyFashion(int client_id);
    public delegate void ThandleAddFashion(int client_id, byte is_array);
    public delegate void ThandleAddFashionArray(int client_id);
    public delegate void ThandleDeleteFashion(int client_id, int id, int time_out);
    /// <summary>
    /// count comes after the six-slot pros array.
    /// </summary>
    public delegate void ThandleFashionProps(int client_id, byte tag, [MarshalAs(UnmanagedType.LPArray, SizeConst = 6)] IntPtr[] pros, int count);
    /// <summary>
    /// ids has 5 slots bounded by size. The trailing byte order is shared with the other
    /// FashionProps callbacks.
    /// </summary>
    public delegate void ThandleFashionPropsAddAllSkill(int client_id, byte tag, int effect_skill_index, int add_value, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = 5)] int[] ids, byte order);
    public delegate void ThandleFashionPropsAddEffectAttris(int client_id, byte tag, int effect_id, int attri_id, int value_type, float add_value, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = 5)] int[] ids, byte order);
    public delegate void ThandleFashionPropsLeaderEffectAttri(int client_id, byte tag, int effect_id, int attri_id, int value_type, float add_value, byte order);
    public delegate void ThandleFashionPropsAddOneSkill(int client_id, byte tag, int effect_id, int skill_id, int add_value, byte order);
    /// <summary>
    /// coin and appearace_ticket_num are 64-bit, so a handler that stores them in an int can
    /// truncate them.
    /// </summary>
    public delegate void ThandleCoinChange(int client_id, long coin);
    public delegate void ThandleAppearaceTicketChange(int client_id, long appearace_ticket_num);

    public delegate void ThandleExpedtionNode(int client_id, int expedition_node_id, int expedition_pass_times);

    public delegate void ThandleArriveAccount(int client_id, int arrive_account);
    public delegate void ThandleAddFriendInfo(int client_id, IntPtr info);
    public delegate void ThandleAddApplyInfo(int client_id, IntPtr info);
    public delegate void ThandleChangeCardFragment(int client_id, int card_sid, int change_num);
    public delegate void ThandleChangeHeadIcon(int client_id, int headIcon, int is_success);

    public delegate void ThandleAddWings(int client_id, byte is_array);
    public delegate void ThandleAddWingsArray(int client_id);
    public delegate void ThandleBuyWingsArray(int client_id);
    public delegate void ThandleEquipWings(int client_id, byte index, int old_id, int new_id);
    public delegate void ThandleDelWings(int client_id, int id);

    /// <summary>
    /// billboard_data has 50 pointer slots, read up to count.
    /// </summary>
    public delegate void ThandleBillBoardTop(int client_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 50)] IntPtr[] billboard_data);

    /// <summary>
    /// These five expedition callbacks name the first parameter local_client_id, but it sits in the
    /// same position as client_id elsewhere.
    /// </summary>
    public delegate void ThandleExpeditionReviveCard( int local_client_id, int card_sid );
    public delegate void ThandleExpeditionSelectInfo( int local_client_id );
    public delegate void ThandleExpeditionAddHpEnd(int local_client_id, int card_sid);
    public delegate void ThandleExpeditionRoundReward( int local_client_id, int pass_time );
    /// <summary>
    /// stars is a 10-element int array preceded by its count and the is_notice flag.
    /// </summary>
    public delegate void ThandleExpeditionStarReward(int local_client_id, byte is_notice, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] int[] stars);

    public delegate void ThandleBaptizeRefineFashion(int client_id, byte baptize_refine, int id, byte suc);
    public delegate void ThandleBaptizeRefineWings(int client_id, byte baptize_refine, int sid, byte suc);

    public delegate void ThandleBuyCustomColorSuccess(int client_id);

	/// <summary>
	/// player_name is LPStr, and each byte field carries 0 to 255.
	/// </summary>
	public delegate void ThandleAddShowRuneInst(int client_id, [MarshalAs(UnmanagedType.LPStr)] string player_name, byte color, byte level, byte prefix_id, byte number, byte suit);
	/// <summary>
	/// value is a 32-bit float, and lastone is an int rather than a byte flag.
	/// </summary>
	public delegate void ThandleAddShowRuneProp(int client_id, [MarshalAs(UnmanagedType.LPStr)] string player_name, byte type, byte prop_index, float value, int lastone);
	public delegate void ThandleAddRuneInst( int client_id, int rune_id, byte color, byte level, byte prefix_id, byte number, byte suit, int gen_timer);

	public delegate void ThandleDelRuneInst(int client_id, int rune_id);

    public delegate void ThandleBeginAcceptPlayerWings( int client_id, IntPtr info);
	public delegate void ThandleBeginAcceptPlayerWingsArray(int client_id);

	public delegate void ThandleBeginAcceptPlayerFashion( int client_id, IntPtr info);
	public delegate void ThandleBeginAcceptPlayerFashionArray(int client_id);
	public delegate void ThandleBeginAcceptPlayerFashionFaileArray(int client_id);
	public delegate void ThandleBeginAcceptPlayerFashionSucArray(int client_id);

	public delegate void ThandleAllWarSoulState(int client_id, int strengthen_resonance_id, int star_resonance_id);
	public delegate void ThandleAllWarSoulStateClose(int client_id);
	public delegate void ThandleBuyWarSoulSuccess(int client_id);

	public delegate void ThandleBeginAcceptPlayerWarSoul(int client_id, int id, byte star_level, byte strengthen_level, byte awaken_level, byte star_full, byte strengthen_full, byte awaken_full);
	public delegate void ThandleActiveWarSoulSuc(int client_id, int id);

    public delegate void ThandleDungeonShowLotteryRsp(int client_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] IntPtr[] award_arr);
	public delegate void ThandleDungeonLotteryRsp(int client_id, int index, IntPtr reward);
	/// <summary>
	/// There are two separate 10-slot pointer arrays, each bounded by its own count: count for
	/// award_arr and count_kill for award_kill_arr. stats is a single raw pointer.
	/// </summary>
	public delegate void ThandleDungeonReward( int client_id, IntPtr stats, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] award_arr, int count_kill, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] award_kill_arr);
    /// <summary>
    /// Besides cmd and ret it carries four 64-bit values, p0 to p3. The signature does not fix
    /// their meaning.
    /// </summary>
    public delegate void ThandleDungeonMsg(int client_id, int cmd, int ret, long p0, long p1, long p2, long p3);

    public delegate void ThandleEnterPvpPick(int client_id, byte enter_flag);

    public delegate void ThandleEnterFormation(int client_id);

    public delegate void ThandleDoWishingTree( int client_id, int ret);
    /// <summary>
    /// rewards has 10 slots bounded by size.
    /// </summary>
    public delegate void ThandleDoWishingTreeRewards(int client_id, int trigger_type, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] rewards);

    /// <summary>
    /// There are three arrays, each with its own size parameter just before it: chest_value and
    /// reward_counts have 10 slots, and rewards has 20.
    /// </summary>
    public delegate void ThandleDonateChestInfo(int client_id, int ret, int max_value, int cur_value, int chest_value_size, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] int[] chest_value, int reward_counts_size, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] int[] reward_counts, int rewards_size, [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] IntPtr[] rewards);
    public delegate void ThandleDonateChest(int client_id, int ret, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] rewards);

    // 家族活跃数据
    public delegate void ThandleFamilyActiveData(int client_id, IntPtr family_active, IntPtr player_active);
    public delegate void ThandleFamilyActiveOrder(int client_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] IntPtr[] order_arr);
    /// <summary>
    /// total and count are separate values. rewards arrive in a 20-slot array bounded by count.
    /// </summary>
    public delegate void ThandleBrowseFamiliesRsp(int client_id, int ret, int total, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] IntPtr[] dataArr);
    public delegate void ThandleFamilyAcceptInviteRsp(int client_id, int ret, IntPtr info);
    public delegate void ThandleFamilyAcceptJoinRsp(int client_id, int ret, long p_id, long guid);
    /// <summary>
    /// cur_have_chest is a bool, which by default marshals as a four-byte Win32 BOOL rather than
    /// one byte. The caller has to pass it that way. opened_cheatids holds 10 ints bounded by
    /// ids_count.
    /// </summary>
    public delegate void ThandleFamilyBlesssPlayerInfo(int client_id, int ret, int ids_count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] int[] opened_cheatids, int wash_count, int fix_count, int plating_count, bool cur_have_chest);
    public delegate void ThandleFamilyBrowseJoinAppliesRsp(int client_id, int ret, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 50)] IntPtr[] dataArr);
    public delegate void ThandleFamilyBrowseLogRsp(int client_id, int ret, int ver, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] IntPtr[] dataArr);
    /// <summary>
    /// With 200 slots, this is the largest array among the family callbacks. count bounds the
    /// members to read.
    /// </summary>
    public delegate void ThandleFamilyBrowseMembersRsp(int client_id, int ret, int ver, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 200)] IntPtr[] dataArr);
    public delegate void ThandleFamilyChestReward(int client_id, int ret, int rewardCount, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] rewards);
    public delegate void ThandleFamilyCoinChange(int client_id, int family_coin, int weekly_coin, int history_coin);
    public delegate void ThandleFamilyCreateRsp(int client_id, int ret);
    /// <summary>
    /// member_arr is a 10-element long array, so member ids here are 64-bit.
    /// </summary>
    public delegate void ThandleFamilyDismissMembersRsp(int client_id, int ret, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] long[] member_arr);
    public delegate void ThandleFamilyDonateRsp(int client_id, int ret);
    public delegate void ThandleFamilyEnterActive(int client_id, int ret, int active_type);
    public delegate void ThandleFamilyEnterPrayRsp(int client_id, int ret, IntPtr pray);
    public delegate void ThandleFamilyFamilyInfoRsp(int client_id, int ret, IntPtr info, IntPtr active);
    public delegate void ThandleFamilyFreshChests(int client_id, int len, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] chests);
    public delegate void ThandleFamilyInitPrayRsp(int client_id, int ret);
    public delegate void ThandleFamilyInviteJoinRequest(int client_id, IntPtr invite, IntPtr family);
    public delegate void ThandleFamilyInviteJoinRsp(int client_id, int ret);
    public delegate void ThandleFamilyJoinRsp(int client_id, int ret, long familyId);
    public delegate void ThandleFamilyLeaderChangeRsp(int client_id, int ret, long old_leader, long new_leader);
    public delegate void ThandleFamilyLeaveActive(int client_id, int ret, int active_type);
    public delegate void ThandleFamilyLeaveRsp(int client_id, int ret);
    public delegate void ThandleFamilyLevUpRsp(int client_id, int ret, int build, int newLev);
    public delegate void ThandleFamilyMemberRankAppointRsp(int client_id, int ret);
    /// <summary>
    /// member_arr here holds 20 longs, bounded by count.
    /// </summary>
    public delegate void ThandleFamilyMyAppliesRsp(int client_id, int ret, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] long[] member_arr);
    public delegate void ThandleFamilyObtainSalaryRsp(int client_id, int ret, int val);
    public delegate void ThandleFamilyPlayerActiveSet(int client_id, IntPtr activeSet);
    public delegate void ThandleFamilyPlayerInfoRsp(int client_id, int ret, int self_flag, IntPtr info, IntPtr active);
    public delegate void ThandleFamilyPrayActive(int client_id, IntPtr pray, IntPtr active);
    public delegate void ThandleFamilyPrayAwardRsp(int client_id, int ret, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] award_arr);
    public delegate void ThandleFamilyPrayCoinChange(int client_id, int coin);
    /// <summary>
    /// prayer_name is LPStr, and award_arr holds 10 pointers bounded by reward_count. pray is one
    /// more raw pointer.
    /// </summary>
    public delegate void ThandleFamilyPrayLog(int client_id, long prayer_id, [MarshalAs(UnmanagedType.LPStr)] string prayer_name, int pray_count, int reward_count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] award_arr, IntPtr pray);
    public delegate void ThandleFamilyQuerySalaryRsp(int client_id, int ret, int val);
    public delegate void ThandleFamilyRejectJoinRsp(int client_id, int ret, long guid);
    public delegate void ThandleFamilyRetireRsp(int client_id, int ret);
    public delegate void ThandleFamilyRndJoinRsp(int client_id, int ret);
    public delegate void ThandleFamilySetIconRsp(int client_id, int ret, int icon);
    /// <summary>
    /// name is LPStr, like notice in ThandleFamilySetNoticeRsp.
    /// </summary>
    public delegate void ThandleFamilySetNameRsp(int client_id, int ret, [MarshalAs(UnmanagedType.LPStr)] string name);
    public delegate void ThandleFamilySetNoticeRsp(int client_id, int ret, [MarshalAs(UnmanagedType.LPStr)] string notice);
    /// <summary>
    /// display_infos has 10 pointer slots, bounded by size.
    /// </summary>
    public delegate void ThandleFamilyStartBless(int client_id, int pro_id, int lev, int bless_type, int fight_ability, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] display_infos);
    public delegate void ThandleFamilyStartPrayRsp(int client_id, int ret);

	public delegate void ThandleCloseSystem(int client_id, int guid);

    /// <summary>
    /// guid is copied into a new int[200] with no count parameter. A handler cannot tell used
    /// entries from padding by the signature alone.
    /// </summary>
    public delegate void ThandleCloseSystemArray(int client_id, byte ios_flag, [MarshalAs(UnmanagedType.LPArray, SizeConst = 200)] int[] guid);

    public delegate void ThandleCloseFieldBegin(int client_id);

    /// <summary>
    /// count comes after the 20-slot states array here and in ThandleChallegeEverydayReward.
    /// </summary>
    public delegate void ThandleChallegeEverydayStatus(int client_id, int reputation, [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] IntPtr[] states, int count );
    public delegate void ThandleChallegeEverydayReward(int client_id, [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] IntPtr[] states, int count);

	public delegate void ThandleCreditChange(int client_id, int credit);

	public delegate void ThandleCarnivalGlobaleStatus( int client_id, int system_status, int cur_total_weight, int award_flag, int period_day, int over_cd_time, int stage_reward_counts);

	public delegate void ThandleCarnivalItemStatus( int client_id, int guid, int status, int value, int cur_total_weight);

    /// <summary>
    /// count is a byte, so it only holds 0 to 255. A value of 256 could not be delivered through
    /// this signature.
    /// </summary>
    public delegate void ThandleDailyCount(int client_id, int count_key, byte count);
    public delegate void ThandleDailyExtendCount(int client_id, int count_key, byte count);

    /// <summary>
    /// sign_time_ is a 64-bit long, while the other fields are ints.
    /// </summary>
    public delegate void ThandleDailyUpdateProp(int client_id, int challege_count, int sign_today_, int sign_vip_reward_, long sign_time_, int num);
    public delegate void TChallegeCountChange(int client_id, int left_count, int reset_time);
    public delegate void TChallegeCoolDownChange(int client_id, long next_challege_time);

    public delegate void TChallegeAchievedAward(int client_id, int guid, byte flag);

	public delegate void ThandleDelMail(int client_id, long mail_sid);

    public delegate void ThandleDelAllApplyInfo(int client_id);
    public delegate void ThandleDelFriendInfo(int client_id, long p_id);
    public delegate void ThandleDelApplyInfo(int client_id, long p_id);

	public delegate void ThandleBuyRechargeItemOk(int client_id);

    public delegate void ThandleActPointChange(int client_id, int act_point);
    public delegate void ThandleActPointReward(int client_id, int act_point_index, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] rewards);

    public delegate void ThandleBuyTravelChinaTimes(int client_id, int result, int buy_times);
    public delegate void ThandleChooseTravelChinaRewards(int client_id, int result, int index, int total_round);

    public delegate void ThandleDianFengScore(int client_id, int old_score, int dianfeng_score, int dianfeng_win_count);
    /// <summary>
    /// reward is a fixed three-int array with no count.
    /// </summary>
    public delegate void ThandleDivinationReward(int client_id, [MarshalAs(UnmanagedType.LPArray, SizeConst = 3)] int[] reward);

    public delegate void ThandleConquerBeginRound(int client_id, byte stage, byte round, int battleId);
    public delegate void ThandleConquerBeginStage(int client_id, byte stage);
    public delegate void ThandleConquerBetIn(int client_id, int bet_index, int bet_type, int bet_ret);
    /// <summary>
    /// loginfos has 20 slots bounded by count.
    /// </summary>
    public delegate void ThandleConquerDrawReward(int client_id, int ret, int battleId, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] IntPtr[] loginfos);
    public delegate void ThandleConquerEmbattle(int client_id, int ret);
    public delegate void ThandleConquerEndRound(int client_id, byte stage, byte round, int battleId);
    public delegate void ThandleConquerEndStage(int client_id, byte stage);
    public delegate void ThandleConquerGetBetInfo(int client_id, int bet_ret, int isBet, int normal_jackpot_Money, int senior_jackpot_Money, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] IntPtr[] infos);
    public delegate void ThandleConquerGetConqueror(int client_id, int ret, int stage, IntPtr conqueror, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] cards);
    public delegate void ThandleConquerGetFormation(int client_id, int ret, long remain_time, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] cards);
    public delegate void ThandleConquerJoin(int client_id, int ret, byte joined, int conqueror_count);
    /// <summary>
    /// There is no count parameter. log_begin and log_end are the only bounds given for the 20-slot
    /// loginfos array.
    /// </summary>
    public delegate void ThandleConquerLogInfo(int client_id, int log_begin, int log_end, [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] IntPtr[] loginfos);
    /// <summary>
    /// The rank data comes both as the single pointer m_list and as the 50-slot loginfos array
    /// bounded by count.
    /// </summary>
    public delegate void ThandleConquerRankList(int client_id, int err_code, int count, IntPtr m_list, [MarshalAs(UnmanagedType.LPArray, SizeConst = 50)] IntPtr[] loginfos);
    public delegate void ThandleConquerShareVideo(int client_id, int err_code);
    public delegate void ThandleConquerShopBuy(int client_id, int err_code, int item_sid);
    public delegate void ThandleConquerShopInfo(int client_id, int err_code, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 30)] IntPtr[] shop_infos);
    public delegate void ThandleConquerStartBattle(int client_id, int battleId);
    public delegate void ThandleConquerSyncBattleInfo(int client_id, int ret, int battleId, IntPtr info);
    public delegate void ThandleConquerSyncBattleResult(int client_id, int ret, int battleId, IntPtr result);
    public delegate void ThandleConquerSyncInfo(int client_id, IntPtr info, IntPtr top3, int my_rank);
    public delegate void ThandleConquerSyncPeakInfo(int client_id, int ret, IntPtr info);

    public delegate void THandleAddSmartName(int client_id);
    public delegate void THandleEuipSmartName(int client_id, int name_id);
    public delegate void THandleRemoveSmartName(int client_id, byte type);
    public delegate void THandleChangeActiveState(int client_id, int name_id, byte type);

    /// <summary>
    /// Only the Begin delegates in these groups carry a count: item_count here, vip_shop_count and
    /// vip_first_buy_count below. The per-entry and End delegates carry none, so a handler that
    /// checks it received every entry must keep that count between calls.
    /// </summary>
    public delegate void THandleBeginMondayWelfareStatus(int client_id, long activity_end_time, int activity_type, int sys_status, int activity_sub_id, int item_count);
    public delegate void THandleSingleMondayWelfareStatus(int client_id, int index, int target_type, int task_status, int current_value);
    public delegate void THandleEndMondayWelfareStatus(int client_id);
    public delegate void THandleSendMondayWelfareSingleStatus(int client_id, int activity_type, int id, int i_ret);

    public delegate void THandleBeginOnlineRewardStatus(int client_id, int total_online_time, int online_sys_status);
    public delegate void THandleOnlineRewardStatus(int client_id, int item_id, int award_seconds, int item_status);
    public delegate void THandleSingleOnlineRewardStatus(int client_id, int item_id, int award_seconds, int item_status);
    public delegate void THandleEndOnlineRewardStatus(int client_id);

    public delegate void THandleBeginVipShopDataStatus(int client_id, int vip_shop_count);
    public delegate void THandleVipShopDataStatus(int client_id, int vip_index, int buy_status);
    public delegate void THandleEndVipShopDataStatus(int client_id);
    public delegate void THandleSendVipShopSingleStatus(int client_id, int vip_index, int i_ret);

    public delegate void THandleBeginVipWelfareDataStatus(int client_id, int vip_first_buy_count);
    public delegate void THandleVipWelfareDataStatus(int client_id, int money_index, int buy_status);
    public delegate void THandleEndVipWelfareDataStatus(int client_id);
    public delegate void THandleSendVipWelfareSingleStatus(int client_id, int money_index, int i_ret);

    /// <summary>
    /// end_second is 64-bit, and the buy limits and counts are 32-bit ints.
    /// </summary>
    public delegate void THandleDailyDiscountTotalStatus(int client_id, int sys_on, long end_second, int day_index, int normal_buy_limit, int normal_buy_count, int vip_buy_limit, int vip_buy_count);
    public delegate void THandleBuyDailyDiscountItem(int client_id, int item_index, int i_ret);
    #endregion

	/// <summary>
	/// Takes no arguments and does no work. The delegate declarations above are nested types and
	/// need no instance to be used.
	/// </summary>
	public ClientImport()
	{
	}
}
