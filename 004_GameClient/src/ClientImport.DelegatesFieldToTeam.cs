/*
 * Declares the managed signatures of event callbacks that cross a native boundary, one delegate
 * type per server notification such as rewards, mail, pets, runes, mining, PvP and teams. Every
 * signature starts with an int named client_id or local_client_id, followed by that event's
 * payload. Payloads share a few conventions: fixed-capacity arrays sized by MarshalAs SizeConst
 * and often paired with a separate int count, IntPtr values pointing at native records the handler
 * reads itself, LPStr text, and GameClient types reached through the ServerSideClient alias. The
 * types hold no state and need no call order, but each parameter list must match the native side
 * exactly.
 */
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;

using ServerSideClient = GameClient;

public partial class ClientImport
{
   /// <summary>
   /// field_reward is a bare pointer with no length beside it, so the marshaller copies nothing
   /// behind it and the handler decides how to read it; criRate crosses as a 32-bit float.
   /// </summary>
   public delegate void ThandleFieldResults(int client_id, byte field_score, int normal_result_count, System.IntPtr field_reward, int result_type, float criRate);
   /// <summary>
   /// Any instance of these delegate types handed to native code as a function pointer must stay
   /// referenced from managed code while native code may still call it, because the garbage
   /// collector does not track the raw pointer.
   /// </summary>
   public delegate void ThandleFightCooldown(int client_id, byte fight_cooldown);
   /// <summary>
   /// None of the delegates here carries UnmanagedFunctionPointer, so conversion to a function
   /// pointer uses the platform default calling convention, and the native callback type must use
   /// that same convention.
   /// </summary>
   public delegate void ThandleFightPoint(int client_id, int corp_id, int fight_point, int add_point, int unit_id);
   /// <summary>
   /// byte crosses as an unsigned 8-bit value, so the matching native parameter must be exactly one
   /// byte wide.
   /// </summary>
   public delegate void ThandleFightRankReward(int client_id, int score, byte result);
   /// <summary>
   /// states is rebuilt on every call as a 20-element IntPtr array read from the native pointer, 20
   /// × IntPtr.Size bytes (160 in a 64-bit process), whatever count holds; data stays a raw
   /// pointer.
   /// </summary>
   public delegate void ThandleFightRankStatus(int client_id, System.IntPtr data, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)20)] System.IntPtr[] states, int count);
   public delegate void ThandleFinishCreateExpedition(int local_client_id);
   public delegate void ThandleFinishQuest(int client_id, int quest_sid);
   public delegate void ThandleFinishSelectSkill(int client_id);
   public delegate void ThandleFreshFamily(int client_id, System.IntPtr family);
   public delegate void ThandleFriendSysResetDaily(int client_id);
   public delegate void ThandleFuseAppearaceStone(int client_id, int fuse_id, int fuse_num, int old_id, int num, int suc);
   public delegate void ThandleFuseFashion(int client_id, byte quality_type);
   public delegate void ThandleFuseFashionArray(int client_id);
   public delegate void ThandleFuseWings(int client_id, byte quality_type);
   public delegate void ThandleFuseWingsArray(int client_id);
   /// <summary>
   /// slots_limit has no companion length argument, so all 10 bytes are copied on each call and
   /// every index 0 to 9 is filled from native memory.
   /// </summary>
   public delegate void ThandleFuwenSlotsLimit(int client_id, byte cur_level, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)10)] byte[] slots_limit);
   public delegate void ThandleGatherCardReward(int client_id, int card_id, int result);
   /// <summary>
   /// end_time is a C# long, always 64 bits, so the native argument must also be 64-bit or end_time
   /// and the arguments after it come out wrong.
   /// </summary>
   public delegate void ThandleGatherCardStatus(int client_id, int open, long end_time, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)50)] System.IntPtr[] datas, int count);
   public delegate void ThandleGeneralAutoRst(int client_id, int nGeneral, int nOldStage, int nCurState);
   public delegate void ThandleGeneralRst(int client_id, int nGeneral, int nRst);
   /// <summary>
   /// scene_name is copied from a native char* into a new managed string, so the handler may keep
   /// it after returning; reward always has 100 slots regardless of count.
   /// </summary>
   public delegate void ThandleGeneralStoryOpenChest(int client_id, int ret, [MarshalAs(UnmanagedType.LPStr)] string scene_name, int field_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)100)] System.IntPtr[] reward);
   public delegate void ThandleGeneralUpdateInfo(int client_id, System.IntPtr info);
   public delegate void ThandleGetActivityReward(int client_id, System.IntPtr item);
   /// <summary>
   /// mail_sid is 64-bit; with count = 2 the handler still receives a 50-element accessorys array,
   /// so a loop over Length would visit all 50 slots.
   /// </summary>
   public delegate void ThandleGetMailAccessoryOK(int client_id, long mail_sid, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)50)] System.IntPtr[] accessorys);
   /// <summary>
   /// card_list holds pointers and dead_card plain ints, both fixed at 8 elements; card_count and
   /// dead_count are separate arguments and the marshaller ties neither to an array.
   /// </summary>
   public delegate void ThandleGetPvpAiInfo(int client_id, int card_count, int dead_count, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)8)] System.IntPtr[] card_list, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)8)] int[] dead_card);
   /// <summary>
   /// The marshaller reads exactly 6 pointers here, fewer than other reward arrays, so the native
   /// buffer must hold at least 6.
   /// </summary>
   public delegate void ThandleGetSceneChestReward(int client_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)6)] System.IntPtr[] paccessorys);
   /// <summary>
   /// The skill point amount is a float, not an int, and time is 64-bit.
   /// </summary>
   public delegate void ThandleGetSkillPoint(int client_id, float skill_Point_num, long time);
   /// <summary>
   /// The signature carries one id, name, score and time, so each invocation delivers a single list
   /// entry rather than an array.
   /// </summary>
   public delegate void ThandleGodCardActTopList(int client_id, long db_player_id, [MarshalAs(UnmanagedType.LPStr)] string name, int score, long time, int top);
   /// <summary>
   /// hint_str is LPStr; a null native pointer arrives as a null string, not an empty one.
   /// </summary>
   public delegate void ThandleHintMessage(int client_id, int hint_type, [MarshalAs(UnmanagedType.LPStr)] string hint_str);
   public delegate void ThandleHoildayCarnGlobalRewardStatus(int client_id, int status); 
   public delegate void ThandleHoildayCarnivalGlobaleStatus(int client_id, int system_status, int cur_total_weight, int award_flag, int period_day, int over_cd_time, int overed_times);
   public delegate void ThandleHoildayCarnivalItemStatus(int client_id, int guid, int status, int value, int cur_total_weight);
   public delegate void ThandleHunShiChange(int client_id, int hunshi);
   public delegate void ThandleIDIPForbidden(int client_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)100)] System.IntPtr[] items);
   public delegate void ThandleInitArenaSuccess(int client_id);
   public delegate void ThandleInspectCoinChange(int client_id, int inspect_coin);
   public delegate void ThandleInspectSeniorCoinChange(int client_id, int inspect_seniorcoin);
   /// <summary>
   /// SSkillData comes from GameClient through the alias; its marshalled layout must match the
   /// native data field for field, or every later field is read at the wrong offset.
   /// </summary>
   public delegate void ThandleLearnTeamSkill(int client_id, ServerSideClient.SSkillData skill_data);
   public delegate void ThandleLeaveField(int client_id, int player_id, [MarshalAs(UnmanagedType.LPStr)] string player_name, int close_flag);
   /// <summary>
   /// SGamePlayer is marshalled as a GameClient type too, under the same layout-matching rule as
   /// SSkillData above.
   /// </summary>
   public delegate void ThandleLeaveScene(int client_id, ServerSideClient.SGamePlayer player);
   /// <summary>
   /// Each of the four LPStr arguments is converted independently, so any may be null while the
   /// others hold text; p1 and p2 are 64-bit.
   /// </summary>
   public delegate void ThandleLinkMessage(int client_id, int chat_type, [MarshalAs(UnmanagedType.LPStr)] string template_str, [MarshalAs(UnmanagedType.LPStr)] string src, [MarshalAs(UnmanagedType.LPStr)] string str1, [MarshalAs(UnmanagedType.LPStr)] string str2, long p1, long p2);
   public delegate void ThandleLocateFreshNearbyRsp(int client_id, int ret);
   /// <summary>
   /// p_id is 64-bit, x and y are 32-bit floats, and info stays an unread native pointer.
   /// </summary>
   public delegate void ThandleLocatePlayerGotoInfo(int client_id, long p_id, int scene, float x, float y, System.IntPtr info);
   public delegate void ThandleLocatePlayerGotoRsp(int client_id, int ret, int scene, float x, float y);
   public delegate void ThandleLocatePlayerSync(int client_id, System.IntPtr info);
   /// <summary>
   /// effect_ids always arrives as 10 ints; size is a separate argument the marshaller does not use
   /// to trim the array.
   /// </summary>
   public delegate void ThandleLockList(int client_id, byte limit, byte type, int id, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)10)] int[] effect_ids);
   public delegate void ThandleLoginQueueInfo(int client_id, int pos);
   /// <summary>
   /// items and keys are both 50-slot pointer arrays copied in full each call, 2 × 50 × IntPtr.Size
   /// bytes (800 in a 64-bit process); none of the int arguments before them bounds either array.
   /// </summary>
   public delegate void ThandleLotteryActivitySoulBoxData(int client_id, int msgType, int errCode, int count, int costType, int costNum, int soulBoxcount, int restTime, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)50)] System.IntPtr[] items, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)50)] System.IntPtr[] keys);
   public delegate void ThandleLotteryMustData(int client_id, int need_times, byte type);
   /// <summary>
   /// count comes before the 10-slot items array, while need_times and type follow it, so argument
   /// order differs from ThandleLotteryMustData despite the shared names.
   /// </summary>
   public delegate void ThandleLotteryResult(int client_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)10)] System.IntPtr[] items, int need_times, byte type);
   public delegate void ThandleLotteryTicketChange(int client_id, int ticket1_num, int ticket10_num);
   /// <summary>
   /// PlayerReward is another GameClient type whose marshalled layout must match the native one.
   /// </summary>
   public delegate void ThandleLuckActivityReward(int client_id, byte reset_time, ServerSideClient.PlayerReward reward);
   public delegate void ThandleMineBeginMiningRsp(int client_id, byte result, int mineral_type, long begin_time);
   public delegate void ThandleMineBeginRobRsp(int client_id, int ret, int food);
   /// <summary>
   /// logs always has 20 pointer slots; count is independent of that capacity.
   /// </summary>
   public delegate void ThandleMineGetRobLogsRsp(int client_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)20)] System.IntPtr[] logs);
   public delegate void ThandleMineLockTargetRsp(int client_id, int ret);
   /// <summary>
   /// rewards has 20 slots; ret, remainLottoryCnt and count are all plain ints, so a swapped order
   /// still compiles and silently shifts values.
   /// </summary>
   public delegate void ThandleMineMinerLottoryRsp(int client_id, int ret, int remainLottoryCnt, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)20)] System.IntPtr[] rewards);
   /// <summary>
   /// Here count precedes the array and lottoryCnt follows it, unlike the lottery response above.
   /// </summary>
   public delegate void ThandleMinePlayerMiningReward(int client_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)20)] System.IntPtr[] rewards, int lottoryCnt);
   public delegate void ThandleMinePlayerRobed(int client_id, long stop_time);
   public delegate void ThandleMineRevengeRsp(int client_id, int ret, long revenge_id);
   /// <summary>
   /// Nine arguments, the last of them a 64-bit user_id; the eight ints before it can be reordered
   /// without a compile error, which would silently mismatch native code.
   /// </summary>
   public delegate void ThandleMineRobPlayerResult(int client_id, int is_win, int is_coin, int profit_id, int profit_num, int money_num, int rand_item_id, int rand_item_num, long user_id);
   /// <summary>
   /// miner is a single raw pointer and pcard_infos a fixed 8-slot array with no count argument, so
   /// the signature alone does not say how many slots are filled.
   /// </summary>
   public delegate void ThandleMineRobTargetFreshRsp(int client_id, int ret, System.IntPtr miner, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)8)] System.IntPtr[] pcard_infos);
   public delegate void ThandleMineUpdateFood(int client_id, int ret, int num);
   public delegate void ThandleModMailState(int client_id, long mail_sid, byte state);
   /// <summary>
   /// Both amounts are 64-bit, so native code must pass 64-bit integers for each.
   /// </summary>
   public delegate void ThandleMoneyChange(int client_id, long money, long charged_total_money);
   public delegate void ThandleMonthCardInfo(int client_id, int card_id, int state, long duration, int get_money, int cost_money, int duratoin_days, int reward_money);
   public delegate void ThandleMonthCardSysInfo(int client_id, int state, byte is_first_time);
   public delegate void ThandleMopUpNodeEnd(int client_id, int cost_money);
   public delegate void ThandleMultilevelSynthEquip(int client_id, int item_sid);
   /// <summary>
   /// names and values are each converted into 100 managed strings on every call whatever count
   /// holds, so a count of 3 still costs 200 string conversions.
   /// </summary>
   public delegate void ThandleNativeSaves(int client_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)100)] string[] names, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)100)] string[] values);
   /// <summary>
   /// SPlayerMail is a GameClient type under the same layout rule, followed by a 50-slot accessory
   /// pointer array.
   /// </summary>
   public delegate void ThandleNewMail(int client_id, ServerSideClient.SPlayerMail new_mail, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)50)] System.IntPtr[] paccessorys);
   public delegate void ThandleOpenSystem(int client_id, int guid);
   /// <summary>
   /// rewards has 100 pointer slots and reward_size 10 ints; count follows both and the marshaller
   /// ties neither capacity to it.
   /// </summary>
   public delegate void ThandleOpenTreasureChest(int client_id, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)100)] System.IntPtr[] rewards, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)10)] int[] reward_size, int count);
   /// <summary>
   /// cmd and ret plus four 64-bit values; this is the same shape as ThandleTeamMsg, so one handler
   /// method can be bound to both types.
   /// </summary>
   public delegate void ThandlePersonalMsg(int client_id, int cmd, int ret, long p0, long p1, long p2, long p3);
   public delegate void ThandlePetAwakenRankUp(int client_id, int pet_sid, byte awaken_rank);
   public delegate void ThandlePetCombineCard(int client_id, int card_sid, int pet_sid, byte slot);
   public delegate void ThandlePetDecompose(int client_id, int pet_pid, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)10)] System.IntPtr[] reward);
   public delegate void ThandlePetExpChange(int client_id, int pet_sid, float exp);
   public delegate void ThandlePetLevelUp(int client_id, int pet_sid, byte level);
   public delegate void ThandlePetRename(int client_id, int pet_pid, [MarshalAs(UnmanagedType.LPStr)] string new_name);
   /// <summary>
   /// num is unsigned 32-bit, the only uint argument in these signatures.
   /// </summary>
   public delegate void ThandlePetSoulNumChange(int client_id, uint num);
   public delegate void ThandlePetStarUp(int client_id, int pet_sid, byte star_level);
   public delegate void ThandlePetUncombineCard(int client_id, int card_sid, byte slot);
   public delegate void ThandlePickEndTime(int client_id, long end_time);
   /// <summary>
   /// dv is a 64-bit double, unlike the 32-bit floats used elsewhere.
   /// </summary>
   public delegate void ThandlePingRsp(int client_id, double dv);
   public delegate void ThandlePlayPoint(int client_id, float play_point);
   public delegate void ThandlePlayerBaseInfo(int client_id, System.IntPtr info);
   /// <summary>
   /// ids always has 20 slots; size sits before it, and two 64-bit times follow the array.
   /// </summary>
   public delegate void ThandlePlayerChargeTotalItems(int client_id, int limit, int curr_act_open, int curr_act_charge_money, long end_time, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)20)] System.IntPtr[] ids, long time_begin, long time_end);
   public delegate void ThandlePlayerDropDoubleState(int client_id, int open, long time, int item_id);
   public delegate void ThandlePlayerExpChange(int client_id, float exp);
   public delegate void ThandlePlayerFieldScoreChange(int client_id, int field_score);
   public delegate void ThandlePlayerFirstChargeAward(int client_id, int state, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)10)] System.IntPtr[] rewards);
   public delegate void ThandlePlayerFirstChargeData(int client_id, int state, int id);
   public delegate void ThandlePlayerGodActScore(int client_id, int score, int state);
   public delegate void ThandlePlayerGodCardActData(int client_id, long time, int player_score, int server_score);
   public delegate void ThandlePlayerGodCardActDataBegin(int client_id);
   public delegate void ThandlePlayerGodCardActStateClose(int client_id);
   /// <summary>
   /// player_ptr is left as a raw pointer, while player_name is copied into a managed string.
   /// </summary>
   public delegate void ThandlePlayerInit(int client_id, System.IntPtr player_ptr, [MarshalAs(UnmanagedType.LPStr)] string player_name);
   public delegate void ThandlePlayerLargeChargeAward(int client_id, int item_id, int state, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)10)] System.IntPtr[] rewards);
   public delegate void ThandlePlayerLevelUp(int client_id, int old_level, int cur_level, int added_play_point);
   public delegate void ThandlePlayerLogin(int client_id, int result);
   public delegate void ThandlePlayerLotteryLimitUpdate(int client_id);
   public delegate void ThandlePlayerRenameRsp(int client_id, [MarshalAs(UnmanagedType.LPStr)] string new_name, int ret);
   public delegate void ThandlePlayerSortChange(int client_id, int type, int cur_rank, int old_rank);
   public delegate void ThandlePlayerStarUp(int client_id, int star_level, int iamge_index);
   public delegate void ThandlePracticedSysInfo(int client_id);
   public delegate void ThandlePrepareSkillOK(int client_id, int cur_unit_id, int next_unit_id);
   /// <summary>
   /// context_str has no MarshalAs, unlike the other string arguments here, so the default string
   /// marshalling for delegates applies instead of an explicit LPStr.
   /// </summary>
   public delegate void ThandleProtocolResponse(int client_id, string context_str, int result);
   public delegate void ThandlePvpCoinChange(int client_id, int pvp_coin);
   public delegate void ThandlePvpExReward(int client_id, byte drop_type, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)10)] System.IntPtr[] rewards);
   /// <summary>
   /// Two 5-slot pointer arrays with no count arguments; both are copied in full on every call.
   /// </summary>
   public delegate void ThandlePvpSerialResult(int client_id, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)5)] System.IntPtr[] serial_rewards, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)5)] System.IntPtr[] shut_rewards);
   /// <summary>
   /// target_player_id is 64-bit and cards is a fixed 8-slot array with no count beside it.
   /// </summary>
   public delegate void ThandlePvpSortInfo(int client_id, long target_player_id, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)8)] System.IntPtr[] cards);
   public delegate void ThandleQuestCount(int client_id, int quest_sid, int count_id, int count, int count_max, int quest_state);
   public delegate void ThandleQuestState(int client_id, int quest_sid, int quest_state);
   public delegate void ThandleRandomName(int client_id, [MarshalAs(UnmanagedType.LPStr)] string random_name);
   public delegate void ThandleRealNameRewards(int client_id, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)5)] System.IntPtr[] reward);
   public delegate void ThandleReceieveAllPower(int client_id, int state, int type);
   public delegate void ThandleReceievePower(int local_client_id, long p_id, int state);
   public delegate void ThandleReconnectOK(int client_id);
   /// <summary>
   /// arena_list and near_arena_list have different capacities, 20 and 50, and take t_size and
   /// n_size ahead of them rather than a shared length.
   /// </summary>
   public delegate void ThandleRefreshArenaList(int client_id, byte type_, int t_size, int n_size, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)20)] System.IntPtr[] arena_list, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)50)] System.IntPtr[] near_arena_list);
   public delegate void ThandleRefreshFarm(int client_id, int palyer_db_id);
   /// <summary>
   /// The largest array in these signatures: each call allocates a 200-element IntPtr array and
   /// reads 1,600 bytes in a 64-bit process, whatever nSize holds.
   /// </summary>
   public delegate void ThandleRefreshGeneral(int client_id, int nSize, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)200)] System.IntPtr[] info);
   public delegate void ThandleRefreshLuckActivity(int client_id);
   /// <summary>
   /// pUnits has 16 slots, the same capacity as the round-begin and round-refresh signatures.
   /// </summary>
   public delegate void ThandleRefreshNextRoundUnit(int client_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)16)] System.IntPtr[] pUnits);
   public delegate void ThandleRefreshPlayer(int client_id);
   /// <summary>
   /// mov_up is a single byte between two ints; its native counterpart must be one byte wide.
   /// </summary>
   public delegate void ThandleRefreshRoundUnit(int client_id, int mov_unit, byte mov_up, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)16)] System.IntPtr[] pUnits);
   public delegate void ThandleRefreshSeedInfo(int client_id, int normal_seed, int advance_seed);
   public delegate void ThandleRefreshSouth(int client_id, int nType);
   public delegate void ThandleRemoveEquipWings(int client_id, int old_id, int time_out, int old_guid);
   public delegate void ThandleRemoveQuest(int client_id, int quest_sid);
   public delegate void ThandleRemoveState(int client_id, int target_id, int state_id);
   /// <summary>
   /// camp_score always arrives as 10 ints; size is passed alongside and does not shorten the
   /// array.
   /// </summary>
   public delegate void ThandleReportPvpCampScore(int client_id, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)10)] int[] camp_score);
   public delegate void ThandleReportPvpMatch(int client_id, byte pvp_type);
   public delegate void ThandleReportPvpRollRecord(int client_id);
   public delegate void ThandleReqFightRobber(int client_id, int ret);
   /// <summary>
   /// family_player_id holds 20 64-bit values (160 bytes) and player_stats 20 ints (80 bytes), both
   /// copied in full each call.
   /// </summary>
   public delegate void ThandleReqPlayerWishingStat(int client_id, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)20)] long[] family_player_id, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)20)] int[] player_stats);
   public delegate void ThandleResetApplyPvpSetting(int client_id, byte apply_pvp_setting);
   public delegate void ThandleResetDailyCounter(int client_id);
   public delegate void ThandleResetExpedition(int local_client_id);
   public delegate void ThandleResetGeneralState(int client_id);
   public delegate void ThandleResetRealNameFlag(int client_id, byte flag);
   public delegate void ThandleResonanceWarSoul(int client_id, byte type, int index);
   public delegate void ThandleRewardSlot(int client_id, int ret);
   /// <summary>
   /// rewards comes before count here, the reverse of most count-and-array pairs in this file.
   /// </summary>
   public delegate void ThandleRewards(int client_id, int type, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)20)] System.IntPtr[] rewards, int count);
   public delegate void ThandleRiskCoinChange(int client_id, int risk_coin);
   public delegate void ThandleRivalLeave(int client_id, byte is_win);
   public delegate void ThandleRivalReady(int client_id);
   public delegate void ThandleRobberDetails(int client_id, int player_count, int guid_count);
   public delegate void ThandleRobberInfo(int client_id, int active_open, int group, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)20)] System.IntPtr[] robber_infos);
   /// <summary>
   /// Fourteen consecutive ints: swapping any two compiles without complaint and silently
   /// mismatches the native order, so changes must be checked against the native declaration.
   /// </summary>
   public delegate void ThandleRollTravelChinaDice(int client_id, int result, int current_dice, int current_round, int current_index, int current_index_npc, int travel_times, int max_travel_times, int buy_times, int max_buy_times, int buy_consume, int buy_consume_type, int total_round, int reward_round);
   public delegate void ThandleRoundActionOK(int client_id);
   /// <summary>
   /// pUnit has 16 slots; round, wait_sec and count are plain ints ahead of it.
   /// </summary>
   public delegate void ThandleRoundBegin(int client_id, int round, int wait_sec, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)16)] System.IntPtr[] pUnit);
   public delegate void ThandleRuneExpChange(int client_id, int rune_id, int cur_exp);
   /// <summary>
   /// ids and nums are both fixed at 10 ints with no count argument.
   /// </summary>
   public delegate void ThandleRuneExplode(int client_id, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)10)] int[] ids, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)10)] int[] nums);
   public delegate void ThandleRuneMerge(int client_id, int rune_id);
   public delegate void ThandleRuneNewMerge(int client_id, int result);
   /// <summary>
   /// new_runes always has 50 ints; merge_num is passed separately.
   /// </summary>
   public delegate void ThandleRuneNewMerges(int client_id, int merge_num, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)50)] int[] new_runes);
   /// <summary>
   /// Two byte arguments sit before a 32-bit float, so each native type width must match exactly.
   /// </summary>
   public delegate void ThandleRunePropAdd(int client_id, int rune_id, byte type, byte prop_index, float value);
   /// <summary>
   /// props are ints and values floats, 10 of each, with no count argument.
   /// </summary>
   public delegate void ThandleRuneRecast(int client_id, int rune_id, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)10)] int[] props, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)10)] float[] values);
   public delegate void ThandleRuneRecastSelect(int client_id, int rune_id);
   public delegate void ThandleRuneStarUp(int client_id, int rune_id, byte star, int old_star);
   public delegate void ThandleRuneStrengthen(int client_id, int rune_id, byte level, byte color, int level_change);
   /// <summary>
   /// SSceneData is a GameClient type under the same layout rule.
   /// </summary>
   public delegate void ThandleSceneGroup(int client_id, ServerSideClient.SSceneData scene_data, int group_id);
   /// <summary>
   /// dataArr has 50 pointer slots and no count argument; ret is the only other value.
   /// </summary>
   public delegate void ThandleSearchFamilyRsp(int client_id, int ret, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)50)] System.IntPtr[] dataArr);
   public delegate void ThandleSearchFriendItem(int client_id, System.IntPtr info);
   public delegate void ThandleSearchFriendResult(int client_id, int result);
   /// <summary>
   /// IntPtr appears without the System qualifier but names the same type through using System.
   /// </summary>
   public delegate void ThandleSearchFriendsResult(int client_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)20)] IntPtr[] infos);
   /// <summary>
   /// c_info is a single raw pointer followed by a fixed 8-slot pointer array with no count.
   /// </summary>
   public delegate void ThandleSearchMinersRsp(int client_id, int kind, System.IntPtr c_info, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)8)] System.IntPtr[] pcard_infos);
   public delegate void ThandleSellArtwareItem(int client_id);
   public delegate void ThandleSellFashion(int client_id, int id);
   public delegate void ThandleSellItem(int client_id, int item_sid);
   public delegate void ThandleSellRuneInst(int client_id, int rune_id);
   public delegate void ThandleSellWings(int client_id, int id);
   public delegate void ThandleSendAllFriendsPower(int client_id, int state);
   public delegate void ThandleSendFriendPower(int client_id, int oper);
   public delegate void ThandleSendLectureSysInfo(int client_id, int player_hp, int day_times, int deal_card_times, int cost);
   public delegate void ThandleSendRolePlatformInfo(int client_id, System.IntPtr platform);
   public delegate void ThandleSendTreasureChestInfo(int client_id, System.IntPtr chest_info);
   public delegate void ThandleSeniorChestData(int client_id, int activity_id_, int can_buy_chest_count_, long activity_end_time_, int total_counts);
   public delegate void ThandleSeniorChestRequest(int client_id, int result, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)10)] System.IntPtr[] rewards);
   /// <summary>
   /// Eight ints that may only be reordered together with the native side, since any swap compiles.
   /// </summary>
   public delegate void ThandleSetBillBoardSort(int client_id, int a_rank, int s_rank, int p_rank, int six_rank, int old_a_rank, int old_s_rank, int old_p_rank, int old_six_rank);
   public delegate void ThandleSetCard(int client_id);
   /// <summary>
   /// Bytes and ints alternate, so each native argument must match these widths exactly.
   /// </summary>
   public delegate void ThandleSetFashionColor(int client_id, int id, int guid, byte state, byte hair_plant_id, int custom_hair_color, byte body_plant_id, int custom_body_color, byte dyeing);
   public delegate void ThandleSetLuckActivityOpenFlag(int client_id, int act_type, byte open_flag);
   public delegate void ThandleSetNodeOwner(int client_id, int node_id, int owner_player_id);
   public delegate void ThandleSetNodeTimer(int client_id, int node_id, float left_sec);
   public delegate void ThandleSetOneWarSoul(int client_id, int id, byte type, int suc_time, int fail_time);
   public delegate void ThandleSetOneWarSoulState(int client_id, int id);
   public delegate void ThandleSetPlayerWarSoulAttri(int client_id, int attri_index, int attri_value, byte value_type, byte type);
   public delegate void ThandleSetPvpRebornTime(int client_id);
   public delegate void ThandleSetShowAppearace(int client_id, byte show_appearace);
   /// <summary>
   /// Five byte arguments in a row; every native counterpart must be one byte wide.
   /// </summary>
   public delegate void ThandleSetWarSoulState(int client_id, int id, byte leader_level_can, byte card_quality_can, byte scene_star_all_num_can, byte card_num_can, byte the_sence_can);
   /// <summary>
   /// Each 10-slot array comes before its size argument, n_size and e_size respectively.
   /// </summary>
   public delegate void ThandleSettleFightResult(int client_id, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)10)] System.IntPtr[] normal_rewards, int n_size, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)10)] System.IntPtr[] extra_rewards, int e_size);
   public delegate void ThandleSettlePractice(int client_id, int exp);
   public delegate void ThandleShopDiscountActivityStat(int client_id, byte shoptype);
   /// <summary>
   /// count sits between shop_type and item_group, and is_player follows the 20-slot array.
   /// </summary>
   public delegate void ThandleShopItemsRefreshed(int client_id, byte shop_type, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)20)] System.IntPtr[] item_group, int is_player);
   public delegate void ThandleShowFormationReady(int client_id, byte rival_ready, byte attack_flag);
   public delegate void ThandleShowPvpAiInfo(int client_id, byte is_fight, System.IntPtr ai_info);
   /// <summary>
   /// show_list has 20 slots; list_size is passed separately.
   /// </summary>
   public delegate void ThandleShowPvpBoardList(int client_id, int user_pos, int pos, int list_size, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)20)] System.IntPtr[] show_list);
   public delegate void ThandleShowPvpFightRewardScore(int client_id, int get_score);
   public delegate void ThandleShowPvpListRewardScore(int client_id, int get_score);
   /// <summary>
   /// card_list is a fixed 8-slot array; size is separate from it.
   /// </summary>
   public delegate void ThandleShowPvpPickList(int client_id, byte ready_flag, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)8)] System.IntPtr[] card_list);
   public delegate void ThandleSignActReward(int client_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)10)] System.IntPtr[] rewards);
   public delegate void ThandleSignIn(int client_id, int sign_today, int vip_reward, int sign_num);
   /// <summary>
   /// SSkillData by the GameClient alias, then skill_slot as a single byte.
   /// </summary>
   public delegate void ThandleSkillLevelUp(int client_id, int card_sid, ServerSideClient.SSkillData skill_data, byte skill_slot);
   public delegate void ThandleSkillOpen(int client_id, int card_sid, byte skill_slot);
   public delegate void ThandleSkipLogin(int client_id);
   /// <summary>
   /// SSlotResult is the only payload and follows the same layout rule.
   /// </summary>
   public delegate void ThandleSlotResult(int client_id, ServerSideClient.SSlotResult result);
   public delegate void ThandleSoulChange(int client_id, long soul);
   public delegate void ThandleStartPvp(int client_id, int target_id, byte pick_flag);
   public delegate void ThandleStateRoundChange(int client_id, int target_id, int state_id, int left_round);
   public delegate void ThandleStrikeGuide(int client_id, int guide_id, int scene_id, int scene_node_id);
   /// <summary>
   /// target_info is a raw pointer; attack_flag is one byte at the end.
   /// </summary>
   public delegate void ThandleSuccessMatchPvp(int client_id, int target_id, System.IntPtr target_info, byte attack_flag);
   public delegate void ThandleSynthEquip(int client_id, int num, int item_sid, int synth_type);
   public delegate void ThandleTeamAcceptInviteRsp(int client_id, int ret);
   /// <summary>
   /// partner_arr has 10 slots; count is separate.
   /// </summary>
   public delegate void ThandleTeamAppliersRsp(int client_id, int ret, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)10)] System.IntPtr[] partner_arr);
   public delegate void ThandleTeamAutoMatchRsp(int client_id, int ret, int cls, long err_player);
   public delegate void ThandleTeamBroadcastInviteRsp(int client_id, int ret);
   /// <summary>
   /// partner_arr has 100 slots here, ten times the capacity of the other team arrays.
   /// </summary>
   public delegate void ThandleTeamBrowseTeamsRsp(int client_id, int ret, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)100)] System.IntPtr[] partner_arr);
   public delegate void ThandleTeamChangeLeaderRsp(int client_id, int ret);
   public delegate void ThandleTeamClearAppliesRsp(int client_id, int ret);
   public delegate void ThandleTeamCreateRsp(int client_id, int ret);
   public delegate void ThandleTeamFreshMatchInfoRsp(int client_id, int ret, int teamNum, int partnerNum);
   public delegate void ThandleTeamInitReadyCheckRsp(int client_id, int ret, long p_id);
   public delegate void ThandleTeamInvitePartner(int client_id, System.IntPtr team);
   public delegate void ThandleTeamInviteRsp(int client_id, int ret);
   public delegate void ThandleTeamJoinAcceptRsp(int client_id, int ret, long p_id);
   public delegate void ThandleTeamJoinRsp(int client_id, int ret);
   public delegate void ThandleTeamKickPartnerRsp(int client_id, int ret);
   public delegate void ThandleTeamKicked(int client_id, int ret);
   public delegate void ThandleTeamLeaveRsp(int client_id, int ret);
   /// <summary>
   /// Same shape as ThandlePersonalMsg, so one handler method can be bound to both types.
   /// </summary>
   public delegate void ThandleTeamMsg(int client_id, int cmd, int ret, long p0, long p1, long p2, long p3);
   public delegate void ThandleTeamReadyUpdate(int client_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)10)] System.IntPtr[] partner_arr);
   public delegate void ThandleTeamRejectApplierRsp(int client_id, int ret, long p_id);
   /// <summary>
   /// partner_arr has 10 slots, as in ThandleTeamReadyUpdate.
   /// </summary>
   public delegate void ThandleTeamShowReadyCheck(int client_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)10)] System.IntPtr[] partner_arr);
   public delegate void ThandleTeamSkillEnd(int client_id, ServerSideClient.SSkillData skill_data);
   /// <summary>
   /// pteamskills is a fixed 10-slot array with no count argument.
   /// </summary>
   public delegate void ThandleTeamSkillInit(int client_id, int corp_id, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)10)] System.IntPtr[] pteamskills);
   /// <summary>
   /// team is a raw pointer and partner_arr has 10 slots; memberId (64-bit) and joinFlag (one byte)
   /// come after the array, so they must also sit after it natively.
   /// </summary>
   public delegate void ThandleTeamTeamInfo(int client_id, int ret, System.IntPtr team, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = (int)10)] System.IntPtr[] partner_arr, long memberId, byte joinFlag);
}
