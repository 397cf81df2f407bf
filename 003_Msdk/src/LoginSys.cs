/*
 * LoginSys runs the login screen. It turns the gateway list from the data manager into paired
 * rows, 20-wide server ranges and a recommended/recent view for LoginSysUI, and reacts to UI
 * callbacks and MSDK platform events to set m_selectServer. Entering a game goes CheckNeedDownApk,
 * then ConnectServer. The server messages mapped in RegisterHandler then drive
 * OnConnectedToLoginServer, OnPlayerLogin and HandleUserData. After that, client and server config
 * files are reloaded in a chain of callbacks that ends in FinishReLoad, which loads the
 * create-role or lobby level. Shared state is the selected server, the current range
 * (m_curMinSeverId), the queue flag and a 30-second connect-indicator timeout polled in UpdateSys.
 */
using static GameClient;
using Msdk;
using Proto;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoginSys : SubSysBase, ILoginSysCallback
{      
    const int m_shortWaitTimes = 3;
    /// <summary>
    /// Serves two roles: the corner-click count that lets state-5 servers pass ServerCanUse, and
    /// the m_loginTimes value EnterSys sets when PreserveSetting reports a pending login wait.
    /// </summary>
    const int m_longWaitTimes = 10;
    /// <summary>
    /// Width of a server range in show_index values: a range starting at 40 covers 40 to 59 (see
    /// GetMaxServerId and GetServerRangeData).
    /// </summary>
    const int m_perPageCount = 20;
    /// <summary>
    /// EnterSys sets this to true; no code in this class sets it back to false.
    /// </summary>
    public static bool EnterLogin = false;

    /// <summary>
    /// Null until OnConnectedToLoginServer copies the local user's loginId here. It keys the
    /// recent-server lookup and the saved current gate server, and is stored by SetPlayerPrefs.
    /// </summary>
    string m_userName = null;
    LoginSysUI m_loginSysUI;
    /// <summary>
    /// Maps server state codes 0 to 5 to a label and a colour; in this class only entry 2 is read,
    /// by GetServerBoxData.
    /// </summary>
    Dictionary<int, StateInfo> m_stateDic;
    /// <summary>
    /// Server used for entering the game. It is set by MSDK events, list clicks and
    /// RefreshServerList. CheckNeedDownApk, ServerCanUse and GetServerBoxData dereference it
    /// without a null check.
    /// </summary>
    GateWayInfo m_selectServer;
    /// <summary>
    /// Current list view: -1 is the recommended view, 0 makes GetServerBoxListData show every
    /// server, and other values are the first show_index of a range.
    /// </summary>
    int m_curMinSeverId = -1;
    float m_lastUsefulClickTime = -1;
    string m_url = null;
    Action m_reloadFinish = null;

    #region Callback
    public void OnLoginVisitor()
    {
    }
    public void OnLoginQQ()
    {  
    }

    public void OnLoginWX()
    {
    }

    /// <summary>
    /// Clears the queue state before asking the platform to switch account, then closes any open
    /// sub panel.
    /// </summary>
    public void OnLogOut()
    {
        setQueue(false);

        WGPlatform.Instance.SwitchAccount();
        m_loginSysUI.HideSubPanel();
    }
    public void OnLoginInnerTest()
    {
        // While queued, a second enter attempt is ignored so CheckNeedDownApk is not run again.
        if (isQueue)
        {
            return;
        }

        CheckNeedDownApk();
    }

    public void OnEnterGame()
    {
        // ServerCanUse shows its own dialog when it rejects the server, so this path just returns.
        if (!ServerCanUse(m_selectServer))
        {
            return;
        }

        if (isQueue)
        {
            return;
        }

        CheckNeedDownApk();
    }
    public void OnSelectServer()
    {
        if (isQueue)
        {
            return;
        }

        WGPlatform.Instance.ChangeServer();
    }
    /// <summary>
    /// index is the first show_index of the range, not a list position; clicking 20 marks that
    /// range checked and lists servers with show_index 20 to 39.
    /// </summary>
    public void ServerRangeClick(int index)
    {
        SetRangeIndex(index);
        m_loginSysUI.ShowServerList(GetShowServerBoxData(index, GetMaxServerId(index)));
    }
    /// <summary>
    /// index is matched against show_index by GetGateWayInfo. The server becomes m_selectServer
    /// before the usability check, so a rejected server stays selected while the list panel stays
    /// open.
    /// </summary>
    public void ServerListClick(int index)
    {
        GateWayInfo info = GetGateWayInfo(index);
        if (info != null)
        {
            m_selectServer = info;
            if (!ServerCanUse(m_selectServer))
            {
                return;
            }
            m_loginSysUI.HideSubPanel();
            m_loginSysUI.SetEnterGameData(GetServerBoxData(m_selectServer));
        }
    }
    /// <summary>
    /// The index argument is not used; -1 switches to the recommended view.
    /// </summary>
    public void RecommendServerClick(int index)
    {
        SetRangeIndex(-1);
        m_loginSysUI.ShowServerList(GetRecommendServerData());
    }
    /// <summary>
    /// The index argument is not used; 0 switches to the full list.
    /// </summary>
    public void AllServerClick(int index)
    {
        SetRangeIndex(0);
        m_loginSysUI.ShowServerList(GetServerBoxListData());
    }
    public void BackToEnterGame()
    {
        m_loginSysUI.HideSubPanel();
        m_loginSysUI.ShowEnterGame(true);
    }

    public void CloseBulletinBoard()
    {
        m_loginSysUI.HideBulletinBoard();
    }
    public void OnClickBullet()
    {
        if (!string.IsNullOrEmpty(m_url))
        {
        }
    }
    /// <summary>
    /// Tears down the current game client connection and creates a fresh one, then clears the queue
    /// flag and hides the connecting indicator.
    /// </summary>
    public void OnClickCancelQueue()
    {
        GameClient.game_client_.closeGameClient();
        EldaRaCore.GetIntance().initGameClient();
        setQueue(false);
        ShowConnectGO(false);
    }
    #endregion
    public LoginSys()
        : base(ESubSys.LOGIN)
    {
        m_stateDic = new Dictionary<int, StateInfo>()
        {
            { 0, new StateInfo(){State = "关闭", StateColor = new Color32(130, 160, 180, 255)} },
            { 1, new StateInfo(){State = "推荐", StateColor = new Color32(78, 231, 53, 255)} },
            { 2, new StateInfo(){State = "普通", StateColor = new Color32(255, 233, 87, 255)} },
            { 3, new StateInfo(){State = "繁忙", StateColor = new Color32(255, 172, 75, 255)} },
            { 4, new StateInfo(){State = "爆满", StateColor = new Color32(243, 4, 4 ,255)} },
            { 5, new StateInfo(){State = "维护", StateColor = new Color32(130, 160, 180, 255)} },
        };
    }

    /// <summary>
    /// Subscribes to server and MSDK events. Each server command name is mapped to its handler; the
    /// login result and queue position arrive as the first entry of m_paraList and are cast to int.
    /// </summary>
    protected override void RegisterHandler()
    {
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this,
            new EventMainType[] { EventMainType.FromServer, EventMainType.MSDKEvent }
        );
        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>()
        {
            { "HandleConnectOKCmd", (FromServerData serverData) => { OnConnectedToLoginServer(); } },
            { "HandlePlayerLoginCmd", (FromServerData serverData) => { OnPlayerLogin((int)serverData.m_paraList[0]); } },
            { "handleUserDataCmd", (FromServerData serverData) => { HandleUserData(); } },
            { "HandleClientCloseCmd", (FromServerData serverData) => { HandleClientCloseCmd(); } }, 
            { "handleLoginQueueInfo", (FromServerData serverData) => { handleLoginQueueInfo((int)serverData.m_paraList[0]); } },
        	{ "ShowClientHint", (FromServerData serverData) => { ShowConnectGO(false); } },
    	};
    }

    /// <summary>
    /// Resets per-entry state, restores any pending login wait from PreserveSetting, clears the
    /// connect timeout and then builds the UI through OnLoginLevelLoaded, passing the child system
    /// type as the login type.
    /// </summary>
    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        base.EnterSys(time, changeSysPara);
        EnterLogin = true;

        m_lastUsefulClickTime = -1;
        // The first background refresh of the net config happens 60 seconds after entering.
        UpdateCheckNetConfigTime();

        m_loginTimes = 0;
        PreserveSetting.GetInstance().FinishPreLogin();
        // A pending wait restores both the try count (set to m_longWaitTimes) and the recorded
        // finish time.
        if (PreserveSetting.GetInstance().IsLoginToWait())
        {
            m_loginTimes = m_longWaitTimes;
            m_loginWaitFinishTime = PreserveSetting.GetInstance().LoginWaitRecordTime();
        }
        ResetWaitFinish(true);
        OnLoginLevelLoaded(0, changeSysPara.m_childSysType);
        // The corner-click count restarts on every entry, so the state-5 bypass in ServerCanUse
        // must be reached again each time.
        m_clickRBCornerTimes = 0;

        PreserveSetting.GetInstance().InitEffectData();

    }

    public override void ExitSys()
    {
        base.ExitSys();

        // Dropping the UI reference makes RefreshServerList skip its work, since it checks for
        // null.
        if (m_loginSysUI != null)
        {
            m_loginSysUI.DestroySystem();
            m_loginSysUI = null;
        }
        LoadingUIMgr.GetInstance().ShowLoading(false, true);
    }

    public override void UpdateSys(double time)
    {
        base.UpdateSys(time);
        // A positive deadline means ShowConnectGO(true) armed a wait. Once 30 seconds pass without
        // it being cleared, the indicator is hidden and the deadline reset to -1.
        if (m_connectFinishWaitTime > 0 && Time.time > m_connectFinishWaitTime)
        {
            ResetWaitFinish(true);
            ShowConnectGO(false);
        }
        // Polls the net config every 60 seconds; RefreshServerList runs as the completion
        // callback, and the next deadline is set right away.
        if (m_nextCheckUpdateNetConfigTime < Time.time)
        {
            ResourceUpdateManager.GetInstance().NoWarningDownNetConfig(RefreshServerList);
            UpdateCheckNetConfigTime();
        }
    }
    private void UpdateCheckNetConfigTime()
    {
        m_nextCheckUpdateNetConfigTime = Time.time + 60f;
    }
    private void RefreshServerList()
    {
        if (m_loginSysUI != null)
        {
            var gateList = GetGateWayInfoList();
            // With an empty list the UI and the current selection are left as they are.
            if (gateList.Count == 0)
            {
                return;
            }
            // With no server chosen and the enter panel open, nothing is refreshed and the list
            // panels are left as they are.
            if (m_selectServer != null)
            {
                bool foundSelect = false;
                // Matching uses server_id_, not show_index, and replaces the stored object with
                // the fresh entry so its name and state are current.
                for (int i = 0; i < gateList.Count; ++i)
                {
                    if (gateList[i].server_id_ == m_selectServer.server_id_)
                    {
                        m_selectServer = gateList[i];
                        foundSelect = true;
                        break;
                    }
                }
                if (!foundSelect)
                {
                    // If the selected server vanished, a random state-1 server is chosen, or the
                    // last one; gateList is non-empty here, so the index is valid.
                    var newServerIdx = GetRecommendRandomServerIndex(gateList);
                    m_selectServer = gateList[newServerIdx];
                }
            }
            else if (m_loginSysUI.EnterGamePanelActive())
            {
                return;
            }
            if (m_selectServer != null)
            {
                m_loginSysUI.SetEnterGameData(GetServerBoxData(m_selectServer), false);
            }
            m_loginSysUI.ShowServerRangeList(GetServerRangeData());
            m_loginSysUI.ShowServerList(GetServerBoxListData());
        }
    }

    private void OnLobbyLoaded(int levelIdx)
    {
        // Switches to the lobby system first, then asks for the activity config version.
        var gameEvent = new GameEvent() { EvtType = EventMainType.ChangeSys, Para = new LobbySysPara(true, -1) };
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(gameEvent);
        //请求资源配置
        ActivityConfigUpdataManager.GetInstance().requestAvtivityConfigVersion();
	}

    private void OnCreateRoleLoaded(int levelIdx)
    {
        var gameEvent = new GameEvent() { EvtType = EventMainType.ChangeSys, Para = new CreateRoleSysPara(true) };
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(gameEvent);
    }

    private ServerBoxData GetServerBoxData(GateWayInfo info)
    {
        // ServerId carries show_index, the same key GetGateWayInfo searches by. The state text is
        // left empty and the colour always comes from entry 2 of m_stateDic, whatever the server's
        // state_.
        return new ServerBoxData()
        {
            ServerId = info.show_index,
            ServerName = info.server_name_,
            ServerNo = "服务器",
            ServerState = string.Empty,
            ShowColor = m_stateDic[2].StateColor,
        };
    }
    private List<ServerListData> GetServerBoxListData()
    {
        List<ServerListData> ret = new List<ServerListData>();
        var gateList = GetGateWayInfoList();
        // Chooses the rows for the current view, using the same m_curMinSeverId meanings that
        // SetRangeIndex maintains.
        if (m_curMinSeverId == 0)
        {
            ret = GetServerDataList(gateList);
        }
        else if (m_curMinSeverId == -1)
        {
            ret = GetRecommendServerData();
        }
        else
        {
            ret = GetShowServerBoxData(m_curMinSeverId, GetMaxServerId(m_curMinSeverId));
        }
        return ret;
    }
    /// <summary>
    /// Packs servers two per row in order: 5 servers give 3 rows, the last with BoxData1 null; an
    /// empty list gives no rows.
    /// </summary>
    private List<ServerListData> GetServerDataList(List<GateWayInfo> serverList)
    {
        List<ServerListData> ret = new List<ServerListData>();
        for (int i = 0; i < serverList.Count; i += 2)
        {
            ServerListData data = new ServerListData();
            data.BoxData0 = GetServerBoxData(serverList[i]);
            if (i + 1 < serverList.Count)
            {
                data.BoxData1 = GetServerBoxData(serverList[i + 1]);
            }
            ret.Add(data);
        }
        return ret;
    }
    private List<ServerListData> GetShowServerBoxData(int min, int max)
    {
        // Bounds are inclusive on both ends, so min 20 and max 39 select up to 20 servers.
        List<GateWayInfo> list = new List<GateWayInfo>(GetGateWayInfoList());
        List<GateWayInfo> subList = new List<GateWayInfo>();
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i].show_index >= min && list[i].show_index <= max)
            {
                subList.Add(list[i]);
            }
        }
        return GetServerDataList(subList);
    }
    /// <summary>
    /// Always reads the E_GP_QQ gate list. A null result becomes an empty list so callers can use
    /// Count, and entries are sorted ascending by show_index.
    /// </summary>
    private List<GateWayInfo> GetGateWayInfoList()
    {
        EGatePlatform gatePlatform = EGatePlatform.E_GP_QQ;
        List<GateWayInfo> gateList = EldaRaCore.GetIntance().GetDataMgr().GetGateList(gatePlatform);
        if (gateList == null)
        {
            gateList = new List<GateWayInfo>();
        }
        gateList.Sort((GateWayInfo info0, GateWayInfo info1) =>
        {
            if (info0.show_index > info1.show_index)
            {
                return 1;
            }
            else if (info0.show_index < info1.show_index)
            {
                return -1;
            }
            return 0;
        });
        return gateList;
    }

    private List<GateWayInfo> GetLastServerList()
    {
        string phone = this.m_userName;
        List<GateWayInfo> lastGateList = EldaRaCore.GetIntance().GetDataMgr().GetLastGateList(phone);
        return lastGateList;

    }

    /// <summary>
    /// Fills rows with state-1 servers, two per row. lastCount moves to the next row only after a
    /// second slot is filled. With 3 such servers, row 0 holds two and row 1 holds one.
    /// </summary>
    private List<ServerListData> GetRecommendServerData()
    {
        List<ServerListData> ret = new List<ServerListData>();
        var gateList = GetGateWayInfoList();
        int lastCount = ret.Count;
        for (int i = 0; i < gateList.Count; ++i)
        {
            if (gateList[i].state_ == 1)
            {
                if (lastCount >= ret.Count)
                {
                    ret.Add(new ServerListData());
                }
                if (ret[lastCount].BoxData0 == null)
                {
                    ret[lastCount].BoxData0 = GetServerBoxData(gateList[i]);
                }
                else if (ret[lastCount].BoxData1 == null)
                {
                    ret[lastCount].BoxData1 = GetServerBoxData(gateList[i]);
                    lastCount++;
                }
            }
        }
        //最近登录服务器
        List<ServerListData> LastServerList = GetServerDataList(GetLastServerList());
        // The recommended title is put first when there is any recommended row, or when there are
        // no recent servers. With both lists empty, the result is just that one title row.
        if (ret.Count > 0 || LastServerList.Count == 0)
        {
            ret.Insert(0, GetTitleData("推荐服务器:"));
        }
        // Recent servers follow under their own title, paired by GetServerDataList.
        if (LastServerList.Count > 0)
        {
            ret.Add(GetTitleData("最近登录服务器:"));
        }
        for (int i = 0; i < LastServerList.Count; ++i)
        {
            ret.Add(LastServerList[i]);
        }
        return ret;
    }
    /// <summary>
    /// A header row has ServerId -1, the text in ServerNo, a white colour and no second box.
    /// </summary>
    private ServerListData GetTitleData(string title)
    {
        ServerListData data = new ServerListData();
        data.BoxData0 = new ServerBoxData();
        data.BoxData0.ServerId = -1;
        data.BoxData0.ServerNo = title;
        data.BoxData0.ShowColor = Color.white;
        return data;
    }
    /// <summary>
    /// Builds one range entry per 20-wide block that holds at least one server, in ascending order
    /// because the list is sorted. Check marks the range equal to m_curMinSeverId.
    /// </summary>
    private List<ServerRangeBoxData> GetServerRangeData()
    {
        var gateList = GetGateWayInfoList();
        List<ServerRangeBoxData> ret = new List<ServerRangeBoxData>();
        for (int i = 0; i < gateList.Count; ++i)
        {
            bool exist = false;
            for (int j = 0; j < ret.Count; ++j)
            {
                // Skips a server whose show_index already falls inside a range built for an
                // earlier server.
                if (ret[j].MinServerId <= gateList[i].show_index && gateList[i].show_index <= GetMaxServerId(ret[j].MinServerId))
                {
                    exist = true;
                    break;
                }
            }
            if (!exist)
            {
                // Rounds down to the block start: show_index 45 gives min 40, labelled from 40 to
                // GetMaxServerId(40) = 59.
                int min = gateList[i].show_index - gateList[i].show_index % m_perPageCount;
                ServerRangeBoxData data = new ServerRangeBoxData();
                data.MinServerId = min;
                data.MinIndex = GetRangeStr(data.MinServerId);
                data.MaxIndex = GetRangeStr(GetMaxServerId(data.MinServerId));
                data.Check = (data.MinServerId == m_curMinSeverId);
                ret.Add(data);
            }
        }
        return ret;
    }

    private int GetMaxServerId(int minSeverId)
    {
        // Inclusive end of a range: 40 gives 59, 0 gives 19.
        return minSeverId + m_perPageCount - 1;
    }
    /// <summary>
    /// Builds a range label. Values of 10000 and up get one fixed label. Otherwise 0 becomes 1 when
    /// zeroTone is true. After the modulo, positive values get a prefix plus the number padded to
    /// three digits and a suffix (7 gives 007, 45 gives 045). Zero or negative values get a
    /// different fixed label. With special set, the number is appended unpadded.
    /// </summary>
    private string GetRangeStr(int index, bool special = false, bool zeroTone = true)
    {
        string ret = string.Empty;
        if (index >= 10000)
        {
            ret = "抢先服";
            return ret;
        }
        if (index == 0 && zeroTone)
        {
            index = 1;
        }
        index %= 10000;
        if (index > 0)
        {
            ret = "QQ测试";
            if (special)
            {
                ret += string.Format("{0}区", index);
            }
            else
            {
                
                if (index < 10)
                {
                    ret += "00" + index;
                  
                }
                else if (index < 100)
                {
                    ret += "0" + index;
                }
                else
                {
                    ret += index;
                }
                ret += "区";
            }
        }
        else
        { ret = "QQ区"; }
        return ret;
    }
    private ServerRangeBoxData GetServerRangeDataByIndex(int minServerId, bool check)
    {
        ServerRangeBoxData data = new ServerRangeBoxData();
        data.MinServerId = minServerId;
        // Labels are filled only for a positive start, so entries for -1 and 0 carry no MinIndex
        // or MaxIndex.
        if (minServerId > 0)
        {
            data.MinIndex = GetRangeStr(minServerId);
            data.MaxIndex = GetRangeStr(GetMaxServerId(minServerId));
        }
        data.Check = check;
        return data;
    }
    private void ShowSelectServer()
    {
        m_loginSysUI.HideSubPanel();
        m_loginSysUI.SetEnterGameData(GetServerBoxData(m_selectServer));
    }

    /// <summary>
    /// Defaults to the last index; when there are at least two servers, a state-1 server is picked
    /// at random instead. For an empty list the result is -1, so callers must pass a non-empty
    /// list.
    /// </summary>
    private int GetRecommendRandomServerIndex(List<GateWayInfo> useServerList)
    {
        int ret = useServerList.Count - 1;
        List<int> fitIdxList = new List<int>();
        if (useServerList.Count > 1)
        {
            for (int i = 0; i < useServerList.Count; ++i)
            {
                if (useServerList[i].state_ == 1)
                {
                    fitIdxList.Add(i);
                }
            }
        }
        if (fitIdxList.Count > 0)
        {
            // Unity's integer Random.Range excludes the upper bound, so the pick is always a valid
            // position in fitIdxList.
            int random = UnityEngine.Random.Range(0, fitIdxList.Count);
            ret = fitIdxList[random];
        }
        return ret;

    }
    /// <summary>
    /// Returns the first server whose show_index equals serverId, or null when none matches.
    /// </summary>
    private GateWayInfo GetGateWayInfo(int serverId)
    {
        GateWayInfo ret = null;
        var gateList = GetGateWayInfoList();
        for (int i = 0; i < gateList.Count; ++i)
        {
            if (gateList[i].show_index == serverId)
            {
                ret = gateList[i];
                break;
            }
        }
        return ret;
    }
    /// <summary>
    /// Unchecks the recommended entry and the old range before m_curMinSeverId is overwritten, then
    /// checks the new one; this order is needed so exactly one entry ends up checked. A value of 0
    /// takes the range branch.
    /// </summary>
    private void SetRangeIndex(int minServerId)
    {
        m_loginSysUI.SerRecommnedRange(GetServerRangeDataByIndex(-1, false));
        if (m_curMinSeverId >= 0)
        {
            m_loginSysUI.SetSpecialRange(m_curMinSeverId, GetServerRangeDataByIndex(m_curMinSeverId, false));
        }
        m_curMinSeverId = minServerId;
        if (m_curMinSeverId >= 0)
        {
            m_loginSysUI.SetSpecialRange(m_curMinSeverId, GetServerRangeDataByIndex(m_curMinSeverId, true));
        }
        else if (m_curMinSeverId == -1)
        {
            m_loginSysUI.SerRecommnedRange(GetServerRangeDataByIndex(m_curMinSeverId, true));
        }
    }
    private void OnLoginLevelLoaded(int levelIdx, int logType)
    {
        // Any login type other than NormalLogin closes the connection and resets shared systems.
        // ShowSceneToLogin only gets the partial reset: the per-feature ReLoginInit and DestroyRes
        // calls are skipped.
        if (logType != LoginType.NormalLogin)
        {
            GameClient.game_client_.closeGameClient();
            EldaRaCore.GetIntance().ReLogin();
            CommonBuildingsMgr.getInstance().Uninitiate();

            GuideSys.GetInstance().ReLogInit();
            if (logType != LoginType.ShowSceneToLogin)
            {
                NewSysOpenDialog.GetInstance().RelogInit();
                PublicDialogSys.GetInstance().ReLoginInit();
                GrouponSysMrg.getInstance().Destory();
                EldaRaCore.GetIntance().GetDataMgr().ReLoginInit();
                GrouponSysMrg.getInstance().ReLoginInit();
                LuckyCatSys.GetInstance().ReLoginInit();
                IndianaSys.GetInstance().ReLoginInit();
                ActivityMonthcardSysManager.getInstance().ReLogInit();
                ResourceExchangeSysManager.getInstance().ReLogInit();
                FightRankDialogMgr.GetInstance().DestroyRes();
                DestinyActiveShowMgr.GetInstance().DestroyRes();
                BossIntroduceDialogMgr.GetInstance().DestroyRes();
                EldaRaCore.GetIntance().GetSubSys<PracticedSys>().requestedOnLogin = false;
                RewardBoxDialogUIMgr.GetInstance().HideUI();
                LobbySys.SetHasReceiveResetRealNameFlag(false);
                CarnivalSysManager.getInstance().DestroyRes();
                FestiCarnivalSysManager.getInstance().DestroyRes();
                FieldWarnningDialogMgr.GetInstance().Destroy();

            }

            PubMethod.SetCommonSysActive(false);
        }

        // A new UI object is created on every entry. It must exist before HideSubPanel, SetVersion
        // and any later setQueue call, all of which dereference m_loginSysUI.
        m_loginSysUI = new LoginSysUI(this);
        LoadingUIMgr.GetInstance().ShowLoading(false, true);
        ShowConnectGO(false);
        m_loginSysUI.HideSubPanel();
        WGPlatform.Instance.Login();
        m_loginSysUI.SetVersion(string.Format("{0}({1})", GameClient.getClientVersion(), ClientImport.getVersionBuildID()));
    }

    /// <summary>
    /// Shows the connecting indicator, which arms the 30-second timeout. ELDT_UIN is set to 1, or
    /// to 0 on iPhone. If a local user exists, its platform fields are added and loginId is kept as
    /// m_userName before the login is sent.
    /// </summary>
    public void OnConnectedToLoginServer()
    {
        EldaRaCore.Log("userIp :" + UnityEngine.Network.player.ipAddress);
        ShowConnectGO(true);
        var loginData = new GameClient.SPlayerLoginData();

        loginData.SetValueInt(ELoginDataType.ELDT_UIN, 1);
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            loginData.SetValueInt(ELoginDataType.ELDT_UIN, 0);
        }
        ZalmeviaUser user = WGPlatform.Instance.GetLocalUserInfo();
        if (user != null)
        {
            m_userName = user.loginId;
            loginData.SetValueStr(ELoginDataType.ELDT_PHONE_NO, user.value);
            loginData.SetValueStr(ELoginDataType.ELDT_PLATFORM_ID, user.loginId);
            loginData.SetValueStr(ELoginDataType.ELDT_PLATFORM_TYPE, user.userType);
            loginData.SetValueStr(ELoginDataType.ELDT_PLATFORM_TOKEN, user.sessionid);
            loginData.SetValueStr(ELoginDataType.ELDT_CONNECT_TYPE, user.state);
        }

        EldaRaCore.LoginPlayer(loginData);
        PreserveSetting.GetInstance().ReadRecord();
    }
    /// <summary>
    /// Result 0 requests user data; any other value shows a failure flash. In both cases the
    /// current gate server is saved under m_userName and friend info is requested.
    /// </summary>
    private void OnPlayerLogin(int result)
    {
        setQueue(false);
        ShowConnectGO(true);
        string phone = this.m_userName;
        if (result == 0)
        {
            EldaRaCore.HandleGMCmd("requestUserData");
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("游戏服务器登录失败");
        }
        EldaRaCore.GetIntance().GetDataMgr().SetCurGateServer(phone, m_selectServer);
        EldaRaCore.GetIntance().GetDataMgr().SaveLastGateInfo();
        //加好友请求一次
        NewFriendSystem sys = EldaRaCore.GetIntance().GetSubSys<NewFriendSystem>(ESubSys.NewFriend);
        if (sys != null)
        {
            sys.ReqFriendInfos();
        }
    }

    private void SetPlayerPrefs()
    {
        PreserveSetting.GetInstance().SetUserName(m_userName);
        EldaRaCore.GetIntance().GetAudioMgr().EnableByPreserveSetting();
    }
    private string GetOpenKey()
    {
        return string.Empty;
    }
    private string GetAccessToken()
    {
        return string.Empty;
    }
    /// <summary>
    /// Ends the login phase: hides the indicator, shows full loading, clears the saved wait and
    /// starts the server update, whose callback is LoadSpecialServerConfig.
    /// </summary>
    private void HandleUserData()
    {
        ShowConnectGO(false);
        LoadingUIMgr.GetInstance().ShowLoading(true, true);
        LoadingUIMgr.GetInstance().SetLoadingProgress(1f);
        m_loginTimes = 0;
        m_loginWaitFinishTime = DateTime.MinValue;
        m_loginSysUI.HideUI();
        SetPlayerPrefs();

        CheckServerUpdate();
    }
    private void HandleClientCloseCmd()
    {
        LoadingUIMgr.GetInstance().ShowLoading(false, true);
    }
    /// <summary>
    /// pos is the queue position shown in the colour-tagged notice. The dialog's single button
    /// releases the network and clears the queue flag.
    /// </summary>
    private void handleLoginQueueInfo(int pos)
    {
        ShowConnectGO(false);
        setQueue(true);
        string notice = string.Format("[85d8ff]前方有[-][ffff00] {0} [-][85d8ff]名玩家正在登录，请稍候...[-]", pos);
        PublicDialogSys.GetInstance().ShowTextDialog(notice, true, (DialogEventType type, object o) =>
        {
            if (type == DialogEventType.CenterBtn)
            {
                game_client_.Net.release();
                setQueue(false);
            }
        }, TextDialogType.OneBtn, 100, "取消");
    }
    private void setQueue(bool queue)
    {
        // Requires m_loginSysUI to be set, since the queue indicator is shown on it.
        isQueue = queue;
        m_loginSysUI.ShowQueueGo(queue);
    }
    private void FinishReLoad()
    {
        LoadingUIMgr.GetInstance().ShowLoading(true, true);
        LoadingUIMgr.GetInstance().SetLoadingProgress(1f);
        // An empty player name means the account has no role yet, so the create-role level is
        // loaded instead of the lobby.
        if (string.IsNullOrEmpty(game_client_.player_.playerName_))
        {
            EldaRaCore.GetIntance().GetLevelMgr().LoadTargetLevelAsync(new OnLevelLoaded(OnCreateRoleLoaded));
        }
        else
        {
            //请求资源配置
            ActivityConfigUpdataManager.GetInstance().requestAvtivityConfigVersion();
            EldaRaCore.HandleGMCmd("reqActivitSortIndex");
            LobbySceneMgr.LoadLobbyLevel(new OnLevelLoaded(OnLobbyLoaded), false, LevelIdx.LOBBY);
        }
    }

    #region 健康游戏
    /// <summary>
    /// EnterSys sets this to m_longWaitTimes when a wait is pending; HandleUserData clears it
    /// together with m_loginWaitFinishTime.
    /// </summary>
    int m_loginTimes = 0;
    bool m_initMidas = false;
    DateTime m_loginWaitFinishTime;
    private void CheckServerUpdate()
    {
        ResourceUpdateManager.GetInstance().StartServerUpdate(LoadSpecialServerConfig);
    }

    #endregion
    /// <summary>
    /// After at least m_longWaitTimes corner clicks, state-5 servers pass without further checks.
    /// Otherwise a non-empty entry_flag for the server's state is shown as a dialog and blocks
    /// entry; a missing state info allows entry.
    /// </summary>
    bool ServerCanUse(GateWayInfo serverInfo)
    {
        if (m_clickRBCornerTimes >= m_longWaitTimes && serverInfo.state_ == 5)
        {
            return true;
        }

        bool ret = true;
        string entryOutStr = string.Empty;
        var serverSate = GetServerSateInfo(serverInfo);
        if (serverSate != null)
        {
            entryOutStr = serverSate.entry_flag;
        }
        if (!string.IsNullOrEmpty(entryOutStr))
        {
            PublicDialogSys.GetInstance().ShowTextDialog(entryOutStr, null, TextDialogType.OneBtn);
            ret = false;
        }
        return ret;
    }
    private ServerSateInfo GetServerSateInfo(GateWayInfo serverInfo)
    {
        ServerSateInfo ret = EldaRaCore.GetIntance().GetDataMgr().GetServerSateInfo(serverInfo.state_);
        return ret;
    }



    #region 监狱间屏蔽重登处理

    /// <summary>
    /// Starts the reload chain: the client file list (false) is reloaded, then ClientConfigFinish
    /// fetches the server file list (true), which the coroutine reloads before FinishReLoad. The
    /// loading screen stays shown throughout.
    /// </summary>
    public void LoadSpecialServerConfig()
    {
        LoadingUIMgr.GetInstance().ShowLoading(true, true);
        ResourceUpdateManager.GetInstance().GetClientOrSeverReLoadList(false, OnReloadClientListFinish);
    }
    private void OnReloadClientListFinish(List<string> fileList)
    {
        TGLocalDataManager.getInstance().ReloadAllClientFile(fileList, ClientConfigFinish);
    }

    private void ClientConfigFinish()
    {
        ResourceUpdateManager.GetInstance().GetClientOrSeverReLoadList(true, OnReloadServerListFinish);
    }

    private IEnumerator ReLoadServerConfigList(List<string> fileList)
    {
        for (int i = 0; i < fileList.Count; ++i)
        {
            // Reloads one file per frame from the persistent server path plus a slash;
            // FinishReLoad runs only after the last file.
            ClientImport.reloadFileDataRes(StreamingAssetUrl.GetPersistentServerPath("", false) + "/", fileList[i]);
            yield return 1;
        }
        FinishReLoad();
    }
    private void OnReloadServerListFinish(List<string> fileList)
    {
        EldaRaCore.GetIntance().StartCoroutine(ReLoadServerConfigList(fileList));
    }
    #endregion
    #region 信鸽

    /// <summary>
    /// Splits the platform address on ':'; the first part becomes ip_str_ and the second, if
    /// present, is parsed into port_. Failed parses leave port_ or server_id_ at 0. state_ is
    /// forced to 1, and a null input returns a default GateWayInfo.
    /// </summary>
    public GateWayInfo GeGateWayInfo(ZalmeviaServerInfo serverInfo)
    {
        GateWayInfo info = new GateWayInfo();
        if (serverInfo != null)
        {
            string[] strList = serverInfo.address.Split(':');
            EldaRaCore.Log("ip   : " + strList[0]);
            string ip = strList[0];
            string port = string.Empty;
            if (strList.Length > 1)
            {
                EldaRaCore.Log("port  : " + strList[1]);
                port = strList[1];
            }
            info.ip_str_ = ip;
            EldaRaCore.Log(serverInfo.port);
            int.TryParse(port, out info.port_);
            EldaRaCore.Log(serverInfo.serverid);
            int.TryParse(serverInfo.serverid, out info.server_id_);
            info.server_name_ = serverInfo.name;
            info.state_ = 1;
        }
        return info;
    }
    #endregion

    #region QQ审核进游戏
    /// <summary>
    /// Set by setQueue; while true, the enter and server-choice callbacks return at once.
    /// </summary>
    bool isQueue = false; // 排队

    /// <summary>
    /// Maps the selected server_id_ to a range through ServerRangeConfig (-1 when the config is
    /// absent) and stores it on ResourceUpdateManager. A range of 0 or more runs the APK check with
    /// ConnectServer as its callback; otherwise it connects at once.
    /// </summary>
    private void CheckNeedDownApk()
    {
        ShowConnectGO(true);
        int serverRange = -1;
        var curRangeCfg = TGLocalDataManager.GetLocalDataMap<ServerRangeConfig>();
        if (curRangeCfg != null)
        {
            serverRange = curRangeCfg.GetServerRangeByServerId(m_selectServer.server_id_);
        }
        ResourceUpdateManager.GetInstance().SetSelectServerId(serverRange);
        if (serverRange >= 0)
        {
            ResourceUpdateManager.GetInstance().CheckNeedDownLoadApk(ConnectServer);
        }
        else
        {
            EldaRaCore.Log("没有服务器更新直接跳过");
            ConnectServer();
        }
    }
    private void ConnectServer()
    {
        // Hides the indicator before handing the connection to the platform.
        ShowConnectGO(false);
        WGPlatform.Instance.LoginServer();
    }
    private float m_connectFinishWaitTime = -1;
    /// <summary>
    /// true clears the deadline to -1; false arms it 30 seconds ahead for UpdateSys to check.
    /// </summary>
    private void ResetWaitFinish(bool isFinish = false)
    {
        if (isFinish)
        {
            m_connectFinishWaitTime = -1;
        }
        else
        {
            m_connectFinishWaitTime = Time.time + 30;
        }
    }
    private void ShowConnectGO(bool show)
    {
        EldaRaCore.GetIntance().ShowConnectGO(show);
        // Only showing the indicator arms the timeout; hiding it leaves any running deadline as it
        // is.
        if (show)
        {
            ResetWaitFinish();
        }
    }

    #endregion

    float m_nextCheckUpdateNetConfigTime = -1;

    protected override bool HandleMessageImpl(GameEvent evt)
    {
        // Base handlers get the first chance. Every MSDKEvent is then marked handled, including
        // types with no branch below.
        bool ret = base.HandleMessageImpl(evt);
        if (!ret)
        {
            if (evt.EvtType == EventMainType.MSDKEvent)
            {
                ret = true;
                MSDKPara para = (MSDKPara)evt.Para;
                if (para.EventType == MSDKEvent.InitMSDK)
                {
                    ZalmeviaServerInfo info = WGPlatform.Instance.GetLocalServerInfo();
                    // With no locally stored server, the platform is asked to choose one;
                    // otherwise it is converted and shown.
                    if (info == null)
                    {
                        WGPlatform.Instance.ChangeServer();
                    }
                    else
                    {
                        m_selectServer = GeGateWayInfo(info);
                        ShowSelectServer();
                    }
                }
                else if (para.EventType == MSDKEvent.RealNameAuth)
                {
                    m_lastUsefulClickTime = -1;
                }
                else if (para.EventType == MSDKEvent.ChangeServer)
                {
                    // The server info is converted without a null check; GeGateWayInfo turns null
                    // into a default GateWayInfo.
                    ZalmeviaServerInfo info = WGPlatform.Instance.GetLocalServerInfo();
                    m_selectServer = GeGateWayInfo(info);
                    ShowSelectServer();
                }
                else if (para.EventType == MSDKEvent.CheckServer)
                {
                    ZalmeviaServerInfo info = WGPlatform.Instance.GetLocalServerInfo();
                    m_selectServer = GeGateWayInfo(info);
                    ZalmeviaServerRet info1 = (ZalmeviaServerRet)para.Para;
                    // Only resultCode 0 sets the connection type, using the user's loginId as
                    // openid (empty without a user). Other codes flash the message, or a fallback
                    // text with the code appended, and the selection is shown either way.
                    if (info1.resultCode == 0)
                    {
                        string openid = string.Empty;
                        ZalmeviaUser user = WGPlatform.Instance.GetLocalUserInfo();
                        if (user != null)
                        {
                            openid = user.loginId;
                        }
                        EldaRaCore.SetConnectType(EClientMode.ECM_SERVER, m_selectServer, EGatePlatform.E_GP_QQ, openid);
                    }
                    else
                    {
                        string errStr = info1.message;
                        if (string.IsNullOrEmpty(errStr))
                        {
                            errStr = "伺服器维护中，请耐心等待。 " + info1.resultCode;
                        }
                        PublicDialogSys.GetInstance().ShowFlashDialog(errStr);
                    }
                    ShowSelectServer();
                }
            }
        }
        return ret;
    }

    protected override bool IsHasHandlerImpl(GameEvent evt)
    {
        // Mirrors HandleMessageImpl: every MSDKEvent counts as having a handler here.
        bool ret = base.IsHasHandlerImpl(evt);
        if (!ret)
        {
            if (evt.EvtType == EventMainType.MSDKEvent)
            {
                ret = true;
            }
        }
        return ret;
    }

    int m_clickRBCornerTimes = 0;
    /// <summary>
    /// Each click raises the count checked by ServerCanUse; EnterSys resets it.
    /// </summary>
    public void OnClickRightBottomCorner()
    {
        m_clickRBCornerTimes++;
    }
}
