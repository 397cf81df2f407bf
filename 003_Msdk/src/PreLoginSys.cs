/*
 * Runs the pre-login stage: it loads the server history and the config data behind a loading
 * screen, then either starts login or asks for user data. On entry, a true PreLogin() goes
 * straight to the loading path, while multi-client mode instead sets the connection type and waits
 * for server messages routed through the handler table. OnPlayerLogin reads the history file
 * asynchronously, and LastServerFinish starts config loading and sets m_loadingState. UpdateSys
 * then polls the load counters every frame until they run out, which ends the stage.
 */
using ProtoTable;
using System.Collections.Generic;
using UnityEngine;

public class PreLoginSys : SubSysBase
{
    public PreLoginSys()
        : base(ESubSys.PreLoginSys)
    {

    }

    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        base.EnterSys(time, changeSysPara);

        // When PreLogin() is true the load starts at once with no server round trip; 0 is passed
        // only because OnPlayerLogin ignores its result.
        if (PreserveSetting.GetInstance().PreLogin())
        {
            OnPlayerLogin(0);
        }
        else
        {
            if (GameClient.game_client_.client_mode_ == GameClient.EClientMode.MULTI)
            {
                EldaRaCore.SetConnectType(GameClient.EClientMode.MULTI, new GateWayInfo(), default(GameClient.EGatePlatform), string.Empty);
            }
        }
    }

    protected override void RegisterHandler()
    {
        base.RegisterHandler();

        Dictionary<string, ServerMsgHandlerDelegate> dic = new Dictionary<string, ServerMsgHandlerDelegate>();
        // Each handler casts m_paraList entries by position, so a message whose parameters differ
        // in count or type throws here.
        dic.Add("HandleConnectOKCmd", (serverData) => { OnConnectedToLoginServer(); });
        dic.Add("HandlePlayerLoginCmd", (serverData) => { OnPlayerLogin((int)serverData.m_paraList[0]); });
        dic.Add("handleUserDataCmd", (serverData) => { HandleUserData(); });
        dic.Add("HandleCreatePlayerCmd", (serverData) => { HandleCreatePlayerCmd((string)serverData.m_paraList[0], (byte)serverData.m_paraList[1]); });
        dic.Add("HandleCreateSceneCmd", (serverData) => { HandleCreateSceneCmd((int)serverData.m_paraList[0], (GameClient.SSceneData)serverData.m_paraList[1]); });
        dic.Add("HandleEnterSceneCmd", (serverData) => { HandleEnterSceneCmd((GameClient.SGamePlayer)serverData.m_paraList[0]); });
        dic.Add("HandleCreateFieldCmd", (serverData) => { HandleCreateFieldCmd((int)serverData.m_paraList[0], (byte)serverData.m_paraList[1]); });

        // Assigning replaces the whole map, so every handler this stage needs must be added to dic
        // above.
        m_msgHandlerDic = dic;
    }

    /// <summary> 连接到登录服务器 </summary>
    public void OnConnectedToLoginServer()
    {
        EldaRaCore.LoginPlayer(string.Empty, string.Empty);
    }

    private bool m_loadingState = false;
    private void OnPlayerLogin(int result)
    {
        LoadingUIMgr.GetInstance().ShowLoading(true, true);
        EldaRaCore.GetIntance().GetResourceMgr().WWWLoadAnsyc("file:///" + TGDataMgr.HistoryGatePath,LastServerFinish);
    }

    /// <summary> last server </summary>
    private void LastServerFinish(WWW www)
    {
        // A failed read leaves the previous value, and a null parse or null previous value is
        // replaced below, so historyGateData is never null after this.
        if (string.IsNullOrEmpty(www.error))
        {
            EldaRaCore.GetIntance().GetDataMgr().historyGateData = HistoryServerListData.ParseJson(www.text);
        }
        if (EldaRaCore.GetIntance().GetDataMgr().historyGateData == null)
        {
            EldaRaCore.GetIntance().GetDataMgr().historyGateData = new HistoryServerListData();
        }
        EldaRaCore.GetIntance().StartLoadConfig();
        // Set only after StartLoadConfig so UpdateSys begins polling progress once loading has
        // actually started.
        m_loadingState = true;
    }

    private void HandleUserData()
    {
        // Requests a player with a fixed name and value 1.
        GameClient.setCommand("createPlayer 我 1");
    }

    private void HandleCreatePlayerCmd(string leaderName, byte result)
    {
    }

    private void HandleCreateSceneCmd(int sceneID, GameClient.SSceneData sceneData)
    {
        EldaRaCore.GetIntance().GetDataMgr().m_sceneData = sceneData;
    }

    private void HandleEnterSceneCmd(GameClient.SGamePlayer palyer)
    {
    }

    private void HandleCreateFieldCmd(int fieldDataID, byte teamID)
    {
        // Nothing happens when DataSwitch is true: no field data is stored and no system change is
        // sent.
        if (!TGDataMgr.DataSwitch)
        {
            GameClient.SFightFieldData fieldData = GameClient.game_client_.getFieldData(fieldDataID);
            FieldSysPara para = new FieldSysPara(true);
            para.m_fieldID = fieldDataID;
            para.m_teamID = teamID;
            // Defaults to SCENE_2D when getFieldData finds no entry for fieldDataID.
            para.m_sceneType = GameClient.ESceneType.SCENE_2D;
            if (fieldData != null)
            {
                para.m_sceneType = (GameClient.ESceneType)fieldData.field_type_;
            }

            EldaRaCore.GetIntance().GetDataMgr().m_fieldID = fieldDataID;
            EldaRaCore.GetIntance().GetDataMgr().m_localTeamID = teamID;

            GameEvent e = new GameEvent();
            e.EvtType = EventMainType.ChangeSys;
            e.Para = para;

            // The ChangeSys event carries the FieldSysPara that selects the next sub-system.
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(e);
        }
    }

    private float currentProgress = 0;
    public override void ExitSys()
    {
        base.ExitSys();
        EldaRaCore.Log("ExitSysBegin");
        LoadingUIMgr.GetInstance().ShowLoading(false, true);
        EldaRaCore.Log("ExitSysEnd");
    }

    public override void UpdateSys(double time)
    {
        base.UpdateSys(time);

        if (m_loadingState)
        {

            //加载进度条
            if ((GameClient.load_file_index_ > 0 && GameClient.load_file_max_ > 0) || TGLocalDataManager.ConfigLoadedCount > 0)
            {
                float curProgress;
                if (GameClient.load_file_index_ < 0)
                {
                    // Config phase fills the first half, rising as ConfigLoadedCount drops: with
                    // MaxLoadCount 100 and 40 remaining, (100-40)/100/2 = 0.3, kept in
                    // currentProgress.
                    curProgress = (float)(TGLocalDataManager.getInstance().MaxLoadCount - TGLocalDataManager.ConfigLoadedCount) / TGLocalDataManager.getInstance().MaxLoadCount;
                    curProgress = curProgress / 2;
                    currentProgress = curProgress;
                }
                else
                {
                    // File phase adds its half onto the saved config progress: index 5 of 10 with
                    // currentProgress 0.5 gives 0.5/2+0.5 = 0.75.
                    curProgress = (float)GameClient.load_file_index_ / (float)GameClient.load_file_max_ / 2 + currentProgress;
                }
                LoadingUIMgr.GetInstance().setLoadingTips("加载配置中,此过程不消耗流量");
                LoadingUIMgr.GetInstance().SetLoadingProgress(curProgress);
            }
            else
            {
                // Cleared first so the finishing steps below run only once.
                m_loadingState = false;
                LoadingUIMgr.GetInstance().setLoadingTips("加载完成");
                LoadingUIMgr.GetInstance().SetLoadingProgress(1.0f);
                EldaRaCore.Log("data is load over, loading progress is 1");

                if (PreserveSetting.GetInstance().PreLogin())
                {
                    PubMethod.ToLoginCall(LoginType.NormalLogin);
                }
                else
                {
                    EldaRaCore.HandleGMCmd("requestUserData");
                }
            }
        }
    }
}
