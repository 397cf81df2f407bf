/*
 * Keeps the client-side state of the carnival event and drives its panel. A single instance is
 * created lazily. It registers for server, guide and system-change events and requests task data
 * when it is constructed. Server replies reach HandleMessage, which stores per-task status in
 * progressData or the global status fields, repaints the panel and raises lobby red-tip events.
 * Enter loads the panel prefabs as one batch whose completion callback builds the panel, and Exit
 * destroys the panel and releases those assets. The UI scripts read the stored state through
 * carnivalState, canGetReward and the countdown properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CarnivalSysManager : IEventHandler
{
    //instance方法用
    private static CarnivalSysManager instance = null;
    //ui界面对象
    private UICarnivalPanelScript carnivalUI = null;
    //嘉年华项目状态数据
    private Dictionary<int, CarnivalServerData> progressData = null;
    /// <summary>
    /// Overall event stage, set from the global status message; systemOpen and canGetReward test
    /// it.
    /// </summary>
    public GameClient.ECarnivalSystemStatus currentState = GameClient.ECarnivalSystemStatus.SystemCarnivalNone;
    /// <summary>
    /// Points total, overwritten by both the per-task and the global status messages, whichever
    /// arrived last.
    /// </summary>
    private int currentPoints = 0;
    public bool hadGetReward = false;
    public int getRewardNum = 0;
    public int days = 0;
    /// <summary>
    /// Seconds left until the event ends, as sent by the server and counted from timeStamp;
    /// partyOverTime subtracts the time elapsed since then.
    /// </summary>
    private int serverPartyOverTime = 0;
    /// <summary>
    /// serverPartyOverTime less one day (86400 seconds), the base of the getRewardTime countdown.
    /// </summary>
    private int serverGetRewardTime = 0;
    /// <summary>
    /// Time.unscaledTime when the global status arrived, so the countdowns are unaffected by
    /// Time.timeScale.
    /// </summary>
    private float timeStamp = 0f;
    /// <summary>
    /// Sums frame time for the once-per-second tick in UpdateSys.
    /// </summary>
    private double timer = 0d;
    /// <summary>
    /// Set by the first global status; until then, per-task updates do not raise the lobby red-tip
    /// refresh.
    /// </summary>
    private bool hadGetTotalInfo = false;
    public int globalRewardFlag = 0;//当前查看的全局奖励来源

    /// <summary>
    /// Rewards of the task whose claim button was last pressed; the next status message shows them
    /// in the reward dialog and empties the list.
    /// </summary>
    public List<ItemNormalData> CurrentItems = null;

    public Dictionary<string, UnityEngine.Object> prefabGoDict = null;//预加载的资源prefab
    private string[] prefabPathArray = new string[]{
        "CarnivalSys/CarnivalItemPanel",
        "CarnivalSys/CarnivalSecondButton",
        "CarnivalSys/CarnivalItem",
        "SharePrefab/RewardItemPrefab",
        "CarnivalSys/CarnivalPanel",
        "CarnivalSys/CarnivalMainButton",
        "CarnivalSys/CarnivalRewardPanel",
        "CarnivalSys/ProgressTriangle"
    };
    /// <summary>
    /// Position in prefabPathArray for the per-object loader callback, which pairs each loaded
    /// object with the path at this index.
    /// </summary>
    private int prefabIndex = 0;//从资源池里拖资源发现拖到的NULL，做个保存

    /// <summary>
    /// Static so that DestroyRes can record that task data was dropped; getInstance then asks the
    /// server again.
    /// </summary>
    private static bool progressNeedReload = false;

    /// <summary>
    /// Throws if an instance already exists, so construction must go through getInstance. It
    /// registers for events and then sends the task data request.
    /// </summary>
    public CarnivalSysManager() {
        if (CarnivalSysManager.instance != null)
        {
            throw new Exception("啊西八！！！！，你想干嘛？！！！！！！！！");
        }
        //register events
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this
                ,new EventMainType[] { EventMainType.FromServer, EventMainType.GuideEvent, EventMainType.ChangeSys });
        //init the system
        EldaRaCore.HandleGMCmd("carnivalGetItems");
    }

    /// <summary>
    /// On the first call this creates the instance, and the constructor already sends the data
    /// request, so the reload flag is cleared first. On a later call after DestroyRes, the request
    /// is sent once more before returning.
    /// </summary>
    public static CarnivalSysManager getInstance()
    {
        if (CarnivalSysManager.instance == null)
        {
            progressNeedReload = false;
            CarnivalSysManager.instance = new CarnivalSysManager();
        }
        else if (progressNeedReload)
        {
            progressNeedReload = false;
            EldaRaCore.HandleGMCmd("carnivalGetItems");
        }
        return CarnivalSysManager.instance;
    }

    /// <summary>
    /// Rebuilds the panel's main buttons if a panel exists and returns whether anything was
    /// rebuilt.
    /// </summary>
    public bool HotUpdate()
    {
        bool refreshed = false;
        if (carnivalUI != null)
        {
            carnivalUI.initMainButtons();
            refreshed = true;
        }
        return refreshed;
    }

    /// <summary>
    /// Starts the batch load of every path in prefabPathArray only when no panel is alive and no
    /// prefabs are held. The panel itself is built in the dictionary overload of bundleCall once
    /// loading completes.
    /// </summary>
    public void Enter()
    {
        if (CurrentItems == null)
        {
            CurrentItems = new List<ItemNormalData>();
        }
        if (carnivalUI == null || carnivalUI.gameObject == null)
        {
            if (prefabGoDict == null)
            {
                EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundlesByPathList(prefabPathArray, bundleCall, null);
            }
        }
    }

    /// <summary>
    /// Per-object load callback that stores each object under the path at prefabIndex and advances
    /// the index, so it depends on objects arriving in array order. A path already present keeps
    /// its first object, but the index still advances.
    /// </summary>
    private void bundleCall(UnityEngine.Object obj, params object[] _params)
    {
        if (!prefabGoDict.ContainsKey(prefabPathArray[prefabIndex]))
        {
            prefabGoDict.Add(prefabPathArray[prefabIndex], obj as GameObject);
        }
        prefabIndex++;
    }

    /// <summary>
    /// Reverses Enter: it destroys the panel, clears loaded resources, hides the lobby backdrop,
    /// releases each prefab bundle and drops prefabGoDict so the next Enter loads again. It does
    /// nothing if no panel exists.
    /// </summary>
    public void Exit()
    {
        if (carnivalUI == null)
        {
            return;
        }
        carnivalUI.destroy();
        carnivalUI = null;
        //release打开前资源，不然会出现打开巨慢后报加载错误的问题And隐藏大厅
        EldaRaCore.GetIntance().GetResourceMgr().ClearResources();
        LobbySceneMgr.GetInstance().ShowSceneFake(false);
        //release主界面资源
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
    /// Batch completion keeps the path-to-prefab dictionary that the panel scripts index by path.
    /// It then builds the panel, shows the lobby backdrop and paints the stored state.
    /// </summary>
    private void bundleCall(Dictionary<string, UnityEngine.Object> Dic, AssetBundlePool.FailureHandler _FailureHandler, params object[] _param)
    {
        prefabGoDict = Dic;

        carnivalUI = new UICarnivalPanelScript();
        //显示大厅
        LobbySceneMgr.GetInstance().ShowSceneFake(true);
        refreshUI();
    }

    /// <summary>
    /// Drops task data without touching the panel; the static flag makes the next getInstance call
    /// request the data again.
    /// </summary>
    public void DestroyRes()
    {
        if (progressData != null)
        {
            progressData.Clear();
            progressData = null;
            CarnivalSysManager.progressNeedReload = true;
        }
    }

    /// <summary>
    /// Ignores its argument and sums Time.deltaTime. On reaching one second the timer resets to
    /// zero and drops the excess: 0.98 + 0.03 = 1.01 triggers a tick and restarts from 0, so ticks
    /// are at least one second apart.
    /// </summary>
    public void UpdateSys(double time)
    {
        timer += Time.deltaTime;
        if (timer >= 1d)
        {
            timer = 0;
            updateUI();
        }
    }

    /// <summary>
    /// Skips the tick while the panel is absent, destroyed or hidden.
    /// </summary>
    private void updateUI()
    {
        if (carnivalUI == null || carnivalUI.gameObject == null || carnivalUI.gameObject.activeSelf == false)
        {
            return;
        }
        carnivalUI.update();
    }

    /// <summary>
    /// Handles three server commands by name and returns false for every event. Both status
    /// commands first show and clear any pending rewards in CurrentItems, so a claim's rewards
    /// appear when the status reply arrives.
    /// </summary>
    public bool HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData notice = evt.Para as FromServerData;
            if (notice.m_cmd == "HandleCarnivalItemStatusCmd")
            {
                // Each message carries one task's status in its first parameter.
                CarnivalServerData item = (CarnivalServerData)notice.m_paraList[0];
                //通知获得奖励的奖励框
                if (CurrentItems != null && CurrentItems.Count > 0)
                {
                    RewardBoxDialogUIMgr.GetInstance().ShowDialog(CurrentItems);
                    CurrentItems.Clear();
                }
                refreshOneCarnivalState(item);
                //刷新大厅红点
                if (hadGetTotalInfo)
                {
                    GameEvent refreshEvent = new GameEvent();
                    refreshEvent.EvtType = EventMainType.LobbyRefreshRedTip;
                    EldaRaCore.GetIntance().GetEventMgr().SendEvent(refreshEvent);
                }
            }
            else if (notice.m_cmd == "HandleCarnivalGlobaleStatusCmd")
            {
                //通知获得奖励的奖励框
                if (CurrentItems != null && CurrentItems.Count > 0)
                {
                    CarnivalSysManager.getInstance().globalRewardFlag = 0;
                    RewardBoxDialogUIMgr.GetInstance().ShowDialog(CurrentItems);
                    CurrentItems.Clear();
                }
                // Stores the global fields, then marks the total info as received and tells
                // listeners with a "CarnivalStateChange" system message.
                refreshAllCarnivalState(notice.m_paraList);
                hadGetTotalInfo = true;
                GameEvent telMsg = new GameEvent();
                telMsg.EvtType = EventMainType.SystemMessageEvent;
                telMsg.Para = "CarnivalStateChange";
                EldaRaCore.GetIntance().GetEventMgr().SendEvent(telMsg);
                //刷新大厅红点
                GameEvent refreshEvent = new GameEvent();
                refreshEvent.EvtType = EventMainType.LobbyRefreshRedTip;
                EldaRaCore.GetIntance().GetEventMgr().SendEvent(refreshEvent);
            }
            else if (notice.m_cmd == "handleCarnivalGlobalDetailInfo")
            {
                // Records which source of global reward is being viewed; the first parameter is an
                // int.
                globalRewardFlag = (int)notice.m_paraList[0];
            }
        }
        return false;
    }

    public bool IsHasHandler(GameEvent evt)
    {
        return false;
    }

    /// <summary>
    /// Inserts or replaces a task's entry by id, except that an entry already in TaskHadGetBonus is
    /// kept, so a claimed task never returns to an earlier state. The task's point value becomes
    /// the current total.
    /// </summary>
    private void refreshOneCarnivalState(CarnivalServerData _data)
    {
        if (progressData == null)
        {
            progressData = new Dictionary<int, CarnivalServerData>();
        }
        if (progressData.ContainsKey(_data.id))
        {
            if (progressData[_data.id].state == GameClient.ECarnivalTaskStatus.TaskHadGetBonus)
            {
                return;
            }
        }
        progressData[_data.id] = _data;
        currentPoints = _data.point;
        refreshUI();
    }

    /// <summary>
    /// Reads six ints from fixed positions: stage, points, claimed flag, day count, seconds to end
    /// and claimed reward count. A seconds-to-end of 90000 gives a claim countdown of 90000 - 86400
    /// = 3600. A negative end value is clamped to 0 only after the claim countdown has been derived
    /// from it.
    /// </summary>
    private void refreshAllCarnivalState(List<object> list)
    {
        currentState = (GameClient.ECarnivalSystemStatus)((int)list[0]);
        currentPoints = (int)list[1];
        hadGetReward = (int)list[2] == 1;//是否领取过积分和达标奖励：0未 1已
        days = (int)list[3];//活动开始了几天
        serverPartyOverTime = (int)list[4];
        getRewardNum = (int)list[5];//已领取达成奖励数量
        serverGetRewardTime = serverPartyOverTime - 60 * 60 * 24;
        if (serverPartyOverTime < 0)
        {
            serverPartyOverTime = 0;
        }
        timeStamp = Time.unscaledTime;

        refreshUI();
    }

    /// <summary>
    /// Repaints only a live, active panel; when the panel is built, bundleCall paints it from the
    /// stored state.
    /// </summary>
    private void refreshUI()
    {
        if (carnivalUI == null || carnivalUI.gameObject == null || carnivalUI.gameObject.activeSelf == false)
        {
            return;
        }
        carnivalUI.refresh();
    }

    /// <summary>
    /// Returns a task's progress, or 0 if the task is unknown or no task data is held.
    /// </summary>
    public int carnivalProgress(int carnivalId)
    {
        if (progressData != null)
        {
            if (progressData.ContainsKey(carnivalId))
            {
                return progressData[carnivalId].progress;
            }
        }
        return 0;
    }

    /// <summary>
    /// An unknown task, or missing data, reads as TaskNotReady, which the UI shows as locked.
    /// </summary>
    public GameClient.ECarnivalTaskStatus carnivalState(int carnivalId)
    {
        if (progressData != null)
        {
            if (progressData.ContainsKey(carnivalId))
            {
                return progressData[carnivalId].state;
            }
        }
        return GameClient.ECarnivalTaskStatus.TaskNotReady;
    }

    public int getCurrentPoint()
    {
        return currentPoints;
    }

    /// <summary>
    /// True when the stage-wide points reward is claimable or any task is completed but unclaimed;
    /// false at once without task data.
    /// </summary>
    public bool canGetReward()
    {
        if (progressData == null)
        {
            return false;
        }
        CarnivalConfigDataMap rewardmap = new CarnivalConfigDataMap();
        GameClient.SCarnivalConfigData carnivalconfigdata = GameClient.getCarnivalConfigData();
        if (carnivalconfigdata == null)
        {
            return false;
        }
        // Rebuilds the config as a header line plus one CSV row for CarnivalConfigDataMap: max
        // points, title and description, then each reward's check point, type, count and id. With
        // check points [100, 200] the row is "max,title,desc,100,t,c,id,200,t,c,id,". Rewards are
        // written only when the check point and reward lists have equal length.
        String csv = "TableTitle\n";
        string data = carnivalconfigdata.maxPoint_.ToString() + ",";
        data += carnivalconfigdata.c_title_.ToString() + ",";
        data += carnivalconfigdata.c_desc_.ToString() + ",";
        for (int i = 0; i < carnivalconfigdata.getRewards().Count; i++)
        {
            List<int> points = carnivalconfigdata.getCheckPoints();
            List<GameClient.PlayerReward> getrewards = carnivalconfigdata.getRewards();
            if (points.Count == getrewards.Count)
            {
                data += points[i] + ",";
                data += getrewards[i].reward_type_ + ",";
                data += getrewards[i].reward_count_ + ",";
                data += getrewards[i].reward_id_ + ",";
            }
        }
        csv += data;

        string[] Csvlines = csv.Split('\n');
        rewardmap.SetMapCsv(Csvlines);
        
        bool returnDay = false;
        if (rewardmap != null)
        {
            CarnivalConfigData rewardConfigData = rewardmap.getData();
            // Only the first check point is compared: 120 points against a first check point of
            // 100 passes.
            returnDay = currentPoints >= rewardConfigData.checkPoint[0];
        }
        // The points reward needs the bonus stage, the first check point reached and the claimed
        // flag still unset.
        if (currentState == GameClient.ECarnivalSystemStatus.SystemCarnivalBonus && returnDay && hadGetReward == false)
        {
            return true;
        }

        // Failing that, any task in TaskHadComplish, meaning done but not yet claimed, is enough.
        foreach (var carnival in progressData)
        {
            if (carnival.Value.state == GameClient.ECarnivalTaskStatus.TaskHadComplish)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Open only at a stage other than None and End, and only when the platform's system-limit
    /// check allows the carnival.
    /// </summary>
    public bool systemOpen()
    {
        return currentState != GameClient.ECarnivalSystemStatus.SystemCarnivalNone
            && currentState != GameClient.ECarnivalSystemStatus.SystemCarnivalEnd
            && PubMethod.CheckSysOpen(GameClient.ELimitSystemType.LimitCarnival, true);
    }

    /// <summary>
    /// Seconds to the event end: the server value minus whole seconds elapsed since it arrived,
    /// floored at 0. With 3600 sent and 100.7 seconds gone, (int)100.7 is 100 and the result is
    /// 3500.
    /// </summary>
    public int partyOverTime
    {
        get
        {
            int _rt = serverPartyOverTime - (int)(Time.unscaledTime - timeStamp);
            return (_rt >= 0 ? _rt : 0);
        }
    }

    /// <summary>
    /// The same countdown based on serverGetRewardTime, ending one day before the event end and
    /// also floored at 0.
    /// </summary>
    public int getRewardTime
    {
        get
        {
            int _rt = serverGetRewardTime - (int)(Time.unscaledTime - timeStamp);
            return (_rt >= 0 ? _rt : 0);
        }
    }
}
