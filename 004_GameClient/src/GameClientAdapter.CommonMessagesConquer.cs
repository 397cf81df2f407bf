/*
 * Queues text commands per client, drives the per-frame update of every registered GameClient, and
 * receives callbacks from the native layer in ClientImport. gameUpdate takes the commands queued
 * by setCommand, then runs pre-update, the network pump, step-by-step config loading (started by
 * beginLoadEvn), per-client update and engine update, and finally closes clients marked as closed.
 * The bind methods register static handlers with ClientImport and keep the delegates in fields, so
 * the objects stay reachable while native code holds them. Each handler looks up the client by
 * local id and returns quietly if none is found. It then unmarshals the native pointers, writes
 * the data into conquer_system_ or passes it to the client, and logs; exceptions are caught and
 * logged.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.InteropServices;


internal partial class GameClientAdapter
{
	/// <summary>
	/// Queues one command string for a client and always returns true. command_run_state_ is 1
	/// while the list is being changed and 0 afterwards; gameUpdate only picks up the queue when it
	/// reads 0. Commands keep their order, and duplicates are kept.
	/// </summary>
	public static bool setCommand(int client_id, string cmd_str)
	{
		command_run_state_ = 1;
		if (wait_commands_ == null)
		{
			// The queue is created lazily on first use, so it is null until the first command
			// arrives.
			wait_commands_ = new Dictionary<int, List<string>>();
		}
		if (!wait_commands_.ContainsKey(client_id))
		{
			wait_commands_[client_id] = new List<string>();
		}
		wait_commands_[client_id].Add(cmd_str);
		command_run_state_ = 0;
		return true;
	}
	/// <summary>
	/// Starts loading configs. State 2 marks loading in progress, and loadConfigs returns the
	/// number of files. A negative result sets state 3 at once and index -1, so gameUpdate never
	/// enters its load step. Otherwise index 0 lets gameUpdate load one step per frame.
	/// </summary>
	public static void beginLoadEvn()
	{
		GameClient.client_load_state_ = 2;
		GameClient.load_file_max_ = ClientImport.loadConfigs();
		if (GameClient.load_file_max_ < 0)
		{
			GameClient.client_load_state_ = 3;
			GameClient.load_file_index_ = -1;
		}
		else
		{
			GameClient.load_file_index_ = 0;
		}
	}

	/// <summary>
	/// Clears the context client before the native work is shut down, so it does not keep pointing
	/// at a client from the closed session.
	/// </summary>
	public static void closeGameWork()
	{
		context_client_ = null;
		ClientImport.closeGameWork();
	}

	/// <summary>
	/// Runs one frame in a fixed order: queued commands, before_update, network receive, one config
	/// load step, update/client_tick, native gameWorkUpdate, then closing marked clients. It always
	/// returns true. Any exception ends the rest of the frame and is logged.
	/// </summary>
	public static bool gameUpdate()
	{
		try
		{
			if (command_run_state_ == 0 && wait_commands_ != null)
			{
				// A plain reference assignment, so commands_ and wait_commands_ are the same
				// dictionary. Clearing wait_commands_ below therefore empties what was just
				// processed.
				commands_ = wait_commands_;
			}

			if (command_run_state_ == 0 && commands_ != null)
			{
				foreach (var kvp in commands_)
				{
					// Commands for an unknown client id are skipped here. They are still dropped
					// when the queue is cleared, so they are not retried.
					GameClient i = getGameClient(kvp.Key);
					if (i == null)
					{
						continue;
					}
					// context_client_ names the client being served while its commands run, and is
					// reset to null after that client's list.
					context_client_ = i;
					foreach (string s in kvp.Value)
					{
						string ss = s;
						// Only the first word selects a local command, for example "timer 5" gives
						// "timer". A leading space gives index 0, which fails the check, so the
						// whole string is compared.
						int index = s.IndexOf(' ');
						if (index > 0)
						{
							ss = s.Substring(0, index);
						}
						if (ss == "timer")
						{
							// Seconds elapsed from base_date_ to the current server time. The same
							// value is fed to gameWorkUpdate later in the frame.
							TimeSpan cur_time = GameClient.server_time - GameClient.base_date_;
							outputLog(GameClient.EGameLogLevel.EGameLogLevel_debug, "Current time is " + cur_time.TotalSeconds);
						}
                        else if (ss == "countClient")
                        {
                            int null_count = 0, dead_count = 0, alive_count = 0;
                            int total = game_clients_.Count;

                            foreach (var p in game_clients_)
                            {
                                if (p.Value == null)
                                {
                                    null_count++;
                                    outputLog(GameClient.EGameLogLevel.EGameLogLevel_debug, "null client " + p.Key);
                                }
                                else
                                {
                                    // A client counts as dead when its last fight is more than 60
                                    // seconds before the local clock. Example: 5 entries, one null
                                    // and two with stale fights, logs
                                    // Total:5,alive:2,dead:2,null:1.
                                    if ((DateTime.Now - p.Value.last_fight_time_).TotalSeconds > 60)
                                    {
                                        dead_count++;
                                        outputLog(GameClient.EGameLogLevel.EGameLogLevel_debug, "dead client " + p.Key);
                                    }
                                    else
                                        alive_count++;
                                }
                            }
                            outputLog(GameClient.EGameLogLevel.EGameLogLevel_debug, string.Format("Total:{0},alive:{1},dead:{2},null:{3}", total, alive_count, dead_count, null_count));
                        }
						// Every command is forwarded in full, arguments included, even "timer" and
						// "countClient" after their local logging.
						ClientImport.handleTextInput(i.local_client_id_, s);
					}
					context_client_ = null;
				}
				// Runs only when command_run_state_ was 0. If setCommand was mid-append, the queue
				// waits untouched for a later frame.
				commands_ = null;
				if (wait_commands_ != null)
				{
					wait_commands_.Clear();
				}
			}

			// before_update runs for every registered client, closed ones included, before
			// messages are received.
			foreach (var p in game_clients_)
			{
				context_client_ = p.Value;
				p.Value.before_update();
				context_client_ = null;
			}
			// Exactly one receive path runs per frame, chosen by GameClient.USE_NETSESSION.
			if (GameClient.USE_NETSESSION)
			{
				Net_Update();
			}
			else
			{
				recvMessages();
			}
			// Loads configs one step per frame: doLoadConfig returns the next index, or a negative
			// value when finished. Example: 0 gives 1, then 2, then -1, which sets state 3 and
			// logs. While a step returns a non-negative index, the frame returns early, so client
			// update, engine update and closing do not run until loading ends.
			if (GameClient.load_file_index_ >= 0)
			{
				int last_index = GameClient.load_file_index_;
				GameClient.load_file_index_ = ClientImport.doLoadConfig(GameClient.load_file_index_);

				if (GameClient.load_file_index_ < 0)
				{
					GameClient.client_load_state_ = 3;
					GameClient.load_file_index_ = -1;
					outputLog(GameClient.EGameLogLevel.EGameLogLevel_debug, "GameWorkEnv Load OK, Please Login...");
				}
				else
				{
					return true;
				}
			}
			// update and client_tick run only for clients not in the Close state.
			foreach (var p in game_clients_)
			{
				context_client_ = p.Value;

				// 客户端已关闭，不再更新
				if (context_client_.client_work_state_ == GameClient.EWorkState.EWorkState_Close)
				{
					continue;
				}

				p.Value.update();
				p.Value.client_tick();
				context_client_ = null;
			}
			{
				// The elapsed time is computed once and shared by all clients in this frame.
				TimeSpan cur_time = GameClient.server_time - GameClient.base_date_;
				foreach (var p in game_clients_)
				{
					context_client_ = p.Value;
					// 客户端已关闭，不再更新
					if (context_client_.client_work_state_ == GameClient.EWorkState.EWorkState_Close)
					{
						// Closed clients are only collected here. They are closed after this loop,
						// so unregistering does not happen while game_clients_ is being
						// enumerated.
						wait_close_clients_[p.Key] = context_client_;
						continue;
					}

					ClientImport.gameWorkUpdate(p.Value.local_client_id_, cur_time.TotalSeconds);

					// Checked again because gameWorkUpdate can switch a client to Close. Such a
					// client is then closed in this same frame.
					if (context_client_.client_work_state_ == GameClient.EWorkState.EWorkState_Close)
					{
						wait_close_clients_[p.Key] = context_client_;
						continue;
					}
					context_client_ = null;
				}
			}

			//关闭标记为关闭的客户端
			foreach (var kvp in wait_close_clients_)
			{
				int local_client_id = kvp.Key;
				// 先调用引擎端关闭函数
				ClientImport.closeGameClient(local_client_id);

				// 然后关闭网络端对象
				closeNetClient(kvp.Value);
				// resetGameClient runs only when the client's own id matches the key it was
				// registered under, or is 0.
				if (local_client_id == kvp.Value.local_client_id_ || kvp.Value.local_client_id_ == 0)
				{
					kvp.Value.resetGameClient();
				}

				// 最后解除注册
				unregGameClient(local_client_id);
			}
			// Emptied so each marked client is closed only once.
			wait_close_clients_.Clear();
		}
		catch (Exception e)
		{
			// Clears the context so a client half-way through its update is not left as current
			// after the failure.
			context_client_ = null;
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_debug, e.ToString());
		}
		return true;
	}

	/// <summary>
	/// Registers the common-message callback with the native side. The delegate is kept in
	/// d_HandleCommonMessage so it stays reachable while native code may call it.
	/// </summary>
	public static void bindCommonFunc()
	{
		ClientImport.set_handleCommonMessage(d_HandleCommonMessage = new ClientImport.ThandleCommonMessage(HandleCommonMessageCmd));
	}

	/// <summary>
	/// Native entry point for common messages, passing up to 30 pointer arguments. The int msg is
	/// cast to EDll2CS without a range check. The message is logged only after dispatch has
	/// returned without throwing.
	/// </summary>
	private static void HandleCommonMessageCmd(int local_client_id, int msg, int obj_count, [In, MarshalAs(UnmanagedType.LPArray, SizeConst = 30)] IntPtr[] objs)
	{
		try
		{
			GameClient game_client = GameClientAdapter.getGameClient(local_client_id);
			if (game_client == null)
			{
				return;
			}
			GameClient.EDll2CS emsg = (GameClient.EDll2CS)msg;
			GameClientAdapter.HandleCommonMessageCmd_inner(game_client, emsg, obj_count, objs);
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "HandleCommonMessageCmd:[" + emsg.ToString() + "]!");
		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_debug, e.ToString());
		}
	}
	/// <summary>
	/// Reads an SIntObj from native memory and returns its m_data, or 0 when the unmarshalled
	/// object is null.
	/// </summary>
	private static int GetInt(IntPtr pdata)
	{
		int ret = 0;
		GameClient.SIntObj o = (GameClient.SIntObj)System.Runtime.InteropServices.Marshal.PtrToStructure(pdata, typeof(GameClient.SIntObj));
		if (o != null)
		{
			ret = o.m_data;
		}
		return ret;
	}
	/// <summary>
	/// Same as GetInt but for SInt64Obj, giving 0 when the object is null.
	/// </summary>
	private static Int64 GetInt64(IntPtr pdata)
	{
		Int64 ret = 0;
		GameClient.SInt64Obj o = (GameClient.SInt64Obj)System.Runtime.InteropServices.Marshal.PtrToStructure(pdata, typeof(GameClient.SInt64Obj));
		if (o != null)
		{
			ret = o.m_data;
		}
		return ret;
	}
	/// <summary>
	/// Reads an SStrObj and returns its m_data, or string.Empty when the object is null.
	/// </summary>
	private static string GetStr(IntPtr pdata)
	{
		string str = string.Empty;
		GameClient.SStrObj o = (GameClient.SStrObj)System.Runtime.InteropServices.Marshal.PtrToStructure(pdata, typeof(GameClient.SStrObj));
		if (o != null)
		{
			str = o.m_data;
		}
		return str;
	}

    /// <summary>
    /// Unmarshals any structure type at the pointer with no null handling, so a zero pointer is
    /// left to PtrToStructure.
    /// </summary>
    private static T GetObj<T>(IntPtr pdata)
    {
        T ret = (T)System.Runtime.InteropServices.Marshal.PtrToStructure(pdata, typeof(T));
        return ret;
    }


	/// <summary>
	/// Dispatches one common message by type. Each case reads its arguments from fixed slots of
	/// objs. Only a negative obj_count or a null client stops processing; message types without a
	/// case are ignored.
	/// </summary>
	private static void HandleCommonMessageCmd_inner(GameClient game_client, GameClient.EDll2CS eMsg, int obj_count, [In, MarshalAs(UnmanagedType.LPArray, SizeConst = 30)] IntPtr[] objs)
	{
		if (game_client == null)
		{
			return;
		}

		if (obj_count < 0)
		{
			return;
		}


		switch (eMsg)
		{
		// The test message is accepted and does nothing.
		case GameClient.EDll2CS.EDll2CS_Test:
			break;
        case GameClient.EDll2CS.EDll2CS_RefreshQQAward:
            {
                int type_flag = GetInt(objs[0]);
                int qq_vip   = GetInt(objs[1]);
                game_client.handleRefreshQQVipUI(type_flag, qq_vip);
            }
            break;
        case GameClient.EDll2CS.EDll2CS_ChallegeShow:
            {
                game_client.handleShowChallegeUI();
            }
            break;
        case GameClient.EDll2CS.EDll2CS_GetAllSceneEvent:
            {
                // Slot 0 holds a result code and slot 1 an event count. The pair ret 4 with count
                // 0 means slot 2 holds a tuhaoCatInfoAttr instead of events.
                int ret = GetInt(objs[0]);
                int event_num = GetInt(objs[1]);
                if (ret == 4 && event_num == 0)
                {
                    GameClient.tuhaoCatInfoAttr info = new GameClient.tuhaoCatInfoAttr();
                    info = (GameClient.tuhaoCatInfoAttr)System.Runtime.InteropServices.Marshal.PtrToStructure(objs[2], typeof(GameClient.tuhaoCatInfoAttr));
                    game_client.HandleGetTuHaoCatData(info.type, info);
                }
                else
                {
                    List<GameClient.SEventData> lst = new List<GameClient.SEventData>();
                    // Events sit in slots 2 to 9, so at most 8 are read whatever event_num says.
                    // Example: event_num 3 reads slots 2, 3 and 4, and skips any zero pointer.
                    for (int i = 2; i < 10 && i < event_num + 2; ++i)
                    {
                        if (objs[i] == System.IntPtr.Zero)
                            continue;
                        GameClient.SEventData data = GetObj<GameClient.SEventData>(objs[i]);
                        lst.Add(data);
                    }
                    // A negative ret skips the new-event notice, but the event list is still
                    // passed on.
                    if (ret >= 0)
                        game_client.handleNewSceneEvent(ret);
                    game_client.handleAllSceneEvent(lst);
                }
            }
            break;
        case GameClient.EDll2CS.EDll2CS_SceneEventNewAdd:
            {
                int num = GetInt(objs[0]);
                game_client.handleNewSceneEventNum(num);
            }
            break;
        case GameClient.EDll2CS.EDll2CS_SceneGameResult:
            {
                int level = GetInt(objs[0]);
                int success = GetInt(objs[1]);
                int used_time = GetInt(objs[2]);
                game_client.handleSceneGameResult(level, success, used_time);
            }
            break;
        case GameClient.EDll2CS.EDll2CS_RefreshWeaponAttr:
            {
                int kun_enegy = GetInt(objs[0]);
                int kun_enegy_level = GetInt(objs[1]);
                int palyer_weapon_type = GetInt(objs[2]);
                game_client.handleSpecialWeaponAttr(kun_enegy,kun_enegy_level,palyer_weapon_type);
            }
            break;

        case GameClient.EDll2CS.EDll2CS_RefreshPrayLots:
            {
                int actId = GetInt(objs[0]);
                int PrayType = GetInt(objs[1]);
                int itemId = GetInt(objs[2]);
                int itemCount = GetInt(objs[3]);
                int roomId = GetInt(objs[4]);
                game_client.handlePrayLotsMessage(actId, PrayType, itemId, itemCount, roomId);
            }
            break;
        case GameClient.EDll2CS.EDll2CS_GetPrayLotsInfo:
            {
                int result = GetInt(objs[0]);
                int huobaoNOne = GetInt(objs[1]);
                int hubaoNTwo = GetInt(objs[2]);
                game_client.handlePrayLotsActivityInfo(result, huobaoNOne, hubaoNTwo);
            }
            break;
        case GameClient.EDll2CS.EDll2CS_RefreshPrayLotsRank:
            {
                // After result and count, entries follow as name/value pairs from slot 2. Example:
                // count 2 reads slots 2 and 3, then 4 and 5. In a 30-slot array, at most 14 pairs
                // fit.
                List<GameClient.SPrayLotsRankInfo> playerInfos = new List<GameClient.SPrayLotsRankInfo>();
                int result = GetInt(objs[0]);
                int count = GetInt(objs[1]);
                int index = 2;
                // rankInfo is a struct reused each iteration; Add stores a copy, so entries do not
                // overwrite each other. m_RankIdx is zero-based.
                GameClient.SPrayLotsRankInfo rankInfo;
                for (int i = 0; i < count; ++i)
                {
                    rankInfo.m_RankIdx = i;
                    rankInfo.m_PlayerName = GetStr(objs[index++]);
                    rankInfo.m_RankValue = GetInt(objs[index++]);
                    playerInfos.Add(rankInfo);
                }
                game_client.handlePrayLotsRankInfo(result, playerInfos);
            }
            break;
		}
	}

	/// <summary>
	/// Registers every conquer callback with the native side. Each delegate is stored in its d_
	/// field so it stays reachable while native code holds it.
	/// </summary>
	public static void bindConquerFunc()
	{
		ClientImport.set_handleConquerSyncInfo(d_handleConquerSyncInfo = new ClientImport.ThandleConquerSyncInfo(handleConquerSyncInfo));
		ClientImport.set_handleConquerJoin(d_handleConquerJoin = new ClientImport.ThandleConquerJoin(handleConquerJoin));
		ClientImport.set_handleConquerGetFormation(d_handleConquerGetFormation = new ClientImport.ThandleConquerGetFormation(handleConquerGetFormation));
		ClientImport.set_handleConquerGetConqueror(d_handleConquerGetConqueror = new ClientImport.ThandleConquerGetConqueror(handleConquerGetConqueror));
		ClientImport.set_handleConquerEmbattle(d_handleConquerEmbattle = new ClientImport.ThandleConquerEmbattle(handleConquerEmbattle));
		ClientImport.set_handleConquerBeginStage(d_handleConquerBeginStage = new ClientImport.ThandleConquerBeginStage(handleConquerBeginStage));
		ClientImport.set_handleConquerEndStage(d_handleConquerEndStage = new ClientImport.ThandleConquerEndStage(handleConquerEndStage));
		ClientImport.set_handleConquerBeginRound(d_handleConquerBeginRound = new ClientImport.ThandleConquerBeginRound(handleConquerBeginRound));
		ClientImport.set_handleConquerEndRound(d_handleConquerEndRound = new ClientImport.ThandleConquerEndRound(handleConquerEndRound));
		ClientImport.set_handleConquerStartBattle(d_handleConquerStartBattle = new ClientImport.ThandleConquerStartBattle(handleConquerStartBattle));
		ClientImport.set_handleConquerSyncBattleInfo(d_handleConquerSyncBattleInfo = new ClientImport.ThandleConquerSyncBattleInfo(handleConquerSyncBattleInfo));
		ClientImport.set_handleConquerSyncBattleResult(d_handleConquerSyncBattleResult = new ClientImport.ThandleConquerSyncBattleResult(handleConquerSyncBattleResult));
		ClientImport.set_handleConquerDrawReward(d_handleConquerDrawReward = new ClientImport.ThandleConquerDrawReward(handleConquerDrawReward));
		ClientImport.set_handleConquerLogInfo(d_handleConquerLogInfo = new ClientImport.ThandleConquerLogInfo(handleConquerLogInfo));
		ClientImport.set_handleConquerGetBetInfo(d_handleConquerGetBetInfo = new ClientImport.ThandleConquerGetBetInfo(handleConquerGetBetInfo));
		ClientImport.set_handleConquerBetIn(d_handleConquerBetIn = new ClientImport.ThandleConquerBetIn(handleConquerBetIn));
		ClientImport.set_handleConquerRankList(d_handleConquerRankList = new ClientImport.ThandleConquerRankList(handleConquerRankList));
		ClientImport.set_handleConquerShareVideo(d_handleConquerShareVideo = new ClientImport.ThandleConquerShareVideo(handleConquerShareVideo));
		ClientImport.set_handleConquerShopInfo(d_handleConquerShopInfo = new ClientImport.ThandleConquerShopInfo(handleConquerShopInfo));
		ClientImport.set_handleConquerShopBuy(d_handleConquerShopBuy = new ClientImport.ThandleConquerShopBuy(handleConquerShopBuy));
		ClientImport.set_handleConquerSyncPeakInfo(d_handleConquerSyncPeakInfo = new ClientImport.ThandleConquerSyncPeakInfo(handleConquerSyncPeakInfo));
	}

	/// <summary>
	/// Always updates the player's rank first. Top-3 data is cleared and replaced only when its
	/// pointer is non-zero. The client is notified only when the info pointer is non-zero. A zero
	/// pointer is just logged and keeps the earlier data.
	/// </summary>
	private static void handleConquerSyncInfo(int local_client_id, IntPtr info, IntPtr top3, int my_rank)
	{
		try
		{
			GameClient game_client = GameClientAdapter.getGameClient(local_client_id);
			if (game_client == null)
			{
				return;
			}
			game_client.conquer_system_.setMyRank(my_rank);
			if (top3 == IntPtr.Zero)
			{
				outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleConquerSyncInfo: top3 = null"));
			}
			else
			{
				game_client.conquer_system_.ClearTop3Info();
				SConquerPeakTop3Info syncPeakInfo = (SConquerPeakTop3Info)System.Runtime.InteropServices.Marshal.PtrToStructure(top3, typeof(SConquerPeakTop3Info));
				game_client.conquer_system_.setTop3Info(syncPeakInfo);
			}
			if (info == IntPtr.Zero)
			{
				outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleConquerSyncInfo: info = null"));
			}
			else
			{
				SConquerInfo user_info = (SConquerInfo)System.Runtime.InteropServices.Marshal.PtrToStructure(info, typeof(SConquerInfo));
				outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleConquerSyncInfo: token={0} stage={1}", user_info.token_, user_info.stage_));
				game_client.conquer_system_.setConquerInfo(user_info);
				game_client.handleConquerSyncInfo();
			}
		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_debug, e.ToString());
		}
	}

	/// <summary>
	/// Stores join status and conqueror count before notifying the client, so its handler sees the
	/// new values.
	/// </summary>
	private static void handleConquerJoin(int local_client_id, int ret, byte joined, int conqueror_count)
	{
		try
		{
			GameClient game_client = GameClientAdapter.getGameClient(local_client_id);
			if (game_client == null)
			{
				return;
			}
			game_client.conquer_system_.setSelfJoined(joined);
			game_client.conquer_system_.setConquerorCount(conqueror_count);
			game_client.handleConquerJoin(ret);
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleConquerJoin: ret={0}", ret));
		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_debug, e.ToString());
		}
	}

	/// <summary>
	/// Only ret 0 replaces the stored formation and embattle time, using up to count non-zero card
	/// pointers. The client is notified with ret in every case.
	/// </summary>
	private static void handleConquerGetFormation(int local_client_id, int ret, long remain_time, int count, [In, MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] cards)
	{
		try
		{
			GameClient game_client = GameClientAdapter.getGameClient(local_client_id);
			if (game_client == null)
			{
				return;
			}
			if (ret == 0)
			{
				ConquerFormation formation = new ConquerFormation();
				for (int i = 0; i < count; ++i)
				{
					if (cards[i] == IntPtr.Zero)
					{
						continue;
					}
					SConquerCardInfo info = (SConquerCardInfo)System.Runtime.InteropServices.Marshal.PtrToStructure(cards[i], typeof(SConquerCardInfo));
					formation.add(info);
				}
				game_client.conquer_system_.setMyFormation(formation);
				game_client.conquer_system_.setEmbattleTime(remain_time);
			}
			game_client.handleConquerGetFormation(ret);
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleConquerGetFormation: ret={0} card count={1} remain_time={2}", ret, count, remain_time));
		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_debug, e.ToString());
		}
	}

	/// <summary>
	/// On a nonzero ret the client is given empty info and formation objects. When ret is 0 but
	/// info is zero, the method returns early and the client is not notified.
	/// </summary>
	private static void handleConquerGetConqueror(int local_client_id, int ret, int stage, IntPtr info, int count, [In, MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] cards)
	{
		try
		{
			GameClient game_client = GameClientAdapter.getGameClient(local_client_id);
			if (game_client == null)
			{
				return;
			}

			ConquerorInfo detail_info = new ConquerorInfo();
			ConquerFormation formation = new ConquerFormation();
			if (ret == 0)
			{
				if (info == IntPtr.Zero)
				{
					outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleConquerGetConqueror: ret = 0, but info = null"));
					return;
				}
				SConquerorInfo detail = (SConquerorInfo)System.Runtime.InteropServices.Marshal.PtrToStructure(info, typeof(SConquerorInfo));
				detail_info.CopyFrom(detail);
				outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleConquerGetConqueror: playername={0}", detail_info.playerName_));
				for (int i = 0; i < count; ++i)
				{
					if (cards[i] == IntPtr.Zero)
					{
						continue;
					}
					SConquerCardInfo item = (SConquerCardInfo)System.Runtime.InteropServices.Marshal.PtrToStructure(cards[i], typeof(SConquerCardInfo));
					formation.add(item);
				}
			}
			game_client.handleConquerGetConqueror(ret, stage, detail_info, formation);
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleConquerGetConqueror: ret={0}stage={1}", ret, stage));
		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_debug, e.ToString());
		}
	}

	private static void handleConquerEmbattle(int local_client_id, int ret)
	{
		try
		{
			GameClient game_client = GameClientAdapter.getGameClient(local_client_id);
			if (game_client == null)
			{
				return;
			}
			game_client.handleConquerEmbattle(ret);
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleConquerEmbattle: ret={0}", ret));
		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_debug, e.ToString());
		}
	}

	/// <summary>
	/// Stores the new stage, then notifies only for Elimination or Peak. Any other stage value is
	/// stored without a notice.
	/// </summary>
	private static void handleConquerBeginStage(int local_client_id, byte stage)
	{
		try
		{
			GameClient game_client = GameClientAdapter.getGameClient(local_client_id);
			if (game_client == null)
			{
				return;
			}
			game_client.conquer_system_.setStage((EConquerStage)stage);
			if (game_client.conquer_system_.getStage() == EConquerStage.EConquerStage_Elimination)
			{
				game_client.handleConquerBeginElim();
			}
			else if (game_client.conquer_system_.getStage() == EConquerStage.EConquerStage_Peak)
			{
				game_client.handleConquerBeginPeak();
			}
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleConquerBeginStage: stage={0}", stage));
		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_debug, e.ToString());
		}
	}

	/// <summary>
	/// Compares the raw byte with the stage values and does not change the stored stage.
	/// </summary>
	private static void handleConquerEndStage(int local_client_id, byte stage)
	{
		try
		{
			GameClient game_client = GameClientAdapter.getGameClient(local_client_id);
			if (game_client == null)
			{
				return;
			}
			if (stage == (int)EConquerStage.EConquerStage_Elimination)
			{
				game_client.handleConquerEndElim();
			}
			else if (stage == (int)EConquerStage.EConquerStage_Peak)
			{
				game_client.handleConquerEndPeak();
			}
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleConquerEndStage: stage={0}", stage));
		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_debug, e.ToString());
		}
	}

	/// <summary>
	/// Round 1 clears the battle list, so the first round of a stage starts from an empty list.
	/// Stage and round are stored before the battle sync is sent and the client is told.
	/// </summary>
	private static void handleConquerBeginRound(int local_client_id, byte stage, byte round, int battleId)
	{
		try
		{
			GameClient game_client = GameClientAdapter.getGameClient(local_client_id);
			if (game_client == null)
			{
				return;
			}
			if (round == 1)
			{
				game_client.conquer_system_.clearBattleList();
			}
			game_client.conquer_system_.setStage((EConquerStage)stage);
			game_client.conquer_system_.setRound(round);
			ConquerSystem.sendSyncBattleInfoMessage(battleId);
			game_client.handleConquerBeginRound((EConquerStage)stage, round, battleId);
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleConquerBeginRound: stage={0} round={1} battleId={2}", (int)stage, round, battleId));
		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_debug, e.ToString());
		}
	}

	/// <summary>
	/// Marks the battle over before notifying. A further battle sync is sent only for rounds below
	/// 13.
	/// </summary>
	private static void handleConquerEndRound(int local_client_id, byte stage, byte round, int battleId)
	{
		try
		{
			GameClient game_client = GameClientAdapter.getGameClient(local_client_id);
			if (game_client == null)
			{
				return;
			}
			game_client.conquer_system_.setBattleStatus(battleId, EConquerBattleStatus.EConquerBattleStatus_Over);
			game_client.handleConquerEndRound((EConquerStage)stage, round, battleId);
			if (round < 13)
			{
				ConquerSystem.sendSyncBattleInfoMessage(battleId);
			}
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleConquerEndRound: stage={0} round={1} battleId={2}", (int)stage, round, battleId));
		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_debug, e.ToString());
		}
	}

	/// <summary>
	/// Marks the battle as battling, then calls ConquerSystem.sendSyncBattleResultMessage for it
	/// before notifying the client.
	/// </summary>
	private static void handleConquerStartBattle(int local_client_id, int battleId)
	{
		try
		{
			GameClient game_client = GameClientAdapter.getGameClient(local_client_id);
			if (game_client == null)
			{
				return;
			}
			game_client.conquer_system_.setBattleStatus(battleId, EConquerBattleStatus.EConquerBattleStatus_Battling);
			ConquerSystem.sendSyncBattleResultMessage(battleId);
			game_client.handleConquerStartBattle(battleId);
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleConquerStartBattle: battleId={0}", battleId));
		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_debug, e.ToString());
		}
	}

	/// <summary>
	/// Only ret 0 unmarshals the battle list and adds it to conquer_system_. The client is notified
	/// with ret either way.
	/// </summary>
	private static void handleConquerSyncBattleInfo(int local_client_id, int ret, int battleId, IntPtr pinfo)
	{
		try
		{
			GameClient game_client = GameClientAdapter.getGameClient(local_client_id);
			if (game_client == null)
			{
				return;
			}
			if (ret == 0)
			{
				SConquerBattleList binfo = (SConquerBattleList)System.Runtime.InteropServices.Marshal.PtrToStructure(pinfo, typeof(SConquerBattleList));
				game_client.conquer_system_.addBattleInfo(binfo);
			}
			game_client.handleConquerSyncBattleInfo(ret, battleId);
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleConquerSyncBattleInfo: ret={0}", ret));
		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_debug, e.ToString());
		}
	}

	/// <summary>
	/// Only ret 0 applies the result to the battle. The client is notified through the same
	/// handleConquerSyncBattleInfo call used by the battle-info handler.
	/// </summary>
	private static void handleConquerSyncBattleResult(int local_client_id, int ret, int battleId, IntPtr presult)
	{
		try
		{
			GameClient game_client = GameClientAdapter.getGameClient(local_client_id);
			if (game_client == null)
			{
				return;
			}
			if (ret == 0)
			{
				SConquerorBattleResult result = (SConquerorBattleResult)System.Runtime.InteropServices.Marshal.PtrToStructure(presult, typeof(SConquerorBattleResult));
				game_client.conquer_system_.updateBattleResult(battleId, result);
			}
			game_client.handleConquerSyncBattleInfo(ret, battleId);
			List<ConquerBattleInfo> blist1 = game_client.conquer_system_.getElimBattles();
			List<ConquerBattleInfo> blist2 = game_client.conquer_system_.getPeakBattles();
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleConquerSyncBattleResult: ret={0}", ret));
		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_debug, e.ToString());
		}
	}

	/// <summary>
	/// On ret 0 the battle is marked as drawn and up to count non-zero reward pointers are
	/// collected. Otherwise the client gets an empty list.
	/// </summary>
	private static void handleConquerDrawReward(int local_client_id, int ret, int battleId, int count, [In, MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] IntPtr[] rewards)
	{
		try
		{
			GameClient game_client = GameClientAdapter.getGameClient(local_client_id);
			if (game_client == null)
			{
				return;
			}
			if (ret == 0)
			{
				game_client.conquer_system_.setBattleDrawedReward(battleId);
			}
			GameClient.PlayerReward reward = new GameClient.PlayerReward();
			List<GameClient.PlayerReward> lst = new List<GameClient.PlayerReward>();
			if (ret == 0)
			{
				for (int i = 0; i < count; ++i)
				{
					if (rewards[i] == IntPtr.Zero)
					{
						continue;
					}
					reward = (GameClient.PlayerReward)System.Runtime.InteropServices.Marshal.PtrToStructure(rewards[i], typeof(GameClient.PlayerReward));
					lst.Add(reward);
				}
			}
			game_client.handleConquerDrawReward(ret, battleId, lst);
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleConquerDrawReward: ret={0} battleId={1}", ret, battleId));
		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_debug, e.ToString());
		}
	}

	/// <summary>
	/// Reads log_end minus log_begin entries from loginfo, starting at index 0. Example: begin 10,
	/// end 15 reads loginfo[0] to loginfo[4] and reports them as starting at 10. When end is not
	/// above begin, the list is empty.
	/// </summary>
	private static void handleConquerLogInfo(int local_client_id, int log_begin, int log_end, [In, MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] IntPtr[] loginfo)
	{
		try
		{
			GameClient game_client = GameClientAdapter.getGameClient(local_client_id);
			if (game_client == null)
			{
				return;
			}
			List<SConquerLogInfo> lst = new List<SConquerLogInfo>();
			for (int i = 0; i < log_end - log_begin; ++i)
			{
				SConquerLogInfo log = (SConquerLogInfo)System.Runtime.InteropServices.Marshal.PtrToStructure(loginfo[i], typeof(SConquerLogInfo));
				lst.Add(log);
			}
			game_client.handleConquerLogInfo(log_begin, lst);
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleConquerLogInfo: log_begin_index={0} LogNum={1}", log_begin, log_end - log_begin));
		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_debug, e.ToString());
		}
	}

	/// <summary>
	/// On bet_ret 0 the stored bet data is cleared before being refilled, so entries from an
	/// earlier reply do not remain. isBet is passed both as the bet index and to setBetOthersInfo.
	/// The client is notified whatever bet_ret is.
	/// </summary>
	private static void handleConquerGetBetInfo(int local_client_id, int bet_ret, int isBet, int normal_jackpot_Money, int senior_jackpot_Money, int count, [In, MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] IntPtr[] infos)
	{
		try
		{
			GameClient game_client = GameClientAdapter.getGameClient(local_client_id);
			if (game_client == null)
			{
				return;
			}
			if (bet_ret == 0)
			{
				game_client.conquer_system_.clearBetInfos();
				game_client.conquer_system_.setBetIndex(isBet);
                game_client.conquer_system_.setBetOthersInfo(isBet, normal_jackpot_Money, senior_jackpot_Money);
				for (int i = 0; i < count; ++i)
				{
					if (infos[i] == IntPtr.Zero)
					{
						continue;
					}
					SConquerBetInfo info = (SConquerBetInfo)System.Runtime.InteropServices.Marshal.PtrToStructure(infos[i], typeof(SConquerBetInfo));
					game_client.conquer_system_.setBetInfos(info);
				}
			}
			game_client.handleConquerGetBetInfo(bet_ret);
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleConquerGetBetInfo: bet_ret={0}", bet_ret));
		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_debug, e.ToString());
		}
	}
}
