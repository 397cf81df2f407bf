/*
 * Runs the regression-pack panel. Enter loads a fixed list of prefab bundles in one batch, and the
 * batch callback stores them and then creates and refreshes the panel. HandleMessage writes server
 * backflow updates into GameClient.game_client_.backflow_datas_ and related fields, then refreshes
 * the panel only while it is active. It may also show reward dialogs or broadcast a
 * BackFlowStateChange event. UpdateSys ticks the panel about once a second. systemOpen resets the
 * countdown base that partyOverTime reads, and Exit destroys the panel and releases every bundle
 * in the path list.
 */
using System;
using System.Collections.Generic;
using Protocol;
using UnityEngine;
using Random = UnityEngine.Random;

public class RegressPackServerData
{
    public int id;
    public int progress;
    public GameClient.ECarnivalTaskStatus state;
    public int point;
}

public class RegressPackSysManager : IEventHandler
{
    private static RegressPackSysManager instance;
    private UIRegressPackPanelScript carnivalUI;
    /// <summary>
    /// Keyed by regress id; regressProgress reads the progress field from it.
    /// </summary>
    private Dictionary<int, RegressPackServerData> progressData;
    private int serverPartyOverTime;
    private float timeStamp;
    double timer;

    public Dictionary<string, UnityEngine.Object> prefabGoDict;
    /// <summary>
    /// These paths are requested together by Enter, and Exit releases each one.
    /// </summary>
    private string[] prefabPathArray = {
		"RegressionPack/RegressPackItemPanel",
		"RegressionPack/RegressPackSecondButton",
		"RegressionPack/RegressPackItem",
		"SharePrefab/RewardItemPrefab",
		"RegressionPack/RegressPackPanel",
		"RegressionPack/RegressPackMainButton",
        "RegressionPack/BestPayPostPanel",
        "RegressionPack/DoubleDropPostPanel",
        "RegressionPack/GoldQuestPostPanel",
        "RegressionPack/HalfPricePostPanel",
        "RegressionPack/LvBuDiaoChanPostPanel",
	};

    /// <summary>
    /// Throws if an instance already exists, so create it only through getInstance.
    /// </summary>
    public RegressPackSysManager()
    {
        if (instance != null)
        {
            Exception e = new System.Exception("啊西八！！！！，你想干嘛？！！！！！！！！");
            throw e;
        }
        //注册事件处理器
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer, EventMainType.GuideEvent, EventMainType.ChangeSys);
    }

    public static RegressPackSysManager getInstance()
    {
        if (instance == null)
        {
            instance = new RegressPackSysManager();
        }
        return instance;
    }

    /// <summary>
    /// Sends a GM command and returns true if a panel object exists at the time of the call, not
    /// whether the command worked.
    /// </summary>
    public bool HotUpdate()
    {
        bool b = false;
        EldaRaCore.HandleGMCmd("commerceAct_singleoperate 57 3");
        if (this.carnivalUI != null)
        {
            b = true;
        }
        return b;
    }

    /// <summary>
    /// Loads only when there is no live panel and no stored prefabs; otherwise the call does
    /// nothing and does not refresh.
    /// </summary>
    public void Enter()
    {
        if (carnivalUI == null || carnivalUI.gameObject == null)
        {
            if (prefabGoDict == null)
            {
                EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundlesByPathList(prefabPathArray, bundleCall, null);
            }
        }
    }

    int prefabIndex = 0;
    /// <summary>
    /// Stores each object under the path at prefabIndex. This assumes callbacks arrive in
    /// prefabPathArray order and that prefabGoDict is already non-null.
    /// </summary>
    void bundleCall(UnityEngine.Object obj, params object[] _params)
    {
        if (!prefabGoDict.ContainsKey(prefabPathArray[prefabIndex])) prefabGoDict.Add(prefabPathArray[prefabIndex], (obj as GameObject));
        prefabIndex++;
    }

    /// <summary>
    /// Returns early when there is no panel, so the bundle release and dictionary reset below
    /// happen only after a panel was built.
    /// </summary>
    public void Exit()
    {
        if (carnivalUI == null)
        {
            return;
        }
        carnivalUI.destroy();
        carnivalUI = null;
        EldaRaCore.GetIntance().GetResourceMgr().ClearResources(false);
        LobbySceneMgr.GetInstance().ShowSceneFake(false);

        for (int i = 0; i < prefabPathArray.Length; i++)
        {
            EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath(prefabPathArray[i]);
        }
        if (prefabGoDict != null)
        {
            prefabGoDict.Clear();
            prefabGoDict = null;
        }
    }

    /// <summary>
    /// The loaded dictionary is stored before the panel is created, shown and refreshed.
    /// </summary>
    void bundleCall( Dictionary<string, UnityEngine.Object> Dic, AssetBundlePool.FailureHandler _FailureHandler, params object[] _param )
    {
        prefabGoDict = Dic;
        carnivalUI = new UIRegressPackPanelScript();
        LobbySceneMgr.GetInstance().ShowSceneFake(true);
        refreshUI();
    }

    /// <summary>
    /// Ignores the time argument and adds Time.deltaTime. Resetting to 0 drops the overshoot: 0.98
    /// + 0.05 = 1.03 becomes 0, so ticks run slightly longer than a second.
    /// </summary>
    public void UpdateSys(double time)
    {
        timer += Time.deltaTime;
        if (timer >= 1.0f)
        {
            timer = 0;
            updateUI();
        }
    }

    void updateUI()
    {
        // Ticks only a live panel that is active.
        if (carnivalUI == null || carnivalUI.gameObject == null||!carnivalUI.gameObject.activeSelf)
        {
            return;
        }

        carnivalUI.update();
    }

    public bool HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            byte GUID = 0, state = 0;
            FromServerData _req = evt.Para as FromServerData;
            // Every case ends in refreshUI, which does nothing unless the panel is active.
            switch (_req.m_cmd)
            {
                case "handleBackFlowReqRward":
                    List<GameClient.SBackflowAwardInfo> info = (List<GameClient.SBackflowAwardInfo>)_req.m_paraList[0];
                    GUID = 0;
                    state = 0;
                    // One entry is a single claim; any other count, including zero, takes the
                    // batch path.
                    if (info.Count == 1)
                    {
                        // A result of 1 is success: the entry's state is written back by guid and
                        // that guid's stored rewards are shown.
                        if (info[0].result == 1)
                        {
                            GUID = info[0].guid;
                            state = info[0].state;
                            GameClient.game_client_.backflow_datas_[GUID].state_ = state;
                            refreshUI();
                            RewardBoxDialogUIMgr.GetInstance().ShowDialog(GameClient.game_client_.backflow_datas_[GUID].rewards_, false, null, "Plan1");
                        }
                        else
                        {
                            GameClient.game_client_.errorLog("get reward error!");
                        }
                    }
                    else
                    {
                        //批量领取
                        int num = 0;
                        // Gathers the rewards of every successful entry whose guid is known into
                        // one dialog. Example: two successes with 2 and 3 rewards show one dialog
                        // of 5 items. If none succeed, only an error is logged.
                        List<GameClient.PlayerReward> rewards = new List<GameClient.PlayerReward>();
                        for (int i = 0; i < info.Count; i++)
                        {
                            if (info[i].result == 1 && GameClient.game_client_.backflow_datas_.ContainsKey(info[i].guid))
                            {
                                int rewardLen = GameClient.game_client_.backflow_datas_[info[i].guid].rewards_.Count;
                                for (int s = 0; s < rewardLen; s++)
                                {
                                    rewards.Add(GameClient.game_client_.backflow_datas_[info[i].guid].rewards_[s]);
                                }

                                GUID = info[i].guid;
                                state = info[i].state;
                                GameClient.game_client_.backflow_datas_[GUID].state_ = state;
                                num++;
                            }
                        }

                        if (num == 0)
                        {
                            GameClient.game_client_.errorLog("get reward error!");
                        }
                        else
                        {
                            refreshUI();
                            RewardBoxDialogUIMgr.GetInstance().ShowDialog(rewards, false, null, "Plan1");
                        }
                    }
                    break;

                case "handleBackFlowPrivilegeState":
                    // Writes the server's state byte for one guid.
                    GUID = (byte)_req.m_paraList[0];
                    state = (byte)_req.m_paraList[1];
                    GameClient.game_client_.backflow_datas_[GUID].state_ = state;
                    refreshUI();
                    break;

                case "handleBackFlowEndState":
                    {
                        // A success of 0 marks the backflow system closed and broadcasts the state
                        // change; other values change nothing.
                        int success = (int)_req.m_paraList[0];
                        if (success == 0)
                        {
                            GameClient.game_client_.backflow_info.is_open = 0;
                            GameEvent sendEvent = new GameEvent();
                            sendEvent.EvtType = EventMainType.SystemMessageEvent;
                            sendEvent.Para = "BackFlowStateChange";
                            EldaRaCore.GetIntance().GetEventMgr().SendEvent(sendEvent);
                        }
                        break;
                    }

                case "handleBackFlowCsvUpdate":
                    refreshUI();
                    break;

                case "handleBackflowSynState":
                    {
                        // systemOpen also resets the countdown base, so the sync updates the timer
                        // even when no event is sent.
                        if (systemOpen())
                        {
                            GameEvent sendEvent = new GameEvent();
                            sendEvent.EvtType = EventMainType.SystemMessageEvent;
                            sendEvent.Para = "BackFlowStateChange";
                            EldaRaCore.GetIntance().GetEventMgr().SendEvent(sendEvent);
                        }

                        refreshUI();
                        break;
                    }
                case "handleBackflowCreditChange":
                    {
                        // Replaces the player's backflow credit with the server value.
                        int score = (int)_req.m_paraList[0];
                        GameClient.game_client_.player_.backflow_credit_ = score;
                        refreshUI();
                    }
                    break;
            }
        }
        return false;
    }

    public bool IsHasHandler(GameEvent evt)
    {
        return false;
    }

    void refreshUI()
    {
        if (carnivalUI == null || carnivalUI.gameObject == null || !carnivalUI.gameObject.activeSelf)
        {
            return;
        }
        carnivalUI.refresh();
    }

    public int regressProgress(int regressId)
    {
        // Returns 0 when the data is missing or the id is absent.
        if (progressData != null && progressData.ContainsKey(regressId))
        {
            return progressData[regressId].progress;
        }
        return 0;
    }

    /// <summary>
    /// Key 0 is never checked; every other key present is scanned. State
    /// 1 counts as claimable.
    /// </summary>
    public bool canGetReward()
    {
        foreach (var kv in GameClient.game_client_.backflow_datas_)
        {
            if (kv.Key == 0)
            {
                continue;
            }
            if (kv.Value.state_ == 1)
            {
                return true;
            }
        }
        return false;
    }

    public bool systemOpen()
    {
        DateTime current_time = GameClient.server_time;
        DateTime end_time = GameClient.getDateTime(GameClient.game_client_.backflow_info.end_time);

        TimeSpan start = new TimeSpan(current_time.Ticks);
        TimeSpan end = new TimeSpan(end_time.Ticks);

        // Duration gives the absolute gap between server time and end time. Example: now 10:00 and
        // end 12:30 gives 9000 seconds.
        TimeSpan t = start.Subtract(end).Duration();

        serverPartyOverTime = (int)t.TotalSeconds;
        // Recorded together with the gap so partyOverTime can count down from it.
        timeStamp = Time.unscaledTime;

        if (serverPartyOverTime < 0)
        {
            serverPartyOverTime = 0;
        }

        // The countdown is refreshed on every call, but the return value depends only on is_open.
        return (GameClient.game_client_.backflow_info.is_open > 0);
    }

    public int partyOverTime
    {
        get
        {
            // Example: 9000 set at unscaledTime 100.0 and read at 160.5 gives 9000 - 60 = 8940; it
            // is clamped at 0.
            int t = this.serverPartyOverTime - (int)(Time.unscaledTime - this.timeStamp);
            return t >= 0 ? t : 0;
        }
    }

    public bool JudgeOpenDouble(int dropType)
    {
        GameClient.SBackflowInfo info = GameClient.game_client_.backflow_info;
        // Requires is_open to be exactly 1, logout days of at least level2Days, and dropType in
        // the double-drop list.
        if (info.is_open == 1 && info.logout_days_ >= info.level2Days && info.dropRate.Contains(dropType))
        {
            return true;
        }
        return false;
    }
}
