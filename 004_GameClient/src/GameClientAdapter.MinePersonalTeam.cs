/*
 * Receives callbacks from the native client library for mining, personal and team messages and
 * passes each one to the matching GameClient instance. Each static handler looks up the GameClient
 * from local_client_id and drops the message when none is found. It then copies any native
 * structures or pointer arrays into managed objects with Marshal.PtrToStructure and calls the
 * GameClient method for that message. Several handlers also update shared GameClient state
 * (team_info_, team_members_, mine caches, food) before that call, so the instance method already
 * sees the new values. Every handler catches all exceptions and logs them, so none escape back
 * into the native caller. bindPersonalFunc and bindTeamFunc register the personal and team
 * handlers with ClientImport.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

partial class GameClientAdapter
{
  /// <summary>
  /// Logs the result code and food value, then forwards both unchanged; no client state is written
  /// here.
  /// </summary>
  static void handleMineBeginRobRspCmd(int local_client_id, int ret, int food)
  {
    // The catch stops any exception from unwinding into the native caller. The error is logged at
    // EGameLogLevel_0 and the response is dropped. Every handler below follows the same pattern.
    try
    {
      GameClient gc = getGameClient(local_client_id);
      // When getGameClient returns null, the message is discarded without any log line.
      if (gc == null)
        return;
      outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleMineBeginRobRsp: ret={0},food={1}", ret, food));
      gc.handleMineBeginRobRspCmd(ret, food);
    }
    catch (Exception exception)
    {
      outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exception.ToString());
    }
  }
  /// <summary>
  /// Forwards only the result code; nothing is unpacked or cached.
  /// </summary>
  static void handleMineLockTargetRspCmd(int local_client_id, int ret)
  {
    try
    {
      GameClient gc = getGameClient(local_client_id);
      if (gc == null)
        return;
      outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleMineLockTargetRsp: ret={0}", ret));
      gc.handleMineLockTargetRspCmd(ret);
    }
    catch (Exception exception)
    {
      outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exception.ToString());
    }
  }
  /// <summary>
  /// Passes the result and the 64-bit id through unchanged; the log labels the id as revenge_id.
  /// </summary>
  static void handleMineRevengeRspCmd(int local_client_id, int ret, long id)
  {
    try
    {
      GameClient gc = getGameClient(local_client_id);
      if (gc == null)
        return;
      outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleMineRevengeRsp: ret={0},revenge_id={1}", ret, id));
      gc.handleMineRevengeRspCmd(ret, id);
    }
    catch (Exception exception)
    {
      outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exception.ToString());
    }
  }
  /// <summary>
  /// The marshaller copies a fixed block of 20 pointers, and count says how many of them hold log
  /// entries; only those are read. A count above 20 throws IndexOutOfRangeException, which the
  /// catch logs, and the GameClient handler is then not called.
  /// </summary>
  static void handleMineGetRobLogsRspCmd(int local_client_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] IntPtr[] logs)
  {
    try
    {
      GameClient gc = getGameClient(local_client_id);
      if (gc == null)
        return;
      List<GameClient.SMineRobbedLog_Pack> sMineRobbedLogListng = new List<GameClient.SMineRobbedLog_Pack>();
      for (int i = 0; i < count; i++)
      {
        // PtrToStructure copies the native struct into a new managed value, so the list built here
        // does not refer to native memory after the callback returns.
        GameClient.SMineRobbedLog_Pack newlog = ((GameClient.SMineRobbedLog_Pack)
            Marshal.PtrToStructure(logs[i], typeof(GameClient.SMineRobbedLog_Pack)));
        outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleMineGetRobLogsRsp: log_id={0}, robber={1}", newlog.log_id_, newlog.robber_name_));
        sMineRobbedLogListng.Add(newlog);
      }
      // When count is zero, an empty list is passed rather than null.
      gc.handleMineGetRobLogsRspCmd(sMineRobbedLogListng);
    }
    catch (Exception exception)
    {
      outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exception.ToString());
    }
  }
  /// <summary>
  /// Uses the same fixed 20-pointer layout as the rob logs. The rewards are unpacked whatever ret
  /// is, and remainLottoryCnt is forwarded as received.
  /// </summary>
  static void handleMineMinerLottoryRspCmd(int local_client_id, int ret, int remainLottoryCnt, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] IntPtr[] rewards_ptr)
  {
    try
    {
      GameClient gc = getGameClient(local_client_id);
      if (gc == null)
        return;
      List<GameClient.PlayerReward> rewards = new List<GameClient.PlayerReward>();
      for (int i = 0; i < count; i++)
      {
        GameClient.PlayerReward newReward =
            (GameClient.PlayerReward)Marshal.PtrToStructure(rewards_ptr[i], typeof(GameClient.PlayerReward));
        rewards.Add(newReward);
      }
      gc.handleMineMinerLottoryRsp(ret, remainLottoryCnt, rewards);
    }
    catch (Exception exception)
    {
      outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exception.ToString());
    }
  }
  /// <summary>
  /// Pushed reward notification. The native signature puts the rewards array before lottoryCnt, but
  /// the GameClient call takes the list first. The count rules of the rob-log handler apply here as
  /// well.
  /// </summary>
  static void handleMinePlayerMiningRewardCmd(int local_client_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)]
        IntPtr[] rewards_ptr, int lottoryCnt)
  {
    try
    {
      GameClient gc = getGameClient(local_client_id);
      if (gc == null)
        return;
      List<GameClient.PlayerReward> rewards = new List<GameClient.PlayerReward>();
      for (int i = 0; i < count; i++)
      {
        GameClient.PlayerReward newReward =
            (GameClient.PlayerReward)Marshal.PtrToStructure(rewards_ptr[i], typeof(GameClient.PlayerReward));
        rewards.Add(newReward);
      }
      gc.HandleMinePlayerMiningRewardCmd(rewards, lottoryCnt);
    }
    catch (Exception exception)
    {
      outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exception.ToString());
    }
  }
  /// <summary>
  /// Forwards the 64-bit stop time without logging or conversion.
  /// </summary>
  static void handleMinePlayerRobedCmd(int local_client_id, Int64 stop_time)
  {
    try
    {
      GameClient gc = getGameClient(local_client_id);
      if (gc == null)
        return;
      gc.HandleMinePlayerRobedCmd(stop_time);
    }
    catch (Exception exception)
    {
      outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exception.ToString());
    }
  }
  static void handleMineUpdateFoodCmd(int local_client_id, int ret, int num)
  {
    try
    {
      GameClient gc = getGameClient(local_client_id);
      if (gc == null)
        return;
      // The food count is stored on the player only on success (ret 0), and before the handler
      // runs, so the handler reads the new value from player_. On failure mine_food_ keeps its old
      // value while num is still forwarded.
      if (ret == 0)
      {
        gc.player_.mine_food_ = num;
      }
      gc.handleMineUpdateFoodCmd(ret, num);
    }
    catch (Exception exception)
    {
      outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exception.ToString());
    }
  }
  static void handleUpdateMiningRspCmd(int local_client_id, int ret, IntPtr ptr)
  {
    try
    {
      GameClient gc = getGameClient(local_client_id);
      if (gc == null)
        return;
      // The miner struct is unpacked whatever ret is, so ptr has to point to a readable
      // SMineMiner_Pack even on failure responses.
      GameClient.SMineMiner_Pack miner = (GameClient.SMineMiner_Pack)Marshal.PtrToStructure(ptr, typeof(GameClient.SMineMiner_Pack));
      outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleUpdateMiningRsp: ret={0}", ret));
      gc.handleUpdateMiningRspCmd(ret, miner);
    }
    catch (Exception exception)
    {
      outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exception.ToString());
    }
  }
  /// <summary>
  /// A positive p_id_ means a miner was found: its card levels are averaged and the miner is
  /// cached. Otherwise only kind is logged. The handler is called in both cases with the same miner
  /// value and a card list that is empty when nothing was found.
  /// </summary>
  static void handleSearchMinersRspCmd(int local_client_id, int kind, IntPtr ptr, [MarshalAs(UnmanagedType.LPArray, SizeConst = 8)] IntPtr[] pcard_infos)
  {
    try
    {
      GameClient gc = getGameClient(local_client_id);
      if (gc == null)
        return;
      List<GameClient.SCardDisplayInfo> cardList = new List<GameClient.SCardDisplayInfo>();
      // The struct is read before the p_id_ check, so ptr is dereferenced even when the search
      // found no miner.
      GameClient.SMineMiner_Pack miner = (GameClient.SMineMiner_Pack)Marshal.PtrToStructure(ptr, typeof(GameClient.SMineMiner_Pack));
      if (miner.p_id_ > 0)
      {
        outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleSearchMinersRsp: miner_id={0},begin_time={1},mineral_type={2}", miner.p_id_, miner.begin_time_, miner.mineral_type_));
        int cardCount = 0;
        int totalLevel = 0;
        // All 8 slots of the fixed array are scanned. Null pointers mark empty slots and are
        // skipped, so the used slots need not be contiguous.
        for (int i = 0; i < 8; i++)
        {
          if (pcard_infos[i] == IntPtr.Zero)
            continue;
          GameClient.SCardDisplayInfo cardInfo = (GameClient.SCardDisplayInfo)Marshal.PtrToStructure(pcard_infos[i], typeof(GameClient.SCardDisplayInfo));
          cardList.Add(cardInfo);
          cardCount++;
          totalLevel += cardInfo.level_;
        }
        if (cardCount > 0)
        {
          // Integer average that truncates: levels 5, 6 and 8 give 19 / 3 = 6. When no slot holds
          // a card, any earlier entry for this miner is left as it is, which also avoids dividing
          // by zero.
          gc.mine_player_cards_info[miner.p_id_] = totalLevel / cardCount;
        }
        // Caches the miner by player id, replacing any earlier entry for the same id.
        gc.range_mine_players[miner.p_id_] = miner;
        // Only a kind of 0 records this miner as miner_db_id_; other kinds only update the two
        // caches.
        if (kind == 0)
        {
          gc.miner_db_id_ = miner.p_id_;
        }
      }
      else
      {
        outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleSearchMinersRsp: kind={0}", kind));
      }
      gc.handleSearchMinersRspCmd(kind, miner, cardList);
    }
    catch (Exception exception)
    {
      outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exception.ToString());
    }
  }

  /// <summary>
  /// The delegate goes into a static field as well as to native code. That keeps it reachable, so
  /// the garbage collector cannot reclaim it while the native side still holds its function
  /// pointer.
  /// </summary>
  static public void bindPersonalFunc()
  {
    ClientImport.set_handlePersonalMsg(d_handlePersonalMsg = new ClientImport.ThandlePersonalMsg(handlePersonalMsgCmd));
  }

  /// <summary>
  /// Multiplexed personal message: cmd picks the message type and p0..p3 carry its arguments. Only
  /// the lineup response is acted on, and it uses ret alone. Any other cmd value returns after
  /// logging.
  /// </summary>
  static void handlePersonalMsgCmd(int local_client_id, int cmd, int ret, Int64 p0, Int64 p1, Int64 p2, Int64 p3)
  {
    try
    {
      GameClient gc = getGameClient(local_client_id);
      if (gc == null)
        return;
      outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handlePersonalMsg: cmd={0},ret={1}", cmd, ret));
      // The int is cast straight to the enum; values with no named member reach the default
      // branch.
      EGC_PERSONAL_MSG command = (EGC_PERSONAL_MSG)cmd;
      switch(command)
      {
        case EGC_PERSONAL_MSG.EGCPersonalMsg_LineupRsp:
            gc.handlePersonalLineupRsp(ret);
            break;
        default:
            return;
      }
    }
    catch (Exception exception)
    {
      outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exception.ToString());
    }
  }

    /// <summary>
    /// Registers every team callback the same way. Each delegate is kept in its own static field
    /// for the reason given in bindPersonalFunc, and the generic team message handler is registered
    /// last.
    /// </summary>
    static public void bindTeamFunc()
    {
        ClientImport.set_handleTeamJoinRsp(d_handleTeamJoinRsp = new ClientImport.ThandleTeamJoinRsp(handleTeamJoinRspCmd))
        ;
        ClientImport.set_handleTeamCreateRsp(d_handleTeamCreateRsp = new ClientImport.ThandleTeamCreateRsp(handleTeamCreateRspCmd))
        ;
        ClientImport.set_handleTeamTeamInfo(d_handleTeamTeamInfo = new ClientImport.ThandleTeamTeamInfo(handleTeamTeamInfoCmd))
        ;
        ClientImport.set_handleTeamShowReadyCheck(d_handleTeamShowReadyCheck = new ClientImport.ThandleTeamShowReadyCheck(handleTeamShowReadyCheckCmd))
        ;
        ClientImport.set_handleTeamLeaveRsp(d_handleTeamLeaveRsp = new ClientImport.ThandleTeamLeaveRsp(handleTeamLeaveRspCmd))
        ;
        ClientImport.set_handleTeamChangeLeaderRsp(d_handleTeamChangeLeaderRsp = new ClientImport.ThandleTeamChangeLeaderRsp(handleTeamChangeLeaderRspCmd))
        ;
        ClientImport.set_handleTeamKickPartnerRsp(d_handleTeamKickPartnerRsp = new ClientImport.ThandleTeamKickPartnerRsp(handleTeamKickPartnerRspCmd))
        ;
        ClientImport.set_handleTeamKicked(d_handleTeamKicked = new ClientImport.ThandleTeamKicked(handleTeamKickedCmd))
        ;
        ClientImport.set_handleTeamInviteRsp(d_handleTeamInviteRsp = new ClientImport.ThandleTeamInviteRsp(handleTeamInviteRspCmd))
        ;
        ClientImport.set_handleTeamAcceptInviteRsp(d_handleTeamAcceptInviteRsp = new ClientImport.ThandleTeamAcceptInviteRsp(handleTeamAcceptInviteRspCmd))
        ;
        ClientImport.set_handleTeamInvitePartner(d_handleTeamInvitePartner = new ClientImport.ThandleTeamInvitePartner(handleTeamInvitePartnerCmd))
        ;
        ClientImport.set_handleTeamJoinAcceptRsp(d_handleTeamJoinAcceptRsp = new ClientImport.ThandleTeamJoinAcceptRsp(handleTeamJoinAcceptRspCmd))
        ;
        ClientImport.set_handleTeamBroadcastInviteRsp(d_handleTeamBroadcastInviteRsp = new ClientImport.ThandleTeamBroadcastInviteRsp(handleTeamBroadcastInviteRspCmd))
        ;
        ClientImport.set_handleTeamFreshMatchInfoRsp(d_handleTeamFreshMatchInfoRsp = new ClientImport.ThandleTeamFreshMatchInfoRsp(handleTeamFreshMatchInfoRspCmd))
        ;
        ClientImport.set_handleTeamClearAppliesRsp(d_handleTeamClearAppliesRsp = new ClientImport.ThandleTeamClearAppliesRsp(handleTeamClearAppliesRspCmd))
        ;
        ClientImport.set_handleTeamInitReadyCheckRsp(d_handleTeamInitReadyCheckRsp = new ClientImport.ThandleTeamInitReadyCheckRsp(handleTeamInitReadyCheckRspCmd))
        ;
        ClientImport.set_handleTeamBrowseTeamsRsp(d_handleTeamBrowseTeamsRsp = new ClientImport.ThandleTeamBrowseTeamsRsp(handleTeamBrowseTeamsRspCmd))
        ;
        ClientImport.set_handleTeamAutoMatchRsp(d_handleTeamAutoMatchRsp = new ClientImport.ThandleTeamAutoMatchRsp(handleTeamAutoMatchRspCmd))
        ;
        ClientImport.set_handleTeamAppliersRsp(d_handleTeamAppliersRsp = new ClientImport.ThandleTeamAppliersRsp(handleTeamAppliersRspCmd))
        ;
        ClientImport.set_handleTeamRejectApplierRsp(d_handleTeamRejectApplierRsp = new ClientImport.ThandleTeamRejectApplierRsp(handleTeamRejectApplierRspCmd))
        ;
        ClientImport.set_handleTeamReadyUpdate(d_handleTeamReadyUpdate = new ClientImport.ThandleTeamReadyUpdate(handleTeamReadyUpdateCmd))
        ;
        ClientImport.set_handleTeamMsg(d_handleTeamMsg = new ClientImport.ThandleTeamMsg(handleTeamMsgCmd));
    }

    /// <summary>
    /// Generic team message: only the members-update and team-info-update commands are handled.
    /// Each takes p0 narrowed to int, so a value above int.MaxValue wraps. Unknown cmd values fall
    /// through the switch and are ignored after logging.
    /// </summary>
    static void handleTeamMsgCmd(int local_client_id, int cmd, int ret, Int64 p0, Int64 p1, Int64 p2, Int64 p3)
    {
        try
        {
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
                return;
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleTeamMsg: cmd={0},ret={1}", cmd, ret));
            EGC_TEAM_MSG tmsg = (EGC_TEAM_MSG)cmd;
            switch (tmsg)
            {
                case EGC_TEAM_MSG.EGCTeamMsg_MembersUpdate:
                    gc.handleTeamMembersUpdate((int)p0);
                    break;
                case EGC_TEAM_MSG.EGCTeamMsg_TeamInfoUpdate:
                    gc.handleTeamInfoUpdate((int)p0);
                    break;
            }
        }
        catch (Exception exception)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exception.ToString());
        }
    }

    /// <summary>
    /// Forwards the rejected applier's player id together with the result code.
    /// </summary>
    static void handleTeamRejectApplierRspCmd(int local_client_id, int ret, Int64 p_id)
    {
        try
        {
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
                return;
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleTeamRejectApplierRsp: ret={0},p_id{1}", ret, p_id));
            gc.handleTeamRejectApplierRsp(ret, p_id);
        }
        catch (Exception exception)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exception.ToString());
        }
    }

    /// <summary>
    /// p_id is forwarded to the handler but not written to the log.
    /// </summary>
    static void handleTeamInitReadyCheckRspCmd(int local_client_id, int ret, Int64 p_id)
    {
        try
        {
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
                return;
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleTeamInitReadyCheckRsp: ret={0}", ret));
            gc.handleTeamInitReadyCheckRsp(ret, p_id);
        }
        catch (Exception exception)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exception.ToString());
        }
    }

    /// <summary>
    /// Forwards the result code only; the client's team state is left as it is.
    /// </summary>
    static void handleTeamClearAppliesRspCmd(int local_client_id, int ret)
    {
        try
        {
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
                return;
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleTeamClearAppliesRsp: ret={0}", ret));
            gc.handleTeamClearAppliesRsp(ret);
        }
        catch (Exception exception)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exception.ToString());
        }
    }

    /// <summary>
    /// Forwards both match counters unchanged alongside ret.
    /// </summary>
    static void handleTeamFreshMatchInfoRspCmd(int local_client_id, int ret, int teamNum, int partnerNum)
    {
        try
        {
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
                return;
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleTeamFreshMatchInfoRsp: ret={0},teamNum={1},partnerNum={2}", ret, teamNum, partnerNum));
            gc.handleTeamFreshMatchInfoRsp(ret, teamNum, partnerNum);
        }
        catch (Exception exception)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exception.ToString());
        }
    }

    static void handleTeamBroadcastInviteRspCmd(int local_client_id, int ret)
    {
        try
        {
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
                return;
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleTeamBroadcastInviteRsp: ret={0}", ret));
            gc.handleTeamBroadcastInviteRsp(ret);
        }
        catch (Exception exception)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exception.ToString());
        }
    }

    static void handleTeamAcceptInviteRspCmd(int local_client_id, int ret)
    {
        try
        {
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
                return;
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleTeamAcceptInviteRsp: ret={0}", ret));
            gc.handleTeamAcceptInviteRsp(ret);
        }
        catch (Exception exception)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exception.ToString());
        }
    }

    /// <summary>
    /// Invitation from a team. The team is copied into a managed object and its leader name is
    /// converted with transToUTF8 before logging and forwarding. gc.team_info_ is not changed here.
    /// </summary>
    static void handleTeamInvitePartnerCmd(int local_client_id, IntPtr team_ptr)
    {
        try
        {
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
                return;
            GameClient.KTeamInfo_Pack team = (GameClient.KTeamInfo_Pack)Marshal.PtrToStructure(team_ptr, typeof(GameClient.KTeamInfo_Pack));
            team.leaderName_ = gc.transToUTF8(team.leaderName_);
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleTeamInvitePartner: team_id={0},leader={1} ", team.id_,team.leaderName_));
            gc.handleTeamInvitePartner(team);
        }
        catch (Exception exception)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exception.ToString());
        }
    }

    static void handleTeamKickedCmd(int local_client_id, int ret)
    {
        try
        {
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
                return;
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleTeamKicked: ret={0} ", ret));
            // Team state is cleared before the handler runs and whatever ret is, so the handler
            // always sees the client as having no team.
            gc.team_info_ = null;
            gc.team_members_ = null;
            gc.handleTeamKicked(ret);
        }
        catch (Exception exception)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exception.ToString());
        }
    }

    static void handleTeamJoinAcceptRspCmd(int local_client_id, int ret, Int64 p_id)
    {
        try
        {
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
                return;
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleTeamJoinAcceptRsp: ret={0},p_id={1} ", ret, p_id));
            gc.handleTeamJoinAcceptRsp(ret, p_id);
        }
        catch (Exception exception)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exception.ToString());
        }
    }

    /// <summary>
    /// cls and err_player are forwarded unchanged alongside ret.
    /// </summary>
    static void handleTeamAutoMatchRspCmd(int local_client_id, int ret, int cls, Int64 err_player)
    {
        try
        {
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
                return;
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleTeamAutoMatchRsp: ret={0},cls={1},err_player={2}", ret, cls, err_player));
            gc.handleTeamAutoMatchRsp(ret, cls, err_player);
        }
        catch (Exception exception)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exception.ToString());
        }
    }

    static void handleTeamKickPartnerRspCmd(int local_client_id, int ret)
    {
        try
        {
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
                return;
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleTeamKickPartnerRsp: ret={0} ", ret));
            gc.handleTeamKickPartnerRsp(ret);
        }
        catch (Exception exception)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exception.ToString());
        }
    }

    /// <summary>
    /// Fixed array of 10 team pointers, of which only the first count are read. A count above 10
    /// throws, is logged, and skips the handler. Each leader name is converted with transToUTF8
    /// before the team is listed and logged.
    /// </summary>
    static void handleTeamBrowseTeamsRspCmd(int local_client_id, int ret, int count, [MarshalAs (UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] teams_arr)
    {
        try
        {
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
                return;
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleTeamBrowseTeamsRsp: ret={0} ", ret));
            List<GameClient.KTeamInfo_Pack> teams = new List<GameClient.KTeamInfo_Pack>();
          for (int i = 0; i < count; i++)
          {
              GameClient.KTeamInfo_Pack info = (GameClient.KTeamInfo_Pack)Marshal.PtrToStructure(teams_arr[i], typeof(GameClient.KTeamInfo_Pack));
              info.leaderName_ = gc.transToUTF8(info.leaderName_);
              teams.Add(info);
              outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" team info: id={0},scene_id={1} ", info.id_, info.scene_id_));
          }
          gc.handleTeamBrowseTeamsRsp(ret, teams);
        }
        catch (Exception exception)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exception.ToString());
        }
    }

    static void handleTeamAppliersRspCmd(int local_client_id, int ret, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] partner_arr)
    {
        try
        {
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
                return;
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleTeamAppliersRsp: ret={0} ", ret));
            // partners stays null unless ret is 0, so on failure the handler receives null, not an
            // empty list, and count is ignored.
            List<GameClient.KTeamPartner_Pack> partners = null;
            if (ret == 0)
            {
                partners = new List<GameClient.KTeamPartner_Pack>();
                for (int i = 0; i < count; i++)
                {
                    GameClient.KTeamPartner_Pack partner = (GameClient.KTeamPartner_Pack)Marshal.PtrToStructure(partner_arr[i], typeof(GameClient.KTeamPartner_Pack));
                    partner.playerName_ = gc.transToUTF8(partner.playerName_);
                    partners.Add(partner);
                }
            }
            gc.handleTeamAppliersRsp(ret, partners);
        }
        catch (Exception exception)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exception.ToString());
        }
    }

    static void handleTeamReadyUpdateCmd(int local_client_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] partner_arr)
    {
        try
        {
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
                return;
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleTeamReadyUpdate "));
            // The cached member list is replaced by a fresh one, and that same list object is
            // given to the handler, so any change either side makes is visible to the other. Only
            // playerName_ is converted here; familyName_ is kept as received, unlike in the
            // ready-check and team-info handlers.
            gc.team_members_ = new List<GameClient.KTeamPartner_Pack>();
            for (int i = 0; i < count; i++)
            {
                GameClient.KTeamPartner_Pack partner = (GameClient.KTeamPartner_Pack)Marshal.PtrToStructure(partner_arr[i], typeof(GameClient.KTeamPartner_Pack));
                partner.playerName_ = gc.transToUTF8(partner.playerName_);
                gc.team_members_.Add(partner);
            }
            gc.handleTeamReadyUpdate(gc.team_members_);
        }
        catch (Exception exception)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exception.ToString());
        }
    }

    static void handleTeamShowReadyCheckCmd(int local_client_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] partner_arr)
    {
        try
        {
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
                return;
            // Unlike the other team handlers, the leader check below reads team_info_ through the
            // static GameClient.game_client_ rather than through gc.
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleTeamShowReadyCheck "));
            //leader不需要
            if (GameClient.game_client_.team_info_ != null) 
            {
                Int64 player_db_id = -1;
                if (GameClient.game_client_ != null)
                {
                    player_db_id = ClientImport.getPlayerDBId(GameClient.game_client_.local_client_id_);
                }
                // If the local player's DB id equals the team leader id, the method returns before
                // touching team_members_ or calling the handler. With no team_info_ the check is
                // skipped and the members are loaded.
                if (GameClient.game_client_.team_info_.leader_id_ == player_db_id) 
                {
                    return;
                }
            }
            // Otherwise the member list is rebuilt as in handleTeamReadyUpdateCmd, with family
            // names converted as well.
            gc.team_members_ = new List<GameClient.KTeamPartner_Pack>();
            for (int i = 0; i < count; i++)
            {
                GameClient.KTeamPartner_Pack partner = (GameClient.KTeamPartner_Pack)Marshal.PtrToStructure(partner_arr[i], typeof(GameClient.KTeamPartner_Pack));
                partner.playerName_ = gc.transToUTF8(partner.playerName_);
                partner.familyName_ = gc.transToUTF8(partner.familyName_);
                gc.team_members_.Add(partner);
            }
            gc.handleTeamShowReadyCheck(gc.team_members_);
        }
        catch (Exception exception)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exception.ToString());
        }
    }

    /// <summary>
    /// Linear scan for the local player's DB id among the members' p_id_ values; an empty list
    /// gives false. handleTeamTeamInfoCmd uses it to decide whether a team info message describes
    /// the player's own team.
    /// </summary>
    static public bool IsMyTeam(int local_client_id, List<GameClient.KTeamPartner_Pack> members)
    {
        Int64 player_id = ClientImport.getPlayerDBId(local_client_id);
        foreach (GameClient.KTeamPartner_Pack pp in members)
        {
            if (pp.p_id_ == player_id)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Team info can describe any team. On ret 0 the team and the first count members are unpacked,
    /// with names converted. The team is stored as the client's own only when IsMyTeam finds the
    /// local player among the members; other teams reach the handler with flag false and leave
    /// team_info_ and team_members_ unchanged. On a non-zero ret, tkm and partners stay null and
    /// flag stays false. memberId and joinFlag are forwarded as received.
    /// </summary>
    static void handleTeamTeamInfoCmd(int local_client_id, int ret, IntPtr team, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] partner_arr, Int64 memberId, byte joinFlag)
    {
        try
        {
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
                return;
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleTeamTeamInfo: ret={0} ", ret));
            // tkm can start as null because KTeamInfo_Pack is a reference type.
            GameClient.KTeamInfo_Pack tkm = null;
            List<GameClient.KTeamPartner_Pack> partners = null;
            bool flag = false;
            if (ret == 0)
            {
                tkm = (GameClient.KTeamInfo_Pack)Marshal.PtrToStructure(team, typeof(GameClient.KTeamInfo_Pack));
                tkm.leaderName_ = gc.transToUTF8(tkm.leaderName_);
                partners = new List<GameClient.KTeamPartner_Pack>();
                for (int i = 0; i < count; i++)
                {
                    GameClient.KTeamPartner_Pack partner = (GameClient.KTeamPartner_Pack)Marshal.PtrToStructure(partner_arr[i], typeof(GameClient.KTeamPartner_Pack));
                    partner.playerName_ = gc.transToUTF8(partner.playerName_);
                    partner.familyName_ = gc.transToUTF8(partner.familyName_);
                    partners.Add(partner);
                }
                flag = IsMyTeam(local_client_id, partners);
                if (flag)
                {
                    // Team and members are written together, so team_info_ and team_members_
                    // describe the same team.
                    gc.team_info_ = tkm;
                    gc.team_members_ = partners;
                }
            }
            gc.handleTeamTeamInfo(ret, tkm, partners, flag, memberId, joinFlag);
        }
        catch (Exception exception)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exception.ToString());
        }
    }

    /// <summary>
    /// Forwards the result code only; the stored leader id is not changed here.
    /// </summary>
    static void handleTeamChangeLeaderRspCmd(int local_client_id, int ret)
    {
        try
        {
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
                return;
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleTeamChangeLeaderRsp: ret={0} ", ret));
            gc.handleTeamChangeLeaderRsp(ret);
        }
        catch (Exception exception)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exception.ToString());
        }
    }

    static void handleTeamLeaveRspCmd(int local_client_id, int ret)
    {
        try
        {
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
                return;
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleTeamLeaveRsp: ret={0} ", ret));
            // Unlike handleTeamKickedCmd, team state is cleared only on success, so a failed leave
            // keeps the current team and member list.
            if (ret == 0)
            { 
                gc.team_info_ = null;
                gc.team_members_ = null;
                
            }
            gc.handleTeamLeaveRsp(ret);
        }
        catch (Exception exception)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exception.ToString());
        }
    }

    /// <summary>
    /// Forwards the invite result code; no team state is written.
    /// </summary>
    static void handleTeamInviteRspCmd(int local_client_id, int ret)
    {
        try
        {
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
                return;
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleTeamInviteRsp: ret={0} ", ret));
            gc.handleTeamInviteRsp(ret);
        }
        catch (Exception exception)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exception.ToString());
        }
    }

    /// <summary>
    /// As with the join response, only the result code is passed on. team_info_ is set only by
    /// handleTeamTeamInfoCmd.
    /// </summary>
    static void handleTeamCreateRspCmd(int local_client_id, int ret)
    {
        try
        {
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
                return;
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleTeamCreateRsp: ret={0} ", ret));
            gc.handleTeamCreateRsp(ret);
        }
        catch (Exception exception)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exception.ToString());
        }
    }

    /// <summary>
    /// No team state is written here. team_info_ and team_members_ are filled only when a team info
    /// message lists the local player as a member.
    /// </summary>
    static void handleTeamJoinRspCmd(int local_client_id, int ret)
    {
        try
        {
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
                return;
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleTeamJoinRsp: ret={0} ", ret));
            gc.handleTeamJoinRsp(ret);
        }
        catch (Exception exception)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, exception.ToString());
        }
    }

}
