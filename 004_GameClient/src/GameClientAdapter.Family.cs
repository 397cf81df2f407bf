/*
 * Connects a native client library's family events to managed code. bindFamilyFunc hands
 * ClientImport one static callback per event, and the native side later calls it with a result.
 * Each callback follows the same path: it looks up the GameClient for local_client_id and stops if
 * there is none, logs its arguments, copies native arrays or struct pointers into managed lists or
 * objects, and passes them to the GameClient method of matching name. Several callbacks also write
 * cached family state on the GameClient (family_data_, family_members_, family_pray_ and related
 * fields), before or after forwarding, so the order of those writes decides what the handler sees.
 * Exceptions inside a callback are caught and logged, not passed to the native caller.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal partial class GameClientAdapter
{
	/// <summary>
	/// Registers every family callback with ClientImport, so events reported before this runs have
	/// no managed handler. Each delegate is also stored in a static d_ field, which keeps it
	/// reachable: a delegate given to native code as a function pointer must not be
	/// garbage-collected while native code can still call it. Calling this again replaces each
	/// stored delegate along with its registration.
	/// </summary>
	public static void bindFamilyFunc()
	{
		ClientImport.set_handleFamilyCreateRsp(d_handleFamilyCreateRsp = new ClientImport.ThandleFamilyCreateRsp(handleFamilyCreateRspCmd));
		ClientImport.set_handleFamilyJoinRsp(d_handleFamilyJoinRsp = new ClientImport.ThandleFamilyJoinRsp(handleFamilyJoinRspCmd));
		ClientImport.set_handleFamilyRndJoinRsp(d_handleFamilyRndJoinRsp = new ClientImport.ThandleFamilyRndJoinRsp(handleFamilyRndJoinRspCmd));
		ClientImport.set_handleFamilyAcceptJoinRsp(d_handleFamilyAcceptJoinRsp = new ClientImport.ThandleFamilyAcceptJoinRsp(handleFamilyAcceptJoinRspCmd));
		ClientImport.set_handleFamilyRejectJoinRsp(d_handleFamilyRejectJoinRsp = new ClientImport.ThandleFamilyRejectJoinRsp(handleFamilyRejectJoinRspCmd));

		ClientImport.set_handleFamilyLeaveRsp(d_handleFamilyLeaveRsp = new ClientImport.ThandleFamilyLeaveRsp(handleFamilyLeaveRspCmd));
		ClientImport.set_handleFamilyMemberRankAppointRsp(d_handleFamilyMemberRankAppointRsp = new ClientImport.ThandleFamilyMemberRankAppointRsp(handleFamilyMemberRankAppointRspCmd));
		ClientImport.set_handleBrowseFamiliesRsp(d_handleBrowseFamiliesRsp = new ClientImport.ThandleBrowseFamiliesRsp(handleBrowseFamiliesRspCmd));
		ClientImport.set_handleSearchFamilyRsp(d_handleSearchFamilyRsp = new ClientImport.ThandleSearchFamilyRsp(handleSearchFamilyRsp));
		ClientImport.set_handleFamilyBrowseJoinAppliesRsp(d_handleFamilyBrowseJoinAppliesRsp = new ClientImport.ThandleFamilyBrowseJoinAppliesRsp(handleFamilyBrowseJoinAppliesRspCmd));
		ClientImport.set_handleFamilyBrowseMembersRsp(d_handleFamilyBrowseMembersRsp = new ClientImport.ThandleFamilyBrowseMembersRsp(handleFamilyBrowseMembersRspCmd));
		ClientImport.set_handleFamilyBrowseLogRsp(d_handleFamilyBrowseLogRsp = new ClientImport.ThandleFamilyBrowseLogRsp(handleFamilyBrowseLogRspCmd));
		ClientImport.set_handleFamilyLeaderChangeRsp(d_handleFamilyLeaderChangeRsp = new ClientImport.ThandleFamilyLeaderChangeRsp(handleFamilyLeaderChangeRspCmd));
		ClientImport.set_handleFamilyPlayerInfoRsp(d_handleFamilyPlayerInfoRsp = new ClientImport.ThandleFamilyPlayerInfoRsp(handleFamilyPlayerInfoRspCmd));
		ClientImport.set_handleFamilyFamilyInfoRsp(d_handleFamilyFamilyInfoRsp = new ClientImport.ThandleFamilyFamilyInfoRsp(handleFamilyFamilyInfoRspCmd));
		ClientImport.set_handleFamilyDismissMembersRsp(d_handleFamilyDismissMembersRsp = new ClientImport.ThandleFamilyDismissMembersRsp(handleFamilyDismissMembersRspCmd));
		ClientImport.set_handleFamilyInviteJoinRequest(d_handleFamilyInviteJoinRequest = new ClientImport.ThandleFamilyInviteJoinRequest(handleFamilyInviteJoinRequestCmd));
		ClientImport.set_handleFamilyAcceptInviteRsp(d_handleFamilyAcceptInviteRsp = new ClientImport.ThandleFamilyAcceptInviteRsp(handleFamilyAcceptInviteRspCmd));

		ClientImport.set_handleFreshFamily(d_handleFreshFamily = new ClientImport.ThandleFreshFamily(handleFreshFamilyCmd));
		ClientImport.set_handleFamilyRetireRsp(d_handleFamilyRetireRsp = new ClientImport.ThandleFamilyRetireRsp(handleFamilyRetireRspCmd));
		ClientImport.set_handleFamilySetNoticeRsp(d_handleFamilySetNoticeRsp = new ClientImport.ThandleFamilySetNoticeRsp(handleFamilySetNoticeRspCmd));
		ClientImport.set_handleFamilySetNameRsp(d_handleFamilySetNameRsp = new ClientImport.ThandleFamilySetNameRsp(handleFamilySetNameRspCmd));
		ClientImport.set_handleFamilyInviteJoinRsp(d_handleFamilyInviteJoinRsp = new ClientImport.ThandleFamilyInviteJoinRsp(handleFamilyInviteJoinRspCmd));
		ClientImport.set_handleFamilyObtainSalaryRsp(d_handleFamilyObtainSalaryRsp = new ClientImport.ThandleFamilyObtainSalaryRsp(handleFamilyObtainSalaryRspCmd));

		ClientImport.set_handleFamilyDonateRsp(d_handleFamilyDonateRsp = new ClientImport.ThandleFamilyDonateRsp(handleFamilyDonateRspCmd));
		ClientImport.set_handleFamilyActiveData(d_handleFamilyActiveData = new ClientImport.ThandleFamilyActiveData(handleFamilyActiveDataCmd));
		ClientImport.set_handleFamilySetIconRsp(d_handleFamilySetIconRsp = new ClientImport.ThandleFamilySetIconRsp(handleFamilySetIconRspCmd));
		ClientImport.set_handleFamilyMyAppliesRsp(d_handleFamilyMyAppliesRsp = new ClientImport.ThandleFamilyMyAppliesRsp(handleFamilyMyAppliesRspCmd));
		ClientImport.set_handleFamilyLevUpRsp(d_handleFamilyLevUpRsp = new ClientImport.ThandleFamilyLevUpRsp(handleFamilyLevUpRspCmd));
		ClientImport.set_handleFamilyStartPrayRsp(d_handleFamilyStartPrayRsp = new ClientImport.ThandleFamilyStartPrayRsp(handleFamilyStartPrayRspCmd));
		ClientImport.set_handleFamilyQuerySalaryRsp(d_handleFamilyQuerySalaryRsp = new ClientImport.ThandleFamilyQuerySalaryRsp(handleFamilyQuerySalaryRspCmd));
		ClientImport.set_handleFamilyEnterPrayRsp(d_handleFamilyEnterPrayRsp = new ClientImport.ThandleFamilyEnterPrayRsp(handleFamilyEnterPrayRspCmd));
		ClientImport.set_handleFamilyInitPrayRsp(d_handleFamilyInitPrayRsp = new ClientImport.ThandleFamilyInitPrayRsp(handleFamilyInitPrayRspCmd));
		ClientImport.set_handleFamilyPrayActive(d_handleFamilyPrayActive = new ClientImport.ThandleFamilyPrayActive(handleFamilyPrayActiveCmd));
		ClientImport.set_handleFamilyPrayLog(d_handleFamilyPrayLog = new ClientImport.ThandleFamilyPrayLog(handleFamilyPrayLogCmd));
		ClientImport.set_handleFamilyPlayerActiveSet(d_handleFamilyPlayerActiveSet = new ClientImport.ThandleFamilyPlayerActiveSet(handleFamilyPlayerActiveSetCmd));
		ClientImport.set_handleFamilyPrayAwardRsp(d_handleFamilyPrayAwardRsp = new ClientImport.ThandleFamilyPrayAwardRsp(handleFamilyPrayAwardRspCmd));
		ClientImport.set_handleFamilyActiveOrder(d_handleFamilyActiveOrder = new ClientImport.ThandleFamilyActiveOrder(handleFamilyActiveOrderCmd));
		ClientImport.set_handleFamilyCoinChange(d_handleFamilyCoinChange = new ClientImport.ThandleFamilyCoinChange(HandleFamilyCoinChangeCmd));

		// The two bless-related delegates are kept in d_handleFamilyEnterBless and
		// d_handleFamilyLeaveBless, whose names differ from their setters and handlers; look for
		// those fields when changing these two bindings.
		ClientImport.set_handleFamilyEnterActive(d_handleFamilyEnterBless = new ClientImport.ThandleFamilyEnterActive(handleFamilyEnterActiveRspCmd));
		ClientImport.set_handleFamilyLeaveActive(d_handleFamilyLeaveBless = new ClientImport.ThandleFamilyLeaveActive(handleFamilyLeaveActiveRspCmd));
		ClientImport.set_handleFamilyChestReward(d_handleFamilyChestReward = new ClientImport.ThandleFamilyChestReward(handleFamilyChestRewardRspCmd));
		ClientImport.set_handleFamilyFreshChests(d_handleFamilyFreshChests = new ClientImport.ThandleFamilyFreshChests(handleFamilyFreshChestsRspCmd));
		ClientImport.set_handleFamilyBlessPlayerInfo(d_handleFamilyBlessPlayerInfo = new ClientImport.ThandleFamilyBlesssPlayerInfo(handleFamilyBlesssPlayerInfoRspCmd));
		ClientImport.set_handleFamilyStartBless(d_handleFamilyStartBless = new ClientImport.ThandleFamilyStartBless(handleFamilyStartBless));
		ClientImport.set_handleRobberInfo(d_handleRobberInfo = new ClientImport.ThandleRobberInfo(handleRobberInfo));
		ClientImport.set_handleReqFightRobber(d_handleReqFightRobber = new ClientImport.ThandleReqFightRobber(handleReqFightRobber));
		ClientImport.set_handleDonateChest(d_handleDonateChest = new ClientImport.ThandleDonateChest(handleDonateChest));
		ClientImport.set_handleDonateChestInfo(d_handleDonateChestInfo = new ClientImport.ThandleDonateChestInfo(handleDonateChestInfo));
		ClientImport.set_handleRobberDetails(d_handleRobberDetails = new ClientImport.ThandleRobberDetails(handleRobberDetails));
	}

	/// <summary>
	/// Takes three coin totals but logs only family_coin and copies only it into the player's
	/// family_contrib_. The copy is made before the GameClient handler runs, so the handler already
	/// sees the new value. weekly_coin and history_coin are passed through unchanged. If gc.player_
	/// is null the assignment throws, the catch logs it, and the handler is not called.
	/// </summary>
	static void HandleFamilyCoinChangeCmd(int local_client_id,int family_coin, int weekly_coin, int history_coin)
	{
		try
		{
			// A null lookup drops the event without writing any log line; every callback in this
			// class opens with the same check.
			GameClient gc = getGameClient(local_client_id);
			if (gc == null)
			{
				return;
			}
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal,string.Format("HandleFamilyCoinChangeCmd{0}",family_coin));
			gc.player_.family_contrib_ = family_coin;
			gc.HandleFamilyCoinChangeCmd(family_coin, weekly_coin, history_coin);
		}
		catch (Exception e)
		{
			// The exception text is logged as is, so braces in the message are harmless.
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, e.ToString());
		}
	}

	/// <summary>
	/// The marshaller builds the managed array from SizeConst (20) native elements, so count must
	/// not exceed 20. With count 21, family_arr[20] throws IndexOutOfRangeException, the catch logs
	/// it, and gc.handleFamilyMyAppliesRsp is never called. Only the first count ids are copied, so
	/// count 0 forwards an empty list.
	/// </summary>
	static void handleFamilyMyAppliesRspCmd(int local_client_id, int ret, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst=20)] long[] family_arr)
	{
		try
		{
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
            {
                return;
            }

			List<long> lstFamilyId = new List<long>();
			for(int i = 0;i < count;++i)
			{
				lstFamilyId.Add(family_arr[i]);
			}
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format(" handleFamilyMyAppliesRsp: ret={0}, count={1}",ret,count));
			gc.handleFamilyMyAppliesRsp(ret,lstFamilyId);
		}

		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
		}
	}
	
	/// <summary>
	/// Forwards ret and familyId exactly as received; this adapter changes no cached family fields
	/// on a join reply, whatever ret is.
	/// </summary>
	static void handleFamilyJoinRspCmd(int local_client_id, int ret, Int64 familyId)
	{
		try
		{
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
            {
                return;
            }
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format(" handleFamilyJoinRsp: ret={0}, familyId={1}",ret,familyId));
			gc.handleFamilyJoinRsp(ret,familyId);
		}
		
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
		}
	}
	
	/// <summary>
	/// Only the result code comes from the native side here, so no family id is available to this
	/// layer on a random join.
	/// </summary>
	static void handleFamilyRndJoinRspCmd(int local_client_id, int ret)
	{
		try
		{
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
            {
                return;
            }
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format(" handleFamilyRndJoinRsp: ret={0}",ret));
			gc.handleFamilyRndJoinRsp(ret);
		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
		}
	}
	
	static void handleFamilyStartPrayRspCmd(int local_client_id, int ret)
	{
		try
		{
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
            {
                return;
            }
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format(" handleFamilyStartPrayRsp: ret={0}",ret));
			gc.handleFamilyStartPrayRsp(ret);
		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
		}
	}
	
	/// <summary>
	/// The build value and new level are forwarded as received; the cached family_data_ is not
	/// changed here, unlike in the icon callback at the end of this class.
	/// </summary>
	static void handleFamilyLevUpRspCmd(int local_client_id, int ret, int build, int newLev)
	{
		try
		{
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
            {
                return;
            }
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format(" handleFamilyLevUpRsp: ret={0},build={1},lev={2}",ret,build,newLev));
			gc.handleFamilyLevUpRsp(ret,build,newLev);
		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
		}
	}
	
	/// <summary>
	/// Only order_ptr[0] is converted, whatever count holds, so the list handed on has exactly one
	/// element. PtrToStructure builds a new managed FamilyActiveOrder from the native memory, so
	/// the copy does not follow later changes to that memory.
	/// </summary>
	static void handleFamilyActiveOrderCmd(int local_client_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst=20)] IntPtr[] order_ptr)
	{
		try
		{
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
            {
                return;
            }
			
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format(" handleFamilyActiveOrder"));
			List<GameClient.FamilyActiveOrder> lstData = new List<GameClient.FamilyActiveOrder>();
			for(int i = 0; i < 1; ++i) // 不要倒序
			{
				GameClient.FamilyActiveOrder data = ((GameClient.FamilyActiveOrder)Marshal.PtrToStructure(order_ptr[i],typeof(GameClient.FamilyActiveOrder)));
				lstData.Add(data);
			}
			gc.handleFamilyActiveOrder(lstData);
		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
		}
	}
	
	/// <summary>
	/// Reward pointers are read only when ret is 0; any other ret forwards an empty list and never
	/// touches ptr_award. With ret 0 and count 3, ptr_award[0], [1] and [2] each become a
	/// PlayerReward in that order. SizeConst is 200 here, so a count above 200 throws on the 201st
	/// read and is logged instead of forwarded.
	/// </summary>
	static void handleFamilyPrayAwardRspCmd(int local_client_id, int ret, int count,[MarshalAs(UnmanagedType.LPArray, SizeConst=200)] IntPtr[] ptr_award)
	{
		try
		{
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
            {
                return;
            }
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format(" handleFamilyPrayAwardRsp: ret={0}",ret));
			List<GameClient.PlayerReward> lstData = new List<GameClient.PlayerReward>();

			if(ret == 0)
			{
				for(int i = 0; i < count; ++i)
				{
					GameClient.PlayerReward data = ((GameClient.PlayerReward)Marshal.PtrToStructure(ptr_award[i],typeof(GameClient.PlayerReward)));
					lstData.Add(data);
				}
			}
			gc.handleFamilyPrayAwardRsp(ret,lstData);
		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
		}
	}
	
	/// <summary>
	/// Forwards only the result code; no pray state is cached or cleared on this reply.
	/// </summary>
	static void handleFamilyInitPrayRspCmd(int local_client_id, int ret)
	{
		try
		{
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
            {
                return;
            }
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format(" handleFamilyInitPrayRsp: ret={0}",ret));
			gc.handleFamilyInitPrayRsp(ret);
		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
		}
	}
	/// <summary>
	/// Either pointer may be zero, and a zero pointer leaves that value null. Both cached fields
	/// are overwritten on every call, including with null: a call with activePtr zero and a valid
	/// prayPtr sets family_active_ to null and family_pray_ to the new object.
	/// </summary>
	static void handleFamilyPrayActiveCmd(int local_client_id,IntPtr prayPtr, IntPtr activePtr)
	{
		try
		{
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
            {
                return;
            }
			GameClient.FamilyPray_Active pray = null;
			GameClient.SFamily_Active active = null;
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format(" handleFamilyPrayActive"));
			if (activePtr != IntPtr.Zero)
			{
				active = ((GameClient.SFamily_Active)Marshal.PtrToStructure(activePtr,typeof(GameClient.SFamily_Active)));
			}
			if (prayPtr != IntPtr.Zero)
			{
				pray = ((GameClient.FamilyPray_Active)Marshal.PtrToStructure(prayPtr,typeof(GameClient.FamilyPray_Active)));
			}
			// Writing the cache before the handler call means the handler, and anything it
			// triggers, reads the same pray and active objects it receives as arguments.
			gc.family_pray_ = pray;
			gc.family_active_ = active;
			gc.handleFamilyPrayActiveCmd(pray,active);

		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
		}
	}
	/// <summary>
	/// family_pray_ is replaced on every reply, whatever ret is, so a reply with a zero pointer
	/// leaves the cached pray state null when gc.handleFamilyEnterPrayRsp runs.
	/// </summary>
	static void handleFamilyEnterPrayRspCmd(int local_client_id, int ret,IntPtr prayPtr)
	{
		try
		{
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
            {
                return;
            }
			GameClient.FamilyPray_Active pray = null;
			if (prayPtr != IntPtr.Zero)
			{
				pray = ((GameClient.FamilyPray_Active)Marshal.PtrToStructure(prayPtr,typeof(GameClient.FamilyPray_Active)));
			}
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format(" handleFamilyEnterPrayRsp: ret={0}",ret));
			gc.family_pray_ = pray;
			gc.handleFamilyEnterPrayRsp(ret,pray);

		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
		}
	}
	
	/// <summary>
	/// ret and val go straight to the handler; the salary value is not cached on the GameClient by
	/// this callback.
	/// </summary>
	static void handleFamilyQuerySalaryRspCmd(int local_client_id, int ret, int val)
	{
		try
		{
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
            {
                return;
            }
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format(" handleFamilyQuerySalaryRsp: ret={0},val={1}",ret,val));
			gc.handleFamilyQuerySalaryRsp(ret,val);

		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
		}
	}
	
	/// <summary>
	/// Converts the first count pointers into SFamily_Log_Pack objects in received order, logging
	/// each one, and forwards ver beside the list unchanged. As in the other 20-entry callbacks, a
	/// count above 20 throws, is logged, and the handler is skipped.
	/// </summary>
	static void handleFamilyBrowseLogRspCmd(int local_client_id, int ret, int ver, int count,[MarshalAs(UnmanagedType.LPArray, SizeConst=20)] IntPtr[] log_list)
	{
		try
		{
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
            {
                return;
            }
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format(" handleFamilyBrowseLogRsp: ret={0},ver={1}",ret,ver));
			List<GameClient.SFamily_Log_Pack> lstData = new List<GameClient.SFamily_Log_Pack>();
			for (int i = 0; i < count; ++i)
			{
				GameClient.SFamily_Log_Pack data = ((GameClient.SFamily_Log_Pack)Marshal.PtrToStructure(log_list[i], typeof(GameClient.SFamily_Log_Pack)));
				outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("   log: template={0}, save_time={1},param1={2},param1={3}",
					data.template_, data.save_time_,data.param1_, data.param2_
				));
				lstData.Add(data);
			}
			gc.handleFamilyBrowseLogRsp(ret,ver,lstData);

		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
		}
	}

    /// <summary>
    /// Walks the list and returns true at the first entry whose player_id_ equals the local
    /// player's database id from ClientImport.getPlayerDBId; an empty list returns false. Example:
    /// members with ids 7 and 9 and a local id of 9 return true on the second entry, and a local id
    /// of 5 returns false after both.
    /// </summary>
    public static bool IsMyFamilyMembers(int local_client_id,List<GameClient.SFamilyPlayer_Pack> members)
    {
        long dbid = ClientImport.getPlayerDBId(local_client_id);
        foreach (var mem in members)
        {
            if (mem.player_id_ == dbid)
            {
                return true;
            }
        }
        return false;
    }
	
	/// <summary>
	/// SizeConst is 200 here, so member lists of up to 200 entries can be converted before an index
	/// past the array throws.
	/// </summary>
	static void handleFamilyBrowseMembersRspCmd(int local_client_id, int ret, int ver, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst=200)] IntPtr[] players_list)
	{
		try
		{

            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
            {
                return;
            }
			
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format(" handleFamilyBrowseMembersRsp: ret={0},ver={1}",ret,ver));
			List<GameClient.SFamilyPlayer_Pack> lstData = new List<GameClient.SFamilyPlayer_Pack>();
			for (int i = 0; i < count; ++i)
			{
				GameClient.SFamilyPlayer_Pack data = ((GameClient.SFamilyPlayer_Pack)Marshal.PtrToStructure(players_list[i],typeof(GameClient.SFamilyPlayer_Pack)));
				outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("   member: p_id={0}, name={1},rank={2},lev={3},vip={4}",
					data.player_id_, data.name_,data.rank_, data.lev_, data.vip_
				));
				lstData.Add(data);
			}

            // The cached family_members_ is replaced only when the listing includes the local
            // player, so browsing another family's members leaves the own-family cache as it was;
            // an empty listing never replaces it. The handler still receives every listing,
            // whether cached or not.
            if (IsMyFamilyMembers(local_client_id, lstData))
            {
                gc.family_members_ = lstData;
            }
			gc.handleFamilyBrowseMembersRsp(ret,ver,lstData);
		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
		}
	}
	
	/// <summary>
	/// The applicant list is forwarded without writing any cached family state, and at most 20
	/// entries fit before an index past the array throws.
	/// </summary>
	static void handleFamilyBrowseJoinAppliesRspCmd(int local_client_id, int ret, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst=20)] IntPtr[] players_list)
	{
		try
		{
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
            {
                return;
            }
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format(" handleFamilyBrowseJoinAppliesRsp: ret={0}",ret));
			List<GameClient.SFamilyPlayer_Pack> lstData = new List<GameClient.SFamilyPlayer_Pack>();
			for (int i = 0; i < count; ++i)
			{
				GameClient.SFamilyPlayer_Pack data = ((GameClient.SFamilyPlayer_Pack)Marshal.PtrToStructure(players_list[i],typeof(GameClient.SFamilyPlayer_Pack)));
				outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("   apply_player: guid={0}, name={1},stat={2}",
					data.family_id_, data.name_, data.state_
				));
				lstData.Add(data);
			}
			gc.handleFamilyBrowseJoinAppliesRsp(ret,lstData);
		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
		}
	}
	
	/// <summary>
	/// Collects every dismissed id in received order and compares each with the local
	/// family_player_. When the local player is among them, their family id becomes 0, family data,
	/// members and pray state are dropped, and the last family_data_ is kept in family_data_old_.
	/// This reset runs whatever ret is, and only when family_player_ is not null.
	/// </summary>
	static void handleFamilyDismissMembersRspCmd(int local_client_id, int ret, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst=20)] Int64[] data_list)
	{
		try
		{
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
            {
                return;
            }
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format(" handleFamilyDismissMembersRsp: ret={0},count={1}",ret,count));
			List<Int64> data = new List<Int64>();
			for(int i = 0; i < count; ++i)
			{
				data.Add(data_list[i]);
				outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("   p_id={0}",
					data_list[i]
				));
				if (gc.family_player_ != null && gc.family_player_.player_id_ == data_list[i])
				{
					gc.family_player_.family_id_ = 0;
					// family_data_old_ has to be assigned before family_data_ is cleared; with the
					// two lines swapped the saved copy would be null.
					gc.family_data_old_ = gc.family_data_;
					gc.family_data_ = null;
					gc.family_members_ = null;
					gc.family_pray_ = null;
				}
			}
			// By this point the cache reset is done, so gc.handleFamilyDismissMembersRsp already
			// sees the local player outside the family.
			gc.handleFamilyDismissMembersRsp(ret,data);
		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
		}
	}
	/// <summary>
	/// total is forwarded as received beside the list, while only count entries are read from
	/// families, so total and the list length need not match.
	/// </summary>
	static void handleBrowseFamiliesRspCmd(int local_client_id, int ret, int total, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst=20)] IntPtr[] families)
	{
		try
		{
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
            {
                return;
            }
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format(" handleBrowseFamiliesRsp: ret={0}",ret));
			List<GameClient.SFamily_FamilyBase> data = new List<GameClient.SFamily_FamilyBase>();
			for (int i = 0; i < count; ++i)
			{
				GameClient.SFamily_FamilyBase family = ((GameClient.SFamily_FamilyBase)Marshal.PtrToStructure(families[i], typeof(GameClient.SFamily_FamilyBase)));
				outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("   Family: guid={0}, lev={1}, name={2},count={3},icon={4},leader={5}",
					family.guid_,family.lev_, family.name_, family.num_, family.icon_, family.leader_name_
				));
				data.Add(family);
			}
			gc.handleBrowseFamiliesRsp(ret,total,data);

		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
		}
    }

	/// <summary>
	/// No count arrives with this reply: when ret is 0, exactly families[0] is read and the list
	/// holds one family, and any other ret forwards an empty list without touching the array.
	/// </summary>
	static void handleSearchFamilyRsp(int local_client_id, int ret, [MarshalAs(UnmanagedType.LPArray, SizeConst=20)] IntPtr[] families)
	{
		try
		{
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
            {
                return;
            }
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format(" handleSearchFamilyRsp: ret={0}",ret));
			List<GameClient.SFamily_FamilyBase> data = new List<GameClient.SFamily_FamilyBase>();
			if(ret == 0)
			{
				for(int i = 0; i < 1; ++i)
				{
					GameClient.SFamily_FamilyBase family = ((GameClient.SFamily_FamilyBase)Marshal.PtrToStructure(families[i],typeof(GameClient.SFamily_FamilyBase)));
					outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("   Family: guid={0}, lev={1}, name={2},count={3},icon={4},leader={5}",
						family.guid_,family.lev_, family.name_, family.num_, family.icon_, family.leader_name_
					));
					data.Add(family);
				}
			}
			
			gc.handleSearchFamilyRsp(ret,data);
		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
		}
	}

	/// <summary>
	/// p_id and guid are forwarded as received; neither the cached member list nor family_data_ is
	/// changed when an application is accepted.
	/// </summary>
	static void handleFamilyAcceptJoinRspCmd(int local_client_id, int ret, Int64 p_id, Int64 guid)
	{
		try
		{
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
            {
                return;
            }
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format(" handleFamilyAcceptJoinRsp: ret={0},p_id={1} ,guid= {2}",ret,p_id,guid));
			gc.handleFamilyAcceptJoinRsp(ret,p_id,guid);
		}

		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
		}
	}

	
	/// <summary>
	/// Only the result code arrives; the cached member ranks in family_members_ are not updated by
	/// this callback.
	/// </summary>
	static void handleFamilyMemberRankAppointRspCmd(int local_client_id, int ret)
	{
		try
		{
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
            {
                return;
            }
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format(" handleFamilyMemberRankAppointRsp: ret={0}",ret));
			gc.handleFamilyMemberRankAppointRsp(ret);

		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
		}
	}
	
	/// <summary>
	/// gc.handleFamilyLeaveRsp runs before the cache is reset, so the handler still sees the old
	/// family data, members, chests, robbers and pray state.
	/// </summary>
	static void handleFamilyLeaveRspCmd(int local_client_id, int ret)
	{
		try
		{
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
            {
                return;
            }
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format(" handleFamilyLeaveRsp: ret={0}",ret));
			gc.handleFamilyLeaveRsp(ret);
			// The reset happens only when ret is 0 and family_player_ exists; with family_player_
			// null nothing is cleared, including the chest and robber collections.
			if (ret == 0 && gc.family_player_ != null)
			{
				gc.family_player_.family_id_ = 0;
				gc.family_data_ = null;
				gc.family_members_ = null;
				// family_chests and family_robbers are emptied in place, not replaced, so any code
				// holding a reference to either collection sees it empty afterwards.
				gc.family_chests.Clear();
				gc.family_robbers.Clear();
				gc.family_pray_ = null;
			}
		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
		}
	}

	/// <summary>
	/// Forwards the result and the id as received; the applicant list is not cached here, so
	/// nothing is removed from it by this layer.
	/// </summary>
	static void handleFamilyRejectJoinRspCmd(int local_client_id, int ret,  Int64 guid)
	{
		try
		{
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
            {
                return;
            }
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format(" handleFamilyRejectJoinRsp: ret={0},guid= {1}",ret, guid));
			gc.handleFamilyRejectJoinRsp(ret, guid);
		}

		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
		}
	}

	/// <summary>
	/// The cached icon is written before the handler runs and on every ret, not only 0, so the
	/// handler sees the new icon even on a failure reply. When family_data_ is null, only the
	/// handler call happens.
	/// </summary>
	static void handleFamilySetIconRspCmd(int local_client_id, int ret, int icon)
	{
		try
		{
            GameClient gc = getGameClient(local_client_id);
            if (gc == null)
            {
                return;
            }
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format(" handleFamilySetIconRsp: ret={0},icon={1}",ret,icon));
			if (gc.family_data_ != null)
			{
				gc.family_data_.icon_ = icon;
			}
			gc.handleFamilySetIconRsp(ret,icon);
		}
		catch(Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, e.ToString());
		}
	}
}
