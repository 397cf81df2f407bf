/*
 * Receives role-function events and turns each chosen action into a client command or a dialog.
 * The single instance registers with the event manager in its constructor for RoleFunctionEvent
 * and FromServer events. HandleMessage routes the first to opreateClickEvent and the second to
 * opreateServerEvent. The RoleFunctionData it receives carries the target player's
 * LobbyPlayerInfo, filled in by UIRoleClickScript.show before any button can be clicked.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using static TGEnum;

public class RoleFunctionManager : IEventHandler
{
    private static RoleFunctionManager instance;

    public RoleFunctionManager()
    {
        if (instance != null)
        {
            // Only getInstance should construct. A second construction throws before it can
            // register a duplicate handler.
            throw new Exception();
        }
        RegisterHandler();
    }

    public static RoleFunctionManager getInstance()
    {
        if (instance == null)
        {
            instance = new RoleFunctionManager();
        }

        return instance;
    }

    private void RegisterHandler()
    {
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, new EventMainType[] { EventMainType.RoleFunctionEvent, EventMainType.FromServer });
    }

    public bool HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.RoleFunctionEvent)
        {
            // Para is the RoleFunctionData that UIRoleClickScript.OnBtnClick attaches when a
            // function button is clicked.
            RoleFunctionData evtData = evt.Para as RoleFunctionData;
            opreateClickEvent(evtData);
        }
        else if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData evtData = evt.Para as FromServerData;
            opreateServerEvent(evtData);
        }

        // Returns true for either event type.
        return true;
    }

    public bool IsHasHandler(GameEvent evt)
    {
        return true;
    }

    private void opreateClickEvent(RoleFunctionData evtData)
    {
        if (evtData.RoleFunctionType == TGEnum.PlayerFunctionEnum.None)
        {
            //nothing
        }
        else if (evtData.RoleFunctionType == TGEnum.PlayerFunctionEnum.ADDFriend)
        {
            List<GameClient.SPlayerFriendInfo> friends = GameClient.game_client_.friend_sys_.friends_;
            // Friendship is checked by player name against the local friend list. A match only
            // shows a notice; otherwise an applyAddFriend command carrying the name is sent.
            bool isfriend = friends.Exists(friend => friend.name_ == evtData.playerInfo.m_playerName);
            if (isfriend)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog(string.Format("{0}已经是您的好友！", evtData.playerInfo.m_playerName));
            }
            else
            {
                EldaRaCore.HandleGMCmd("applyAddFriend " + evtData.playerInfo.m_playerName);
            }
        }
        else if (evtData.RoleFunctionType == TGEnum.PlayerFunctionEnum.FamilyInvite)
        {
            
        }
        else if (evtData.RoleFunctionType == TGEnum.PlayerFunctionEnum.JoinFamily)
        {
            
        }
        else if (evtData.RoleFunctionType == TGEnum.PlayerFunctionEnum.PrivateChat)
        {
            // Private chat opens indirectly: a ChangeSys event asks for the chat popup subsystem,
            // passes along the player info and forces the switch.
            ChangeSysPara param = new ChangeSysPara(ESubSys.ChatPopUI);
            param.optionalParam = evtData.playerInfo;
            param.m_forceChange = true;
            GameEvent playerEvt = new GameEvent() { EvtType = EventMainType.ChangeSys, Para = param };
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(playerEvt);
        }
        else if (evtData.RoleFunctionType == TGEnum.PlayerFunctionEnum.DeleteFriend)
        {
            // Deletion asks for confirmation first. Only the left button sends deleteFriend, keyed
            // by the database player ID rather than the name; any other button just hides the
            // dialog.
            PublicDialogSys.GetInstance().ShowTextDialog(string.Format("[17c6ff]确定要将[-]{0}[17c6ff]从好友中删除么？[-]", evtData.playerInfo.m_playerName),
                    (type, o) =>
                    {
                        if (type == DialogEventType.LeftBtn)
                        {
                            EldaRaCore.HandleGMCmd(string.Format("deleteFriend {0}", evtData.playerInfo.m_dbPlayerID));
                        }
                        else
                        {
                            PublicDialogSys.GetInstance().HideTextDialog();
                        }
                    }, TextDialogType.TwoBtn, 150);
        }
        else if (evtData.RoleFunctionType == TGEnum.PlayerFunctionEnum.LookLineup)
        {
            PublicDialogSys.GetInstance().ShowLineupDialog(evtData.playerInfo.m_dbPlayerID);
        }
        else if (evtData.RoleFunctionType == TGEnum.PlayerFunctionEnum.InvitePK)
        {
            // The PvP request is sent and the waiting notice is shown straight away, without
            // waiting for a reply.
            EldaRaCore.HandleGMCmd("requestApplyPvp " + evtData.playerInfo.m_dbPlayerID);
            PublicDialogSys.GetInstance().ShowFlashDialog("战书已下达，请耐心等待。");
        }
    }

    private void opreateServerEvent(FromServerData evtData)
    {
        
    }
}
