/*
 * Keeps the client-side team state in one shared instance and keeps two team windows in step with
 * server replies. Requests go out as text commands through EldaRaCore.HandleGMCmd. Replies come
 * back as FromServer events, and HandleMessage routes each one by command name to its own handler.
 * Those handlers rewrite the shared lists (partners, applicants, invitations, browsed teams) and
 * myTeamInfo, then refresh whichever window is open and the reward indicator on UILobbyTeamPanel.
 * UpdateSys runs on frame time: it polls match counts every three seconds while a window is open
 * and counts down the one-key cooldown.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static GameClient;

public class TeamSysMgr : IEventHandler
{
    #region 属性变量
    /// <summary>
    /// The single instance, assigned only by GetInstance after the constructor returns.
    /// </summary>
    static TeamSysMgr instance = null;
    /// <summary>
    /// Members of the local player's team, sorted leader-first wherever it is replaced from server
    /// data; FindPartner ignores it while myTeamInfo is null.
    /// </summary>
    public List<KTeamPartner_Pack> TeamPartnweList = null;
    /// <summary>
    /// The team the local player is in, or null; HandleTeamInfoStatus compares the stored value
    /// with the incoming team before overwriting it.
    /// </summary>
    public KTeamInfo_Pack myTeamInfo = null;
    /// <summary>
    /// Teams from the last successful browse reply; a reply with a null list keeps the previous
    /// contents.
    /// </summary>
    public List<KTeamInfo_Pack> JoinTeamInfoList = null;
    /// <summary>
    /// Players applying to join this team; MyTeamHaveReward reports true while it holds any entry.
    /// </summary>
    public List<KTeamPartner_Pack> ApplicateDataList = null;
    /// <summary>
    /// Kept only by ChangeSelectedPlayer, so an item selected twice without being deselected
    /// appears twice.
    /// </summary>
    public List<ApplicateItemUI> ApplicateItem = null;//选中的项
    /// <summary>
    /// Received invitations; entries are appended per invitation and removed only by the Clear in
    /// HandleTeamLeaveStatus.
    /// </summary>
    public List<KTeamInfo_Pack> InviteTeamList = null;



    joinTeamSysUI JoinTeamUI;
    public MyTeamSysUI MyTeamUI;
    /// <summary>
    /// Seconds of frame time since the last match-info poll; set back to 0 once it reaches 3.
    /// </summary>
    float timer = 0;
    /// <summary>
    /// Remaining one-key cooldown in seconds; it counts down only while OnKeyIsCd is true and is
    /// refilled to 200 when it runs out or a team is created.
    /// </summary>
    float OneKeyTimer = 200;
    public bool OnKeyIsCd = false;

    #endregion
    #region 函数
    /// <summary>
    /// Team target scene, 1 by default; ids from 20010 to 20019 taken from team data are all stored
    /// as 20010.
    /// </summary>
    public int sceneID = 1;
    /// <summary>
    /// Level range of the team goal; the defaults span 0 to 120 until team data replaces them.
    /// </summary>
    public int minLv = 0;
    public int maxLv = 120;
    public bool TeamAutomatch = false;
    /// <summary>
    /// Cleared when the local player's own team info arrives with a team.
    /// </summary>
    public bool PersonAutomatch = false;
    /// <summary>
    /// Throws if an instance already exists, so creation goes through GetInstance; it registers for
    /// events and then creates the empty lists.
    /// </summary>
    public TeamSysMgr()
    {
        if (instance != null)
        {
            throw (new System.Exception("单例!!!!!"));
        }

        // Subscribes to server replies and system messages, although HandleMessage only acts on
        // server replies.
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, new EventMainType[]
        {
            EventMainType.FromServer,
            EventMainType.SystemMessageEvent
        });
        Init();
    }
    /// <summary>
    /// Creates the single instance lazily on the first call.
    /// </summary>
    public static TeamSysMgr GetInstance()
    {
        if (instance == null)
        {
            instance = new TeamSysMgr();
        }
        return instance;

    }
    /// <summary>
    /// 判断队长
    /// </summary>
    /// <returns></returns>
    public bool IsLeader()
    {
        // Looks up the local player by database id; the result is true only when a team is known
        // and that member's leader_flag_ is above zero.
        long id = ClientImport.getPlayerDBId(GameClient.game_client_.local_client_id_);
        KTeamPartner_Pack partner = FindPartner(id);
        if (partner == null)
            return false;
        else
            return partner.leader_flag_ > 0;
    }
    /// <summary>
    /// 节点查询
    /// </summary>
    /// <param name="p_id"></param>
    /// <returns></returns>
    public KTeamPartner_Pack FindPartner(long p_id)
    {
        // Without a current team the partner list is not searched, so a list left over after
        // leaving yields null.
        if (myTeamInfo == null)
            return null;

        // Linear scan by player id; the first match wins.
        for (int i = 0; i < TeamPartnweList.Count; i++)
        {
            if (TeamPartnweList[i].p_id_ == p_id)
            {
                return TeamPartnweList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 发送查询组队消息
    /// </summary>
    public void SendTeamInfoMsg()
    {
        // The request is a text command passed to EldaRaCore.HandleGMCmd, the route every outgoing
        // team request in this class uses.
        EldaRaCore.HandleGMCmd("team_teaminfo");
    }

    /// <summary>
    /// Creates only the lists that are null, so a second call keeps existing contents; after
    /// ClearTeamInfo it gives the partner list an empty list again.
    /// </summary>
    public void Init()
    {
        if (TeamPartnweList == null)
        {
            TeamPartnweList = new List<KTeamPartner_Pack>();
        }
        if (JoinTeamInfoList == null)
        {
            JoinTeamInfoList = new List<KTeamInfo_Pack>();
        }
        if (ApplicateDataList == null)
        {
            ApplicateDataList = new List<KTeamPartner_Pack>();
        }
        if (ApplicateItem == null)
        {
            ApplicateItem = new List<ApplicateItemUI>();
        }
        if (InviteTeamList == null)
        {
            InviteTeamList = new List<KTeamInfo_Pack>();
        }





    }
    /// <summary>
    /// 判断我的队伍有报名
    /// </summary>
    /// <returns></returns>
    public bool MyTeamHaveReward()
    {
        // Feeds the lobby reward indicator: true while any applicant is pending.
        if (ApplicateDataList.Count == 0)
        {
            return false;
        }

        return true;
    }
    /// <summary>
    /// 判断组队加入有邀请
    /// </summary>
    /// <returns></returns>
    public bool JoinTeamHaveReward()
    {
        // True while any invitation is held.
        if (InviteTeamList.Count == 0)
        {
            return false;
        }
        return true;
    }
    #region 显示界面
    public void Show()
    {
        UILobbyTeamPanel.GetInstance().ItemPoppDestroy();
        //显示
        if (GameClient.game_client_.team_info_ != null)
        {
            // A window is rebuilt when it was never created or has no gameObject; otherwise the
            // existing one is shown again.
            if (MyTeamUI == null || MyTeamUI.gameObject == null)
                MyTeamUI = new MyTeamSysUI();
            MyTeamUI.Show();
        }
        else
        {
            if (JoinTeamUI == null || JoinTeamUI.gameObject == null)
                JoinTeamUI = new joinTeamSysUI();
            // Each time the join window is shown, the team list is requested again with argument
            // 0.
            EldaRaCore.HandleGMCmd("team_browse_teams 0");
            JoinTeamUI.Show();

        }
    }
    #endregion
    public void UpdateSys(double time)
    {

        // Unity frame time is in seconds, so at 60 frames per second the timer passes 3 after
        // about 180 calls.
        timer += Time.deltaTime;
        if (timer >= 3)
        {
            timer = 0;
            // Polls only while one of the two windows is open; with neither open, the timer still
            // resets and no request is sent.
            if (MyTeamUI != null && MyTeamUI.gameObject != null)
            {
                EldaRaCore.HandleGMCmd("team_fresh_matchinfo");
            }
            else if (JoinTeamUI != null && JoinTeamUI.gameObject != null)
            {
                EldaRaCore.HandleGMCmd("team_fresh_matchinfo");


            }
        }
        // Cooldown countdown: when OneKeyTimer drops to zero or below, it is refilled to 200 and
        // the flag is cleared, so the next cooldown starts full.
        if (OnKeyIsCd)
        {
            OneKeyTimer -= Time.deltaTime;
            if (OneKeyTimer <= 0)
            {
                OneKeyTimer = 200;
                OnKeyIsCd = false;
            }
        }
    }
    #region 请求打开界面
    #region 销毁界面
    /// <summary>
    /// Closes the join window if one exists, then sets the lobby indicator from the applicant list,
    /// not from the invitation list.
    /// </summary>
    public void JoinTeamDestroy()
    {
        if (JoinTeamUI != null)
        {
            JoinTeamUI.OnDestroy();
            UILobbyTeamPanel.GetInstance().haveRewardShow(GetInstance().MyTeamHaveReward());

        }
    }

    /// <summary>
    /// Closes both windows; each close method checks its own window first.
    /// </summary>
    public void Destroy()
    {
        MyTeamOnDestroy();
        JoinTeamDestroy();
    }
    #endregion

    /// <summary>
    /// Selection is tracked by add and remove; List.Remove on an item that is not present does
    /// nothing.
    /// </summary>
    public void ChangeSelectedPlayer(ApplicateItemUI itemUI, bool isSelected)
    {
        if (isSelected)
        {
            ApplicateItem.Add(itemUI);
        }
        else
        {
            ApplicateItem.Remove(itemUI);
        }
    }

    #endregion

    #region 消息处理

    #region 处理协议返回

    /// <summary>
    /// 离开加入队伍更新
    /// </summary>
    /// <param name="ret"></param>
    /// <param name="team"></param>
    /// <param name="members"></param>
    /// <param name="myTeamFlag"></param>
    /// <param name="memberId"></param>
    /// <param name="joinFlag"></param>
    void HandleTeamInfoStatus(int ret, KTeamInfo_Pack team, List<KTeamPartner_Pack> members, bool myTeamFlag, long memberId, byte joinFlag)
    {
        //离开加入队伍
        if (ret == 0 && myTeamFlag)
        {
            // Only a successful reply about the player's own team gets here, and the stored
            // myTeamInfo stays in place through the join, leave and leader checks below, which
            // detect changes by comparing it with team; it is overwritten only after them.
            if (team != null && members != null)
            {
                for (int i = 0; i < members.Count; i++)
                {
                    // A join is announced only for memberId, only when that member is not the
                    // local player and only when joinFlag is 1.
                    if (members[i].p_id_ == memberId && memberId != ClientImport.getPlayerDBId(GameClient.game_client_.local_client_id_) && joinFlag == 1)
                    {
                        PublicDialogSys.GetInstance().ShowFlashDialog(members[i].playerName_ + "加入队伍");
                        if (ApplicateDataList != null)
                        {
                            // The new member is dropped from the pending applicant list.
                            for (int j = 0; j < ApplicateDataList.Count; j++)
                            {
                                if (memberId == ApplicateDataList[j].p_id_)
                                {
                                    ApplicateDataList.Remove(ApplicateDataList[j]);
                                }
                            }
                        }

                        if (MyTeamUI != null && MyTeamUI.gameObject != null)
                        {
                            // Sorts higher leader_flag_ first, so flags 0,1,0 become 1,0,0;
                            // List.Sort is not stable, so the order among non-leaders can change.
                            members.Sort(delegate(KTeamPartner_Pack a, KTeamPartner_Pack b) { return b.leader_flag_.CompareTo(a.leader_flag_); });
                            TeamPartnweList = members;
                            MyTeamUI.ShowMyTeamItem();
                        }

                    }
                    // sceneID in this command still holds the value from before this reply; it is
                    // replaced from team further down.
                    EldaRaCore.HandleGMCmd("team_auto_match 0 0 " + sceneID + " 0 0");
                }
                //离开队伍更新
                if (myTeamInfo != null)
                {
                    // The leave check uses the previous member list because the leaving player's
                    // name is only found there; joinFlag 0 marks a departure.
                    for (int i = 0; i < TeamPartnweList.Count; i++)
                    {
                        if (memberId == TeamPartnweList[i].p_id_ && joinFlag == 0)
                        {
                            PublicDialogSys.GetInstance().ShowFlashDialog(TeamPartnweList[i].playerName_ + "离开队伍");
                            TeamPartnweList = members;
                            if (MyTeamUI != null && MyTeamUI.gameObject != null)
                            {
                                MyTeamUI.ShowMyTeamItem();
                            }
                        }

                    }

                    // A leader change is found by comparing leader names between the stored and
                    // incoming team; the message depends on whether the new leader's name is the
                    // local player's.
                    if (myTeamInfo.leaderName_ != team.leaderName_)
                    {
                        if (MyTeamUI != null && MyTeamUI.gameObject != null)
                        {
                            members.Sort(delegate(KTeamPartner_Pack a, KTeamPartner_Pack b) { return b.leader_flag_.CompareTo(a.leader_flag_); });
                            TeamPartnweList = members;
                            MyTeamUI.ShowMyTeamItem();
                        }
                        if (team.leaderName_ == GameClient.game_client_.player_.playerName_)
                        {
                            PublicDialogSys.GetInstance().ShowFlashDialog("你成为队长");
                        }
                        else
                        {
                            PublicDialogSys.GetInstance().ShowFlashDialog("队长已转交给" + team.leaderName_);
                        }
                    }
                }
                // A null myTeamInfo here means this is the first team info since having no team,
                // so the join message names the leader unless the local player leads.
                if (myTeamInfo == null && team.leader_id_ != ClientImport.getPlayerDBId(GameClient.game_client_.local_client_id_))
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("加入" + team.leaderName_ + "队伍");
                }
                myTeamInfo = team;
                if (TeamSysMgr.GetInstance().PersonAutomatch)
                {
                    TeamSysMgr.GetInstance().PersonAutomatch = false;
                }

                // Integer division groups 20010 to 20019: 20013 / 10 is 2001, so sceneID becomes
                // 20010, while 20020 / 10 is 2002 and 20020 is kept.
                if (team.scene_id_ / 10 == 2001)
                {
                    sceneID = 20010;

                }
                else
                {
                    sceneID = team.scene_id_;
                }

                minLv = team.min_lev_;
                maxLv = team.max_lev_;
            }
            else
            {
                // ret 0 with no team leaves no team info, so FindPartner and IsLeader return
                // early and the player is treated as not being in a team.
                myTeamInfo = null;

            }

            // Runs for every successful own-team reply, so the partner list is always replaced:
            // sorted leader-first, or emptied when members is null.
            if (members != null)
            {
                members.Sort(delegate(KTeamPartner_Pack a, KTeamPartner_Pack b) { return b.leader_flag_.CompareTo(a.leader_flag_); });
                TeamPartnweList = members;
                // An open join window is closed and Show runs again, which opens the team window
                // instead when GameClient already reports a team.
                if (JoinTeamUI != null && JoinTeamUI.gameObject != null)
                {
                    JoinTeamDestroy();
                    Show();
                }
            }
            else
            {
                TeamPartnweList = new List<KTeamPartner_Pack>();
            }
        }
    }
    /// <summary>
    /// 组队协议返回
    /// </summary>
    /// <param name="ret"></param>
    void HandleTeamCreateRspStatus(int ret)
    {
        // On success the cooldown is refilled to 200 and cleared; MyTeamUI is used without a null
        // check, so the team window has to exist by this point.
        if (ret == 0)
        {
            if (TeamPartnweList != null)
            {
                Show();
            }
            MyTeamUI.ChangeAutomatchType(false);
            TeamSysMgr.GetInstance().OneKeyTimer = 200;
            TeamSysMgr.GetInstance().OnKeyIsCd = false;
        }
        else if (ret == 106)
        {
            // Only code 106 gets a message; other failure codes show nothing.
            PublicDialogSys.GetInstance().ShowFlashDialog("已在队伍中");
        }

    }
    /// <summary>
    /// 浏览队伍返回
    /// </summary>
    /// <param name="ret"></param>
    /// <param name="teams_list"></param>
    void HandleTeamBrowseTeamsRspStatus(int ret, List<KTeamInfo_Pack> teams_list)
    {

        // Only success changes anything, and a null teams_list keeps the previous
        // JoinTeamInfoList.
        if (ret == 0)
        {
            if (teams_list != null)
            {
                JoinTeamInfoList = teams_list;
            }
            if (JoinTeamUI != null)
            {

                // Every successful browse reply resets the join window's level limit to 0 through
                // 90.
                JoinTeamUI.setLevelLimit(0, 90);
                JoinTeamUI.SetScenesId();
            }
        }
        else
        {
        }
    }
    void HandleTeamLeaveStatus(int ret)
    {
        if (ret == 0)
        {
            // myTeamInfo and MyTeamUI are read without null checks; when the leader name equals
            // the local player's name, the lobby indicator is also turned off.
            if (myTeamInfo.leaderName_ != game_client_.player_.playerName_)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("退出了" + myTeamInfo.leaderName_ + "的队伍");
            }
            else
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("您已退出队伍");
                UILobbyTeamPanel.GetInstance().haveRewardShow(false);
            }
            MyTeamUI.OnDestroy();
            // Lists are cleared in place, not replaced, so any other holder of these same list
            // objects also sees them empty.
            TeamPartnweList.Clear();
            ApplicateDataList.Clear();
            InviteTeamList.Clear();
            myTeamInfo = null;

        }
    }
    /// <summary>
    /// 申请加入队伍返回消息
    /// </summary>
    /// <param name="ret"></param>
    void HandleteamJoinStatus(int ret)
    {
        // Each known result code maps to one flash message; codes not listed show nothing.
        if (ret == 0)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("申请成功");
        }
        else if (ret == 107)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("已申请该队伍，等待队长处理");
        }
        else if (ret == 102)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("队伍不存在");
        }
        else if (ret == 108)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("被拒绝");
        }
        else if (ret == 103)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("队伍已满");
        }
        else if (ret == 105)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("申请列表已满，等待队长处理");
        }
        else if (ret == 111)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("等级不符");
        }
    }
    /// <summary>
    /// 队长收到组队申请
    /// </summary>
    /// <param name="ret"></param>
    /// <param name="applier_list"></param>
    void HandleTeamApplierStatus(int ret, List<KTeamPartner_Pack> applier_list)
    {
        if (ret == 0)
        {
            if (applier_list != null)
            {
                // The server list replaces the applicant list; a null list keeps the old one.
                ApplicateDataList = applier_list;
            }
            // The indicator is refreshed only when the local player leads and the team window is
            // open.
            if (MyTeamUI != null && MyTeamUI.gameObject != null && IsLeader())
            {
                UILobbyTeamPanel.GetInstance().haveRewardShow(MyTeamUI.haveReward(MyTeamHaveReward()));
            }
        }
        else if (ret == 105)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("申请列表已满");
        }
        else if (ret == 111)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("等级不符");
        }
    }

    /// <summary>
    /// 确认申请者入队
    /// </summary>
    /// <param name="ret"></param>
    /// <param name="p_id"></param>
    void HandleTeamJoinAcceptStatus(int ret, long p_id)
    {
        // The join message appears only if p_id is already in TeamPartnweList when this reply
        // arrives.
        if (ret == 0)
        {
            if (TeamPartnweList != null)
            {
                for (int i = 0; i < TeamPartnweList.Count; i++)
                {
                    if (p_id == TeamPartnweList[i].p_id_)
                    {
                        PublicDialogSys.GetInstance().ShowFlashDialog(TeamPartnweList[i].playerName_ + "加入了队伍");
                    }
                }
            }
        }
        else if (ret == 103)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("玩家已有队伍");
        }
        else if (ret == 106)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("玩家已有队伍");
        }
        else if (ret == 110)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("玩家不在线");
        }
        // Runs whatever ret is, so the applicant leaves the pending list whether acceptance worked
        // or failed.
        for (int i = 0; i < ApplicateDataList.Count; i++)
        {
            if (ApplicateDataList[i].p_id_ == p_id)
            {

                ApplicateDataList.Remove(ApplicateDataList[i]);
            }
        }
        // ShowApplicate needs only a non-null MyTeamUI, while the indicator update below also
        // requires its gameObject.
        if (MyTeamUI != null)
        {
            MyTeamUI.ShowApplicate();
        }
        if (MyTeamUI != null && MyTeamUI.gameObject != null)
        {
            UILobbyTeamPanel.GetInstance().haveRewardShow(MyTeamUI.haveReward(MyTeamHaveReward()));
        }
    }

    /// <summary>
    /// 拒绝申请者
    /// </summary>
    /// <param name="ret"></param>
    /// <param name="p_id"></param>
    void HandleTeamRejectApplierStatus(int ret, long p_id)
    {
        // Only success removes the applicant; failure codes are ignored.
        if (ret == 0)
        {
            for (int i = 0; i < ApplicateDataList.Count; i++)
            {
                if (ApplicateDataList[i].p_id_ == p_id)
                {
                    ApplicateDataList.Remove(ApplicateDataList[i]);
                }
            }
            if (MyTeamUI != null && MyTeamUI.gameObject != null)
            {
                
                // Switches the window's button type to Applicate, then sets the indicator from the
                // applicants that remain.
                MyTeamUI.ChangeMyTeamBtnType(MyTeamBtnType.Applicate);
                UILobbyTeamPanel.GetInstance().haveRewardShow(MyTeamUI.haveReward(MyTeamHaveReward()));
            }



            //先把list里的成员节点删除再刷新
        }
        else
        {

        }
    }


    /// <summary>
    /// 换队长
    /// </summary>
    /// <param name="ret"></param>
    void HandleTeamChangeLeaderStatus(int ret)
    {
        // Only redraws the member list; the leader-change message comes from HandleTeamInfoStatus
        // when the new team info arrives.
        if (ret == 0)
        {
            if (MyTeamUI != null && MyTeamUI.gameObject != null)
            {
                MyTeamUI.ShowMyTeamItem();
            }
        }
        else if (ret == 102)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("未找到玩家");
        }
        else
        {

        }
    }
    /// <summary>
    /// 踢出队伍
    /// </summary>
    /// <param name="ret"></param>
    void handleTeamKickPartnerStatus(int ret)
    {
        // Redraws the member list if the team window is open, otherwise refreshes the lobby team
        // panel instead.
        if (ret == 0)
        {
            if (MyTeamUI != null && MyTeamUI.gameObject != null)
            {
                MyTeamUI.ShowMyTeamItem();
            }
            else
            {
                UILobbyTeamPanel.GetInstance().ShowPanelUI();
            }

        }
        else
        {

        }
    }

    /// <summary>
    /// 队伍自动匹配
    /// </summary>
    /// <param name="ret"></param>
    /// <param name="cls"></param>
    /// <param name="err_player"></param>
    void HandleTeamAutomatchStatus(int ret, int cls, long err_player)
    {
        if (ret == 0)
        {
            // A zero err_player means no member failed; otherwise the failing partner is named if
            // found in TeamPartnweList.
            if (err_player != 0)
            {
                for (int i = 0; i < TeamPartnweList.Count; i++)
                {
                    if (TeamPartnweList[i].p_id_ == err_player)
                    {
                        PublicDialogSys.GetInstance().ShowFlashDialog(TeamPartnweList[i].playerName_ + "不符合条件");
                    }
                }
            }



        }
        else if (ret == 111)
        {
            // For code 111 the level message shows only inside a team; the automatch toggle is
            // switched off on the join window without a team, or on the team window with one.
            if (myTeamInfo != null)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("等级不符");
            }
            if (myTeamInfo == null)
            {
                JoinTeamUI.ChangeAutomatchType(false);
            }
            else
            {
                MyTeamUI.ChangeAutomatchType(false);
            }
        }
        else
        {

        }

    }
    /// <summary>
    /// 邀请好友信息
    /// </summary>
    /// <param name="ret"></param>
    void HandleTeamInvitStatus(int ret)
    {
        // Success shows nothing; each known failure code maps to one message.
        if (ret == 0)
        {

        }
        else if (ret == 102)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("未找到玩家");
        }
        else if (ret == 103)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("队伍已满");
        }
        else if (ret == 112)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("已邀请该玩家");
        }
        else if (ret == 106)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("玩家有队伍");
        }


    }
    /// <summary>
    /// 加入邀请
    /// </summary>
    /// <param name="team"></param>
    void HandleTeamInvitePartnerStatus(KTeamInfo_Pack team)
    {
        // A null team is ignored; the same team received twice is added twice, since nothing
        // checks for duplicates.
        if (team != null)
        {
            InviteTeamList.Add(team);
            InvirationHaveReward();
            // After the add the list cannot be empty, so this call always turns the indicator on.
            UILobbyTeamPanel.GetInstance().haveRewardShow((InviteTeamList.Count == 0) ? false : true);

        }
    }
    /// <summary>
    /// 踢出队伍消息
    /// </summary>
    /// <param name="ret"></param>
    void HandleTeamKickedStatus(int ret)
    {

        // GetInstance returns this same object, so these writes change this instance's fields;
        // MyTeamUI is used without a null check, and the lobby switches to its task panel.
        if (ret == 0)
        {
            TeamSysMgr.GetInstance().myTeamInfo = null;
            TeamSysMgr.GetInstance().TeamPartnweList.Clear();
            MyTeamUI.OnDestroy();
            UILobbyTeamPanel.GetInstance().SwitchPanel(LobbyPanelType.task);
            PublicDialogSys.GetInstance().ShowFlashDialog("您被踢出了队伍");

        }
    }
    /// <summary>
    /// 邀请者接收队伍邀请
    /// </summary>
    /// <param name="ret"></param>

    void HandleTeamAcceptInviteStatus(int ret)
    {



        // On success the invitation indicator is refreshed and Show picks the window for the new
        // team state.
        if (ret == 0)
        {
            InvirationHaveReward();
            Show();
        }
        else if (ret == 102)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("未找到队伍");
        }
        else if (ret == 103)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("队伍已满");
        }
        // Runs for every result code and sets the indicator from whether invitations remain; this
        // handler does not remove the accepted invitation.
        UILobbyTeamPanel.GetInstance().haveRewardShow((InviteTeamList.Count == 0) ? false : true);

    }
    /// <summary>
    /// 刷新寻找队伍数量
    /// </summary>
    /// <param name="ret"></param>
    /// <param name="teamNum"></param>
    /// <param name="partnerNum"></param>

    void HandleTeamFreshmatchInfoRspStatus(int ret, int teamNum, int partnerNum)
    {
        // Both windows are updated if both are open.
        if (ret == 0)
        {
            if (MyTeamUI != null && MyTeamUI.gameObject != null)
            {
                MyTeamUI.WaitAutomatch(teamNum, partnerNum);

            }
            if (JoinTeamUI != null && JoinTeamUI.gameObject != null)
            {
                JoinTeamUI.AutomatchLabelUpdate(teamNum, partnerNum);
            }
        }
    }
    /// <summary>
    /// 清除申请
    /// </summary>
    /// <param name="ret"></param>
    void HandleTeamClearAppliesRsp(int ret)
    {
        // No result code leads to any action.
        if (ret == 0)
        {
        }
    }
    /// <summary>
    /// 队伍成员更新
    /// </summary>
    /// <param name="teamId"></param>
    void HandleTeamMemberUpdateStatus(int teamId)
    {
        // The member list is rebuilt from GameClient data for teamId and sorted leader-first; an
        // open join window is replaced through Show.
        List<KTeamPartner_Pack> partners = getTeamPartnerList(teamId);
        partners.Sort(delegate(KTeamPartner_Pack a, KTeamPartner_Pack b) { return b.leader_flag_.CompareTo(a.leader_flag_); });
        TeamPartnweList = partners;
        if (JoinTeamUI != null && JoinTeamUI.gameObject != null)
        {
            JoinTeamDestroy();
            Show();
        }





    }
    /// <summary>
    /// 队伍信息更新
    /// </summary>
    /// <param name="teamId"></param>
    void HandleTeamInfoUpdateStatus(int teamId)
    {
        // Goal fields come from GameClient data for teamId; a null result changes nothing.
        KTeamInfo_Pack team = getTeamInfo(teamId);
        if (team != null)
        {
            // Same 20010 to 20019 grouping as HandleTeamInfoStatus; only this branch pushes the
            // new goal to the team window.
            if (team.scene_id_ >= 20010 && team.scene_id_ <= 20019)
            {
                sceneID = 20010;
                minLv = team.min_lev_;
                maxLv = team.max_lev_;
                if (MyTeamUI != null)
                {
                    MyTeamUI.ChangeGoalAndlevelimit(sceneID, minLv, maxLv);
                }
            }
            else
            {
                sceneID = team.scene_id_;
                minLv = team.min_lev_;
                maxLv = team.max_lev_;
            }

        }



    }

    /// <summary>
    /// Runs on HandleNetworkDrop; the partner list is set to null rather than emptied, so Init or
    /// the next successful team info reply has to give it a list again.
    /// </summary>
    void ClearTeamInfo()
    {
        myTeamInfo = null;
        TeamPartnweList = null;
    }
    #endregion

    #region 接收到新消息处理

    /// <summary>
    /// 接收到新消息处理
    /// </summary>
    /// <param name="evt"></param>
    /// <returns></returns>
    public bool HandleMessage(GameEvent evt)

    {
        // Only FromServer events are handled; system messages and every unlisted command return
        // false.
        if (evt.EvtType == EventMainType.FromServer)
        {
            // Parameters arrive by position in m_paraList and are unboxed with exact casts, so
            // each value must be boxed as the very type cast here; an int boxed into a long slot
            // throws InvalidCastException.
            FromServerData server = evt.Para as FromServerData;
        
            switch (server.m_cmd)
            {
                case "handleTeamJoinRsp"://申请加入队伍
                    HandleteamJoinStatus((int)server.m_paraList[0]); return true;
                case "handleTeamCreateRsp"://组队
                    HandleTeamCreateRspStatus((int)server.m_paraList[0]); return true;
                case "handleTeamInviteRsp"://邀请好友
                    HandleTeamInvitStatus((int)server.m_paraList[0]); return true;
                // Acknowledged with no action.
                case "handleTeamAccepJoinRsp":
                    return true;
                case "handleTeamAcceptInviteRsp":// 邀请者接收队伍邀请
                    HandleTeamAcceptInviteStatus((int)server.m_paraList[0]); return true;
                case "handleTeamKicked":// 被踢出队伍
                    HandleTeamKickedStatus((int)server.m_paraList[0]); return true;
                case "handleTeamKickPartnerRsp":// 队长踢出队伍
                    handleTeamKickPartnerStatus((int)server.m_paraList[0]); return true;
                case "handleTeamAutoMatchRsp":// 匹配
                    HandleTeamAutomatchStatus((int)server.m_paraList[0], (int)server.m_paraList[1], (long)server.m_paraList[2]); return true;
                case "handleTeamLeaveRsp":// 离开队伍
                    HandleTeamLeaveStatus((int)server.m_paraList[0]); return true;
                case "handleTeamChangeLeaderRsp":// 换队长
                    HandleTeamChangeLeaderStatus((int)server.m_paraList[0]); return true;
                case "handleTeamJoinAcceptRsp":// 确认申请者入队
                    HandleTeamJoinAcceptStatus((int)server.m_paraList[0], (long)server.m_paraList[1]); return true;
                case "handleTeamTeamInfo":// 离开加入队伍
                    HandleTeamInfoStatus((int)server.m_paraList[0], (KTeamInfo_Pack)server.m_paraList[1], (List<KTeamPartner_Pack>)server.m_paraList[2],
                                        (bool)server.m_paraList[3], (long)server.m_paraList[4], (byte)server.m_paraList[5]); return true;
                case "handleTeamBrowseTeamsRsp":// 浏览队伍
                    HandleTeamBrowseTeamsRspStatus((int)server.m_paraList[0], (List<KTeamInfo_Pack>)server.m_paraList[1]); return true;
                case "handleTeamRejectApplierRsp":// 拒绝申请者
                    HandleTeamRejectApplierStatus((int)server.m_paraList[0], (long)server.m_paraList[1]); return true;
                case "handleTeamInvitePartner":// 邀请者收到邀请
                    HandleTeamInvitePartnerStatus((KTeamInfo_Pack)server.m_paraList[0]); return true;
                case "handleTeamAppliersRsp":// 队长收到组队申请
                    HandleTeamApplierStatus((int)server.m_paraList[0], (List<KTeamPartner_Pack>)server.m_paraList[1]); return true;
                case "handleTeamFreshMatchInfoRsp":// 刷新自动匹配
                    HandleTeamFreshmatchInfoRspStatus((int)server.m_paraList[0], (int)server.m_paraList[1], (int)server.m_paraList[2]); return true;
                case "handleTeamClearAppliesRsp":
                    HandleTeamClearAppliesRsp((int)server.m_paraList[0]); return true;
                // A network drop clears the stored team and its member list.
                case "HandleNetworkDrop":
                    ClearTeamInfo(); return true;
                case "handleTeamMembersUpdate":
                    HandleTeamMemberUpdateStatus((int)server.m_paraList[0]); return true;
                case "handleTeamInfoUpdate":
                    HandleTeamInfoUpdateStatus((int)server.m_paraList[0]); return true;                  
            }
        }
        return false;
    }

    /// <summary>
    /// Reports no handler for any event.
    /// </summary>
    public bool IsHasHandler(GameEvent evt)
    {
        return false;
    }
    #endregion
    #endregion
    #region 我的队伍发发生改变

    /// <summary>
    /// The parameters minLv and maxLv hide the fields of the same names, so the fields are written
    /// through GetInstance(), which returns this instance; MyTeamUI has to exist.
    /// </summary>
    public void ChangeMyTeamGoal(int sceneId, int minLv, int maxLv)
    {
        TeamSysMgr.GetInstance().sceneID = sceneId;
        TeamSysMgr.GetInstance().minLv = minLv;
        TeamSysMgr.GetInstance().maxLv = maxLv;
        MyTeamUI.ChangeGoalAndlevelimit(sceneId, minLv, maxLv);

    }

    /// <summary>
    /// Passes the flag straight to the team window, which has to exist.
    /// </summary>
    public void ChangeAutomatch(bool isAutoing)
    {
        MyTeamUI.ChangeAutomatchType(isAutoing);

    }

    /// <summary>
    /// Redraws invitation items in an open join window, then refreshes the indicator.
    /// </summary>
    public void updateInviteTeamList()
    {
        if (JoinTeamUI != null && JoinTeamUI.gameObject != null)
        {
            JoinTeamUI.ShowInvirationItem();
        }
        InvirationHaveReward();

    }

    /// <summary>
    /// Does nothing unless the join window and its gameObject exist.
    /// </summary>
    public void InvirationHaveReward()
    {
        if (JoinTeamUI != null && JoinTeamUI.gameObject != null)
        {
            UILobbyTeamPanel.GetInstance().haveRewardShow(JoinTeamUI.haveReward(JoinTeamHaveReward()));
        }
    
    }

    /// <summary>
    /// Calls OnDestroy only when the team window and its gameObject both exist.
    /// </summary>
    void MyTeamOnDestroy()
    {
        if (MyTeamUI != null && MyTeamUI.gameObject != null)
        {
            MyTeamUI.OnDestroy();
        }
    }

    #endregion
    #endregion


}
