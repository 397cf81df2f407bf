/*
 * Runs the family prayer screen. Entering checks that the family activity is open, loads the
 * prayer scene, then loads the panel prefab and the log-line template before building the UI. A
 * prayer is a chain of server round trips: a start click sends the start command, and the start
 * reply plays the praying clip and arms a timer for its length. That timer sends the award
 * command, and the award reply plays the success clip, then adds the log line and shows the
 * rewards. Flags such as m_played, m_isClickFeteBtn and m_requestLog carry state between these
 * callbacks, and ExitSys releases the timers, animator, UI and bundles.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Network;
using ProtoTable;

public class FamilyFeteSysPara : ChangeSysPara
{
    public FamilyFeteSysPara(bool isReturn, ESubSys subSys, float progress = 0)
    : base(isReturn, subSys)
    { }
}

public class FamilyFeteSys : SubSysBase
{
    private FamilyFeteSysUI m_ui = null;
    /// <summary>
    /// Scene object found by name once the prayer level loads; its Animator plays the three prayer
    /// clips.
    /// </summary>
    private GameObject m_zuoci = null;
    private TGAnimatorController m_player = null;
    private List<string> m_logs = null;
    private FamilyFeteSysData m_data = null;
    private List<GameClient.PlayerReward> m_awardList;

    /// <summary>
    /// Lengths in seconds of the praying and success clips, read when the level loads; they time
    /// the award request and the delay before rewards are shown.
    /// </summary>
    private float m_fetingLength;
    private float m_fetsuccessLength;
    /// <summary>
    /// The one-shot timer that requests the award after the praying clip ends.
    /// </summary>
    private int m_timerID;
    /// <summary>
    /// Set on entering; an award reply that arrives while it is false kills m_timerID.
    /// </summary>
    private bool m_startCall = false;
    /// <summary>
    /// Repeat timer started once the UI is built, firing every second.
    /// </summary>
    private int m_lastTimerID;
    /// <summary>
    /// This player's own prayer result, held back from the log until the success animation
    /// finishes.
    /// </summary>
    private string m_playerName;
    private int m_prayCount;
    public List<GameClient.PlayerReward> m_rewardList;

    // 时间计算
    private float m_time;
    /// <summary>
    /// Marks that the countdown was shown, so the normal button state is restored exactly once
    /// after it ends.
    /// </summary>
    private bool m_needSet = false;

    /// <summary>
    /// False only between a start click and the arrival of this player's log line; during that
    /// window the line is stashed instead of inserted.
    /// </summary>
    private bool m_requestLog = false;
    /// <summary>
    /// True from the start reply until the award reply; while true, OnBack refuses to leave.
    /// </summary>
    private bool m_played = false;
    /// <summary>
    /// Cleared on a valid start click and set again only when the reward dialog calls back, so a
    /// second prayer can't start mid-sequence.
    /// </summary>
    private bool m_isClickFeteBtn = true;

    /// <summary>
    /// Index 0 is the panel prefab and index 1 the log-line template; bundleCall depends on this
    /// order.
    /// </summary>
    private List<string> paths = new List<string>
    {
        FamilyFeteSysPredefine.m_familyFetePath,
        FamilyFeteSysPredefine.m_labelFeteLogPath
    };
    /// <summary>
    /// Count of load callbacks received so far; it also picks the path that the next arriving
    /// bundle is stored under.
    /// </summary>
    private int m_loadCount;
    private Dictionary<string, UnityEngine.Object> m_pathObj;

    public FamilyFeteSys()
        : base(ESubSys.FamilyFeteSys)
    {
        m_logs = new List<string>();
    }

    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        base.EnterSys(time, changeSysPara);
        // Activity slot 0 must report 1; any other value makes the system leave at once and reload
        // the lobby.
        if (GameClient.game_client_.GetFamilyActiveOpen(0) != 1)
        {
            ExitSys();
            ExitToLobby(LevelIdx.LOBBY);
            return;
        }

        m_time = Time.time;
        m_needSet = false;
        FamilyFeteSysPara para = null;
        if (changeSysPara is FamilyFeteSysPara)
            para = changeSysPara as FamilyFeteSysPara;

        // Only a FamilyFeteSysPara starts loading; any other parameter leaves the system entered
        // with no scene or UI.
        if (para == null)
            return;

        m_startCall = true;

        if (GameClient.game_client_.family_player_ != null)
        {
            // Applies the cached prayer data now, so m_data is ready before the UI exists;
            // RefreshData skips a null record.
            handleFamilyEnterPrayRsp(0, GameClient.game_client_.family_pray_);     
        }

        var loading = LoadingUIMgr.GetInstance();

        loading.ShowLoading(true, true);
        LoadFeteLevel();
        // Requests the existing prayer log; replies arrive through handleFamilyPrayLog, and
        // because m_requestLog is true each one goes straight into the log.
        EldaRaCore.HandleGMCmd("familyPrayLogs");
        m_requestLog = true;
        m_played = false;
        m_isClickFeteBtn = true;
    }

    public override void UpdateSys(double time)
    {
        base.UpdateSys(time);
        if (m_ui != null)
        {
            if (m_time >= Time.time)
            {
                // The int cast truncates to whole seconds: an end of 10.7 with a current time of
                // 8.2 shows "2秒".
                int t = (int)(m_time - Time.time);
                string timeStr = t.ToString() + "秒";

                m_ui.SetCantClickBtnState(timeStr);
                m_needSet = true;
            }
            else
            {
                // Once the cooldown has passed, restores the normal button look from the current
                // data, one time only.
                if (m_needSet)
                {
                    RefreshData(GameClient.game_client_.family_pray_);
                    m_needSet = false;
                }
            }
        }
    }

    public override void ExitSys()
    {
        base.ExitSys();
        m_zuoci = null;
        m_logs.Clear();
        // Both timers are killed so that neither the award request nor the repeat callback runs
        // after leaving.
        TimerHelper.KillTimer(m_timerID);
        TimerHelper.KillTimer(m_lastTimerID);
        if (m_player != null)
        {
            m_player.ReleaseAnimatorController();
            m_player = null;
        }

        if (m_ui != null)
        {
            m_ui.Destroy();
            m_ui = null;
        }

        var loading = LoadingUIMgr.GetInstance();
        loading.ShowLoading(false, true);

        // Releases the bundles loaded in OnLevelLoaded by the same paths; m_loadCount is reset so
        // a later entry counts from zero.
        for (int i = 0; i < paths.Count; ++i)
        {
            EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath(paths[i]);
        }

        if (m_pathObj != null)
        {
            m_pathObj.Clear();
            m_pathObj = null;
        }

        m_loadCount = 0;
    }

    protected override void RegisterHandler()
    {
        base.RegisterHandler();
        // Maps server message names to handlers; each lambda unpacks m_paraList by position, so
        // the order and types there must match the casts.
        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>
        {
            {
                // 请求祭祀回复
                "handleFamilyEnterPrayRsp",
                new ServerMsgHandlerDelegate((FromServerData serverData) =>
                {
                    handleFamilyEnterPrayRsp((int)serverData.m_paraList[0],(GameClient.FamilyPray_Active)serverData.m_paraList[1]);
                })
            },

              // 祭祀日志
                   {
                "handleFamilyPrayLog",
                new ServerMsgHandlerDelegate((FromServerData serverData) =>
                {
                    handleFamilyPrayLog((Int64)serverData.m_paraList[0],(string)serverData.m_paraList[1],(int)serverData.m_paraList[2],(List<GameClient.PlayerReward>)serverData.m_paraList[3]);
                })
            },
                // 祭祀回复
            {
                "handleFamilyPrayAwardRsp",
                new ServerMsgHandlerDelegate((FromServerData serverData) =>
                {
                    handleFamilyPrayAwardRsp((int)serverData.m_paraList[0],(List<GameClient.PlayerReward>)serverData.m_paraList[1]);
                })
            },
            {
                // 开始祭祀回复
                "handleFamilyStartPrayRsp",
                new ServerMsgHandlerDelegate((FromServerData serverData) =>
                {
                    handleFamilyStartPrayRsp((int)serverData.m_paraList[0]);
                })
            }
        };
    }

    private void RefreshData(GameClient.FamilyPray_Active pray)
    {
        // Builds m_data on the first call and updates it in place afterwards, then pushes it to
        // the UI if the UI exists.
        if (pray == null)
            return;
        if (m_data == null)
            m_data = new FamilyFeteSysData(pray);
        else
            m_data.SetData(pray);

        if (m_ui != null)
            m_ui.SetData(m_data);
    }

    // 加载祭祀场景
    private void LoadFeteLevel()
    {
        // Loads the prayer scene asynchronously; the string overload of OnLevelLoaded continues
        // the setup.
        EldaRaCore.GetIntance().GetLevelMgr().LoadTargetLevelAsync(
            FamilyFeteSysPredefine.m_sceneName,
            OnLevelLoaded);
    }

    private void OnLevelLoaded(string sceneName)
    {
        var loading = LoadingUIMgr.GetInstance();
        loading.ShowLoading(false, true);

        // The animator is built only the first time the scene object is found. If the object, its
        // Animator or any of the three clips is missing, the method returns before loading the UI
        // bundles, so no panel appears.
        if (m_zuoci == null)
        {
            m_zuoci = GameObject.Find(FamilyFeteSysPredefine.m_zuociStr);
            Animator zuoci = null;

            if (m_zuoci == null)
                return;

            zuoci = m_zuoci.GetComponent<Animator>();

            if (zuoci == null)
                return;

            var resourceMgr = EldaRaCore.GetIntance().GetResourceMgr();
            var clip = resourceMgr.GetResourceByPath<AnimationClip>("ZuoCi_ZhanBu01");
            var clip1 = resourceMgr.GetResourceByPath<AnimationClip>("ZuoCi_ZhanBu02");
            var clip2 = resourceMgr.GetResourceByPath<AnimationClip>("ZuoCi_Panel_Idle");

            if (clip == null || clip1 == null || clip2 == null)
                return;

            // These clip lengths become the praying timer and the success delay.
            m_fetingLength = clip.length;
            m_fetsuccessLength = clip1.length;

            var animlist = new List<AnimationClip>
            {
                clip,
                clip1,
                clip2
            };

            m_player = new TGAnimatorController(zuoci, animlist, "TemplateController");
            m_player.play(FamilyFeteSysPredefine.m_zuociPanthIdleName);
        }

        m_pathObj = new Dictionary<string, UnityEngine.Object>();
        m_loadCount = 0;

        // Starts one async load per path; every callback goes to OverLoadBundle.
        for (int i = 0; i < paths.Count; ++i)
        {
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(paths[i],
                AssetType.AT_Ui,
                OverLoadBundle);
        }
    }

    void OverLoadBundle(UnityEngine.Object bundle, params object[] _params)
    {
        // Each arriving bundle is stored under paths[m_loadCount], so bundles are matched to paths
        // by arrival order, which assumes the callbacks come in request order; after the last one,
        // bundleCall builds the UI.
        if (!m_pathObj.ContainsKey(paths[m_loadCount]))
        {
            m_pathObj.Add(paths[m_loadCount], bundle);
        }

        m_loadCount++;
        if (m_loadCount == paths.Count)
        {
            bundleCall(m_pathObj, _params);
        }
    }

    void bundleCall(Dictionary<string, UnityEngine.Object> Dic, params object[] _param)
    {
        for (int i = 0; i < paths.Count; ++i)
        {
            // Returns without building anything if either path has no bundle.
            if (!Dic.ContainsKey(paths[i]))
            {
                return;
            }
        }

        if (m_ui == null)
        {
            // Instantiates the panel under the UI camera and hands it the log template and the
            // start and back callbacks; logs gathered before the UI existed are shown at once.
            var cameraGo = EldaRaCore.GetIntance().GetUICameraGO();
            var ui = PubMethod.GetInstanceGobyPrefab(Dic[paths[0]]as GameObject, cameraGo);
            m_ui = new FamilyFeteSysUI(
                ui,
                Dic[paths[1]],
                OnStartFete,
                OnBack
            );

            if (m_ui != null)
            {
                m_ui.SetLogs(m_logs);
            }
        }

        if (GameClient.game_client_.family_pray_ != null)
        {
            RefreshData(GameClient.game_client_.family_pray_);  
        }

        ShowEmptyTips(true);

        // Every second, works out the session end as its begin time plus the table's duration for
        // the family level, and the span from server time to that end.
        m_lastTimerID = TimerHelper.SetRepeatTimer(() =>
        {
            if (GameClient.game_client_.family_data_ == null)
                return;
            var feteData = GameClient.game_client_.getFamilyPrayCell(GameClient.game_client_.family_data_.lev_);

            if (feteData == null)
                return;

            if (GameClient.game_client_.family_pray_ == null)
                return;
            
        DateTime time = GameClient.getDateTime(GameClient.game_client_.family_pray_.pray_begin_);
        time = time.AddSeconds(feteData.during_);

        TimeSpan t = time - GameClient.server_time;
        }, 1.0f);

        // Hides the shared top UI while the prayer screen is up.
        CommonEventData.SendShowTopUIEvent(false);
    }

    // 插入log
    void InsertLog(string prayerName, int prayCount, List<GameClient.PlayerReward> list)
    {
        // The log cap comes from a global variable. The oldest entry is removed only when the list
        // already holds more than the cap, and only one per call; with a cap of 20, a list of 21
        // drops to 20 and then grows back to 21.
        var logNumCount = GameClient.game_client_.getGlobalVar(FamilyFeteSysPredefine.m_luaLogCountStr);

        if (m_logs.Count > logNumCount)
        {
            m_logs.RemoveAt(0);
        }

        string info = FamilyFeteSysPredefine.GetLogInfo(prayerName, prayCount, list);

        bool isSameInfo = false;

        // Text identical to an existing entry is not added again, which also skips the data and UI
        // refresh.
        for (int i = 0; i < m_logs.Count; ++i)
        {
            if (m_logs[i].Equals(info))
            {
                isSameInfo = true;
            }
        }

        if (!isSameInfo)
        {
            m_logs.Add(info);
            RefreshData(GameClient.game_client_.family_pray_);
            if (m_ui != null)
            {
                m_ui.SetLogs(m_logs);
            }
        }
    }

    // 祭祀台内容文本
    void ShowEmptyTips(bool show)
    {
        // The shown text comes from the local config's Talk entry; m_ui must already exist,
        // because it is used without a check.
        string content = string.Empty;

        if (show)
        {
            var dataMap = TGLocalDataManager.GetLocalDataMap<FamilyFeteConfigMap>();
            content = dataMap.GetStrContent(FeteSysCntType.Talk);
        }

        m_ui.SetEmptyTips(show, content);
    }
    #region 回复
    // 请求祭祀界面回复
    private void handleFamilyEnterPrayRsp(int ret, GameClient.FamilyPray_Active pray)
    {
        RefreshData(pray);
    }

    // 祭祀日志
    void handleFamilyPrayLog(Int64 prayer_id, string prayer_name, int pray_count, List<GameClient.PlayerReward> award_list)
    {
        // While m_requestLog is false (after a start click), this player's own entry is held for
        // Coroutine to insert after the success animation, and the flag is set so later entries
        // are logged at once. Any other entry is inserted now.
        if (!m_requestLog &&  prayer_id == GameClient.game_client_.family_player_.player_id_)
        {
            m_playerName = prayer_name;
            m_prayCount = pray_count;
            m_rewardList = award_list;
            m_requestLog = true;
        }
        else
        {
            InsertLog(prayer_name, pray_count, award_list);
        }
    }
    //祭祀回复
    void handleFamilyPrayAwardRsp(int ret, List<GameClient.PlayerReward> award_list)
    {
        // Without the animator the reply is dropped, so no rewards are shown and m_played keeps
        // its value.
        if (m_player  == null)
            return;

        m_awardList = award_list;
        m_player.play(FamilyFeteSysPredefine.m_fetSuccessAnimName);

        // Waits for the success clip's length, then logs the result and shows the rewards.
        EldaRaCore.GetIntance().StartCoroutine(Coroutine());

        // m_startCall is true only for the first award reply after entering; any later reply kills
        // the pending award timer.
        if (!m_startCall)
        {
            TimerHelper.KillTimer(m_timerID);
        }

        m_startCall = false;
        // Clearing m_played lets OnBack leave again.
        m_played = false;

        PubMethod.PlaySound("Sound_FamilyFete_Box");
    }

    // 开启祭祀回复
    void handleFamilyStartPrayRsp(int ret)
    {
        if (ret != (int)ErrorCode.ERR_SUCCESS)
            return;

        if (m_player  != null)
            m_player.play(FamilyFeteSysPredefine.m_fetingAnimName);

        // Replaces any earlier award timer, so only one award request is pending; it fires after
        // the praying clip's length.
        TimerHelper.KillTimer(m_timerID);
        m_timerID = TimerHelper.SetTimer(TimeEnd, m_fetingLength);
        m_played = true;

        PubMethod.PlaySound("Sound_FamilyFete_Start");
    }

    void TimeEnd()
    {
        // Sends the award command; its reply reaches handleFamilyPrayAwardRsp.
        EldaRaCore.HandleGMCmd("familyPrayAward");
    }

    System.Collections.IEnumerator Coroutine()
    {
        yield return new WaitForSeconds(m_fetsuccessLength);
        // The log line uses the name and count stashed by handleFamilyPrayLog; closing the reward
        // dialog re-enables the start button.
        InsertLog(m_playerName, m_prayCount, m_awardList);
        var dialog = RewardBoxDialogUIMgr.GetInstance();
        dialog.ShowDialog(m_awardList, true, () => { m_isClickFeteBtn = true; }, "Plan1");
        if (m_player != null)
            m_player.play(FamilyFeteSysPredefine.m_zuociPanthIdleName);
        ShowEmptyTips(true);
    }
    #endregion

    // 退出祭祀界面
    void ExitToLobby(LevelIdx idx = LevelIdx.LOBBY)
    {
        // Clears the lobby scene content, then loads the lobby level; the int overload of
        // OnLevelLoaded switches the active system to Lobby.
        LobbySceneMgr.GetInstance().HideSceneInfoAll();
        LobbySceneMgr.GetInstance().DestroyAll();
        LobbySceneMgr.LoadLobbyLevel(OnLevelLoaded,false,idx);
    }

    private void OnLevelLoaded(int leveIdx)
    {
        LoadingUIMgr.GetInstance().SetLoadingProgress(1f);
        GameEvent evt = new GameEvent()
        {
            EvtType = EventMainType.ChangeSys,
            Para = new ChangeSysPara(false, ESubSys.Lobby)
        };
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
    }

    // 开始祭祀点击
    void OnStartFete(object para)
    {
        ShowEmptyTips(false);
        FamilyFeteErrorType type = (FamilyFeteErrorType)para;
        // Clicks during the cooldown, or before the previous reward dialog has closed, are
        // ignored; the empty tip is hidden either way.
        bool isCanFete = m_time <= Time.time;

        if (isCanFete && m_isClickFeteBtn)
        {
            if (type == FamilyFeteErrorType.None)
            {
                m_time = Time.time;
                // m_startPrayCmd ends with a space, so this sends "familyStartPray 1".
                EldaRaCore.HandleGMCmd(FamilyFeteSysPredefine.m_startPrayCmd + 1);
                m_requestLog = false;
                m_isClickFeteBtn = false;
                PubMethod.PlaySound(AudioType.AT_FamilySystems + 1);
            }
            else if(type == FamilyFeteErrorType.NoFeteCount)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog(FamilyFeteSysPredefine.m_noFeteCountInfo);
            }
            else if (type == FamilyFeteErrorType.NoContr)
            {
                // Not enough coin opens a get-path dialog whose toggle button leads to GoToDonate.
                PublicDialogSys.GetInstance().ShowGetPathDialog(GameClient.ERewardType.ERT_FAMILY_RESOURCE, (textType, o) =>
                {
                    if (textType == DialogEventType.ToggleBtn)
                    {
                        GoToDonate();
                    }
                }, true);
           }
        }
    }

    // 退出祭祀
    void OnBack(object para)
    {
        // Leaving is refused while a prayer is in progress; otherwise the server is told and the
        // lobby reloads at its current index.
        if (!m_played)
        {
            LoadingUIMgr.GetInstance().ShowLoading(true, true);
            EldaRaCore.HandleGMCmd("familyLeavePray");
            ExitToLobby(LobbySceneMgr.m_curIdx);
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("正在祭祀中.....");
        }
    }

    // 前往捐赠
    void GoToDonate()
    {
        LoadingUIMgr.GetInstance().ShowLoading(true, true);
        string sysFuncOpenText = PubMethod.CheckSysOpenWithWarningString(GameClient.ELimitSystemType.ELST_FAMILY_BOON, true, true);
        // A non-empty warning means the feature is unavailable: the loading screen is hidden and
        // the warning is flashed instead of leaving.
        if (!string.IsNullOrEmpty(sysFuncOpenText))
        {
            LoadingUIMgr.GetInstance().ShowLoading(false, true);
            PublicDialogSys.GetInstance().ShowFlashDialog(sysFuncOpenText);
            return;
        }
        LobbySceneMgr.GetInstance().HideSceneInfoAll();
        LobbySceneMgr.GetInstance().DestroyAll();
        LobbySceneMgr.LoadLobbyLevel(OnLevelLoaded1, false, LobbySceneMgr.m_curIdx);
    }

    private void OnLevelLoaded1(int leveIdx)
    {
        LoadingUIMgr.GetInstance().SetLoadingProgress(1f);
        GameEvent evt = new GameEvent()
        {
            EvtType = EventMainType.ChangeSys,
            Para = new ChangeSysPara(false, ESubSys.Lobby)
        };
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);

        // After returning to the lobby, opens the family warehouse system.
        FamilyWareHouseSys.GetInstance().Enter();
    }
}
