/*
 * Handles family-related server replies and player-menu actions through the event manager, and
 * registers for FromServer and RoleFunctionEvent events when constructed. Replies to invite and
 * join requests map a return code to a flash message. An incoming invitation opens a two-button
 * dialog, and its confirm button sends an accept command built from the stored inviter and family
 * packs. Menu actions for inviting or joining first check that the system is open, the player's
 * family state and a cooldown before sending a command. getInstance creates one shared instance
 * lazily, and Destroy unregisters it.
 */
using UnityEngine;
using static GameClient;
using ProtoBuf;
using Family.FamilyFight;

public class FamilyRoleHandleMgr : IEventHandler
{
	/// <summary>
	/// Cooldown in seconds, shared by the invite and join requests.
	/// </summary>
	private const float m_cantClickTime = 20.0f;	
	static FamilyRoleHandleMgr m_instance = null;
	SFamilyPlayer_Pack m_familyPlayer;
	SFamily_FamilyInfo_Pack m_familyInfo;
	/// <summary>
	/// Starts at minus the cooldown, so an early first request passes: at Time.time 0.5, the check
	/// is 0.5 &gt; -20 + 20. m_time tracks invites and m_time1 tracks joins.
	/// </summary>
	float m_time = -20.0f;
	float m_time1 = -20.0f;
	
	public FamilyRoleHandleMgr()
	{
		EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this,
			                                                 new EventMainType[]{EventMainType.FromServer,
                                                                             EventMainType.RoleFunctionEvent});
	}
	
	bool IEventHandler.HandleMessage(GameEvent evt)
	{
		bool removeHandlerAfterProceed = false;
		
		if( evt.EvtType == EventMainType.FromServer )
		{
			FromServerData serverEvt = (FromServerData)evt.Para;
			
			//通知玩家邀请信息
			if(serverEvt.m_cmd == "handleFamilyInviteJoinRsp")
			{
				// The first parameter is the reply's return code. Codes not listed show nothing.
				int retCode = (int)serverEvt.m_paraList[0];
				switch (retCode)
				{
				case 5:
					PublicDialogSys.GetInstance().ShowFlashDialog("邀请失败，目标玩家不在线！");
					// Every code breaks out and falls through to return false.
					break;
				case 6:
					PublicDialogSys.GetInstance().ShowFlashDialog("玩家已经加入其它军团，操作失败！");
					break;
				case 3:
					PublicDialogSys.GetInstance().ShowFlashDialog("邀请失败，玩家等级不足！");
					break;
				case 4:
					PublicDialogSys.GetInstance().ShowFlashDialog("邀请失败,军团人数已满！");
					break;
				case 11:
					PublicDialogSys.GetInstance().ShowFlashDialog("目标玩家等级不足，无法邀请！");
					break;
				case 0:
					PublicDialogSys.GetInstance().ShowFlashDialog("邀请发送成功，请等待玩家确认！");
					break;
				case 102:
					PublicDialogSys.GetInstance().ShowFlashDialog("邀请失败，玩家退出军团未超过24小时！");
					break;
				default:
					break;
				}
			}
			//通知被邀请者邀请
			else if (serverEvt.m_cmd == "handleFamilyInviteJoinRequest")
			{
				// The packs are stored in fields so the dialog callback can read them when the
				// player confirms later. A second invitation that arrives before confirming
				// replaces them.
				m_familyPlayer = (GameClient.SFamilyPlayer_Pack)serverEvt.m_paraList[0];
				m_familyInfo = (GameClient.SFamily_FamilyInfo_Pack)serverEvt.m_paraList[1];
				if(m_familyPlayer != null && m_familyInfo != null)
				{
					string content = "[ffe957]" + m_familyPlayer.name_ +"[85d8ff]邀请你加入军团" +
									 "[5aff7d]【" + m_familyInfo.family_name_ + "】";
					// Only the right button sends the accept command and clears the stored packs.
					// Any other button leaves them in place.
					PublicDialogSys.GetInstance().ShowTextDialog(content, delegate(DialogEventType type, object o){
						if(type == DialogEventType.RightBtn)
						{
							string familyInviteMessage = string.Empty;
								if(m_familyInfo != null && m_familyPlayer != null)
								{
									familyInviteMessage = string.Format("familyInviteAccept {0} {1}",m_familyInfo.family_id_.ToString(), m_familyPlayer.player_id_.ToString());
								}
							EldaRaCore.HandleGMCmd(familyInviteMessage);
							m_familyPlayer = null;
							m_familyInfo = null;
						}
					},TextDialogType.TwoBtn,100,false,false,false,false,"确定");	
				}
			}
			//通知玩家申请信息
			else if(serverEvt.m_cmd == "handleFamilyJoinRsp")
			{
				int retCode = (int)serverEvt.m_paraList[0];
				switch (retCode)
				{
				case 0:
					PublicDialogSys.GetInstance().ShowFlashDialog("申请已发送成功！");
					break;
				case 1:
					PublicDialogSys.GetInstance().ShowFlashDialog("加入军团成功");
					break;
				case 10:
					PublicDialogSys.GetInstance().ShowFlashDialog("您已加入军团，无法申请！");
					break;
				case 11:
					PublicDialogSys.GetInstance().ShowFlashDialog("等级不足，无法申请加入军团！");
					break;
				case 2:
					PublicDialogSys.GetInstance().ShowFlashDialog("该军团申请已达到上限，无法申请！");
					break;
				case 3:
					PublicDialogSys.GetInstance().ShowFlashDialog("目标玩家暂无军团，无法申请！");
					break;
				case 4:
					PublicDialogSys.GetInstance().ShowFlashDialog("军团人数已满，无法申请！");
					break;
				case 15:
					PublicDialogSys.GetInstance().ShowFlashDialog("已向该军团发出申请！");
					break;
				case 102:
					PublicDialogSys.GetInstance().ShowFlashDialog("申请失败，退出军团未超过24小时！");
					break;
				default:
					break;
				}
			}
		}
		else if(evt.EvtType == EventMainType.RoleFunctionEvent)
		{
			//军团功能系统是否开启
			bool isOpen = PubMethod.CheckSysOpen(GameClient.ELimitSystemType._FAMILY_,true);
			
			RoleFunctionData para = evt.Para as RoleFunctionData;
			if (para.RoleFunctionType == TGEnum.PlayerFunctionEnum.FamilyInvite )
			{
				if (!isOpen)
				{
					PublicDialogSys.GetInstance().ShowFlashDialog("军团功能尚未开启！");
					return false;
				}
				// A null family pack passes this check, and the null check further down rejects
				// it.
				SFamilyPlayer_Pack sFamilyPlayerPack = game_client_.family_player_;
				if(sFamilyPlayerPack != null && sFamilyPlayerPack.family_id_== 0)
				{
					PublicDialogSys.GetInstance().ShowFlashDialog("您还未加入军团，不能邀请！");
					return false;
				}
				
				// With m_time at 100, a new invite passes only once Time.time exceeds 120.
				bool isInviteTime = (Time.time > m_time + m_cantClickTime);
				if (!isInviteTime)
				{
					PublicDialogSys.GetInstance().ShowFlashDialog("操作过于频繁，请稍后再试！");
					return false;
				}
				
				SFamilyPlayer_Pack familyPlayer = GameClient.game_client_.family_player_;
				if(familyPlayer == null)
				{
					PublicDialogSys.GetInstance().ShowFlashDialog("尚未加入军团，无法邀请！");
					return false;
				}
				if(familyPlayer.rank_ > 3) //只有:0，1，2，3可以邀请(军团长，副军团长，荣誉长老，长老)
				{
					PublicDialogSys.GetInstance().ShowFlashDialog("邀请资格不足，操作失败！");
					return false;
				}
				// The cooldown restarts only after every check passes, so rejected attempts do not
				// reset it.
				m_time = Time.time;
				EldaRaCore.HandleGMCmd("familyInviteJoinRequest " + para.playerInfo.m_playerName);
			}
			else if (para.RoleFunctionType == TGEnum.PlayerFunctionEnum.JoinFamily )
			{
				if(!isOpen)
				{
					PublicDialogSys.GetInstance().ShowFlashDialog("军团功能尚未开启！");
					return false;
				}
				bool isJoinTime = (Time.time > m_time1 + m_cantClickTime);
				if(!isJoinTime)
				{
					PublicDialogSys.GetInstance().ShowFlashDialog("操作过于频繁，请稍后再试！");
					return false;
				}
				
				SFamilyPlayer_Pack familyPlayer = GameClient.game_client_.family_player_;
				// A null family pack counts as having no family, so the join request still goes
				// out.
				if(familyPlayer != null && familyPlayer.family_id_ != 0)
				{
					PublicDialogSys.GetInstance().ShowFlashDialog("已有军团，无法申请！");
					return false;
				}
				m_time1 = Time.time;
				// Joins target the player's database id, while invites above send the player's
				// name.
				string msg = string.Format("familyJoinRequestByPlayerId {0}",para.playerInfo.m_dbPlayerID); 
				EldaRaCore.HandleGMCmd(msg);
			}
		}
		return removeHandlerAfterProceed;
	}
	
	bool IEventHandler.IsHasHandler(GameEvent evt)
	{
		return true;
	}
	
	public static FamilyRoleHandleMgr getInstance()
	{
		if (m_instance == null)
		{
			m_instance = new FamilyRoleHandleMgr();
		}
		return m_instance;
	}
	
	public void Destroy()
	{
		EldaRaCore.GetIntance().GetEventMgr().UnregisterHandler(this);
	}
}
