/*
 * Runs an online-time reward feature, and also holds two formation hero slot views.
 * OnLineTimeSysManager is a lazily created singleton. It sends text commands to the server and
 * receives the replies as FromServer events, merging the total online seconds and per-reward claim
 * states (keyed by award seconds) into itemsState. After each reply it raises refresh events,
 * reorders the panel rows and recomputes the countdown target. A one-second lobby timer feeds
 * countdown text to the callbacks given to GetOnlineTimeActive, while a second timer, started by
 * show and killed by closeClick, updates the panel's total-time label. UIOnLineTimePanelScript
 * loads its two prefabs asynchronously and builds one UIOnLineTimeItemScript row per configured
 * reward.
 */
using System.Collections.Generic;
using Games.GlobalDefine;
using UnityEngine;
using System;
using Games.LogicObj;

public class OnLineTimeSysManager : IEventHandler
{
    /// <summary>
    /// Assigned only in getInstance, after the constructor returns; once it is set, any further
    /// direct construction throws.
    /// </summary>
    static OnLineTimeSysManager instance;
    
    UIOnLineTimePanelScript onLineTimePanel;
    /// <summary>
    /// Total online seconds from the last full status reply; combined with getDataTimeStamp to
    /// extrapolate the current total.
    /// </summary>
    int serverOnLineTime;
    /// <summary>
    /// Time.unscaledTime when that reply arrived, so pausing or scaling game time does not change
    /// the extrapolated count.
    /// </summary>
    double getDataTimeStamp;
    /// <summary>
    /// Award seconds of the current reward target, chosen by RefreshCountDownSecondTimer; the
    /// countdown runs toward this value.
    /// </summary>
    int secondTimer;
    /// <summary>
    /// Claim state per reward, keyed by award seconds; setShow maps 0 to the unfinished sprite, 1
    /// to the claim button and 2 to the finished sprite.
    /// </summary>
    Dictionary<int, int> itemsState;
    /// <summary>
    /// Set from the server flag on each full reply; CheckSysStatus also clears it once every state
    /// is 2.
    /// </summary>
    bool sysStatus;
    /// <summary>
    /// Reward config entries read once in the constructor, in the order GameClient lists their ids.
    /// </summary>
    List<OnLineTimeItemData> m_datas;
    /// <summary>
    /// Id of the row whose claim button was last clicked; the next single-item reply opens its
    /// reward dialog and resets this to -1.
    /// </summary>
    int m_curClickItemId = -1;
    /// <summary>
    /// Panel label timer id; -1 means none is running.
    /// </summary>
    int m_updataId = -1;
    /// <summary>
    /// Lobby countdown timer id; -1 means none is running, which lets a later full reply start it
    /// again.
    /// </summary>
    int m_lobbyUpdataId = -1;
    Action<bool> m_callCountDownActive;
    Action<string> m_callCountDown;
    /// <summary>
    /// Latch so CheckStates runs once per countdown expiry; getTotalTimeStr resets it when the
    /// remaining time is positive again.
    /// </summary>
    bool m_runOne = false;

    public bool m_sysStatus
    {
        get { return sysStatus; }
        set { sysStatus = value; }
    }

    public OnLineTimeSysManager()
    {
        if (instance != null) { throw new Exception("单例啊啊啊啊啊啊啊阿！！！！！！！！！！！！！！"); }
        // Registration comes before the status request below, so that request's reply reaches
        // HandleMessage.
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, new EventMainType[] { EventMainType.FromServer });
        itemsState = new Dictionary<int, int>();
        m_datas = InitDataMap();

        EldaRaCore.HandleGMCmd("onlineGetStatus");
    }

    public static OnLineTimeSysManager getInstance()
    {
        if (instance == null) { instance = new OnLineTimeSysManager(); }

        return instance;
    }

    /// <summary>
    /// Rebuilds the entry list on every call, skipping ids for which GameClient returns no data;
    /// the panel also receives this method as its data source.
    /// </summary>
    private List<OnLineTimeItemData> InitDataMap()
    {
        List<int> m_ids = GameClient.getOnlineRewardDataIds();
        GameClient.SOnlineRewardActivityItem m_tempData;
        OnLineTimeItemData t_data;
        List<OnLineTimeItemData> m_datas = new List<OnLineTimeItemData>();
        for (int i = 0; i < m_ids.Count; i++)
        {
            m_tempData = null;
            t_data = null;
            m_tempData = GameClient.getOnlineRewardData(m_ids[i]);
            if (m_tempData != null)
            {
                t_data = new OnLineTimeItemData(m_tempData);
                m_datas.Add(t_data);
            }
        }
        return m_datas;
    }

    /// <summary>
    /// Handles two server commands. The full status reply replaces the online total and time stamp
    /// and upserts every reward state. The single-item reply only updates a state that is already
    /// present, so an unknown award seconds value is ignored. Both then broadcast refresh events,
    /// reorder the panel rows, recompute the countdown target and apply promotions before checking
    /// whether the system is still on. Returns false in every case.
    /// </summary>
    public bool HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData fromServerData_ = evt.Para as FromServerData;
            if (fromServerData_.m_cmd == "HandleLoadOnlineRewardStatusCmd")
            {
                OnlineRewardData t_onLineData = fromServerData_.m_paraList[0] as OnlineRewardData;
                sysStatus = t_onLineData.online_sys_status_ == 1 ? true : false;
                // Recorded together with serverOnLineTime, so onLineTimeCount can add the seconds
                // elapsed since this reply.
                getDataTimeStamp = Time.unscaledTime;
                serverOnLineTime = t_onLineData.total_online_time_;
                foreach (KeyValuePair<int, OnlineRewardStatusItem> valuePair in t_onLineData.online_items_)
                {
                    if (itemsState != null)
                    {
                        if (itemsState.ContainsKey(valuePair.Value.award_seconds_))
                        {
                            itemsState[valuePair.Value.award_seconds_] = valuePair.Value.rec_status_;
                        }
                        else
                        {
                            itemsState.Add(valuePair.Value.award_seconds_, valuePair.Value.rec_status_);
                        }
                    }
                }
                sendRefreshSysState();
                if (onLineTimePanel != null)
                {
                    onLineTimePanel.RefreshItemState();
                }
                RefreshCountDownSecondTimer();
                refreshState();
                // Started once while the system is on; the id check keeps repeated replies from
                // stacking timers.
                if (sysStatus && m_lobbyUpdataId == -1)
                {
                    m_lobbyUpdataId = TimerHelper.SetRepeatTimer(lobbyUpdata, 1.0f);
                }
                CheckSysStatus();

            }
            else if (fromServerData_.m_cmd == "HandleSingleOnlineRewardStatusCmd")
            {
                OnlineRewardStatusItem item = fromServerData_.m_paraList[0] as OnlineRewardStatusItem;
                if (itemsState != null && itemsState.ContainsKey(item.award_seconds_))
                {
                    itemsState[item.award_seconds_] = item.rec_status_;
                }
                sendRefreshSysState();
                if (onLineTimePanel != null)
                {
                    onLineTimePanel.RefreshItemState();
                    // Opens the dialog before the click id is cleared; when no panel exists, the
                    // id stays set.
                    onLineTimePanel.ShowRewardBoxTipByID(m_curClickItemId);
                    m_curClickItemId = -1;
                }
                RefreshCountDownSecondTimer();
                refreshState();
                CheckSysStatus();
            }
        }
        return false;
    }

    /// <summary>
    /// True when no state equals 1, including when itemsState is empty; states 0 and 2 both count
    /// as complete here.
    /// </summary>
    bool CheckAllRewardState()
    {
        bool isComplete = true;
        foreach (KeyValuePair<int, int> valuePair in itemsState)
        {
            if (valuePair.Value == 1)//凡是有一个状态存在没完成的 则不成立
            {
                isComplete = false;
                break;
            }
        }
        return isComplete;
    }

    /// <summary>
    /// Seconds left until secondTimer. Example: secondTimer 900, serverOnLineTime 600 and 35.7 s
    /// since the reply give 900 − (600 + 35) = 265. The value goes negative once the target is
    /// passed.
    /// </summary>
    double realTotalPassTime
    {
        get { return secondTimer - (serverOnLineTime + (int)(Time.unscaledTime - getDataTimeStamp)); }
    }

    int onLineTimeCount
    {
        // Elapsed time is truncated to whole seconds; e.g. 600 + 35.7 s gives 635.
        get { return serverOnLineTime + (int)(Time.unscaledTime - getDataTimeStamp); }
    }

    public bool IsHasHandler(GameEvent evt)
    {
        return false;
    }

    /// <summary>
    /// Creates the panel when none exists or its root object is gone; the panel finishes loading
    /// its prefabs asynchronously. Each call starts a one-second label timer and requests status,
    /// and CheckStates then sends at most one claim request.
    /// </summary>
    public void show()
    {
        if (onLineTimePanel == null || onLineTimePanel.gameObject == null)
        {
            onLineTimePanel = new UIOnLineTimePanelScript(getItemStateById, closeClick, InitDataMap, OnClickGetItemReward);
        }
        onLineTimePanel.show(realTotalPassTime);
        m_updataId = TimerHelper.SetRepeatTimer(update, 1.0f);
        EldaRaCore.HandleGMCmd("onlineGetStatus");
        if (onLineTimePanel != null)
        {
            onLineTimePanel.GameObjectActive(true);
            LobbySceneMgr.GetInstance().ShowSceneFake(true);
        }
        CheckStates();
    }

    /// <summary>
    /// Requests a status refresh only while a panel exists, and reports whether it did.
    /// </summary>
    public bool HotUpdate()
    {
        bool flag = false;
        if (onLineTimePanel != null)
        {
            EldaRaCore.HandleGMCmd("onlineGetStatus");
            flag = true;
        }
        return flag;
    }

    void update()
    {
        if (onLineTimePanel != null)
        {
            onLineTimePanel.update(onLineTimeCount);
        }
    }

    /// <summary>
    /// Runs each second, but only after GetOnlineTimeActive has supplied callbacks. Text is pushed
    /// only while time remains, and the active flag is true only when time remains and no state is
    /// 1. Example: with 265 s left and all states 0 or 2, the text is "4分25秒" and active is true;
    /// if any state is 1, active is false.
    /// </summary>
    void lobbyUpdata()
    {
        if (m_callCountDown != null)
        {
            bool m_runAll;
            string t_time = getTotalTimeStr(out m_runAll);
            if (!m_runAll)
            {
                m_callCountDown.Invoke(t_time);
            }
            bool isComplete = CheckAllRewardState();
            if (!isComplete)
            {
                m_runAll = true;
            }
            m_callCountDownActive.Invoke(!m_runAll);
        }
    }

    /// <summary>
    /// Each config entry whose seconds is below the remaining time turns a state 0, stored under
    /// that entry's id, into 1.
    /// </summary>
    void refreshState()
    {
        List<OnLineTimeItemData> m_items = m_datas;
        if (m_items != null)
        {
            for (int i = 0; i < m_items.Count; i++)
            {
                if (realTotalPassTime > m_items[i].seconds && itemsState.ContainsKey(m_items[i].id) && itemsState[m_items[i].id] == 0)
                {
                    itemsState[m_items[i].id] = 1;
                }
            }
        }
    }

    /// <summary>
    /// Keys with no stored state read as 0, which setShow displays as not reached.
    /// </summary>
    private int getItemStateById(int id)
    {
        if (itemsState.ContainsKey(id))
        {
            return itemsState[id];
        }
        return 0;
    }

    /// <summary>
    /// Formats the remaining time as minutes and seconds (265 gives "4分25秒") with isRed false. At
    /// zero or below it shows "0分0秒", picks a new target and sets isRed true; it runs CheckStates
    /// only on the first such tick.
    /// </summary>
    string getTotalTimeStr(out bool isRed)
    {
        string str = string.Empty;
        double t_time = realTotalPassTime;
        if (t_time > 0)
        {
            str = (int)t_time / 60 + "分" + (int)t_time % 60 + "秒";
            isRed = false;
            m_runOne = false;
        }
        else
        {
            str = "0分0秒";
            RefreshCountDownSecondTimer();
            if (!m_runOne)
            {
                CheckStates();
                m_runOne = true;
            }
            isRed = true;
        }
        return str;
    }
    /// <summary>
    /// 刷新按钮倒计时计数器
    /// </summary>
    void RefreshCountDownSecondTimer()
    {
        // Takes the key of the first state-0 entry in dictionary enumeration order; if no state is
        // 0, secondTimer keeps its previous value.
        if (itemsState != null)
        {
            foreach (KeyValuePair<int, int> valuePair in itemsState)
            {
                if (valuePair.Value == 0)
                {
                    secondTimer = valuePair.Key;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// When the server flag is off, closeMsg stops the lobby timer and closes the panel. When the
    /// flag is on, sysStatus is cleared only once every state is 2 (an empty dictionary counts
    /// too), and the timers keep running in that case.
    /// </summary>
    void CheckSysStatus()
    {
        if (!sysStatus)
        {
            closeMsg();
        }
        else
        {
            bool flag = false;
            foreach (KeyValuePair<int, int> valuePair in itemsState)
            {
                if (valuePair.Value != 2)
                {
                    flag = true;
                }
            }
            if (!flag)
            {
                sysStatus = false;
            }
        }
    }

    /// <summary>
    /// Sends two events in sequence on one GameEvent object: a system message naming the load
    /// command, then a lobby red-tip refresh with an empty parameter.
    /// </summary>
    void sendRefreshSysState()
    {
        GameEvent t_event = new GameEvent();
        t_event.EvtType = EventMainType.SystemMessageEvent;
        t_event.Para = "HandleLoadOnlineRewardStatusCmd";
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(t_event);

        t_event.EvtType = EventMainType.LobbyRefreshRedTip;
        t_event.Para = string.Empty;
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(t_event);
    }

    /// <summary>
    /// Walks a freshly built config list and looks each state up by award seconds.
    /// </summary>
    void CheckStates()
    {
        foreach (OnLineTimeItemData data in InitDataMap())
        {
            // Sends a claim request, by item id, for the first reward in the table's order that the
            // server lists as not yet taken (any state but 2); at most one request per call.
            if (itemsState.ContainsKey(data.seconds) && itemsState[data.seconds] != 2)
            {
                EldaRaCore.HandleGMCmd(string.Format("onlineGetAwardItem {0}", data.id));
                break;
            }
        }
    }

    /// <summary>
    /// Both callbacks are set together, and lobbyUpdata relies on this when it invokes the active
    /// callback after checking only the countdown one. Picking a target here gives the first tick a
    /// value to count toward.
    /// </summary>
    public void GetOnlineTimeActive(Action<bool> call, Action<string> countDown)
    {
        m_callCountDownActive = call;
        m_callCountDown = countDown;
        RefreshCountDownSecondTimer();
    }

    /// <summary>
    /// The claim and status requests go out back to back; m_curClickItemId lets the single-item
    /// reply open this reward's dialog.
    /// </summary>
    void OnClickGetItemReward(int id)
    {
        m_curClickItemId = id;
        EldaRaCore.HandleGMCmd("onlineGetAwardItem " + m_curClickItemId);
        EldaRaCore.HandleGMCmd("onlineGetStatus");
    }

    /// <summary>
    /// Does nothing when no panel exists. Otherwise it destroys the panel, hides the lobby fake
    /// scene, stops the label timer and clears cached resources; the lobby countdown timer keeps
    /// running.
    /// </summary>
    public void closeClick()
    {
        if (onLineTimePanel != null)
        {
            onLineTimePanel.CloseSys();
            onLineTimePanel = null;
            LobbySceneMgr.GetInstance().ShowSceneFake(false);
            TimerHelper.KillTimer(m_updataId);
            m_updataId = -1;
            EldaRaCore.GetIntance().GetResourceMgr().ClearResources(false);
        }
    }

    /// <summary>
    /// Stops the lobby countdown timer first, then closes the panel.
    /// </summary>
    public void closeMsg()
    {
        if (m_lobbyUpdataId != -1)
        {
            TimerHelper.KillTimer(m_lobbyUpdataId);
            m_lobbyUpdataId = -1;
        }
        closeClick();
    }
}

/// <summary>
/// Copy of one reward config entry: its id, its award seconds and its reward list.
/// </summary>
public class OnLineTimeItemData
{
    public int id;
    public int seconds;
    public List<GameClient.PlayerReward> items;

    public OnLineTimeItemData(GameClient.SOnlineRewardActivityItem data)
    {
        id = data.item_id_;
        seconds = data.award_seconds_;
        items = data.getRewards();
    }
}

/// <summary>
/// One reward row, instantiated from a prefab under the given parent; it shows the threshold in
/// minutes, the reward icons and one of three state widgets.
/// </summary>
public class UIOnLineTimeItemScript
{
    public GameObject gameObject;

    UIButton Button_Get;
    UISprite Sprite_Complete;
    UISprite Sprite_UnComplete;
    UILabel Label_Time;
    GameObject Con_Items;

    public OnLineTimeItemData _data;
    List<ItemNormalData> items;

    private int currentState;
    public UIOnLineTimeItemScript(UnityEngine.Object bundle, GameObject parent, System.Action<int> onClick)
    {
        gameObject = PubMethod.GetInstanceGobyPrefab((GameObject)bundle, parent);
        Button_Get = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Get");
        Label_Time = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Time");
        Sprite_Complete = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Complete");
        Sprite_UnComplete = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_UnComplete");
        Con_Items = TGCommonFunc.GetGameObjectByName(gameObject, "Con_Items");

        // The delegate reads _data at press time, so the id it sends follows whatever data the row
        // was last bound to; data must be bound before the button can be pressed.
        TGCommonFunc.AddBtnMsg(Button_Get.gameObject, delegate (GameObject btn)
        {
            onClick(_data.id);
        }, UIButtonMsg.Trigger.OnClick, AudioType.BtnCommon);

        // Until setShow runs, a row shows as not reached.
        Sprite_UnComplete.gameObject.SetActive(true);
        Button_Get.gameObject.SetActive(false);
        Sprite_Complete.gameObject.SetActive(false);
    }

    /// <summary>
    /// Finds the pressed object's index among the Con_Items children and shows the tip for items at
    /// that index; this relies on showItems building the children and items in the same order.
    /// </summary>
    void showTips(GameObject btn)
    {
        for (int i = 0; i < Con_Items.transform.childCount; i++)
        {
            if (Con_Items.transform.GetChild(i).gameObject == btn)
            {
                CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(),
                    items[i], btn, 0);
                break;
            }
        }
    }

    void hideTips(GameObject btn)
    {
        CommonTipsManager.getInstance().hideTips();
    }

    /// <summary>
    /// Write-only; each assignment rebuilds the label and icons immediately.
    /// </summary>
    public OnLineTimeItemData data
    {
        set
        {
            _data = value;
            refresh();
        }
    }

    private void refresh()
    {
        // Shows whole minutes; e.g. 1800 gives "30" and 90 gives "1".
        Label_Time.text = (_data.seconds / 60).ToString();
        showItems();
    }

    /// <summary>
    /// Destroys the existing icon children, then creates one icon per reward, named by index and
    /// laid out 120 units apart along x (0, 120, 240 and so on). Pressing an icon shows a tip and
    /// releasing hides it.
    /// </summary>
    private void showItems()
    {
        for (int i = 0; i < Con_Items.transform.childCount; i++)
        {
            GameObject.Destroy(Con_Items.transform.GetChild(i).gameObject);
        }
        if (items == null)
            items = new List<ItemNormalData>();
        items.Clear();
        for (int i = 0; i < _data.items.Count; i++)
        {
            GameObject item = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", Con_Items);
            item.name = i.ToString();
            item.transform.localPosition = new Vector3(i * 120, 0, 0);
            ItemNormalUI itemUI = new ItemNormalUI(item);
            ItemNormalData itemData = PubMethod.GetItemNormalData(_data.items[i], false, "Plan1");
            items.Add(itemData);
            itemUI.Show(itemData, string.Empty);
            itemUI.nameShow = false;
            TGCommonFunc.AddBtnMsg(item, showTips, UIButtonMsg.Trigger.OnPress, AudioType.BtnCommon);
            TGCommonFunc.AddBtnMsg(item, hideTips, UIButtonMsg.Trigger.OnRelease, AudioType.BtnCommon);
        }
    }

    /// <summary>
    /// 设置状态
    /// </summary>
    /// <param name="state"></param>
    public void setShow(int state)
    {
        // The values 0, 1 and 2 each enable exactly one widget; any other value hides all three.
        currentState = state;
        Sprite_UnComplete.gameObject.SetActive(currentState == 0);
        Button_Get.gameObject.SetActive(currentState == 1);
        Sprite_Complete.gameObject.SetActive(currentState == 2);
    }

    /// <summary>
    /// Shows no dialog before any data has been bound.
    /// </summary>
    public void showRewardTips()
    {
        if (items == null)
            return;
        RewardBoxDialogUIMgr.GetInstance().ShowDialog(items, false, null);
    }

    /// <summary>
    /// Only drops references; nothing is destroyed here.
    /// </summary>
    public void destory()
    {
        items = null;
        gameObject = null;
        Button_Get = null;
        Sprite_Complete = null;
        Sprite_UnComplete = null;
        Label_Time = null;
        Con_Items = null;
    }
}

/// <summary>
/// Reward panel view. The constructor that takes a data callback loads both prefabs asynchronously
/// and builds a hidden panel once both arrive. The constructor that takes an object instantiates it
/// directly and sets no data source or prefab map, so showItems returns early for such a panel.
/// </summary>
public class UIOnLineTimePanelScript
{
    public GameObject gameObject;

    
    UIButton Button_Close;
    UILabel Label_TotalTime;
    UIGrid Grid;

    System.Func<int, int> m_getState;
    Func<List<OnLineTimeItemData>> m_getData;
    Action<int> m_onClickCall;

    List<UIOnLineTimeItemScript> items;

    /// <summary>
    /// Loaded assets keyed by path, filled by OverLoadBundleLast.
    /// </summary>
    Dictionary<string, UnityEngine.Object> m_pathDic;
    /// <summary>
    /// Count of load callbacks received so far; it also serves as the index into paths.
    /// </summary>
    int m_loadCount;
    List<string> paths = new List<string>()
    {
        "OnLineTimeSys/OnLineTimePanel",
        "OnLineTimeSys/OnLineItem"
    };

    private double totalTime;

    /// <summary>
    /// closeSys travels through the load parameters so that OverLoadBundle can wire it to the close
    /// button.
    /// </summary>
    public UIOnLineTimePanelScript(System.Func<int, int> getState, Action closeSys, Func<List<OnLineTimeItemData>> getData, Action<int> onClick)
    {
        m_getState = getState;
        m_getData = getData;
        m_onClickCall = onClick;
        m_pathDic = new Dictionary<string, UnityEngine.Object>();
        m_loadCount = 0;
        for (int i = 0; i < paths.Count; i++)
        {
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(paths[i], AssetType.AT_Ui, OverLoadBundleLast, new object[] { closeSys });
        }
        
    }

    public UIOnLineTimePanelScript(UnityEngine.Object obj, System.Func<int, int> getState, Action closeSys, Action<int> onClick)
    {
        if (obj == null)
            return;

        m_onClickCall = onClick;
        gameObject = GameObject.Instantiate(obj) as GameObject;
        PubMethod.DefineChildPosition(gameObject, EldaRaCore.GetIntance().GetUICameraGO());

        m_getState = getState;


        Button_Close = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Close");
        Label_TotalTime = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_TotalTime");
        Grid = TGCommonFunc.GetComponentByName<UIGrid>(gameObject, "Grid");

        TGCommonFunc.AddBtnMsg(Button_Close.gameObject, delegate (GameObject btn)
        {
            if (btn == Button_Close.gameObject)
            {
                closeSys();
            }
        }, UIButtonMsg.Trigger.OnClick, AudioType.BtnCommon);
    }

    public List<UIOnLineTimeItemScript> Items
    {
        get
        {
            return items;
        }

        set
        {
            items = value;
        }
    }

    /// <summary>
    /// Stores each loaded asset under paths[m_loadCount], so the callbacks must arrive in request
    /// order. When the count reaches paths.Count, the panel is built.
    /// </summary>
    void OverLoadBundleLast(UnityEngine.Object bundle, params object[] _params)
    {
        if (!m_pathDic.ContainsKey(paths[m_loadCount]))
        {
            m_pathDic.Add(paths[m_loadCount], bundle);
        }
        m_loadCount++;
        if (m_loadCount == paths.Count)
        {
            OverLoadBundle(_params);
        }
    }

    /// <summary>
    /// Instantiates the panel under the UI camera object and hides it until the manager activates
    /// it; the close button calls closeSys.
    /// </summary>
    void OverLoadBundle(params object[] _params)
    {
        if (_params.Length != 1)
            return;
        Action closeSys = (Action)_params[0];
        GameObject parent = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGobyPrefab((GameObject)m_pathDic["OnLineTimeSys/OnLineTimePanel"], parent);
        GameObjectActive(false);
        Button_Close = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Close");
        Label_TotalTime = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_TotalTime");
        Grid = TGCommonFunc.GetComponentByName<UIGrid>(gameObject, "Grid");

        TGCommonFunc.AddBtnMsg(Button_Close.gameObject, delegate (GameObject btn)
        {
            if (btn == Button_Close.gameObject)
            {
                closeSys();
            }
        }, UIButtonMsg.Trigger.OnClick, AudioType.BtnCommon);
    }

    /// <summary>
    /// 时间更新
    /// </summary>
    /// <param name="_totalTime"></param>
    public void update(int _totalTime)
    {
        // The value is stored even while the panel is hidden. The label uses NGUI color tags and
        // whole minutes; e.g. 635 gives 10.
        totalTime = _totalTime;
        if (this.gameObject == null || !gameObject.activeSelf)
            return;
        Label_TotalTime.text = "[CAEFFF]今日在线[-][5AFF7D]" + (int)totalTime / 60 + "[-][CAEFFF]分钟[-]";
    }

    /// <summary>
    /// 展示
    /// </summary>
    /// <param name="_totalTime"></param>
    public void show(double _totalTime)
    {
        totalTime = _totalTime;
        showItems();
    }

    /// <summary>
    /// Creates row views only for indices past the existing ones; rows already built are not
    /// rebound here, since RefreshItemState does that. Only a null list reaches the error log,
    /// because a count is never negative.
    /// </summary>
    public void showItems()
    {
        if (items == null)
            items = new List<UIOnLineTimeItemScript>();

        if (m_getData == null) return;

        List<OnLineTimeItemData> m_datas = m_getData();
        if (m_datas != null && m_datas.Count >= 0)
        {
            for (int i = 0; i < m_datas.Count; i++)
            {
                if (i >= items.Count)
                {

                    UIOnLineTimeItemScript t_item =
                        new UIOnLineTimeItemScript(m_pathDic["OnLineTimeSys/OnLineItem"], Grid.gameObject, m_onClickCall);
                    t_item.data = m_datas[i];
                    items.Add(t_item);
                }
            }
            Grid.Reposition();
        }
        else
        {
            EldaRaCore.LogError("在线奖励系统数据读取失败！！！");
        }
    }

    /// <summary>
    /// Orders rows so that unclaimed rewards come first and claimed ones (state 2) come last, each
    /// group in config order, with states looked up by award seconds. Example: config A(2), B(0),
    /// C(1) gives rows B, C, A with states 0, 1, 2. items must be non-null here.
    /// </summary>
    public void RefreshItemState()
    {
        if (items == null && m_getData == null)
            return;
        List<OnLineTimeItemData> m_datas = m_getData();
        List<OnLineTimeItemData> t_noCompls = new List<OnLineTimeItemData>();
        List<OnLineTimeItemData> t_compls = new List<OnLineTimeItemData>();
        for (int i = 0; i < items.Count; i++)
        {
            if (m_datas != null && i < m_datas.Count)
            {
                if (m_getState(m_datas[i].seconds) == 2)
                {
                    t_compls.Add(m_datas[i]);
                    continue;
                }
                t_noCompls.Add(m_datas[i]);
            }
        }
        for (int i = 0; i < t_noCompls.Count; i++)
        {
            items[i].data = t_noCompls[i];
            items[i].setShow(m_getState(t_noCompls[i].seconds));
        }
        int index = 0;
        if (m_datas != null)
        {
            // Only as many entries as there are views are shown; views beyond the entries keep
            // what they showed.
            for (int i = t_noCompls.Count; i < m_datas.Count && i < items.Count; i++)
            {
                items[i].data = t_compls[index];
                items[i].setShow(m_getState(t_compls[index].seconds));
                index++;
            }
        }
    }

    /// <summary>
    /// Unity's implicit bool is false for null or destroyed objects, so this does nothing before
    /// the panel prefab is built or after it is destroyed.
    /// </summary>
    public void GameObjectActive(bool active)
    {
        if (gameObject)
        {
            gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// Opens the dialog for every row bound to the given id.
    /// </summary>
    public void ShowRewardBoxTipByID(int id)
    {
        if (items == null || items.Count <= 0) return;
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i]._data.id == id)
            {
                items[i].showRewardTips();
            }
        }
    }

    /// <summary>
    /// Destroys the root, drops the row references and clears the asset bundles for both prefab
    /// paths. m_getState is cleared here, so the panel must not be refreshed after this call.
    /// </summary>
    public void CloseSys()
    {
        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
        m_getState = null;
        if (items != null)
        {
            for (int i = 0; i < items.Count; i++)
            {
                items[i].destory();
            }
            items.Clear();
            items = null;
        }
        Button_Close = null;
        Label_TotalTime = null;
        Grid = null;
        
        if (m_pathDic != null)
        {
            m_pathDic.Clear();
            m_pathDic = null;
        }
        m_loadCount = 0;
        for (int i = 0; i < paths.Count; i++)
        {
            EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath(paths[i]);
        }
    }
}

/// <summary>
/// Binds one hero's data to a slot: card head, level info, health slider, index label and an
/// optional attribute icon.
/// </summary>
public class FormationHeroInfoUI
{
    public GameObject m_root;
    private GameObject m_infoGo;
    private UISlider m_healthPercent;
    private UILabel m_index;
    private NormalCardHeadUI m_cardHead;
    private UISprite m_attriIcon;

	/// <summary>
	/// Widgets are looked up by child name once, so the slot object must contain these children.
	/// </summary>
	public FormationHeroInfoUI(GameObject go)
	{
        m_root = go;
        m_infoGo = TGCommonFunc.GetGameObjectByName(m_root, "Info");
        m_cardHead = new NormalCardHeadUI(m_root);
        m_healthPercent = TGCommonFunc.GetComponentByName<UISlider>(m_root, "HealthPercent");
        m_index = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Index");
        m_attriIcon = TGCommonFunc.GetComponentByName<UISprite>(m_root, "Sprite_attri");
	}

    public virtual void Destory()
    {
        if (m_cardHead != null)
        {
            m_cardHead.Destory();
            m_cardHead = null;
        }
        m_infoGo = null;
        m_healthPercent = null;
        m_index = null;
        m_attriIcon = null;
        if (m_root != null)
        {
            GameObject.Destroy(m_root);
            m_root = null;
        }
    }

    /// <summary>
    /// Activates the root even when data is null, leaving the old values shown in that case. The
    /// health slider hides at 0, the index label hides when the index is empty, and the attribute
    /// icon is optional in the prefab.
    /// </summary>
    public virtual void SetData(FormationHeroInfoData data)
    {
        Enable(true);
        if (data == null) return;
        m_infoGo.SetActive(data.cardLevel > 0);
        m_cardHead.SetData(data.m_cardData, true);
        m_healthPercent.gameObject.SetActive(data.healthPercent > 0);
        m_healthPercent.value = data.healthPercent;
        m_index.gameObject.SetActive(!string.IsNullOrEmpty(data.index));
        m_index.text = data.index;
        // Unity's bool check lets this work with prefabs that have no Sprite_attri.
        if (m_attriIcon)
        {
            if (!string.IsNullOrEmpty(data.attriStr))  
            {
                m_attriIcon.gameObject.SetActive(true);
                m_attriIcon.spriteName = data.attriStr;
            }
            else
            {
                m_attriIcon.gameObject.SetActive(false);
            }
        }
    }

    public void Enable(bool enable)
    {
        m_root.SetActive(enable);
    }
}

/// <summary>
/// List variant of the slot that adds state markers, a click handler and a long-press handler.
/// </summary>
public class FormationHeroInListUI : FormationHeroInfoUI
{
    enum EStateType : byte { OnBattle, Dead, Up, Selected, BarbarianPlot }
    private GameObject m_stateGo;
    private GameObject[] m_stateTypeGos;
    private FormationHeroInListData m_data;

    public FormationHeroInListUI(GameObject go, System.Action<int> ClickHero)
        : base(go)
    {
        m_stateGo = TGCommonFunc.GetGameObjectByName(m_root, "State");
        // Child i of State is the marker for EStateType value i, so the prefab's children must
        // follow the enum order, with at least five of them.
        int l = m_stateGo.transform.childCount;
        m_stateTypeGos = new GameObject[l];
        for (int i = 0; i < l; i++)
        {
            m_stateTypeGos[i] = m_stateGo.transform.GetChild(i).gameObject;
        }
        TGCommonFunc.AddBtnMsg(m_root, delegate(GameObject senderObj)
        {
            if (m_data != null && m_data.hero != null)
            {
                ClickHero(m_data.hero.cardId);
            }
        }, UIButtonMsg.Trigger.OnClick, AudioType.BtnCommon);
        // Shows card tips only when the event object is the slot root itself.
        TGCommonFunc.AddLongPressListener(m_root, delegate(GameObject g)
        {
            if (g == m_root)
            {
                if (m_data != null && m_data.hero != null)
                {
                    CardTipsDialogMgr.GetInstance().ShowTips(m_data.hero.cardId);
                }
            }
        });
    }

    /// <summary>
    /// data must be a non-null FormationHeroInListData with a hero. All markers are hidden first
    /// and then each is set on its own, so several can show at once.
    /// </summary>
    public override void SetData(FormationHeroInfoData data)
    {
        base.SetData(data);
        m_data = (FormationHeroInListData)data;
        ClearState();
        m_stateTypeGos[(int)EStateType.OnBattle].SetActive(m_data.hero.onBattle);//待机
        m_stateTypeGos[(int)EStateType.Dead].SetActive(m_data.hero.isDead);//阵亡
        m_stateTypeGos[(int)EStateType.Up].SetActive(!m_data.enough && !m_data.hero.onBattle && m_data.selectModel == EFormationOprType.Slot && m_data.leaderCanOut && !m_data.selectLock && !m_data.hero.isDead);
        m_stateTypeGos[(int)EStateType.Selected].SetActive(m_data.hero.isSelected);
        m_stateTypeGos[(int)EStateType.BarbarianPlot].SetActive(m_data.hero.isPlot);
    }

    private void ClearState()
    {
        for (int i = 0; i < m_stateTypeGos.Length; i++)
        {
            m_stateTypeGos[i].SetActive(false);
        }
    }

    /// <summary>
    /// Drops the list references, then the base class destroys the card head and the root.
    /// </summary>
    public override void Destory()
    {
        m_stateGo = null;
        if (m_stateTypeGos != null)
        {
            m_stateTypeGos = null;
        }
        m_data = null;
        base.Destory();
    }
}
