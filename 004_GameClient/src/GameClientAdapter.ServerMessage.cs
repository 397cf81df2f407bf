/*
 * Decodes one binary server message for a given client and forwards the decoded values to handler
 * methods on the matching GameClient. The raw bytes are copied into a managed array and read
 * strictly in order: an int32 line value, a uint16 module id, an int32 command id, and then the
 * fields laid out for that command. Only messages with a line value of zero or more and a non-zero
 * module id are decoded, and a command id that matches no branch is ignored. Some branches also
 * write GameClient state directly, such as backflow tables, the family group record, the bound
 * friend id and the stored discount and add-times data, before or after calling the handler. Any
 * exception during decoding or handling is caught and logged, so no exception leaves the callback.
 */
using System;
using System.Collections.Generic;
internal partial class GameClientAdapter
{
	/// <summary>
	/// The attribute registers this static method as a callback that native code can call directly,
	/// which ahead-of-time compiled platforms require; the method must stay static for that reason.
	/// The native side passes the client id, a pointer to the message bytes and their count.
	/// </summary>
	[MonoPInvokeCallback(typeof(ClientImport.TReceieveMessageFormServer))]
	static void ReceieveMessageFormServer(int client_id, IntPtr msg_data_ptr, int msg_len)
	{
		try
		{
			// A client id with no registered GameClient drops the message before any bytes are
			// copied or read.
			GameClient game_client = getGameClient(client_id);
			if (game_client == null)
			{
				return;
			}

			// Copying msg_len bytes into a managed array means decoding no longer touches the
			// native buffer. A negative msg_len makes the array allocation throw, and the catch
			// block logs that exception.
			byte[] msg_data = new byte[msg_len];
			System.Runtime.InteropServices.Marshal.Copy(msg_data_ptr, msg_data, 0, msg_len);
			// Every branch below depends on the reads happening in exactly the sender's field
			// order. Reading one field too many or too few shifts every later value in the same
			// message.
			StreamBuffer stream = new StreamBuffer(msg_data, msg_len);
			// Decoding goes on to the module id only when this leading value is zero or more.
			int cmd_id_line = stream.ReadInt32();
			// 行号小于0是转角色后的信息
			if (cmd_id_line < 0)
			{
				return;
			}
			ushort module_id = stream.ReadUInt16();
			// A module id of zero ends decoding with no handler called, because every command
			// branch sits inside this check.
			if (module_id != 0)
			{
				// The command id is compared against each EMsgCmdID value cast to int, one branch
				// after another. The first match wins, and an unknown id passes every test with no
				// effect.
				int cmd_id = stream.ReadInt32();
				if (cmd_id == (int)EMsgCmdID.CMD_CONFIG_UPDATES)//基础条件刷新
				{
					int type = stream.ReadInt32();
					// The cast to EActConfigUpdateType does no range check, so any int32 from the
					// wire reaches the handler. is_open is forwarded as a raw int, and an empty
					// string fills the last argument.
					EActConfigUpdateType t = (EActConfigUpdateType)type;
					int is_open = stream.ReadInt32();
					string file = stream.ReadStr();
					game_client.ReceieveConfigFileFormServer(t, file, is_open, string.Empty);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_ADDTIMES_ACTIVITY_INFO) //充值活动
				{
					GameClient.AddTimesData activity_info = new GameClient.AddTimesData();
					int actFlag = stream.ReadInt32();
					// Only an exact 1 counts as open. The raw actFlag is still forwarded unchanged
					// to the native open-flag setter below.
					activity_info.open_flag = actFlag == 1;
					activity_info.begin_time = stream.ReadInt64();
					activity_info.end_time = stream.ReadInt64();
					activity_info.lave_time = stream.ReadInt64();

					//客户端记录
					activity_info.act_id = stream.ReadInt32();
					// The loop counter is an int compared with a uint count. Each entry is three
					// int32s, for 12 bytes, so for example three sub-types take 36 bytes after the
					// count.
					uint subCount = stream.ReadUInt32();
					activity_info.field_types = new Dictionary<int, GameClient.fieldInfo>();
					for (int m = 0; m < subCount; m++)
					{
						GameClient.fieldInfo infoSub = new GameClient.fieldInfo();
						infoSub.field_type_ = stream.ReadInt32();
						infoSub.open_flag_ = stream.ReadInt32();
						infoSub.mulitiple_flag_ = stream.ReadInt32();
						//该充值类型开启状态客户端控制
						activity_info.field_types.Add(infoSub.field_type_, infoSub);
					}

					//设置充值活动开启标识位
					ClientImport.setAddTimesActivityOpenflag(game_client.local_client_id_, actFlag);
					//设置充值活动子类型开启标识位
					foreach (var item in activity_info.field_types)
					{
						// Each sub-type is pushed to the native side once, after the top-level
						// flag has been set.
						ClientImport.setAddTimesSubActFlag(game_client.local_client_id_, item.Value);
					}
					// The handler runs before m_addTimesData is replaced, so while it executes
					// that field still holds the previous message's data.
					game_client.handleAddTimesData(activity_info);
					game_client.m_addTimesData = activity_info;
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_SHARE_A_GIFT_INFO) //好友见面
				{
					GameClient.ShareAGiftData all_act_info = new GameClient.ShareAGiftData();
					all_act_info.cur_act_info = new GameClient.ActData();
					int open_flag = stream.ReadInt32();
					// The open flag is true only for an exact 1, and it decides below whether a
					// reward table follows on the wire.
					all_act_info.cur_act_info.open_flag = open_flag == 1;
					all_act_info.cur_act_info.begin_time = stream.ReadInt64();
					all_act_info.cur_act_info.end_time = stream.ReadInt64();
					all_act_info.cur_act_info.remain_time = stream.ReadInt64();
					all_act_info.cur_act_info.act_id = stream.ReadInt32();

					// The reward table is present in the message only when the activity is open.
					// When it is closed, reward_info is not assigned here and the next field read
					// is is_pop.
					if (all_act_info.cur_act_info.open_flag)
					{
						all_act_info.reward_info = new //活动奖励
						Dictionary<int, GameClient.PlayerReward>();

						uint count = stream.ReadUInt32();
						for (uint i = 0; i < count; ++i)
						{
							GameClient.PlayerReward reward = new GameClient.PlayerReward();
							int order = stream.ReadInt32();
							// In this layout the reward type comes before the id, and both are
							// four-byte ints. The type is narrowed to a byte, and the count is
							// read as a four-byte float.
							reward.reward_type_ = (byte)stream.ReadInt32();
							reward.reward_id_ = stream.ReadInt32();
							reward.reward_count_ = stream.ReadFloat();
							// Rewards are keyed by their order value. A repeated order throws,
							// which drops the whole message.
							all_act_info.reward_info.Add(order, reward);
						}
					}

					// is_pop is always the last field, whether or not a reward table was read
					// before it.
					int is_pop = stream.ReadInt32();  //0，是自动弹出的活动信息，1是玩家点击活动入口
					game_client.handleShareAGiftAllInfo(all_act_info, is_pop);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_SHARE_A_GIFT_CAN_REWARD)  //是否显示红点
				{
					int flag = stream.ReadInt32();
					game_client.handleShareAGiftStatus(flag);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_VARIETY_STORE_INFO) //多项商店
				{
					GameClient.VarietyStoreData activityInfo = new GameClient.VarietyStoreData();
					int flag = stream.ReadInt32();
					// As elsewhere, only an exact 1 marks the shop as open. The three times follow
					// as int64s.
					activityInfo.open_flag = flag == 1;
					activityInfo.begin_time = stream.ReadInt64();
					activityInfo.end_time = stream.ReadInt64();
					activityInfo.lave_time = stream.ReadInt64();
					game_client.handleRefreshShop(activityInfo);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_FOTUNE_CAT_SIMPLEINFO) //招财猫
				{
					// isOpen is true only when the int32 equals 1. The remaining four fields are
					// passed to the handler in the order they were read.
					bool isOpen = stream.ReadInt32() == 1 ? true : false;
					int limitType = stream.ReadInt32();
					long beginTime = stream.ReadInt64();
					long endTime = stream.ReadInt64();
					long currentTime = stream.ReadInt64();
					game_client.handleFortueCateSimpleInfo(isOpen, limitType, beginTime, endTime, currentTime);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_COMPETION_REPLY)//竞技冲榜信息
				{
					int activeID = stream.ReadInt32();
					int state = stream.ReadInt32();
					// totalTime is an int64. It is followed by a uint32 count of 16-byte reward
					// entries, each made of four int32s.
					long totalTime = stream.ReadInt64();
					List<GameClient.SActivityReward> items = new List<GameClient.SActivityReward>();
					uint size = stream.ReadUInt32();
					for (uint i = 0; i < size; ++i)
					{
						GameClient.SActivityReward item = new GameClient.SActivityReward();
						item.item_id_ = stream.ReadInt32();
						item.state_ = stream.ReadInt32();
						item.cur_ = stream.ReadInt32();
						item.total_ = stream.ReadInt32();

						items.Add(item);
					}

					game_client.handleSpurtInfo(activeID, state, totalTime, items);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_COMPETION_DRAW_REPLY)
				{
					int activeID = stream.ReadInt32();
					int itemSID = stream.ReadInt32();
					game_client.handleSpurtRewardRet(activeID, itemSID);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_COMPETION_MERGE_REFRESH)
				{
					// This refresh carries only the reward list, with no activity id, state or
					// time in front of it.
					List<GameClient.SActivityReward> items = new List<GameClient.SActivityReward>();
					uint size = stream.ReadUInt32();
					for (uint i = 0; i < size; ++i)
					{
						GameClient.SActivityReward item = new GameClient.SActivityReward();
						item.item_id_ = stream.ReadInt32();
						item.state_ = stream.ReadInt32();
						item.cur_ = stream.ReadInt32();
						item.total_ = stream.ReadInt32();

						items.Add(item);
					}
					game_client.freshItemsComplete(items);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_FOTUNE_CAT_DETAILINFO) //招财猫
				{
					GameClient.FontuneCatInfo fotuneInfo = new GameClient.FontuneCatInfo();
					fotuneInfo.bActivityOpen = stream.ReadInt32() == 1 ? true : false;
					fotuneInfo.limitType = stream.ReadInt32();
					fotuneInfo.beginTime = stream.ReadInt64();
					fotuneInfo.endTime = stream.ReadInt64();
					fotuneInfo.currentTime = stream.ReadInt64();
					fotuneInfo.current_lotter_index = stream.ReadInt32();
					// The record count is a signed int32, so zero or a negative count reads no
					// entries and leaves an empty list.
					int lottersize = stream.ReadInt32();
					fotuneInfo.record_lotter_list = new List<int>();
					for (int i = 0; i < lottersize; i++)
					{
						int recordItem = stream.ReadInt32();
						fotuneInfo.record_lotter_list.Add(recordItem);
					}

					int lotterCost = stream.ReadInt32();
					fotuneInfo.lotter_cost_dic = new Dictionary<int, GameClient.FortuneCatItem>();
					for (int i = 0; i < lotterCost; i++)
					{
						GameClient.FortuneCatItem cost = new GameClient.FortuneCatItem();
						cost.fortune_index = stream.ReadInt32();
						cost.cost_diamond = stream.ReadInt32();
						cost.min_diamond = stream.ReadInt32();
						cost.max_diamond = stream.ReadInt32();
						cost.vip_level = stream.ReadInt32();
						// Cost entries are keyed by fortune_index, and a repeated index throws.
						// Each entry is five int32s, for 20 bytes.
						fotuneInfo.lotter_cost_dic.Add(cost.fortune_index, cost);
					}

					game_client.handleFortueCateDetailInfo(fotuneInfo);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_LIMIT_TIME_COMPETITIVE_ACTIVIYT_INFO) //竞技冲榜活动
				{
					int actType = stream.ReadInt32();								// 活动类型 1-7日竞技冲榜       2-单笔充值   3-节日竞技冲榜    4-合服竞技冲榜
					int actState = stream.ReadInt32();                              // 活动状态 -1 没有开启 0- 正常进行中      1-可以领取
					long totalTime = stream.ReadInt64();

					// Unlike the competition reply, the count here is a signed int32, so a
					// negative value yields an empty list.
					int nSize = stream.ReadInt32();
					List<GameClient.SActivityReward> items = new List<GameClient.SActivityReward>();
					for (int i = 0; i < nSize; i++)
					{
						GameClient.SActivityReward item = new GameClient.SActivityReward();
						item.item_id_ = stream.ReadInt32();
						item.state_ = stream.ReadInt32();
						item.cur_ = stream.ReadInt32();
						item.total_ = stream.ReadInt32();

						items.Add(item);
					}

					game_client.handleCompetitiveActivityInfo(actType, actState, totalTime, items);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_LIMIT_TIME_COMPETITIVE_ACTIVIYT_REWARD_RET) //竞技冲榜返回
				{
					int actType = stream.ReadInt32();
					int actState = stream.ReadInt32();
					int itemSid = stream.ReadInt32();
					game_client.handleGetActivityReward(actType, actState, itemSid);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_COMPETITIVE_ACTIVIYT_SEND_ITEM_STATE) //竞技冲榜补发
				{
					// Only one reward entry follows the activity type, with the same four-int32
					// layout as the list entries above.
					int actType = stream.ReadInt32();

					GameClient.SActivityReward item = new GameClient.SActivityReward();
					item.item_id_ = stream.ReadInt32();
					item.state_ = stream.ReadInt32();
					item.cur_ = stream.ReadInt32();
					item.total_ = stream.ReadInt32();

					game_client.handleSendItemState(actType, item);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_UPDATE_FORTUNE_CAT) //招财
				{
					// Four int32s are read and passed to the handler in wire order.
					int index = stream.ReadInt32();
					int gotDia = stream.ReadInt32();
					int player_diamond = stream.ReadInt32();
					int extra = stream.ReadInt32();
					game_client.handleBuyFortueCate(index, gotDia, player_diamond, extra);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_ENHANCE_PROMOTION_MESSAGE) //h豪华充值
				{
					int activityType = stream.ReadInt32();
					long beginTime = stream.ReadInt64();
					long endTime = stream.ReadInt64();
					long currentTime = stream.ReadInt64();
					List<int> rechargeList = new List<int>();
					// A signed int32 count of int32 recharge values follows the three times.
					int nSize = stream.ReadInt32();
					for (int i = 0; i < nSize; ++i)
					{
						int data = stream.ReadInt32();
						rechargeList.Add(data);

					}
					game_client.handleEnhancePromotion(activityType, beginTime, endTime, currentTime, rechargeList);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_TIME_LIMIT_DISCOUNT_STATUS) //h限时折扣
				{
					GameClient.STimeLimitDiscountStatus status = new GameClient.STimeLimitDiscountStatus();

					// open_ stays a raw int rather than being turned into a bool. The three int64
					// times and a signed count of int32 sub-ids follow it.
					status.open_ = stream.ReadInt32();
					status.begin_time_ = stream.ReadInt64();
					status.end_time_ = stream.ReadInt64();
					status.remain_time_ = stream.ReadInt64();

					int nSize = stream.ReadInt32();
					status.subIDs_ = new List<int>();
					for (int i = 0; i < nSize; ++i)
					{
						int data = stream.ReadInt32();
						status.subIDs_.Add(data);
					}
					game_client.handleTimeLimitDiscountStatus(status);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_TIME_LIMIT_DISCOUNT_INFO) //限时折扣活动信息
				{
					GameClient.STimeLimitDiscountData data = new GameClient.STimeLimitDiscountData();

					int nSize = stream.ReadInt32();
					// The dictionary keys are list positions, not ids. For example, values 1, 0, 1
					// on the wire give {0:1, 1:0, 2:1}.
					data.data = new Dictionary<int, int>();
					for (int i = 0; i < nSize; ++i)
					{
						int isDrawed = stream.ReadInt32();
						data.data.Add(i, isDrawed);
					}
					// The new data is stored on the client before the handler is called, so the
					// handler can read it from m_timeLimitDiscountData.
					game_client.m_timeLimitDiscountData = data;
					game_client.handleTimeLimitDiscountData(data);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_DROP_RANK_ACTIVITY_INFO) //兑换榜
				{
					int activityType = stream.ReadInt32();
					int actState = stream.ReadInt32();                              // 活动状态 -1 没有开启 0- 正常进行中      1-可以领取  2-活动结束
					long beginTime = stream.ReadInt64();
					long endTime = stream.ReadInt64();
					long currentTime = stream.ReadInt64();
					long remainTime = stream.ReadInt64();                              // 剩余补发时间
					int totalScore = stream.ReadInt32();                              // 总积分
					int reward_state = stream.ReadInt32();                              // 领奖状态

					List<GameClient.SDropRankItem> items = new List<GameClient.SDropRankItem>();
					// The count is read as a uint32. Each item entry is four int32s.
					uint size = stream.ReadUInt32();
					for (int i = 0; i < size; ++i)
					{
						GameClient.SDropRankItem item = new GameClient.SDropRankItem();
						item.item_sid_ = stream.ReadInt32();
						item.state_ = stream.ReadInt32();
						item.cur_exchange_times_ = stream.ReadInt32();
						item.remain_times_ = stream.ReadInt32();
						items.Add(item);
					}

					game_client.handleDropRankActivityInfo(activityType, actState, beginTime, endTime, currentTime, remainTime, totalScore, reward_state, items);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_DROP_RANK_ACTIVITY_RWARD_RET) //领取兑换榜
				{
					int actType = stream.ReadInt32();
					int actState = stream.ReadInt32();
					game_client.handleGetDropRankActivityReward(actType, actState);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_DROP_RANK_ITEM_INFO) //兑换榜
				{
					GameClient.SDropRankItem item = new GameClient.SDropRankItem();
					item.item_sid_ = stream.ReadInt32();
					item.state_ = stream.ReadInt32();
					item.cur_exchange_times_ = stream.ReadInt32();
					item.remain_times_ = stream.ReadInt32();
					game_client.handleDropRankItemData(item);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_DROP_RANK_INFO_CHANGE) //兑换榜积分发生改变
				{
					int totalScore = stream.ReadInt32();
					game_client.handleDropRankInfoChange(totalScore);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_REDPACKET_REBATE_INFO) //本服红包
				{
					int activityID = stream.ReadInt32();
					int state = stream.ReadInt32();
					int days = stream.ReadInt32();
					long currentTime = stream.ReadInt64();
					int count = stream.ReadInt32();
					List<GameClient.SRedPacketRebateDayData> items = new List<GameClient.SRedPacketRebateDayData>();
					// Each day entry is an int64 followed by a single byte, so it takes 9 bytes.
					// For example, a count of 3 covers 27 bytes.
					for (int i = 0; i < count; ++i)
					{
						GameClient.SRedPacketRebateDayData item = new GameClient.SRedPacketRebateDayData();
						item.money_saved_ = stream.ReadInt64();
						item.drawed_ = stream.ReadByte();
						items.Add(item);
					}

					game_client.handleRedPacketRebate(activityID, state, days, currentTime, items);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_REDPACKET_REBATE_DRAW) //本服红包领取信息
				{
					int activityID = stream.ReadInt32();
					int payPrice = stream.ReadInt32();
					game_client.handleDrawRedPacketRebateReward(activityID, payPrice);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_SNATCH_AWARD_MULTI_RESPONE)//一键领取
				{
					// Reward entries are read only when ret is non-zero and size is positive.
					// Otherwise the handler gets an empty list and any following bytes are left
					// unread.
					int ret = 0;
					ret = stream.ReadInt32();
					int _start_num = stream.ReadInt32();
					int _end_num = stream.ReadInt32();
					int size = stream.ReadInt32();
					List<GameClient.PlayerReward> reward_item_list = new List<GameClient.PlayerReward>();
					if (ret != 0 && size > 0)
					{
						for (uint i = 0; i < size; i++)
						{
							GameClient.PlayerReward reward = new GameClient.PlayerReward();
							// Here the reward id comes before the type, the reverse of the
							// gift-table order above. The count is read as an int32, not a float.
							reward.reward_id_ = stream.ReadInt32();
							reward.reward_type_ = (byte)stream.ReadInt32();
							reward.reward_count_ = stream.ReadInt32();
							reward_item_list.Add(reward);
						}
					}
					game_client.handleSnatchAwardMultiRespone(ret, _start_num, _end_num, reward_item_list);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_SNATCH_AWARD_SINGLE_RESPONE)//单个领取
				{
					int ret = 0;
					ret = stream.ReadInt32();
					int _box_id = stream.ReadInt32();
					int _num = stream.ReadInt32();
					GameClient.PlayerReward reward = new GameClient.PlayerReward();
					// The reward fields are on the wire only when ret is non-zero. For a zero ret
					// the handler gets the reward exactly as constructed.
					if (ret != 0)
					{
						reward.reward_id_ = stream.ReadInt32();
						reward.reward_type_ = (byte)stream.ReadInt32();
						reward.reward_count_ = stream.ReadInt32();
					}
					game_client.handleSnatchAwardSingleRespone(ret, _box_id, _num, reward);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_HOILDAY_INFO)//7日假期
				{
					GameClient.HoildayActInfo info = new GameClient.HoildayActInfo();
					int _res = stream.ReadInt32();
					// The state is true only when the int32 equals 1.
					info.act_state_ = _res == 1; // 0   无活动信息      1有活动信息
					info.act_id_ = stream.ReadInt32();  //活动ID
					info.total_weight_ = stream.ReadInt32(); //总权重
					info.act_over_time_ = stream.ReadInt64();
					game_client.handleHoildayCarnivalInfo(info);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_HOILDAY_DETAILINFO)//7日假期的具体活动
				{
					GameClient.HoildayDeTialInfo holi_detail = new GameClient.HoildayDeTialInfo();
					// Each uint32-counted entry is one int32 index, added in wire order.
					uint size = stream.ReadUInt32();
					int index = 0;
					holi_detail.cur_act_index_ = new List<int>();
					for (uint i = 0; i < size; ++i)
					{
						index = stream.ReadInt32(); //玩家参加了第index个活动
						holi_detail.cur_act_index_.Add(index);
					}

					game_client.handleHoildayDetailInfo(holi_detail);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_CARNIVAL_GLOBAL_INFO)
				{
					GameClient.CarnivalGlobalInfo globalInfo = new GameClient.CarnivalGlobalInfo();
					globalInfo.Global_reward_flag = stream.ReadInt32();
					game_client.handleCarnivalGlobalDetailInfo(globalInfo);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_SNATCH_BOX_RESPONE)
				{
					int ret = 0;
					// This layout matches the multi-award response. The two range numbers must be
					// read to reach the size field.
					ret = stream.ReadInt32();
					int _start_num = stream.ReadInt32();
					int _end_num = stream.ReadInt32();
					int size = stream.ReadInt32();
					List<GameClient.PlayerReward> reward_item_list = new List<GameClient.PlayerReward>();
					if (ret != 0 && size > 0)
					{
						for (int i = 0; i < size; i++)
						{
							GameClient.PlayerReward reward = new GameClient.PlayerReward();
							reward.reward_id_ = stream.ReadInt32();
							reward.reward_type_ = (byte)stream.ReadInt32();
							reward.reward_count_ = stream.ReadInt32();
							reward_item_list.Add(reward);
						}
					}
					game_client.handleSnatchBoxRespone(ret, reward_item_list);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_SNATCH_AWARD_INFO_RESPONE)
				{
					GameClient.SnatchAwardInfo snatchInfo = new GameClient.SnatchAwardInfo();
					snatchInfo.activity_id = stream.ReadInt32();
					snatchInfo.activity_state = stream.ReadInt32();
					// The rest of the message is read only for state 1. Any other state passes a
					// record with only the id and state set.
					if (snatchInfo.activity_state == 1)
					{
						snatchInfo.snatch_times = stream.ReadInt32();
						snatchInfo.lucky_value = stream.ReadInt32();
						snatchInfo.beginTime = stream.ReadInt64();
						snatchInfo.endTime = stream.ReadInt64();
						snatchInfo.currentTime = stream.ReadInt64();

						uint stateCount = stream.ReadUInt32();
						for (uint i = 0; i < stateCount; ++i)
						{
							GameClient.SnatchFuncType funcType = (GameClient.SnatchFuncType)stream.ReadInt32();
							int rewardState = stream.ReadInt32();
							// Assigning through the indexer means a repeated funcType overwrites
							// the earlier state instead of throwing.
							snatchInfo.snatch_box_reward_states[funcType] = rewardState;
						}

						uint costCount = stream.ReadUInt32();
						for (uint i = 0; i < costCount; ++i)
						{
							GameClient.SnatchBugType buyType = (GameClient.SnatchBugType)stream.ReadInt32();
							GameClient.SnatchCostItem costItem = new GameClient.SnatchCostItem();
							costItem.cost_type = (GameClient.ECostType)stream.ReadInt32();
							costItem.cost_num = stream.ReadFloat();
							// Cost items also go in through the indexer, so the last entry for a
							// buy type wins. The cost number is read as a float.
							snatchInfo.snatch_cost_items[buyType] = costItem;
						}

						uint awardCount = stream.ReadUInt32();
						for (uint i = 0; i < awardCount; ++i)
						{
							GameClient.SnatchFuncType funcType = (GameClient.SnatchFuncType)stream.ReadInt32();
							uint itemCount = stream.ReadUInt32();
							// Items are appended only when snatch_award_items already holds an
							// entry for funcType and itemCount is positive.
							if (snatchInfo.snatch_award_items.ContainsKey(funcType) && itemCount > 0)
							{
								for (uint j = 0; j < itemCount; ++j)
								{
									GameClient.PlayerReward reward = new GameClient.PlayerReward();
									reward.reward_id_ = stream.ReadInt32();
									reward.reward_type_ = (byte)stream.ReadInt32();
									reward.reward_count_ = stream.ReadFloat();
									snatchInfo.snatch_award_items[funcType].Add(reward);
								}
							}
						}

						// The final award comes after all award groups, in id, type, float-count
						// order.
						snatchInfo.final_award_item = new GameClient.PlayerReward();
						snatchInfo.final_award_item.reward_id_ = stream.ReadInt32();
						snatchInfo.final_award_item.reward_type_ = (byte)stream.ReadInt32();
						snatchInfo.final_award_item.reward_count_ = stream.ReadFloat();
					}
					game_client.handleSnatchAwardInfoRespone(snatchInfo);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_SNATCH_SIMPLE_INFO_RESPONE)
				{
					int activityID = stream.ReadInt32();
					int activityState = stream.ReadInt32();
					int snatchTimes = stream.ReadInt32();
					// The lucky value is fourth on the wire but is passed as the handler's last
					// argument.
					int luckyValue = stream.ReadInt32();
					long beginTime = stream.ReadInt64();
					long endTime = stream.ReadInt64();
					long currentTime = stream.ReadInt64();
					game_client.handleSnatchSimpleInfoRespone(activityID, activityState, snatchTimes, beginTime, endTime, currentTime, luckyValue);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_GROUP_PURCHASE_SEND)
				{
					// ret is read first but passed as the second argument, after purchaseNum.
					int ret = stream.ReadInt32();
					int purchaseNum = stream.ReadInt32();
					game_client.handleSendGroupPuchase(purchaseNum, ret);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_GROUP_PURCHASE_INFO)
				{
					long totalTime = stream.ReadInt64();
					int count = stream.ReadInt32();
					List<GameClient.GroupPurchaseRecord> records = new List<GameClient.GroupPurchaseRecord>();
					for (int i = 0; i < count; ++i)
					{
						GameClient.GroupPurchaseRecord record = new GameClient.GroupPurchaseRecord();
						// Each record is five int32s, for 20 bytes. The same layout is used by the
						// single-record buy reply below.
						record.purchase_num = stream.ReadInt32();
						record.purchase_times = stream.ReadInt32();
						record.purchase_price = stream.ReadInt32();
						record.original_price = stream.ReadInt32();
						record.total_purchase_times = stream.ReadInt32();
						records.Add(record);
					}
					game_client.handleGetGroupPurchaseInfo(totalTime, records);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_GROUP_PURCHASE_BUY_ITEM)
				{
					int ret = stream.ReadInt32();
					GameClient.GroupPurchaseRecord record = new GameClient.GroupPurchaseRecord();
					record.purchase_num = stream.ReadInt32();
					record.purchase_times = stream.ReadInt32();
					record.purchase_price = stream.ReadInt32();
					record.original_price = stream.ReadInt32();
					record.total_purchase_times = stream.ReadInt32();
					game_client.handleBuyGroupPurchaseItem(ret, record);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_ACTIVITY_SORT_INDEX)
				{
					// The sort type sits before the count on the wire, so it has to be read to
					// reach the activity entries.
					int sortType = stream.ReadInt32();
					Dictionary<int, ActivityInfo> activities = new Dictionary<int, ActivityInfo>();
					uint size = stream.ReadUInt32();
					if (size > 0)
					{
						for (uint i = 0; i < size; ++i)
						{
							ActivityInfo activity = new ActivityInfo();
							activity.activity_id = stream.ReadInt32();
							activity.activity_type = stream.ReadInt32();
							activity.activity_begin_time = stream.ReadInt64();
							activity.activity_end_time = stream.ReadInt64();
							// Activities are keyed by activity_id, and a repeated id throws, which
							// drops the message. Each entry is two int32s and two int64s, for 24
							// bytes.
							activities.Add(activity.activity_id, activity);
						}
					}
					game_client.handleActivitySortIndex(activities);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_DEAL_CARDS)
				{
					// Three int32 values are read and passed in wire order.
					int first = stream.ReadInt32();
					int second = stream.ReadInt32();
					int third = stream.ReadInt32();
					game_client.handleDealCards(first, second, third);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_ITEM_EXCHANGE_ACTIVITY_INFO)
				{
					long totalTime = stream.ReadInt64();
					uint size = stream.ReadUInt32();
					List<GameClient.SItemExchange> items = new List<GameClient.SItemExchange>();
					for (uint i = 0; i < size; ++i)
					{
						GameClient.SItemExchange item = new GameClient.SItemExchange();
						item.item_sid_ = stream.ReadInt32();
						item.state_ = stream.ReadInt32();
						item.exchange_times_ = stream.ReadInt32();
						item.max_times_ = stream.ReadInt32();

						// Each item carries two nested lists, costs then rewards. Their entries
						// use a single-byte type, an int32 id and a float count, for 9 bytes each.
						uint costSize = stream.ReadUInt32();
						List<GameClient.PlayerReward> costItems = new List<GameClient.PlayerReward>();
						for (uint j = 0; j < costSize; j++)
						{
							GameClient.PlayerReward costItem = new GameClient.PlayerReward();
							costItem.reward_type_ = stream.ReadByte();
							costItem.reward_id_ = stream.ReadInt32();
							costItem.reward_count_ = stream.ReadFloat();
							costItems.Add(costItem);
						}
						item.cost_items = costItems;

						uint rewardSize = stream.ReadUInt32();
						List<GameClient.PlayerReward> rewardItems = new List<GameClient.PlayerReward>();
						for (uint j = 0; j < rewardSize; j++)
						{
							GameClient.PlayerReward rewardItem = new GameClient.PlayerReward();
							rewardItem.reward_type_ = stream.ReadByte();
							rewardItem.reward_id_ = stream.ReadInt32();
							rewardItem.reward_count_ = stream.ReadFloat();
							rewardItems.Add(rewardItem);
						}
						item.reward_items = rewardItems;

						items.Add(item);
					}
					game_client.handleItemExchangeActivityInfo(totalTime, items);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_ITEM_EXCHANGE_ACTIVITY_REWARD)
				{
					int ret = stream.ReadInt32();
					int itemSid = stream.ReadInt32();
					game_client.handleItemExchangeActivityReward(ret, itemSid);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_RANKED_ARENA_WORSHIP)
				{
					long firstValue = stream.ReadInt64();
					long secondValue = stream.ReadInt64();
					int result = stream.ReadInt32();
					int worshipFlag = stream.ReadInt32();
					int rewardId = stream.ReadInt32();
					int rewardCount = stream.ReadInt32();
					// The two int64 values reach the handler swapped: secondValue is passed first,
					// then firstValue.
					game_client.handleRankedArenaWorship(secondValue, firstValue, result, worshipFlag, rewardId, rewardCount);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_RANKED_ARENA_WORSHIP_NUM)
				{
					int worshipNum = stream.ReadInt32();
					game_client.handleRankedArenaWorshipNum(worshipNum);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_RANKED_ARENA_TOTAL_WORSHIP)
				{
					long firstValue = stream.ReadInt64();
					long secondValue = stream.ReadInt64();
					// The same swap applies here: the second int64 read is the first argument.
					game_client.handleTRankedArenaWorship(secondValue, firstValue);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_RANKED_ARENA_WORSHIP_REWARD)
				{
					int rewardType = stream.ReadInt32();
					int rewardId = stream.ReadInt32();
					int rewardCount = stream.ReadInt32();
					game_client.handleWorshipReward(rewardType, rewardId, rewardCount);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_RANKED_ARENA_DECLARATION)
				{
					// The declaration text is read with the stream's own string format.
					string declaration = stream.ReadStr();
					game_client.handleRankedArenaDeclaration(declaration);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_RANKED_ARENA_SIGNATURE)
				{
					string signature = stream.ReadStr();
					game_client.handleRankedArenaSignature(signature);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_QUERY_QQ_GROUP_INFO)
				{
					int result = stream.ReadInt32();
					long familyID = stream.ReadInt64();
					// Only a result of 0 carries the group fields, which are read and stored on
					// the client. Any other result clears the stored record and reads nothing
					// further. familyID is read in both cases.
					if (result == 0)
					{
						GameClient.SQQGroupInfo group = new GameClient.SQQGroupInfo();
						group.family_id = familyID;
						group.group_name = stream.ReadStr();
						group.finger_memo = stream.ReadStr();
						group.member_num = stream.ReadInt32();
						group.max_member = stream.ReadInt32();
						group.owner_openid = stream.ReadStr();
						group.admin_openids = stream.ReadStr();
						group.group_openid = stream.ReadStr();
						group.join_group_key = stream.ReadStr();
						group.bindtime = stream.ReadInt64();
						game_client.family_qq_group = group;
					}
					else
					{
						game_client.family_qq_group = null;
					}
					// The handler runs after the stored group record has been set or cleared, so
					// it sees the new state.
					game_client.handleQueryQQGroupInfo(result);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_BIND_QQ_GROUP)
				{
					int result = stream.ReadInt32();
					long familyID = stream.ReadInt64();
					// The bind reply has the same layout and store-or-clear rule as the query
					// reply.
					if (result == 0)
					{
						GameClient.SQQGroupInfo group = new GameClient.SQQGroupInfo();
						group.family_id = familyID;
						group.group_name = stream.ReadStr();
						group.finger_memo = stream.ReadStr();
						group.member_num = stream.ReadInt32();
						group.max_member = stream.ReadInt32();
						group.owner_openid = stream.ReadStr();
						group.admin_openids = stream.ReadStr();
						group.group_openid = stream.ReadStr();
						group.join_group_key = stream.ReadStr();
						group.bindtime = stream.ReadInt64();
						game_client.family_qq_group = group;
					}
					else
					{
						game_client.family_qq_group = null;
					}
					game_client.handleBindQQGroupResp(result);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_UNBIND_QQ_GROUP)
				{
					int result = stream.ReadInt32();
					long familyID = stream.ReadInt64();
					// Only a successful unbind (result 0) clears the stored record. On failure the
					// previous record is kept.
					if (result == 0)
					{
						game_client.family_qq_group = null;
					}
					game_client.handleUnbindQQGroup(result);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_RANKED_ARENA_CHALLENGE_LIST)
				{
					int count = stream.ReadInt32();
					List<GameClient.SChallegeInfo> challengeList = new List<GameClient.SChallegeInfo>();
					// Card sets are keyed by player id. Two entries with the same db_player_id_
					// make Add throw, which drops the whole list.
					Dictionary<long, Dictionary<int, ChallegeCardInfo>> challengeCards = new Dictionary<long, Dictionary<int, ChallegeCardInfo>>();
					for (int i = 0; i < count; ++i)
					{
						GameClient.SChallegeInfo info = new GameClient.SChallegeInfo();
						info.db_player_id_ = stream.ReadInt64();
						info.old_sort_index_ = stream.ReadInt32();
						info.sort_index_ = stream.ReadInt32();
						info.head_icon_id_ = stream.ReadInt32();
						info.player_level_ = stream.ReadInt32();
						info.player_vip_level_ = stream.ReadInt32();
						// These four flags are one byte each, unlike the int32 fields around them.
						info.loginform = stream.ReadByte();
						info.lobbyform = stream.ReadByte();
						info.lobbytrace = stream.ReadByte();
						info.qqvipflag = stream.ReadByte();
						info.win_count_ = stream.ReadInt32();
						info.fability_ = stream.ReadInt32();
						info.challege_grade_ = stream.ReadInt32();
						info.player_pro_ = stream.ReadInt32();
						info.playerName_ = stream.ReadStr();
						info.familyName_ = stream.ReadStr();
						info.wing_id_ = stream.ReadInt32();
						info.fashion_id_ = stream.ReadInt32();
						info.hair_id_ = stream.ReadInt32();
						info.hair_color_ = stream.ReadInt32();
						info.body_id_ = stream.ReadInt32();
						info.body_color_ = stream.ReadInt32();
						info.weapon_level_ = stream.ReadInt32();
						info.worship_number = stream.ReadInt64();
						info.worship_flag = stream.ReadInt32();
						info.declaration_text = stream.ReadStr();
						info.signature_text = stream.ReadStr();

						int cardCount = stream.ReadInt32();
						Dictionary<int, ChallegeCardInfo> cards = new Dictionary<int, ChallegeCardInfo>();
						for (int j = 0; j < cardCount; ++j)
						{
							ChallegeCardInfo card = new ChallegeCardInfo();
							// The slot is a single byte widened to an int key. A repeated slot
							// within one player's cards throws.
							int slot = stream.ReadByte();
							card.card_sid_ = stream.ReadInt32();
							card.fight_ability_ = stream.ReadInt32();
							card.speed_ = stream.ReadInt32();
							card.level_ = stream.ReadByte();
							card.rank_ = stream.ReadByte();
							card.star_ = stream.ReadByte();
							cards.Add(slot, card);
						}
						challengeCards.Add(info.db_player_id_, cards);
						challengeList.Add(info);
					}
					game_client.handleRankedArenaChallengeList(challengeList, challengeCards);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_TIME_LIMIT_GOD_CARD_INFO)
				{
					GameClient.STimeLimitGodCardInfo data = new GameClient.STimeLimitGodCardInfo();
					data.open_ = stream.ReadInt32();
					// Only a positive open_ carries the times, scores, score table and top list.
					// Otherwise those fields stay as constructed.
					if (data.open_ > 0)
					{
						data.begin_time_ = stream.ReadInt64();
						data.end_time_ = stream.ReadInt64();
						data.remain_time_ = stream.ReadInt64();
						data.player_score_ = stream.ReadInt32();
						data.server_score_ = stream.ReadInt32();
						data.god_act_scores_ = new Dictionary<int, int>();
						// The size variable is reused for the top-list count that follows the
						// score pairs.
						int size = stream.ReadInt32();
						for (int i = 0; i < size; ++i)
						{
							int godId = stream.ReadInt32();
							int score = stream.ReadInt32();
							data.god_act_scores_.Add(godId, score);
						}
						data.top_list_ = new List<GameClient.PlayerGodCardActTopItem>();
						size = stream.ReadInt32();
						for (int i = 0; i < size; ++i)
						{
							GameClient.PlayerGodCardActTopItem item = new GameClient.PlayerGodCardActTopItem();
							item.top_ = stream.ReadInt32();
							item.db_player_id_ = stream.ReadInt64();
							item.score_ = stream.ReadInt32();
							item.time = stream.ReadInt64();
							item.name_ = stream.ReadStr();
							data.top_list_.Add(item);
						}
					}
					game_client.handleTimeLimitGodCardInfo(data);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_SHAKE_HEART_APPEAR) //二次摇啊摇活动开启
				{
					// This command has no payload.
					game_client.handleShakeHeartAppear();
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_GET_SHAKE_REWARD) //领取二次摇奖励成功
				{
					GameClient.PlayerReward item = new GameClient.PlayerReward();
					// The reward type comes first here, and the count is an int32.
					item.reward_type_ = (byte)stream.ReadInt32();
					item.reward_id_ = stream.ReadInt32();
					item.reward_count_ = stream.ReadInt32();
					int shake_state = stream.ReadInt32();   // 0-第一次 1-第二次 摇一摇
					int shake_value = stream.ReadInt32();
					int action_type = stream.ReadInt32();   //0-刷新 1-领取
					game_client.handleGetShakeReward(item, shake_state, shake_value, action_type);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_FISH_POND_APPEAR) //钓鱼活动开启
				{
					// All eight values are int32s, including the two times, which differs from the
					// int64 times used by most other activities.
					int _start_time = stream.ReadInt32();
					int _end_time = stream.ReadInt32();
					int _price_for_overrun = stream.ReadInt32();
					int _buy_times_for_diamond = stream.ReadInt32();
					int _daily_free_times = stream.ReadInt32();
					int _vitalitys_per_minute = stream.ReadInt32();
					int _price_for_purchase_vitality = stream.ReadInt32();
					int _up_vitalitys = stream.ReadInt32();
					game_client.handleFishPondConfiginfo(_start_time, _end_time, _price_for_overrun, _buy_times_for_diamond, _daily_free_times, _vitalitys_per_minute, _price_for_purchase_vitality, _up_vitalitys);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_FISHING_ROD_INFO)
				{
					// Three int32s are forwarded in wire order.
					int daily_time = stream.ReadInt32();
					int daily_free_time = stream.ReadInt32();/*应当剩余次数*/
					int vitality = stream.ReadInt32();/*活力值*/
					game_client.handleFishingRodInfo(daily_time, daily_free_time, vitality);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_SEND_FISH_INFO) //钓鱼奖励
				{
					int fish_item_sid = stream.ReadInt32();
					int count_for_current = stream.ReadInt32();
					game_client.handleFishingRewards(fish_item_sid, count_for_current);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_FISH_BUY_VITALITYS)
				{
					int vitality = stream.ReadInt32();
					game_client.handleBuyFishPondVitality(vitality);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_CHARGE_ACTIVITY) //充值返利活动
				{
					int activeID = stream.ReadInt32();
					int state = stream.ReadInt32();
					// The layout matches the competition reply: id, state, int64 time, then a
					// uint32 count of four-int32 entries.
					long totalTime = stream.ReadInt64();

					List<GameClient.SActivityReward> items = new List<GameClient.SActivityReward>();
					uint size = stream.ReadUInt32();
					for (uint i = 0; i < size; ++i)
					{
						GameClient.SActivityReward item = new GameClient.SActivityReward();
						item.item_id_ = stream.ReadInt32();
						item.state_ = stream.ReadInt32();
						item.cur_ = stream.ReadInt32();
						item.total_ = stream.ReadInt32();

						items.Add(item);
					}
					game_client.handleRechargeActInfo(activeID, state, totalTime, items);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_CHARGE_ACTIVITY_DRAW_REPLY) //充值返利活动返回
				{
					int activeID = stream.ReadInt32();
					int itemSid = stream.ReadInt32();
					game_client.handleRechargeRewardRet(activeID, itemSid);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_CHARGE_ACTIVITY_MERGE_REFRESH) //充值返利刷新
				{
					// Like the competition refresh, this command carries only the entry list.
					List<GameClient.SActivityReward> items = new List<GameClient.SActivityReward>();
					uint size = stream.ReadUInt32();
					for (uint i = 0; i < size; ++i)
					{
						GameClient.SActivityReward item = new GameClient.SActivityReward();
						item.item_id_ = stream.ReadInt32();
						item.state_ = stream.ReadInt32();
						item.cur_ = stream.ReadInt32();
						item.total_ = stream.ReadInt32();

						items.Add(item);
					}
					game_client.freshRechargeActItems(items);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_COMOM_DROP_ACT_INFO) //投钱活动信息
				{
					int actID = stream.ReadInt32();
					int actState = stream.ReadInt32();                              // 活动状态：1-开启  2- 关闭
					long totalTime = stream.ReadInt64();

					List<GameClient.SActivityDropItemsInfo> nRecord = new List<GameClient.SActivityDropItemsInfo>();

					uint size = stream.ReadUInt32();
					for (uint i = 0; i < size; ++i)
					{
						GameClient.SActivityDropItemsInfo item = new GameClient.SActivityDropItemsInfo();
						// These three fields are single bytes, so ids and counts above 255 cannot
						// be represented here.
						item.item_sid_ = stream.ReadByte();
						item.remain_counts_ = stream.ReadByte();
						item.state_ = stream.ReadByte();

						item.cost_items_ = new List<GameClient.PlayerReward>();
						// Cost and reward entries both use a byte type, an int32 id and an int32
						// count, for 9 bytes each.
						uint cost_item_size = stream.ReadUInt32();
						for (uint j = 0; j < cost_item_size; j++)
						{
							GameClient.PlayerReward costItem = new GameClient.PlayerReward();
							costItem.reward_type_ = stream.ReadByte();
							costItem.reward_id_ = stream.ReadInt32();
							costItem.reward_count_ = stream.ReadInt32();
							item.cost_items_.Add(costItem);
						}

						item.reward_items_ = new List<GameClient.PlayerReward>();
						uint reward_item_size = stream.ReadUInt32();
						for (uint j = 0; j < reward_item_size; j++)
						{
							GameClient.PlayerReward rewardItem = new GameClient.PlayerReward();
							rewardItem.reward_type_ = stream.ReadByte();
							rewardItem.reward_id_ = stream.ReadInt32();
							rewardItem.reward_count_ = stream.ReadInt32();
							item.reward_items_.Add(rewardItem);
						}

						nRecord.Add(item);
					}

					//actID：1投钱领取 2投钱商店 3投钱投点
					game_client.handleDropItemsActivityInfo(totalTime, actID, actState, nRecord);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_COMOM_DROP_ACT_REWARD_INFO) //投钱活动奖励信息
				{
					int actID = stream.ReadInt32();
					// The reward-info entries are only three bytes each and have no cost or reward
					// lists, unlike the activity-info entries.
					byte activeTimes = stream.ReadByte();
					byte isActivityOn = stream.ReadByte();
					List<GameClient.SActivityDropItemsInfo> data = new List<GameClient.SActivityDropItemsInfo>();

					uint size = stream.ReadUInt32();
					for (uint i = 0; i < size; ++i)
					{

						GameClient.SActivityDropItemsInfo item = new GameClient.SActivityDropItemsInfo();
						item.item_sid_ = stream.ReadByte();
						item.remain_counts_ = stream.ReadByte();
						item.state_ = stream.ReadByte();
						data.Add(item);
					}

					game_client.handleDropRewardInfo(actID, activeTimes, isActivityOn, data);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_COMOM_ACT_DROP_RED_TIPS) //投钱红点
				{
					// haveReward becomes true only when state is exactly 1. Any other value,
					// including 2, passes false.
					bool haveReward = false;
					int state = stream.ReadInt32();
					if (state == 1)//true
					{
						haveReward = true;
					}
					game_client.handleDropRedTipsFresh(haveReward);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_SHOP_DISCOUNT_INFO) //特惠商店信息
				{
					//特惠商店活动开始时间
					string beginTime = stream.ReadStr();
					//特惠商店活动结束时间
					string endTime = stream.ReadStr();
					// The begin and end times arrive as strings. Only the current time is an
					// int64.
					long currentT = stream.ReadInt64();

					game_client.handleShopDiscountTimeInfo(beginTime, endTime, currentT);
				}
				//冲榜整合活动
				else if (cmd_id == (int)EMsgCmdID.CMD_COMMERCE_ACT_TOP_STAT)
				{
					// The stream itself is handed over, and commerceActMgr reads the remaining
					// fields from it. Nothing is read here afterwards.
					game_client.commerceActMgr.synActivityStat(stream, game_client);
				}
				//单个活动刷新
				else if (cmd_id == (int)EMsgCmdID.CMD_COMMERCE_ACT_SWITCH)
				{
					// The rest of this message is also decoded by commerceActMgr from the shared
					// stream.
					game_client.commerceActMgr.singleActivityOperate(stream, game_client);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_TIME_LIMIT_DISCOUNT_OPEN_NOTICE)
				{
					// One int32 count is forwarded.
					int times = stream.ReadInt32();
					game_client.handleTimeLimitDiscountReaminTimes(times);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_ACTIVATE_CODE_EXCHANGE_RESULT)
				{
					int result = stream.ReadInt32();
					int num = stream.ReadInt32();
					List<GameClient.PlayerReward> items = new List<GameClient.PlayerReward>();
					for (int i = 0; i < num; i++)
					{
						// Each reward entry is a byte type, an int32 id and a float count, for 9
						// bytes. The result is cast to the error enum without a range check.
						byte reward_type = stream.ReadByte();
						int reward_id = stream.ReadInt32();
						float reward_count = stream.ReadFloat();
						items.Add(new GameClient.PlayerReward()
						{
							reward_type_ = reward_type,
							reward_id_ = reward_id,
							reward_count_ = reward_count,
						});
					}
					game_client.handleActivateCodeExchange((GameClient.E_ActivateCodeExchangeErrorType)result, items);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_COMOM_SYN_SELECT_GIVE_ACT)
				{
					long bTime = stream.ReadInt64();
					long eTime = stream.ReadInt64();
					int actState = stream.ReadInt32();
					int configID = stream.ReadInt32();
					int actID = stream.ReadInt32();
					int isDraw = stream.ReadInt32();
					int optionID = stream.ReadInt32();
					List<GameClient.PlayerReward> items = new List<GameClient.PlayerReward>();
					int monthcard_id = -1;
					int type = -1;
					// The option id decides what follows. Option 0 has a month card id, a type and
					// exactly four three-int32 rewards, which is 8 + 4×12 = 56 bytes. Option 1 has
					// the id, the type and one reward. Option 2 has only the id and the type. Any
					// other option reads nothing and passes -1 for both plus an empty list.
					switch (optionID)
					{
						case 0:
							monthcard_id = stream.ReadInt32();
							type = stream.ReadInt32();
							for (uint i = 0; i < 4; i++)
							{
								var item = new GameClient.PlayerReward();
								item.reward_type_ = (byte)stream.ReadInt32();
								item.reward_id_ = stream.ReadInt32();
								item.reward_count_ = stream.ReadInt32();
								items.Add(item);
							}
							break;
						case 1:
							monthcard_id = stream.ReadInt32();
							type = stream.ReadInt32();
							var item1 = new GameClient.PlayerReward();
							item1.reward_type_ = (byte)stream.ReadInt32();
							item1.reward_id_ = stream.ReadInt32();
							item1.reward_count_ = stream.ReadInt32();
							items.Add(item1);
							break;
						case 2:
							monthcard_id = stream.ReadInt32();
							type = stream.ReadInt32();
							break;
					}

					game_client.handleSelectGiveActivity(actID, bTime, eTime, actState, configID, optionID, monthcard_id, type, isDraw, items);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_SYN_BACK_CREDIT)
				{
					var backflow_credit = stream.ReadInt32();
					// The credit is stored on the player before the handler, so the handler can
					// read the updated value.
					game_client.player_.backflow_credit_ = backflow_credit;
					game_client.handleBackflowCreditChange(backflow_credit);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_REPORT_SQ_INVITE_INFO)
				{
					// An int32 activity type is followed by two strings, which are forwarded as
					// read.
					var acttype = stream.ReadInt32();
					var openid = stream.ReadStr();
					var item = stream.ReadStr();
					game_client.handleFriendCallback(acttype, openid, item);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_SQ_INVITE_CALLBACK)
				{
					var result = stream.ReadInt32();
					var openid = stream.ReadStr();
					// The bound open id is stored only on success (1), as BindFriendSys shows it.
					if (result == 1)
					{
						game_client.bind_friend_open_id_ = openid;
					}
					// The handler is called whatever the result, after the open id has been stored
					// on success.
					game_client.handleFriendBind(result, openid);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_QUERY_BIND_FRIEND)
				{
					var nickName = stream.ReadStr();
					var headImageUrl = stream.ReadStr();
					var vipLevel = stream.ReadInt32();
					var playerLevel = stream.ReadInt32();

					// The first friend whose name_ equals nickName is updated before the handler
					// runs. The search stops at that match, and no match leaves the list
					// unchanged.
					for (int i = 0; i < game_client.friend_sys_.qq_friends_.Count; i++)
					{
						var friendInfo = game_client.friend_sys_.qq_friends_[i];
						if (friendInfo.name_ == nickName)
						{
							game_client.friend_sys_.qq_friends_[i].level_ = vipLevel;//测试用！修改玩家返回信息字段含义
							break;
						}
					}
					game_client.handleFriendBindQueryResult(nickName, headImageUrl, vipLevel, playerLevel);
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_BACK_FLOW)
				{
					int nSubType = 0;
					// The sub-type chooses one of seven layouts. A value with no case reads
					// nothing further and calls no handler.
					nSubType = stream.ReadInt32();
					switch (nSubType)
					{
						case 0:// 数据刷新
							// Sub-type 0 is a full refresh. It writes the bound open id and the
							// backflow settings straight into client state, in wire order.
							game_client.bind_friend_open_id_ = stream.ReadStr();
							game_client.backflow_info.is_open = stream.ReadInt32();
							game_client.backflow_info.cycle_days = stream.ReadInt32();
							game_client.backflow_info.level1Days = stream.ReadInt32();
							game_client.backflow_info.level2Days = stream.ReadInt32();
							game_client.backflow_info.level3Days = stream.ReadInt32();
							game_client.backflow_info.expItem_id = stream.ReadInt32();
							game_client.backflow_info.cardItem_id = stream.ReadInt32();
							game_client.backflow_info.slotHalfPriceNum = stream.ReadInt32();
							game_client.backflow_info.slotFreeNum = stream.ReadInt32();
							game_client.backflow_info.slotDropItemRate = stream.ReadFloat();
							game_client.backflow_info.logout_days_ = stream.ReadInt32();

							game_client.backflow_info.end_time = stream.ReadInt64();
							// These two values are single bytes and follow the int64 end time.
							game_client.backflow_info.goldexplore = stream.ReadByte();
							game_client.backflow_info.slotResetTotal = stream.ReadByte();

							int nBasecount;
							nBasecount = stream.ReadInt32();
							for (int i = 0; i < nBasecount; ++i)
							{
								int nActiveId;
								nActiveId = stream.ReadInt32();
								// Each activity id is appended to dropRate.
								game_client.backflow_info.dropRate.Add(nActiveId);
							}

							nBasecount = stream.ReadInt32();
							for (int i = 0; i < nBasecount; ++i)
							{
								int id, value;
								id = stream.ReadInt32();
								value = stream.ReadInt32();
								// Writing through the indexer means a repeated id keeps the last
								// value received. The done table below follows the same rule.
								game_client.activity_type_progress[id] = value;
							}

							nBasecount = stream.ReadInt32();
							for (int i = 0; i < nBasecount; ++i)
							{
								int id, value;
								id = stream.ReadInt32();
								value = stream.ReadInt32();
								game_client.activity_type_done[id] = value;
							}

							nBasecount = stream.ReadInt32();
							for (int i = 0; i < nBasecount; ++i)
							{
								GameClient.SBackflowData data;
								data = new GameClient.SBackflowData();
								// guid_ is a single byte and is the key into backflow_datas_, so
								// at most 256 distinct entries can be addressed.
								data.guid_ = stream.ReadByte();
								data.exp_ = stream.ReadInt32();
								data.coin_ = stream.ReadInt32();
								data.complete_value_ = stream.ReadInt32();
								data.state_ = stream.ReadByte();
								data.is_daily_ = stream.ReadByte();
								data.main_type_ = stream.ReadByte();
								data.second_type_ = stream.ReadByte();
								data.third_type_ = stream.ReadByte();

								data.need_value_ = stream.ReadInt32();
								data.cur_levelDays = stream.ReadInt32();
								data.mainTypeTitle = stream.ReadStr();
								data.scecondTypeTitle = stream.ReadStr();
								data.showProgress = stream.ReadInt32();
								data.jumpSys = stream.ReadInt32();
								data.showTyp = stream.ReadInt32();
								data.rewards_ = new List<GameClient.PlayerReward>();
								// The reward count is read once as the loop's start value and
								// counted down. Zero or a negative count reads no rewards.
								for (int j = stream.ReadInt32(); j > 0; --j)
								{
									GameClient.PlayerReward reward;
									reward = new GameClient.PlayerReward();
									reward.reward_type_ = (byte)stream.ReadInt32();
									reward.reward_id_ = stream.ReadInt32();
									reward.reward_count_ = stream.ReadInt32();
									data.rewards_.Add(reward);
								}
								var str = stream.ReadStr();
								data.content = str;
								//加载活动主要信息
								if (game_client.backflow_datas_.ContainsKey(data.guid_))
								{
									// An existing entry for the guid is replaced, and a new guid
									// is added, so the latest refresh always wins.
									game_client.backflow_datas_[data.guid_] = data;
								}
								else
								{
									game_client.backflow_datas_.Add(data.guid_, data);
								}

								// The nested index is built level by level as needed. For example,
								// types (2,5,7) on an empty index create {2:{5:{7:data}}}, and a
								// later (2,5,8) adds a key to that same innermost dictionary.
								if (game_client.backflow_datas_by_value_.ContainsKey(data.main_type_))
								{
									if (game_client.backflow_datas_by_value_[data.main_type_].ContainsKey(data.second_type_))
									{
										// In the nested by-type index, an existing third-type
										// entry is replaced, so a refresh that reuses a type triple
										// stores the same object that backflow_datas_ holds.
										if (!game_client.backflow_datas_by_value_[data.main_type_][data.second_type_].ContainsKey(data.third_type_))
										{
											game_client.backflow_datas_by_value_[data.main_type_][data.second_type_].Add(data.third_type_, data);
										}
										else
										{
											game_client.backflow_datas_by_value_[data.main_type_][data.second_type_][data.third_type_] = data;
										}
									}
									else
									{
										// The second level is missing for this main type, so a new
										// inner dictionary holding only this entry is attached.
										Dictionary<byte, GameClient.SBackflowData> dic2 = new Dictionary<byte, GameClient.SBackflowData>();
										dic2.Add(data.third_type_, data);
										game_client.backflow_datas_by_value_[data.main_type_].Add(data.second_type_, dic2);

									}
								}
								else
								{
									// A main type seen for the first time gets all three levels
									// created at once.
									Dictionary<byte, System.Collections.Generic.Dictionary<byte, GameClient.SBackflowData>> dic = new Dictionary<byte, System.Collections.Generic.Dictionary<byte, GameClient.SBackflowData>>();
									Dictionary<byte, GameClient.SBackflowData> dic2 = new Dictionary<byte, GameClient.SBackflowData>();
									dic2.Add(data.third_type_, data);
									dic.Add(data.second_type_, dic2);
									game_client.backflow_datas_by_value_.Add(data.main_type_, dic);
								}

							}
							// The handler runs once, after every entry has been loaded into both
							// indexes.
							game_client.handleBackflowSynState();
							break;
						case 1://请求领取奖励，返回sid是奖励的id
							// Sub-type 1 entries carry guid and state as int32s, which are
							// narrowed to bytes here.
							var num = stream.ReadInt32();
							var data1 = new List<GameClient.SBackflowAwardInfo>();
							for (int i = 0; i < num; i++)
							{
								var info = new GameClient.SBackflowAwardInfo()
								{
									guid = (byte)stream.ReadInt32(),
									result = stream.ReadInt32(),
									state = (byte)stream.ReadInt32(),
								};
								data1.Add(info);
							}
							game_client.handleBackFlowReqRward(data1);
							break;
						case 2://主动更新子活动
							// Sub-type 2 updates only guids already in backflow_datas_. For an
							// unknown guid all six values are still read, to keep position, and
							// then discarded. This sub-type calls no handler.
							var n = stream.ReadInt32();
							for (int i = 0; i < n; i++)
							{
								var guid = (byte)stream.ReadInt32();
								var state = stream.ReadByte();
								var comlete_value = stream.ReadInt32();
								var base_id = stream.ReadInt32();
								var base_value = stream.ReadInt32();
								var cur_progress = stream.ReadInt32();
								if (game_client.backflow_datas_.ContainsKey(guid))
								{
									game_client.backflow_datas_[guid].state_ = state;
									game_client.backflow_datas_[guid].complete_value_ = comlete_value;
									// The progress and done tables are updated only for a known
									// guid, keyed by base_id.
									game_client.activity_type_progress[base_id] = cur_progress;
									game_client.activity_type_done[base_id] = base_value;
								}
							}
							break;
						case 3://每日登录额外获得的提示store
							// The tip count is a byte. Only a positive count clears the previous
							// tips, stores the new ones and calls the handler; a count of zero
							// leaves the old tips in place.
							var data2 = stream.ReadByte();
							if (data2 > 0)
							{
								game_client.backflow_credit_tips.Clear();
								for (byte i = 0; i < data2; i++)
								{
									string add_info = stream.ReadStr();//每日登陆额外获得***FLow币
									game_client.backflow_credit_tips.Add(add_info);
								}
								game_client.handleBackflowShopTips(game_client.backflow_credit_tips);
							}
							break;
						case 4:
							// The sub-id arrives as an int32 and is narrowed to a byte. The state
							// is a single byte.
							var subID = (byte)stream.ReadInt32();
							var sub_state = stream.ReadByte();
							game_client.handleBackFlowPrivilegeState(subID, sub_state);
							break;
						case 5://活动到期
							var state_end = stream.ReadInt32();
							//   0-未开启  1-进行中
							game_client.backflow_info.is_open = state_end;
							game_client.handleBackFlowEndState(state_end);

							break;
						case 6:
							// Sub-type 6 replaces the reward lists of known guids. The handler is
							// called once after the loop, even when no guid matched.
							var sub_num = stream.ReadInt32();
							for (int i = 0; i < sub_num; i++)
							{
								byte sub_guid = stream.ReadByte();
								Int32 reward_num = stream.ReadInt32();
								var rewards = new List<GameClient.PlayerReward>();

								for (int j = 0; j < reward_num; j++)
								{
									var reward = new GameClient.PlayerReward();
									reward.reward_type_ = (byte)stream.ReadInt32();
									reward.reward_id_ = stream.ReadInt32();
									reward.reward_count_ = stream.ReadInt32();
									rewards.Add(reward);
								}

								if (game_client.backflow_datas_.ContainsKey(sub_guid))
								{
									// The old list object is emptied before the new list is
									// assigned, so any other reference to the old list also sees
									// it empty.
									game_client.backflow_datas_[sub_guid].rewards_.Clear();
									game_client.backflow_datas_[sub_guid].rewards_ = rewards;
								}
							}
							game_client.handleBackFlowCsvUpdate();
							break;
					}
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_COMOM_ACT_ADAPTER)
				{
					// Only flag 0 carries data. Every other flag reads nothing more.
					int flag = stream.ReadInt32();
					switch (flag)
					{
						case 0:
							// is_show is set before the five strings are read. A failed read
							// therefore leaves it true with only some strings updated.
							game_client.plat_comment_info.is_show = true;
							game_client.plat_comment_info.addr_comment = stream.ReadStr();
							game_client.plat_comment_info.title_content = stream.ReadStr();
							game_client.plat_comment_info.text_content = stream.ReadStr();
							game_client.plat_comment_info.refuse_button = stream.ReadStr();
							game_client.plat_comment_info.accept_button = stream.ReadStr();

							game_client.handlePlatformComment();
							break;
						default:
							break;
					}
				}
				else if (cmd_id == (int)EMsgCmdID.CMD_SQ_INVITE_INFO)
				{
					// Only the bound open id is stored, and no handler is called for this command.
					game_client.bind_friend_open_id_ = stream.ReadStr();
				}
			}
		}
		catch (Exception e)
		{
			// Any read past the end or duplicate key lands here; the message is logged at normal
			// level and dropped without partial handling beyond what already ran. The exception
			// text is logged as it is.
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, e.ToString());
		}
	}
}
