/*
 * Listens for family-related server responses and reacts to some of them. The singleton registers
 * itself for FromServer events on construction, and HandleMessage dispatches on the response
 * command name. It handles member removal, sending a removed player back to the lobby, and entry
 * to the fete system. It also raises the shared m_familyRed flag on FamilySysChamber when there
 * are applicants, salary or a possible donation. Invite-acceptance results are shown as flash
 * messages. The return to the lobby runs ExitFamily first and OnLevelLoaded once the lobby level
 * has loaded.
 */
using System.Collections.Generic;
using static GameClient;

public class FamilyExpelHandleMgr : IEventHandler
{
    static FamilyExpelHandleMgr m_instance;

    public FamilyExpelHandleMgr()
    {
        // Registration happens here, so no responses are handled until GetInstance has been called
        // once.
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer);
    }

    bool IEventHandler.HandleMessage(GameEvent evt)
    {
        // The method returns false except where a branch below returns true directly.
        bool rtn = false;
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData serverData = (FromServerData)evt.Para;
            if (serverData.m_cmd == "handleFamilyDismissMembersRsp")
            {
                // paraList[1] holds the removed ids. The player's database id is cast to int and
                // compared with each long.
                List<long> idList = serverData.m_paraList[1] as List<long>;

                int playerId = (int)(GameClient.game_client_.getPlayerDBId());
                for (int i = 0; i < idList.Count; ++i)
                {
                    // Each id produces its own message. An id counts as this player's removal when
                    // it matches the player or when the client's family id is already 0. In that
                    // case the chamber system is exited first; the player then goes back to the
                    // lobby if the family scene is current, and otherwise only sees a flash
                    // message.
                    if (idList[i] == playerId || GameClient.game_client_.family_data_.family_id_ == 0)
                    {
                        //增加退出军团时，如果存在场景对话框默认点击退出按钮的效果
                        Family.FamilySysChamber.FamilySysChamber.Getinstance().ExitSys();
                        if (LobbySceneMgr.m_curIdx == LevelIdx.FAMILY)
                        {
                            ExitFamily();
                        }
                        else
                        {
                            PublicDialogSys.GetInstance().ShowFlashDialog("你已经被逐出军团");
                        }
                    }
                    else
                    {
                        PublicDialogSys.GetInstance().ShowFlashDialog("逐出成功");
                    }
                }
            }
            else if (serverData.m_cmd == "handleFamilyEnterPrayRsp")
            {
                // The red dot is raised only when the first parameter is 1, the player has family
                // data, prayer is open and the fete system is unlocked. The opening check below
                // runs either way.
                if ((int)(serverData.m_paraList[0]) == 1)//非首次点击
                {
                    //军团祭祀红点
                    if (GameClient.game_client_.family_player_ == null)
                    {
                        return true;
                    }

                    bool isOpen = Family.FamilySysChamber.FamilySysChamber.Getinstance().GetFamilyPrayOpen(GameClient.game_client_.family_pray_,true);
                    if (isOpen==true && PubMethod.CheckSysOpen(ELimitSystemType.ST_FAMILY_FETE, true))
                    {
                        Family.FamilySysChamber.FamilySysChamber.Getinstance().m_familyRed = true;
                    }
                }
                // When isGetData is already set, the response is consumed without opening the fete
                // system. Otherwise the fete system opens through a ChangeSys event if family
                // activity 0 is open, and isGetData is set to false.
                if (FamilyFeteSysPredefine.isGetData)
                {
                    return true;
                }

                if (GameClient.game_client_.GetFamilyActiveOpen(0) == 1)
                {
                    FamilyFeteSysPara para = new FamilyFeteSysPara(true, ESubSys.FamilyFeteSys);
                    GameEvent toOtherSysEvent = new GameEvent();
                    toOtherSysEvent.EvtType = EventMainType.ChangeSys;
                    toOtherSysEvent.Para = para;

                    EldaRaCore.GetIntance().GetEventMgr().SendEvent(toOtherSysEvent);
                    FamilyFeteSysPredefine.isGetData = false;
                }
                else
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("军团祭祀未开启！");
                }
            }
            else if (serverData.m_cmd == "handleFamilyPlayerInfoRsp")
            {
                // Without a family the red dot is cleared. Otherwise family info for the player's
                // family id is requested through a GM command string.
                if (GameClient.game_client_.family_player_ == null || GameClient.game_client_.family_player_.family_id_ == 0)
                {
                    Family.FamilySysChamber.FamilySysChamber.Getinstance().m_familyRed = false;
                }
                else
                {
                    string cmd = string.Format("familyFamilyInfoRequest {0}",
                                        (int)GameClient.game_client_.family_player_.family_id_);
                    EldaRaCore.HandleGMCmd(cmd);
                }
              
            }
            else if (serverData.m_cmd == "handleFamilyBrowseJoinAppliesRsp")
            {
                // 判断是否有来自军团的申请加入信息
                List<SFamilyPlayer_Pack> applyPlayersList = (List<SFamilyPlayer_Pack>)serverData.m_paraList[1];
                // Any pending applicant raises the red dot; a null or empty list leaves it as it
                // was.
                if (applyPlayersList != null && applyPlayersList.Count > 0)
                {
                    Family.FamilySysChamber.FamilySysChamber.Getinstance().m_familyRed = true;
                }

            }
            else if (serverData.m_cmd == "handleFamilyFamilyInfoRsp")
            {
                SFamilyPlayer_Active familyPlayerActice = GameClient.game_client_.family_player_active_;
                if (familyPlayerActice != null)
                {
                    // The three checks run in order, and the first one that passes raises the red
                    // dot and returns true: salary above 0, then a donation still possible, then
                    // FamilyDonateData.isDonate. Each check also requires a family id other than
                    // 0.
                    if (familyPlayerActice.salary_ > 0 && GameClient.game_client_.family_data_ != null && GameClient.game_client_.family_data_.family_id_ != 0)
                    {
                        Family.FamilySysChamber.FamilySysChamber.Getinstance().m_familyRed = true;
                        return true;
                    }

                    //每日军团捐赠是否红点提示

                    int donateMaxCount = 0;
                    int donateMaxCount2 = 0;
                    int donateMaxCount3 = 0;
                    // GetDonateInfo fills the three counts by ref. The dot is raised when the
                    // first count is below the second and the player's coin reaches the third. For
                    // example, counts of 1, 3 and 100 with 150 coin pass the check.
                    Family.FamilySysChamber.FamilySysChamber.GetDonateInfo(familyPlayerActice, EVipFuncType.VFT_DONATE_COUNT, EBuyCurrencyType.BCT_FAMILY_CONTRIBUTION, ref donateMaxCount, ref donateMaxCount2, ref donateMaxCount3);
                    if (donateMaxCount < donateMaxCount2 && GameClient.game_client_.player_.coin_ >= donateMaxCount3 && GameClient.game_client_.family_data_ != null && GameClient.game_client_.family_data_.family_id_ != 0)
                    {
                        Family.FamilySysChamber.FamilySysChamber.Getinstance().m_familyRed = true;
                        return true;
                    }

                    FamilyDonateData func = new FamilyDonateData();
                    if (func.isDonate && GameClient.game_client_.family_data_ != null && GameClient.game_client_.family_data_.family_id_ != 0)
                    {
                        Family.FamilySysChamber.FamilySysChamber.Getinstance().m_familyRed = true;
                        return true;
                    }
                }
            }
            else if (serverData.m_cmd == "handleFamilyAcceptInviteRsp")
            {
                // Code 0 announces the new member by name together with the family name, using
                // color tags. Code 102 shows a separate failure message, and other codes are
                // ignored.
                int errCode = (int)(serverData.m_paraList[0]);
                //被邀请军团的玩家接受邀请后，邀请人收到加入军团消息
                if (errCode == 0)
                {
                    //获取加入的玩家信息
                    SFamilyPlayer_Pack player = (SFamilyPlayer_Pack)serverData.m_paraList[1];

                    if (GameClient.game_client_.family_data_ != null)
                    {
                        PublicDialogSys.GetInstance().ShowFlashDialog("恭喜[ffe957]" + player.name_ + "加入军团[5aff7d]【" + GameClient.game_client_.family_data_.family_name_ + "】");
                    }
                }
                else if (errCode == 102)
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("操作失败，退出军团未超过24小时！");
                }

            }
        }

        return rtn;
    }

    bool IEventHandler.IsHasHandler(GameEvent evt)
    {
        // Claims every event; HandleMessage itself filters by event type and command.
        return true;
    }

    public static FamilyExpelHandleMgr GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new FamilyExpelHandleMgr();
        }

        return m_instance;
    }

    //退出军团时，返回大厅
    private void ExitFamily()
    {
        // The current scene's info and objects are torn down before the lobby level is loaded, and
        // OnLevelLoaded continues once it is in.
        LobbySceneMgr.GetInstance().HideSceneInfoAll();
        LobbySceneMgr.GetInstance().DestroyAll();

        LobbySceneMgr.LoadLobbyLevel(OnLevelLoaded, true, LevelIdx.LOBBY);
    }

    private void OnLevelLoaded(int leveIdx)
    {
        // Completes and hides the loading screen, then switches to the three_day sub-system with a
        // ChangeSys event. Only after that is the player told of the removal.
        LoadingUIMgr.GetInstance().SetLoadingProgress(1.0f);
        LoadingUIMgr.GetInstance().ShowLoading(false, true);

        GameEvent psychicEvent = new GameEvent();
        psychicEvent.EvtType = EventMainType.ChangeSys;
        psychicEvent.Para = new ChangeSysPara(false, ESubSys.three_day);

        EldaRaCore.GetIntance().GetEventMgr().SendEvent(psychicEvent);

        //提示逐出军团
        PublicDialogSys.GetInstance().ShowFlashDialog("你已经被逐出军团");
    }

}
