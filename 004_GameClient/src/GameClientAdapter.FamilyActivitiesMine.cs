/*
 * Static callbacks here take family (guild) and mining events from native code and hand them to
 * the matching GameClient, chosen by local_client_id. Each handler follows the same path: look up
 * the client, return quietly if there is none, log the event, copy any native pointers into
 * managed structures or lists, and forward the result to a GameClient handler. Several handlers
 * first store the decoded data in GameClient fields such as family_data_, family_active_,
 * family_player_active_, the chest and robber lists and the mine_rob_ values, so the GameClient
 * handler they then call already sees the new state. Every handler wraps its body in a try/catch
 * that logs the exception, so a marshaling or lookup failure never reaches the native caller.
 * bindMineFunc must run before any mining callbacks can arrive, because it is what registers them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

///unity调用者适配器

/// <summary>
/// GameClient的适配器类，负责与c++原生代码的交互,将原生的C代码梳理干净
/// </summary>
partial class GameClientAdapter
{
    #region 摇钱树
    /// <summary>
    /// Decodes the family-wide and per-player activity records and caches them on the client. A
    /// record is kept only when its last_save_ is above zero; otherwise the cached copy stays as it
    /// was. The GameClient handler is called even when both pointers are zero.
    /// </summary>
    static void handleFamilyActiveDataCmd(int local_client_id, IntPtr family_active, IntPtr player_active)
    {
        // Any exception thrown here, including one from Marshal.PtrToStructure, is logged and
        // swallowed, so nothing returns to the native caller.
        try
        {
			// An unknown local_client_id gives null, and the callback is then dropped without a
			// log line.
			GameClient game_clinet = GameClientAdapter.getGameClient(local_client_id);
			if (game_clinet == null)
				return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleFamilyActiveData", new object[] { }));		
			if(family_active!=IntPtr.Zero)
			{
				// PtrToStructure copies the native memory into a new managed object, so the cached
				// value does not depend on the native buffer after this call.
				GameClient.SFamily_Active temp = (GameClient.SFamily_Active)Marshal.PtrToStructure(family_active, typeof(GameClient.SFamily_Active));
				// A last_save_ of zero or less is treated as an empty record. The earlier
				// family_active_ is kept rather than being overwritten.
				if(temp.last_save_>0)
				{
					// The main-building level from the activity record is copied into
					// family_data_.lev_. This happens only when it is positive and family data is
					// already cached; for example, a level of 3 sets lev_ to 3, while a level of 0
					// leaves lev_ unchanged.
					int moneytree_lev = temp.GetBuildLev(GameClient.SFamily_Active.Family_Build_Def.enum_family_build_main);
					if(game_clinet.family_data_!=null && moneytree_lev>0)
					{
						game_clinet.family_data_.lev_ = moneytree_lev;
					}
					
					game_clinet.family_active_ = temp;
				}
			}
			if(player_active!=IntPtr.Zero)
			{
				// The per-player record follows the same last_save_ gate as the family record
				// above.
				GameClient.SFamilyPlayer_Active temp = (GameClient.SFamilyPlayer_Active)Marshal.PtrToStructure(player_active, typeof(GameClient.SFamilyPlayer_Active));
				if(temp.last_save_>0)
				{
					game_clinet.family_player_active_ = temp;
				}
            }
            
			// This runs after both caches are updated, so the GameClient handler reads the new
			// values from family_active_ and family_player_active_.
			game_clinet.handleFamilyActiveData();
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }
    /// <summary>
    /// The donate result code goes to the GameClient handler as it is, with no cached state
    /// changed.
    /// </summary>
    static void handleFamilyDonateRspCmd(int local_client_id, int ret)
    {
        try
        {
			GameClient game_clinet = GameClientAdapter.getGameClient(local_client_id);
			if (game_clinet == null)
				return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleFamilyDonateRsp: ret={0}", ret));		
			
            
			game_clinet.handleFamilyDonateRsp(ret);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }
    /// <summary>
    /// Handles the salary claim result, where val is the amount logged as coin.
    /// </summary>
    static void handleFamilyObtainSalaryRspCmd(int local_client_id, int ret,int val)
    {
        try
        {
			GameClient game_clinet = GameClientAdapter.getGameClient(local_client_id);
			if (game_clinet == null)
				return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleFamilyObtainSalaryRsp: ret={0},coin={1}", ret,val));		
		
			// On success (ret 0) the cached player record is marked as claimed before the handler
			// runs. If family_player_active_ is null, this throws, the catch logs it, and
			// handleFamilyObtainSalaryRsp is not called.
			if(ret==0)
			{
				game_clinet.family_player_active_.salary_ = 0;
				game_clinet.family_player_active_.get_salary_ = 1;
			}
            
			game_clinet.handleFamilyObtainSalaryRsp(ret,val);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }
    #endregion
    #region 商家创建建设
    /// <summary>
    /// The invite-join result code is logged and then forwarded with no cached state touched.
    /// </summary>
    static void handleFamilyInviteJoinRspCmd(int local_client_id, int ret)
    {
        try
        {
			GameClient game_clinet = GameClientAdapter.getGameClient(local_client_id);
			if (game_clinet == null)
				return;

			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleFamilyInviteJoinRsp: ret={0}", ret ));		
			
			game_clinet.handleFamilyInviteJoinRsp(ret);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }
	/// <summary>
	/// The notice arrives as a native ANSI string (LPStr) and is passed through transToUTF8 before
	/// it is stored or used.
	/// </summary>
	static void handleFamilySetNoticeRspCmd(int local_client_id, int ret,[MarshalAs(UnmanagedType.LPStr)] string notice)
    {
        try
        {
			GameClient game_clinet = GameClientAdapter.getGameClient(local_client_id);
			if (game_clinet == null)
				return;

			notice = game_clinet.transToUTF8(notice);
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleFamilySetNoticeRsp: ret={0}", ret ));		
			
			// The new notice is written into the cached family data whenever that data exists,
			// whatever ret is. The handler is called afterward either way.
			if (game_clinet.family_data_ != null)
			{
				game_clinet.family_data_.notice_ = notice;
			}
			game_clinet.handleFamilySetNoticeRsp(ret);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }
	/// <summary>
	/// Only caches the player activity settings; no GameClient handler is called. A zero pointer
	/// leaves the previous family_player_activeset_ in place.
	/// </summary>
	static void handleFamilyPlayerActiveSetCmd(int local_client_id, IntPtr activePtr)
    {
        try
        {
			GameClient game_clinet = GameClientAdapter.getGameClient(local_client_id);
			if (game_clinet == null)
				return;

			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, " handleFamilyPlayerActiveSet: " );		
			if(activePtr!=IntPtr.Zero)
			{
				game_clinet.family_player_activeset_ = ((GameClient.Family_PlayerActiveSet)Marshal.PtrToStructure(activePtr, typeof(GameClient.Family_PlayerActiveSet)));
			}
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }
	/// <summary>
	/// Decodes a prayer log entry: it updates the cached prayer state and then builds the reward
	/// list from the pointer array. The array is marshaled with SizeConst 10, so a reward_count
	/// above 10 throws inside the try, and the handler is then skipped.
	/// </summary>
	static void handleFamilyPrayLogCmd(int local_client_id, long prayer_id,[MarshalAs (UnmanagedType.LPStr)] string prayer_name,int  pray_count,int reward_count,[MarshalAs (UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] award_arr,IntPtr prayPtr)
	{
		try
        {
			GameClient game_clinet = GameClientAdapter.getGameClient(local_client_id);
			if (game_clinet == null)
				return;

			string temp_name = game_clinet.transToUTF8(prayer_name);
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleFamilyPrayLog: ret={0}", temp_name ));		
			
			// family_pray_ is replaced before the reward loop runs, so it stays updated even if a
			// later reward pointer fails to marshal.
			if(prayPtr!=IntPtr.Zero)
			{
				game_clinet.family_pray_ = (GameClient.FamilyPray_Active)Marshal.PtrToStructure(prayPtr,typeof(GameClient.FamilyPray_Active));
			}

			List<GameClient.PlayerReward> rewards = new List<GameClient.PlayerReward>();
            // Only the first reward_count slots are read. A count of 0 gives an empty list, and
            // unused slots past the count are never touched.
            for (int i = 0; i < reward_count; ++i)
            {
                GameClient.PlayerReward reward = (GameClient.PlayerReward)Marshal.PtrToStructure(award_arr[i], typeof(GameClient.PlayerReward));
                rewards.Add(reward);
            }
			game_clinet.handleFamilyPrayLog(prayer_id, temp_name, pray_count, rewards);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }	
	}
	/// <summary>
	/// Works like the notice handler: the new name goes through transToUTF8 and is written into
	/// family_data_ when it exists, whatever ret is.
	/// </summary>
	static void handleFamilySetNameRspCmd(int local_client_id, int ret,[MarshalAs(UnmanagedType.LPStr)] string name)
    {
        try
        {
			GameClient game_clinet = GameClientAdapter.getGameClient(local_client_id);
			if (game_clinet == null)
				return;

			name = game_clinet.transToUTF8(name);						
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleFamilySetNameRsp: ret={0}", ret ));	
			
			if (game_clinet.family_data_ != null)
			{
				game_clinet.family_data_.family_name_ = name;
			}
			game_clinet.handleFamilySetNameRsp(ret);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }
    /// <summary>
    /// The retire result code is logged and forwarded without changing any cached state.
    /// </summary>
    static void handleFamilyRetireRspCmd(int local_client_id, int ret)
    {
        try
        {
			GameClient game_clinet = GameClientAdapter.getGameClient(local_client_id);
			if (game_clinet == null)
				return;

			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleFamilyRetireRsp: ret={0}", ret ));		
						
			game_clinet.handleFamilyRetireRsp(ret);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }
    /// <summary>
    /// Handles a family info lookup, which may be about any family. The info and activity
    /// structures are decoded and forwarded, but they replace the client's own cached family only
    /// when the family id matches the local player's family_player_.
    /// </summary>
    static void handleFamilyFamilyInfoRspCmd(int local_client_id, int ret,IntPtr info,IntPtr activeInfo)
    {
        try
        {
			GameClient game_clinet = GameClientAdapter.getGameClient(local_client_id);
			if (game_clinet == null)
				return;

			GameClient.SFamily_FamilyInfo_Pack temp = null;
			GameClient.SFamily_Active temp2 = null;
			// A zero info pointer means no family data came back. Both temp and temp2 then reach
			// the handler as null, and the activity pointer is ignored.
			if(info == IntPtr.Zero)
			{
				outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleFamilyFamilyInfoRsp: ret={0} ", ret));		
			}
			else
			{
				temp = (GameClient.SFamily_FamilyInfo_Pack)Marshal.PtrToStructure(info, typeof(GameClient.SFamily_FamilyInfo_Pack));
				if(activeInfo!=IntPtr.Zero)
				{
					temp2 = (GameClient.SFamily_Active)Marshal.PtrToStructure(activeInfo, typeof(GameClient.SFamily_Active));
				}
				outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleFamilyFamilyInfoRsp: ret={0},family_id={1},name={2},lev={3},count={4},icon={5},leader={6}", 	ret,temp.family_id_,temp.family_name_,temp.lev_,temp.member_num_,temp.icon_,temp.leader_name_));		
				
				// The id check stops a lookup of another family from overwriting the player's own
				// family cache. When it matches and activeInfo was zero, family_active_ is set to
				// null.
				if (game_clinet.family_player_ != null && game_clinet.family_player_.family_id_ == temp.family_id_)
				{
					game_clinet.family_data_ = temp;
					game_clinet.family_active_ = temp2;
				}
			}
			game_clinet.handleFamilyFamilyInfoRsp(ret,temp,temp2);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }
    /// <summary>
    /// Replaces the cached family with a freshly pushed one. A zero pointer clears family_data_ to
    /// null, for example after the player leaves or loses a family.
    /// </summary>
    static void handleFreshFamilyCmd(int local_client_id, IntPtr family)
    {
        try
        {
			GameClient game_clinet = GameClientAdapter.getGameClient(local_client_id);
			if (game_clinet == null)
				return;
			
			GameClient.SFamily_FamilyInfo_Pack temp = null;
			if(family != IntPtr.Zero)
			{
				 temp = (GameClient.SFamily_FamilyInfo_Pack)Marshal.PtrToStructure(family, typeof(GameClient.SFamily_FamilyInfo_Pack));
			}
			// The null-conditional accesses let this log line work when temp is null; the missing
			// fields format as empty text.
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleFreshFamily: family={0},familyId={1},leader={2}", temp?.family_name_,temp?.family_id_,temp?.leader_name_));		
			
			// The cache is assigned before the handler runs, so handleFreshFamily and anything it
			// calls see the new family_data_.
			game_clinet.family_data_ = temp;
			game_clinet.handleFreshFamily(temp);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }
    /// <summary>
    /// Records an incoming invitation in a queue capped at three entries and then notifies the
    /// client. Both pointers are dereferenced directly, with no zero check.
    /// </summary>
    static void handleFamilyInviteJoinRequestCmd(int local_client_id, IntPtr invite, IntPtr family)
    {
        try
        {
			GameClient game_clinet = GameClientAdapter.getGameClient(local_client_id);
			if (game_clinet == null)
				return;

			GameClient.SFamilyPlayer_Pack temp1 = (GameClient.SFamilyPlayer_Pack)Marshal.PtrToStructure(invite, typeof(GameClient.SFamilyPlayer_Pack));
			GameClient.SFamily_FamilyInfo_Pack temp2 = (GameClient.SFamily_FamilyInfo_Pack)Marshal.PtrToStructure(family, typeof(GameClient.SFamily_FamilyInfo_Pack));

			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleFamilyInviteJoinRequest: Invite={0},family={1},InviteId={2},familyId={3}", temp1.name_,temp2.family_name_,temp1.player_id_,temp1.family_id_));		
			             
            // When the queue already holds three invites, the oldest is removed first. For
            // example, with queue A, B, C, a new invite D leaves B, C, D, so the count never goes
            // above three.
            if (game_clinet.family_invite_queue_.Count >= 3)
            {
                game_clinet.family_invite_queue_.Dequeue();
            }
            game_clinet.family_invite_queue_.Enqueue(new GameClient.FamilyInviteDef(temp1,temp2));
			game_clinet.handleFamilyInviteJoinRequest(temp1,temp2);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }
    /// <summary>
    /// Handles the result of accepting an invite. temp stays null and nothing is logged when info
    /// is zero; the handler is still called with the result code.
    /// </summary>
    static void handleFamilyAcceptInviteRspCmd(int local_client_id, int ret, IntPtr info)
    {
        try
        {
			GameClient game_clinet = GameClientAdapter.getGameClient(local_client_id);
			if (game_clinet == null)
				return;

			GameClient.SFamilyPlayer_Pack temp = null;
			if(info != IntPtr.Zero)
			{
				temp = (GameClient.SFamilyPlayer_Pack)Marshal.PtrToStructure(info, typeof(GameClient.SFamilyPlayer_Pack));
				outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleFamilyAcceptInviteRsp: ret={0},familyId={1},player={2}", ret, temp.family_id_,temp.name_));		
			}
			game_clinet.handleFamilyAcceptInviteRsp(ret,temp);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }
    /// <summary>
    /// Decodes a family member's info and activity. Both are cached only when self_flag is
    /// positive, which marks the local player's own record; other players' records are just
    /// forwarded.
    /// </summary>
    static void handleFamilyPlayerInfoRspCmd(int local_client_id, int ret,int self_flag,IntPtr info,IntPtr ac)
    {
        try
        {
			GameClient game_clinet = GameClientAdapter.getGameClient(local_client_id);
			if (game_clinet == null)
				return;

			GameClient.SFamilyPlayer_Pack temp = null;
			GameClient.SFamilyPlayer_Active temp2 = null;
			if(info == IntPtr.Zero)
			{
				outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleFamilyPlayerInfoRs: ret={0} ", ret));		
			}
			else
			{
				// The activity record is read only when the info pointer is present. It stays null
				// when either ac or info is zero.
				if(ac != IntPtr.Zero)
				{
					temp2 = (GameClient.SFamilyPlayer_Active)Marshal.PtrToStructure(ac, typeof(GameClient.SFamilyPlayer_Active));
				}

				temp = (GameClient.SFamilyPlayer_Pack)Marshal.PtrToStructure(info, typeof(GameClient.SFamilyPlayer_Pack));
				outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleFamilyPlayerInfoRs: ret={0},p_id={1},p_name={2},family_id={3},rank={4},vip={5}", ret, temp.player_id_, temp.name_, temp.family_id_, temp.rank_, temp.vip_));		
			}
			// For the player's own record, the caches are overwritten even with nulls. A self
			// response with a zero info pointer therefore clears family_player_ and
			// family_player_active_.
			if(self_flag >0)
			{
				game_clinet.family_player_active_ = temp2;
				game_clinet.family_player_ = temp;
			}
			game_clinet.handleFamilyPlayerInfoRsp(ret,self_flag,temp,temp2);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }
	/// <summary>
	/// Forwards the leader change result with the old and new leader ids; no cached state is
	/// updated here.
	/// </summary>
	static void handleFamilyLeaderChangeRspCmd(int local_client_id,int ret,long old_leader,long new_leader)
	{
		try
        {
			GameClient game_clinet = GameClientAdapter.getGameClient(local_client_id);
			if (game_clinet == null)
				return;

			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleFamilyLeaderChangeRsp: ret={0},old_leader={1},new_leader={2} ", ret, old_leader,new_leader));		
			
			game_clinet.handleFamilyLeaderChangeRsp(ret,old_leader,new_leader);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
	}
    /// <summary>
    /// The create-family result code is logged and forwarded unchanged.
    /// </summary>
    static void handleFamilyCreateRspCmd(int local_client_id, int ret)
    {
        try
        {
			GameClient game_clinet = GameClientAdapter.getGameClient(local_client_id);
			if (game_clinet == null)
				return;

			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleFamilyCreateRsp: ret={0} ", ret));		
			
			game_clinet.handleFamilyCreateRsp(ret);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }

    /// <summary>
    /// active_type is not logged but is passed on, so the GameClient handler can tell which
    /// activity was entered.
    /// </summary>
    static void handleFamilyEnterActiveRspCmd(int local_client_id, int ret, int active_type)
    {
        try
        {
            GameClient game_clinet = GameClientAdapter.getGameClient(local_client_id);
            if (game_clinet == null)
                return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleFamilyEnterBlessRspCmd: ret={0} ", ret));

            game_clinet.handleFamilyEnterActiveRspCmd(ret, active_type);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }

    /// <summary>
    /// Mirrors the enter handler for leaving an activity, forwarding ret and active_type.
    /// </summary>
    static void handleFamilyLeaveActiveRspCmd(int local_client_id, int ret, int active_type)
    {
        try
        {
            GameClient game_clinet = GameClientAdapter.getGameClient(local_client_id);
            if (game_clinet == null)
                return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleFamilyLeaveBlessRspCmd: ret={0} ", ret));

            game_clinet.handleFamilyLeaveActiveRspCmd(ret, active_type);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }

    /// <summary>
    /// Builds the chest reward list from the first rewardCount pointers. The array is sized by
    /// SizeConst 10, so a larger count throws and is logged.
    /// </summary>
    static void handleFamilyChestRewardRspCmd(int local_client_id, int ret, int rewardCount, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] rewards)
    {
        try
        {
            GameClient game_clinet = GameClientAdapter.getGameClient(local_client_id);
            if (game_clinet == null)
                return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleFamilyChestRewardRspCmd: ret={0} ", ret));

            List<GameClient.PlayerReward> ls = new List<GameClient.PlayerReward>();
            for (int i = 0; i < rewardCount; i++)
            {
                GameClient.PlayerReward temp = ((GameClient.PlayerReward)Marshal.PtrToStructure(rewards[i], typeof(GameClient.PlayerReward)));
                ls.Add(temp);
            }

            game_clinet.handleFamilyChestRewardRspCmd(ret, ls);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }

    /// <summary>
    /// Rebuilds the cached chest list in place from the first len pointers, and then notifies the
    /// client, which reads family_chests rather than taking a parameter.
    /// </summary>
    static void handleFamilyFreshChestsRspCmd(int local_client_id, int len, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] chests)
    {
        try
        {
            GameClient game_clinet = GameClientAdapter.getGameClient(local_client_id);
            if (game_clinet == null)
                return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleFamilyFreshChestsRspCmd"));

            // The list is cleared before refilling. If a pointer fails to marshal partway through,
            // family_chests keeps only the entries added so far, and the refresh handler is not
            // called.
            game_clinet.family_chests.Clear();
            for (int i = 0; i < len; i++)
            {
                GameClient.SFamily_ChestInfo temp = (GameClient.SFamily_ChestInfo)Marshal.PtrToStructure(chests[i], typeof(GameClient.SFamily_ChestInfo));
                game_clinet.family_chests.Add(temp);
            }

            game_clinet.handleFamilyFreshChestsRspCmd();
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }


    /// <summary>
    /// The opened chest ids come as a fixed int array of 10. Only the first chests_count entries
    /// are copied into the list; the remaining counts and the flag pass straight through.
    /// </summary>
    static void handleFamilyBlesssPlayerInfoRspCmd(int local_client_id, int ret, int chests_count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] int[] opened_cheatids, int wash_count, int fix_count, int plating_count,bool cur_have_chest)
    {
        try
        {
            GameClient game_clinet = GameClientAdapter.getGameClient(local_client_id);
            if (game_clinet == null)
                return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleFamilyBlesssPlayerInfoRspCmd: ret={0} ", ret));

            List<int> cheatids = new List<int>();
            for (int i = 0; i < chests_count; i++)
            {
                cheatids.Add(opened_cheatids[i]);
            }
            
            game_clinet.handleFamilyBlesssPlayerInfoRspCmd(ret, cheatids,wash_count, fix_count, plating_count,cur_have_chest);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }
    #endregion

    #region 商家祝福状态
    /// <summary>
    /// Builds the card display list from the first size pointers of a 10-slot array and forwards it
    /// with the blessing parameters.
    /// </summary>
    static void handleFamilyStartBless(int local_client_id, int pro_id, int lev, int bless_type, int fight_ability, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] display_infos)
    {
        try
        {
            GameClient game_clinet = GameClientAdapter.getGameClient(local_client_id);
            if (game_clinet == null)
                return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleFamilyStartBless"));

            List<GameClient.SCardDisplayInfo> display_ls = new List<GameClient.SCardDisplayInfo>();
            for (int i = 0; i < size; i++)
            {
                GameClient.SCardDisplayInfo temp = (GameClient.SCardDisplayInfo)Marshal.PtrToStructure(display_infos[i], typeof(GameClient.SCardDisplayInfo));
                display_ls.Add(temp);
            }
            game_clinet.handleFamilyStartBless(pro_id, lev, bless_type, fight_ability, display_ls);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }
    #endregion

    #region 军团响马
    /// <summary>
    /// Decodes up to 20 robber entries and caches them. A new list is assigned each time, so any
    /// code still holding the previous family_robbers list keeps the old contents.
    /// </summary>
    static void handleRobberInfo(int local_client_id, int active_open, int group, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] IntPtr[] robber_infos)
    {
        try
        {
            GameClient game_clinet = GameClientAdapter.getGameClient(local_client_id);
            if (game_clinet == null)
                return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleRobberInfo"));

            List<GameClient.SFamily_RobberInfo> robbers = new List<GameClient.SFamily_RobberInfo>();
            for (int i = 0; i < size; i++)
            {
                GameClient.SFamily_RobberInfo temp = (GameClient.SFamily_RobberInfo)Marshal.PtrToStructure(robber_infos[i], typeof(GameClient.SFamily_RobberInfo));
                robbers.Add(temp);
            }
            // The cache is replaced before the handler is called, so handleRobberInfoRspCmd sees
            // the same list it receives as a parameter.
            game_clinet.family_robbers = robbers;

            game_clinet.handleRobberInfoRspCmd(active_open, group, size, robbers);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }

    /// <summary>
    /// Forwards the two counts with no marshaling and no cached state.
    /// </summary>
    static void handleRobberDetails(int local_client_id, int player_count, int guid_count)
    {
        try
        {
            GameClient game_clinet = GameClientAdapter.getGameClient(local_client_id);
            if (game_clinet == null)
                return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleRobberDetails"));

            game_clinet.handleRobberDetailsRsp(player_count, guid_count);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }

    /// <summary>
    /// The fight request result goes straight to the GameClient handler.
    /// </summary>
    static void handleReqFightRobber(int local_client_id, int ret)
    {
        try
        {
            GameClient game_clinet = GameClientAdapter.getGameClient(local_client_id);
            if (game_clinet == null)
                return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleReqFightRobber"));

            game_clinet.handleReqFightRobber(ret);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }
    #endregion

    #region 军团捐钱
    /// <summary>
    /// Collects the first size reward pointers into a list and forwards both the count and the
    /// list.
    /// </summary>
    static void handleDonateChest(int local_client_id, int ret,int size, [MarshalAs (UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] rewards)
	{
		try
        {   
			GameClient game_clinet = GameClientAdapter.getGameClient(local_client_id);
			if (game_clinet == null)
				return;
			
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleDonateChest: ret={0} ", ret ));	

			List<GameClient.PlayerReward> rewards_ls = new List<GameClient.PlayerReward>();
            for (int i = 0; i < size; ++i)
            {
                GameClient.PlayerReward reward = (GameClient.PlayerReward)Marshal.PtrToStructure(rewards[i], typeof(GameClient.PlayerReward));
                rewards_ls.Add(reward);
            }

			game_clinet.handleDonateChest(ret,size,rewards_ls);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }	
	}

	/// <summary>
	/// Three arrays arrive, each with its own count. The two int arrays are fixed at 10 slots and
	/// the reward pointer array at 20, and each is copied up to its own count. The counts are
	/// forwarded along with the lists.
	/// </summary>
	static void handleDonateChestInfo(int local_client_id,int ret,int max_value,int cur_value,int chest_value_size,[MarshalAs (UnmanagedType.LPArray, SizeConst = 10)] int[] chest_value,int reward_counts_size,[MarshalAs (UnmanagedType.LPArray, SizeConst = 10)] int[] reward_counts,int rewards_size,[MarshalAs (UnmanagedType.LPArray, SizeConst = 20)]  IntPtr[] rewards)
	{
		try
        {   
			GameClient game_clinet = GameClientAdapter.getGameClient(local_client_id);
			if (game_clinet == null)
				return;

			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleDonateChest: ret={0} ", ret ));	
			
			List<int> chest_value_ls = new List<int>();
			for(int i=0;i<chest_value_size;i++)
			{
				chest_value_ls.Add(chest_value[i]);
			}

			List<int> reward_counts_ls = new List<int>();
			for(int i=0;i<reward_counts_size;i++)
			{
				reward_counts_ls.Add(reward_counts[i]);
			}

			List<GameClient.PlayerReward> rewards_ls = new List<GameClient.PlayerReward>();
            for (int i = 0; i < rewards_size; ++i)
            {
                GameClient.PlayerReward reward = (GameClient.PlayerReward)Marshal.PtrToStructure(rewards[i], typeof(GameClient.PlayerReward));
                rewards_ls.Add(reward);
            }

			game_clinet.handleDonateChestInfo(ret,max_value, cur_value, chest_value_size,chest_value_ls,reward_counts_size,reward_counts_ls,rewards_size,rewards_ls);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
	}

    #endregion
    #region 挖矿
    /// <summary>
    /// Registers the mining callbacks with ClientImport. Each delegate is also kept in a static d_
    /// field so that it stays reachable after this method returns; a delegate handed out as a
    /// native callback must not be collected while native code can still call it.
    /// </summary>
    static public void bindMineFunc()
    {
        ClientImport.set_handleSearchMinersRsp(d_handleSearchMinersRsp = new ClientImport.ThandleSearchMinersRsp(handleSearchMinersRspCmd));
        ClientImport.set_handleUpdateMiningRsp(d_handleUpdateMiningRsp = new ClientImport.ThandleUpdateMiningRsp(handleUpdateMiningRspCmd));
        ClientImport.set_handleMineBeginMiningRsp(d_handleMineBeginMiningRsp = new ClientImport.ThandleMineBeginMiningRsp(handleMineBeginMiningRspCmd));
        ClientImport.set_handleMineRobPlayerResult(d_handleMineRobPlayerResult = new ClientImport.ThandleMineRobPlayerResult(handleMineRobPlayerResultCmd));
        ClientImport.set_handleMineRobTargetFreshRsp(d_handleMineRobTargetFreshRsp = new ClientImport.ThandleMineRobTargetFreshRsp(handleMineRobTargetFreshRspCmd));
        ClientImport.set_handleMineGetRobLogsRsp(d_handleMineGetRobLogsRsp = new ClientImport.ThandleMineGetRobLogsRsp(handleMineGetRobLogsRspCmd));
        ClientImport.set_handleMinePlayerMiningReward(d_handleMinePlayerMiningReward = new ClientImport.ThandleMinePlayerMiningReward(handleMinePlayerMiningRewardCmd));
        ClientImport.set_handleMinePlayerRobed(d_handleMinePlayerRobed = new ClientImport.ThandleMinePlayerRobed(handleMinePlayerRobedCmd));
        ClientImport.set_handleMineUpdateFood(d_handleMineUpdateFood = new ClientImport.ThandleMineUpdateFood(handleMineUpdateFoodCmd));
        ClientImport.set_handleMineBeginRobRsp(d_handleMineBeginRobRsp = new ClientImport.ThandleMineBeginRobRsp(handleMineBeginRobRspCmd));
        ClientImport.set_handleMineRevengeRsp(d_handleMineRevengeRsp = new ClientImport.ThandleMineRevengeRsp(handleMineRevengeRspCmd));
        ClientImport.set_handleMineLockTargetRsp(d_handleMineLockTargetRsp = new ClientImport.ThandleMineLockTargetRsp(handleMineLockTargetRspCmd));
        ClientImport.set_handleMineMinerLottoryRsp(d_handleMineMinerLottoryRsp = new ClientImport.ThandleMineMinerLottoryRsp(handleMineMinerLottoryRspCmd));
    }
    /// <summary>
    /// The GameClient handler runs before the log line here, so if the handler throws, the success
    /// log is skipped and only the error is logged.
    /// </summary>
    static void handleMineBeginMiningRspCmd(int local_client_id, byte result, int mineral_type, long begin_time)
    {
        try
        {
            GameClient game_clinet = GameClientAdapter.getGameClient(local_client_id);
            if (game_clinet == null)
                return;

            game_clinet.handleMineBeginMiningRspCmd(result, mineral_type, begin_time);
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(" handleMineBeginMiningRsp: ret={0},type={1},", result, mineral_type));
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }

    /// <summary>
    /// Stores every field of the rob result on the client before forwarding it. The last result can
    /// then still be read from the mine_rob_ fields after the handler returns.
    /// </summary>
    static void handleMineRobPlayerResultCmd(int local_client_id, int is_win, int is_coin, int profit_id, int profit_num, int money_num, int rand_item_id, int rand_item_num, long user_id)
    {
        try
        {
            GameClient game_clinet = GameClientAdapter.getGameClient(local_client_id);
            if (game_clinet == null)
                return;

            game_clinet.mine_rob_win_ = is_win;
            game_clinet.mine_rob_is_coin_ = is_coin;
            game_clinet.mine_rob_item_id_ = profit_id;
            game_clinet.mine_rob_num_ = profit_num;
            game_clinet.mine_rob_money_ = money_num;
            game_clinet.mine_rob_rand_item_id_ = rand_item_id;
            game_clinet.mine_rob_rand_item_num_ = rand_item_num;
            game_clinet.mine_rob_user_id_ = user_id;
            game_clinet.HandleMineRobPlayerResultCmd(is_win, is_coin, profit_id, profit_num, money_num, rand_item_id, rand_item_num, user_id);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }

    /// <summary>
    /// Decodes the rob target and its cards. The miner pointer is read without a zero check, and
    /// the card array always has 8 slots.
    /// </summary>
    static void handleMineRobTargetFreshRspCmd(int local_client_id, int ret, IntPtr ptr, [MarshalAs(UnmanagedType.LPArray, SizeConst = 8)] IntPtr[] pcard_infos)
    {
        try
        {
            GameClient game_clinet = GameClientAdapter.getGameClient(local_client_id);
            if (game_clinet == null)
                return;

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("handleMineRobTargetFreshRsp: ret={0}", ret));

            GameClient.SMineMiner_Pack miner = ((GameClient.SMineMiner_Pack)Marshal.PtrToStructure(ptr, typeof(GameClient.SMineMiner_Pack)));

            List<GameClient.SCardDisplayInfo> rob_card_infos = new List<GameClient.SCardDisplayInfo>();

            // Zero slots are skipped, so the card list holds only the cards present; for example,
            // 5 filled slots out of 8 give a list of 5.
            for (int i = 0; i < 8; i++)
            {
                if (pcard_infos[i] == System.IntPtr.Zero)
                    continue;
                GameClient.SCardDisplayInfo temp = ((GameClient.SCardDisplayInfo)Marshal.PtrToStructure(pcard_infos[i], typeof(GameClient.SCardDisplayInfo)));
                rob_card_infos.Add(temp);
            }
            game_clinet.handleMineRobTargetFreshRspCmd(ret, miner, rob_card_infos);
        }
        catch (System.Exception ex)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Error, ex.ToString());
        }
    }
    #endregion
}
