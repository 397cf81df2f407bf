/*
 * Keeps the client-side state of many timed reward activities and connects server messages to a
 * single activity panel. The constructor builds command tables and registers for server events.
 * HandleMessage sends each FromServerData, by its command name, to a handler. Status handlers
 * replace an activity's whole item table; reward and unit handlers change one item, often show a
 * reward dialog, and re-render the panel. Three lazily created dictionaries, keyed by activity
 * type as int, hold item progress, the open flag and the end time, and opened() combines the last
 * two. Enter or EnterCallBack set curActivity, which the getters, ClickGetReward and several
 * reward handlers use as the implicit activity key; Update counts the remaining time down while a
 * panel exists, and Exit clears both.
 */
using UnityEngine;
using System.Collections.Generic;
using Protocol;
using System;

public class ActivityMixSysManager : IEventHandler {
    /// <summary>
    /// Assigned only by getInstance, after the constructor returns, so the constructor's own check
    /// makes any direct construction after the first getInstance throw.
    /// </summary>
    private static ActivityMixSysManager instance = null;
    /// <summary>
    /// At most one panel at a time. It is created by show or EnterCallBack and destroyed by Exit or
    /// destroySelf. Every handler re-renders it only when it is non-null, so messages that arrive
    /// while no panel is open only update the stored data.
    /// </summary>
    private UIActivityMixPanelScript activityPanel;

    /// <summary>
    /// Activity type to end time, in the same seconds scale as GameClient.getDateSec, because
    /// opened() and Enter compare or subtract the two directly. It stays null until the first
    /// status message that carries an end time.
    /// </summary>
    private Dictionary<int, long> endTime;
    /// <summary>
    /// Activity type to item id to item record. Status messages swap in a freshly built inner
    /// dictionary, so items the server no longer lists disappear. Reward and unit messages change
    /// or replace a single existing entry.
    /// </summary>
    private Dictionary<int, Dictionary<int, ActivityMixServerData>> progressData;
    /// <summary>
    /// Activity type to open flag; a flag is true only when the server's state value was exactly 1.
    /// </summary>
    private Dictionary<int, bool> activityState;

    /// <summary>
    /// Activity the panel currently shows; 0 means none. Reward handlers that do not carry a type
    /// in their message (HandleGetActivityRewardCmd, handlePlayerLargeChargeAward) write to this
    /// key, so they only take effect while the matching activity is entered.
    /// </summary>
    private GameClient.ActivityType curActivity;
    /// <summary>
    /// Server command name to handler. Lookup is exact and case-sensitive, so the key must match
    /// the incoming m_cmd even where it differs in case from the method name, as with
    /// "handleSynFortuneGiftStat".
    /// </summary>
    private Dictionary<string, ServerMsgHandlerDelegate> m_msgHandlerDic;

    /// <summary>
    /// Activity type to the command prefix that ClickGetReward completes with an item id.
    /// </summary>
    private Dictionary<int, string> m_getRewardCmd;
    /// <summary>
    /// Activity type to the command that asks the server for that activity's full status;
    /// SendGetStatusCmd sends all of them.
    /// </summary>
    private Dictionary<int, string> m_getStatusCmd;
    /// <summary>
    /// Translates the server reward status into the panel's three-state enum. It is used only by
    /// handlePlayerChargeTotalItems.
    /// </summary>
    private Dictionary<int, ActivityMixRewardState> m_stateDic;
    public ActivityMixSysManager() {
        // Some prefixes already end with the activity type; ClickGetReward then appends the id,
        // giving commands of the form "getConsumeRewards <type> <id>". Activities missing from
        // this table, such as AncientBattlefield or HoildayCarnival, get no reward request at all.
        m_getRewardCmd = new Dictionary<int, string>() { 
            { ((int)GameClient.ActivityType.Seven), "getConsumeRewards " + (int)GameClient.ActivityType.Seven}, 
            { ((int)GameClient.ActivityType.DayPK), "getConsumeRewards " + (int)GameClient.ActivityType.DayPK}, 
            { ((int)GameClient.ActivityType.Fifteen), "getConsumeRewards " + (int)GameClient.ActivityType.Fifteen},
            { ((int)GameClient.ActivityType.WingPower), "getActivityReward " + (int)GameClient.ActivityType.WingPower},
            { ((int)GameClient.ActivityType.Cronus), "requestSharedStatus"},
            { ((int)GameClient.ActivityType.BattleTrials), "getActivityReward " + (int)GameClient.ActivityType.BattleTrials},
            { ((int)GameClient.ActivityType.PPT), "getConsumeRewards " + (int)GameClient.ActivityType.PPT}, 
            { ((int)GameClient.ActivityType.BigAmount), "getChargeTotalReward"}, 
            { ((int)GameClient.ActivityType.CrazyExchange), "timeLimitedLoginReward"}, 
            { ((int)GameClient.ActivityType.GatherCard), "gatherItemReward"},
            { ((int)GameClient.ActivityType.MondayWelfare), "requestWelfareMondayItem " + (int)GameClient.ActivityType.MondayWelfare},      
            { ((int)GameClient.ActivityType.LitterMonday), "requestWelfareMondayItem " + (int)GameClient.ActivityType.LitterMonday},      
            { ((int)GameClient.ActivityType.fortunegift), "fortunegift_reward"},      
            { ((int)GameClient.ActivityType.consumegift), "consumegift_reward"},      
        };
        // Every entry here is sent in one batch by SendGetStatusCmd, and the matching replies
        // rebuild progressData, activityState and endTime for each activity.
        m_getStatusCmd = new Dictionary<int, string>(){
            { ((int)GameClient.ActivityType.Seven), "getConsumeActivityStatus " + (int)GameClient.ActivityType.Seven}, 
            { ((int)GameClient.ActivityType.DayPK), "getConsumeActivityStatus " + (int)GameClient.ActivityType.DayPK}, 
            { ((int)GameClient.ActivityType.Fifteen), "getConsumeActivityStatus " + (int)GameClient.ActivityType.Fifteen},
            { ((int)GameClient.ActivityType.WingPower), "getCompetitiveActivityInfo " + (int)GameClient.ActivityType.WingPower},
            { ((int)GameClient.ActivityType.Cronus), "requestSharedAllInfo"},       
            { ((int)GameClient.ActivityType.AncientBattlefield), "getSeniorChestData"},
            { ((int)GameClient.ActivityType.BattleTrials), "getCompetitiveActivityInfo " + (int)GameClient.ActivityType.BattleTrials},
            { ((int)GameClient.ActivityType.PPT), "getConsumeActivityStatus " + (int)GameClient.ActivityType.PPT}, 
            { ((int)GameClient.ActivityType.BigAmount), "getChargeTotalItems"}, 
            { ((int)GameClient.ActivityType.MondayWelfare), "getWelfareMondayStatus " + (int)GameClient.ActivityType.MondayWelfare},      
            { ((int)GameClient.ActivityType.LitterMonday), "getWelfareMondayStatus " + (int)GameClient.ActivityType.LitterMonday},       
            { ((int)GameClient.ActivityType.CrazyExchange), "timeLimitedLoginRequest"},       
            { ((int)GameClient.ActivityType.GatherCard), "gatherItemRequest"},     
            { ((int)GameClient.ActivityType.fortunegift), "fortunegift_reqstat"},       
            { ((int)GameClient.ActivityType.consumegift), "consumegift_reqstat"},
            { ((int)GameClient.ActivityType.HoildayCarnival), "hoildayCarnivalActCurIndex"},     
            { ((int)GameClient.ActivityType.discountgift), ""},     
        };
        // eNot and eCannot both collapse to NotComplete, so the panel cannot tell "not started"
        // from "cannot claim".
        m_stateDic = new Dictionary<int, ActivityMixRewardState>() { 
            { ((int)GameClient.SConsumeRewardData.EStatus.eNot), ActivityMixRewardState.NotComplete}, 
            { ((int)GameClient.SConsumeRewardData.EStatus.eCannot), ActivityMixRewardState.NotComplete}, 
            { ((int)GameClient.SConsumeRewardData.EStatus.eCan), ActivityMixRewardState.Complete},
            { ((int)GameClient.SConsumeRewardData.EStatus.eDid), ActivityMixRewardState.Received}
        };

        // Runs after the tables are built, so a rejected second construction still throws rather
        // than returning a half-built object.
        if (null != instance)
        {
            throw new Exception();
        }

        // Zero is the "no activity entered" value that Exit also restores.
        curActivity = (GameClient.ActivityType)0;
        // Handlers listed here run only through HandleMessage. Adding a server command needs both
        // a method and an entry here, otherwise the message is silently ignored.
        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>() {
            { "HandleConsumeTotalStatusCmd", HandleConsumeTotalStatusCmd},
            { "HandleConsumeItemStatusCmd", HandleConsumeItemStatusCmd},
            { "HandleGetActivityRewardCmd", HandleGetActivityRewardCmd},
            { "handlePlayerChargeTotalItems", handlePlayerChargeTotalItems},
            { "handlePlayerLargeChargeAward", handlePlayerLargeChargeAward},
            { "HandleMondayWelfareStatusCmd", HandleMondayWelfareStatusCmd},
            { "HandleMondayWelfareSingleStatusCmd", 
                HandleMondayWelfareSingleStatusCmd},
            { "handleTimeLimitedLoginStatusCmd", handleTimeLimitedLoginStatusCmd},
            { "handleTimeLimitedLoginRewardCmd", handleTimeLimitedLoginRewardCmd},
            { "handleGatherCardStatusCmd", 
                handleGatherCardStatusCmd},
            { "handleGatherCardRewardCmd", 
                handleGatherCardRewardCmd},
            { "HandleSportsGiftStatusCmd", HandleSportsGiftStatusCmd},
            { "HandleSportsGiftRewardCmd", HandleSportsGiftRewardCmd},
            { "HandleBattleTrialsStatusCmd", HandleBattleTrialsStatusCmd},
            { "HandleBattleTrialsRewardCmd", HandleBattleTrialsRewardCmd},
            { "handleSynFortuneGiftStat", HandleSynFortuneGiftStat},
            { "handleFortuneGiftReward", HandleFortuneGiftReward},
            { "handleSynFortuneGiftUnit", HandleSynFortuneGiftUnit},
            { "handleSynConsumeGiftStat", HandleSynConsumeGiftStat},
            { "handleConsumeGiftReward", HandleConsumeGiftReward},          
            { "handleSynConsumeGiftUnit", HandleSynConsumeGiftUnit},      
            { "handleShopDiscountTimeInfo", HandleShopDiscountTimeInfo},      
        };
        // Subscribes to three event types, but HandleMessage acts only on FromServer. The others
        // reach it and fall through to the final return false.
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer, EventMainType.GuideEvent, EventMainType.ChangeSys);
    }
    /// <summary>
    /// Changes the open flag only for activities that already have one. Before any status message,
    /// or for an unknown type, it does nothing, and it never adds a key that opened() could then
    /// see.
    /// </summary>
    public void ModifyActivityState(int _type, bool _isOpen) {
        if (null == activityState) {
            return;
        }
        if (activityState.ContainsKey(_type)) {
            activityState[_type] = _isOpen; 
        }
    }
    /// <summary>
    /// Lazy singleton with no locking, so the first call must come from a single thread, normally
    /// Unity's main thread.
    /// </summary>
    public static ActivityMixSysManager getInstance() {
        if (instance == null) {
            instance = new ActivityMixSysManager();
        }
        return instance;
    }

    /// <summary>
    /// Requests status for every known activity in dictionary enumeration order, then sends one
    /// extra commerce status request. Replies arrive later through HandleMessage, so the stored
    /// data is stale until each answer is handled.
    /// </summary>
    public void SendGetStatusCmd() {
        foreach (var cmd in m_getStatusCmd) {
            EldaRaCore.HandleGMCmd(cmd.Value);
        }
        EldaRaCore.HandleGMCmd("commerceAct_reqstat");
    }

    /// <summary>
    /// Reports false on every path, including after a handler ran, so the event manager never
    /// treats the event as consumed here. Events whose Para is not FromServerData, or whose command
    /// has no entry, are ignored.
    /// </summary>
    public bool HandleMessage(GameEvent evt){
        if (evt.EvtType == EventMainType.FromServer) {
            FromServerData serverData = evt.Para as FromServerData;
            if (null == serverData) {
                return false;
            }
            if (!this.m_msgHandlerDic.ContainsKey(serverData.m_cmd)) {
                return false;
            }
            this.m_msgHandlerDic[serverData.m_cmd].Invoke(serverData);
        }
        return false;
    }
    /// <summary>
    /// Payload layout: [0] activity type, [1] open state, [2] end time, [3] list of
    /// SConsumeRewardData, [4] cumulative amount shared by all items. The casts require exactly
    /// these boxed types, an int for the type and a long for the end time, or they throw
    /// InvalidCastException.
    /// </summary>
    void HandleConsumeTotalStatusCmd(FromServerData serverData) {
        GameClient.ActivityType type = (GameClient.ActivityType)(int)serverData.m_paraList[0];
        List<GameClient.SConsumeRewardData> itemList = (List<GameClient.SConsumeRewardData>)serverData.m_paraList[3];
        int leiji = (int)serverData.m_paraList[4];

        if (null == progressData) {
            progressData = new Dictionary<int, Dictionary<int, ActivityMixServerData>>();
        }
        Dictionary<int, ActivityMixServerData> data = new Dictionary<int, ActivityMixServerData>();
        for (int i = 0; i < itemList.Count; i++) {
            if (null != itemList[i]) {
                ActivityMixServerData temp = new ActivityMixServerData();
                temp.id = itemList[i].item_id_;
                // eDid maps to Received explicitly. Every other status is cast by its number into
                // ActivityMixRewardState, which relies on those numeric values lining up between
                // the two enums.
                if (itemList[i].status_ == (int)GameClient.SConsumeRewardData.EStatus.eDid) {
                    temp.state = ActivityMixRewardState.Received;
                } else {
                    temp.state = (ActivityMixRewardState)itemList[i].status_;
                }
                // Each item gets the same activity-wide total, for example 500 spent, and the
                // panel compares it against each item's own target.
                temp.progress = leiji;
                data[temp.id] = temp;
            }
        }
        // Replaces the whole table for this type, so items missing from this message are dropped.
        // Null list entries are skipped above.
        progressData[(int)type] = data;

        long _endTime = (long)serverData.m_paraList[2];

        if (null == endTime) {
            endTime = new Dictionary<int, long>();
        }
        endTime[(int)type] = _endTime;

        int state = (int)serverData.m_paraList[1];
        if (null == activityState) {
            activityState = new Dictionary<int, bool>();
        }

        // Unlike the other status handlers, this one does not re-render the panel, so an open
        // panel shows the new data only on its next show.
        activityState[(int)type] = (1 == state);
    }


    /// <summary>
    /// Payload layout: [0] open state, [1] end time, [2] list of SActivityReward. It writes only
    /// under BattleTrials, whatever activity the message concerns.
    /// </summary>
    public void HandleBattleTrialsStatusCmd(FromServerData serverData)
    {
        int state = (int)serverData.m_paraList[0];
        List<GameClient.SActivityReward> itemList = (List<GameClient.SActivityReward>)serverData.m_paraList[2];
        long _endTime = (long)serverData.m_paraList[1];

        if (null == progressData) {
            progressData = new Dictionary<int, Dictionary<int, ActivityMixServerData>>();
        }
        Dictionary<int, ActivityMixServerData> data = new Dictionary<int, ActivityMixServerData>();
        for (int i = 0; i < itemList.Count; i++) {
            // ActivitySportsServerData is stored in the ActivityMixServerData table, so readers
            // that need currNum or MaxNum must cast the record back.
            ActivitySportsServerData temp = new ActivitySportsServerData();
            temp.id = itemList[i].item_id_;
            // The server state is cast by number with no translation table, unlike
            // handlePlayerChargeTotalItems.
            temp.state = (ActivityMixRewardState)itemList[i].state_;
            temp.currNum = itemList[i].cur_;
            temp.MaxNum = itemList[i].total_;
            data[temp.id] = temp;
        }
        progressData[(int)GameClient.ActivityType.BattleTrials] = data;


        if (null == activityState) {
            activityState = new Dictionary<int, bool>();
        }

        activityState[(int)GameClient.ActivityType.BattleTrials] = (1 == state);

        if (null == endTime) {
            endTime = new Dictionary<int, long>();
        }
        endTime[(int)GameClient.ActivityType.BattleTrials] = _endTime;

        // Re-renders only when the player is currently looking at this activity, so data for other
        // activities is refreshed silently.
        if (curActivity == GameClient.ActivityType.BattleTrials && null != activityPanel) {
            activityPanel.show((int)curActivity);
        }
    }


    /// <summary>
    /// Same layout and flow as HandleBattleTrialsStatusCmd, but it stores its results under
    /// WingPower.
    /// </summary>
    public void HandleSportsGiftStatusCmd(FromServerData serverData)
    {
        int state = (int)serverData.m_paraList[0];
        List<GameClient.SActivityReward> itemList = (List<GameClient.SActivityReward>)serverData.m_paraList[2];
        long _endTime = (long)serverData.m_paraList[1];

        if (null == progressData) {
            progressData = new Dictionary<int, Dictionary<int, ActivityMixServerData>>();
        }
        Dictionary<int, ActivityMixServerData> data = new Dictionary<int, ActivityMixServerData>();
        for (int i = 0; i < itemList.Count; i++) {
            ActivitySportsServerData temp = new ActivitySportsServerData();
            temp.id = itemList[i].item_id_;
            temp.state = (ActivityMixRewardState)itemList[i].state_;
            temp.currNum = itemList[i].cur_;
            temp.MaxNum = itemList[i].total_;
            data[temp.id] = temp;
        }
        progressData[(int)GameClient.ActivityType.WingPower] = data;


        if (null == activityState) {
            activityState = new Dictionary<int, bool>();
        }

        activityState[(int)GameClient.ActivityType.WingPower] = (1 == state);

        if (null == endTime) {
            endTime = new Dictionary<int, long>();
        }
        endTime[(int)GameClient.ActivityType.WingPower] = _endTime;

        if (curActivity == GameClient.ActivityType.WingPower && null != activityPanel) {
            activityPanel.show((int)curActivity);
        }
    }


    /// <summary>
    /// Updates one item's state after a claim and pushes the new cumulative amount into every item
    /// of that activity. Messages for an activity with no prior full status are dropped, because
    /// there is no table yet to update.
    /// </summary>
    void HandleConsumeItemStatusCmd(FromServerData serverData) {
        if (null == serverData || null == serverData.m_paraList) {
            return;
        }

        // Payload layout: [0] activity type, [1] one SConsumeRewardData, [2] cumulative amount.
        GameClient.ActivityType type = (GameClient.ActivityType)(int)serverData.m_paraList[0];
        GameClient.SConsumeRewardData itemStatus = (GameClient.SConsumeRewardData)serverData.m_paraList[1];
        int leiji = (int)serverData.m_paraList[2];
        if (null != progressData && progressData.ContainsKey((int)type)) {
            if (null != itemStatus && progressData[(int)type].ContainsKey(itemStatus.item_id_)) {
                // The literal 3 is treated as claimed; other values are cast by number, as in
                // HandleConsumeTotalStatusCmd.
                if (itemStatus.status_ == 3) {
                    progressData[(int)type][itemStatus.item_id_].state = ActivityMixRewardState.Received;
                } else {
                    progressData[(int)type][itemStatus.item_id_].state = (ActivityMixRewardState)itemStatus.status_;
                }
            }

            // Runs even when the item itself was not found, so the total still updates.
            // ActivityMixServerData is changed through the reference held in the table, which
            // assumes it is a class: a struct copy would leave the table untouched.
            foreach (var item in progressData[(int)type]) {
                ActivityMixServerData data = item.Value;
                data.progress = leiji;
            }

            if (type == curActivity && null != activityPanel) {
                activityPanel.show((int)curActivity);
            }
        }
    }

    /// <summary>
    /// A claim reply for consume-type activities. Only status 2 shows a reward dialog and marks the
    /// item Received; any other status changes nothing. The item is looked up under curActivity,
    /// not a type from the message.
    /// </summary>
    void HandleGetActivityRewardCmd(FromServerData serverData) {
        GameClient.SConsumeRewardData data = (GameClient.SConsumeRewardData)serverData.m_paraList[0];
        if (null != data) {
            if (data.status_ == 2) {
                GameClient.SActivityItem item = EldaRaCore.GetIntance().getActivityItemByID(data.item_id_);
                if (null != item) {
                    List<GameClient.PlayerReward> itemList = item.getChestReward();
                    // The reward box is skipped when the item has no chest rewards, so claiming an
                    // empty item marks it received without a dialog.
                    if (itemList.Count > 0) {
                        RewardBoxDialogUIMgr.GetInstance().ShowDialog(itemList, false);
                    }
                }
                if (null != progressData && progressData.ContainsKey((int)curActivity)
                    && progressData[(int)curActivity].ContainsKey(data.item_id_)) {
                    progressData[(int)curActivity][data.item_id_].state = ActivityMixRewardState.Received;
                    if (null != activityPanel) {
                        activityPanel.show((int)curActivity);
                    }
                }
            }
        }
    }


    /// <summary>
    /// Payload layout: [1] open state, [2] cumulative charge amount, [3] end time, [4] list of
    /// SPlayerChargeTotalItems. Results are stored under BigAmount.
    /// </summary>
    void handlePlayerChargeTotalItems(FromServerData serverData) {
        int state = (int)serverData.m_paraList[1];
        int leiji = (int)serverData.m_paraList[2];
        long _endTime = (long)serverData.m_paraList[3];
        List<GameClient.SPlayerChargeTotalItems> itemList = (List<GameClient.SPlayerChargeTotalItems>)serverData.m_paraList[4];

        if (null == progressData) {
            progressData = new Dictionary<int, Dictionary<int, ActivityMixServerData>>();
        }
        Dictionary<int, ActivityMixServerData> data = new Dictionary<int, ActivityMixServerData>();
        for (int i = 0; i < itemList.Count; i++) {
            if (null != itemList[i]) {
                ActivityMixServerData temp = new ActivityMixServerData();
                temp.id = itemList[i].item_id_;
                // Defaults to NotComplete, so a server state not present in m_stateDic shows as
                // not reached instead of throwing.
                temp.state = ActivityMixRewardState.NotComplete;
                if (m_stateDic.ContainsKey(itemList[i].state_)) {
                    temp.state = m_stateDic[itemList[i].state_];
                }
                temp.progress = leiji;
                data[temp.id] = temp;
            }
        }
        progressData[(int)GameClient.ActivityType.BigAmount] = data;

        if (null == endTime) {
            endTime = new Dictionary<int, long>();
        }
        endTime[(int)GameClient.ActivityType.BigAmount] = _endTime;

        if (null == activityState) {
            activityState = new Dictionary<int, bool>();
        }

        activityState[(int)GameClient.ActivityType.BigAmount] = (1 == state);

        if (GameClient.ActivityType.BigAmount == curActivity && null != activityPanel) {
            activityPanel.show((int)curActivity);
        }
    }

    /// <summary>
    /// Payload layout: [0] item id, [3] reward list. The dialog is shown unconditionally, while the
    /// Received mark applies only if curActivity holds that id, so a reply that arrives after Exit
    /// shows rewards but updates no data.
    /// </summary>
    void handlePlayerLargeChargeAward(FromServerData serverData) {
        int id = (int)serverData.m_paraList[0];
        List<GameClient.PlayerReward> list = (List<GameClient.PlayerReward>)serverData.m_paraList[3];

        RewardBoxDialogUIMgr.GetInstance().ShowDialog(list, false);
        if (null != progressData && progressData.ContainsKey((int)curActivity) && progressData[(int)curActivity].ContainsKey(id)) {
            progressData[(int)curActivity][id].state = ActivityMixRewardState.Received;
            if (null != activityPanel) {
                activityPanel.show((int)curActivity);
            }
        }
    }


    /// <summary>
    /// Handles both Monday welfare variants, because the target type comes from data.activity_type_
    /// rather than from the command name. Unlike the consume handlers, each task carries its own
    /// current_value as progress.
    /// </summary>
    void HandleMondayWelfareStatusCmd(FromServerData serverData) {
        MondayWelfareData data = (MondayWelfareData)serverData.m_paraList[0];
        if (null != data) {
            GameClient.ActivityType type = (GameClient.ActivityType)data.activity_type_;
            if (null == progressData) {
                progressData = new Dictionary<int, Dictionary<int, ActivityMixServerData>>();
            }
            Dictionary<int, ActivityMixServerData> newData = new Dictionary<int, ActivityMixServerData>();
            Dictionary<int, global::GameClient.OnedayWelfareInfo> tasks = data.tasks_status_;
            foreach (var item in tasks) {
                var temp = new ActivityMixServerData();
                temp.id = item.Key;
                GameClient.OnedayWelfareInfo welfare = (GameClient.OnedayWelfareInfo)item.Value;

                // Null task entries are left out of the new table, so they read as NotComplete
                // with 0 progress through the getters.
                if (null != welfare) {
                    temp.state = (ActivityMixRewardState)(welfare.task_status);
                    temp.progress = welfare.current_value;
                    newData[temp.id] = temp;
                }
            }
            progressData[(int)type] = newData;

            if (null == activityState) {
                activityState = new Dictionary<int, bool>();
            }
            activityState[(int)type] = (1 == data.sys_status_);

            if (null == endTime) {
                endTime = new Dictionary<int, long>();
            }
            endTime[(int)type] = data.activity_end_time_;

            if (type == curActivity && null != activityPanel) {
                activityPanel.show((int)curActivity);
            }
        }
    }

    /// <summary>
    /// Payload layout: [0] activity type, [1] task id, [2] result. Here success is 1, not 2 as in
    /// most other reward replies. On success it shows that task's chest rewards and marks the task
    /// Received; a failed claim changes nothing, not even the panel.
    /// </summary>
    void HandleMondayWelfareSingleStatusCmd(FromServerData serverData) {
        GameClient.ActivityType type = (GameClient.ActivityType)(int)serverData.m_paraList[0];
        int id = (int)serverData.m_paraList[1];
        int state = (int)serverData.m_paraList[2];

        if (1 == state) {
            GameClient.SActivityItem item = EldaRaCore.GetIntance().getActivityItemByID(id);
            if (null != item) {
                RewardBoxDialogUIMgr.GetInstance().ShowDialog(item.getChestReward(), false);
            }
            if (null != progressData && progressData.ContainsKey((int)type) && progressData[(int)type].ContainsKey(id)) {
                progressData[(int)type][id].state = ActivityMixRewardState.Received;
            }
            // Re-renders curActivity even when the reply belongs to the other Monday variant,
            // which just refreshes whatever is open.
            if (null != activityPanel) {
                activityPanel.show((int)curActivity);
            }
        }
    }

    /// <summary>
    /// Payload layout: [0] open state, [1] login day count shared by all items, [2] id-to-state
    /// dictionary, [3] end time. Results are stored under CrazyExchange.
    /// </summary>
    void handleTimeLimitedLoginStatusCmd(FromServerData serverData) {
        int state = (int)serverData.m_paraList[0];
        int leiji = (int)serverData.m_paraList[1];
        Dictionary<int, int> itemList = (Dictionary<int, int>)serverData.m_paraList[2];
        long _endTime = (long)serverData.m_paraList[3];

        if (null == progressData) {
            progressData = new Dictionary<int, Dictionary<int, ActivityMixServerData>>();
        }
        Dictionary<int, ActivityMixServerData> data = new Dictionary<int, ActivityMixServerData>();
        foreach (var item in itemList) {
            ActivityMixServerData temp = new ActivityMixServerData();
            temp.id = item.Key;
            temp.state = (ActivityMixRewardState)item.Value;
            temp.progress = leiji;
            data[temp.id] = temp;
        }
        progressData[(int)GameClient.ActivityType.CrazyExchange] = data;


        if (null == activityState) {
            activityState = new Dictionary<int, bool>();
        }

        activityState[(int)GameClient.ActivityType.CrazyExchange] = (1 == state);

        if (null == endTime) {
            endTime = new Dictionary<int, long>();
        }
        endTime[(int)GameClient.ActivityType.CrazyExchange] = _endTime;

        if (curActivity == GameClient.ActivityType.CrazyExchange && null != activityPanel) {
            activityPanel.show((int)curActivity);
        }
    }

    /// <summary>
    /// Payload layout: [0] item id, [1] state. The dialog appears only for state 2, but the state
    /// is written back whatever its value, so a failure code from the server overwrites the item's
    /// displayed state.
    /// </summary>
    void handleTimeLimitedLoginRewardCmd(FromServerData serverData) {
        int id = (int)serverData.m_paraList[0];
        int state = (int)serverData.m_paraList[1];
        if (2 == state) {
            GameClient.SActivityItem item = EldaRaCore.GetIntance().getActivityItemByID(id);
            if (null != item) {
                List<GameClient.PlayerReward> itemList = item.getChestReward();
                if (itemList.Count > 0) {
                    RewardBoxDialogUIMgr.GetInstance().ShowDialog(itemList, false);
                }
            }
        }
        if (null != progressData && progressData.ContainsKey((int)GameClient.ActivityType.CrazyExchange) 
            && progressData[(int)GameClient.ActivityType.CrazyExchange].ContainsKey(id)) {
            progressData[(int)GameClient.ActivityType.CrazyExchange][id].state = (ActivityMixRewardState)state;
           
        }
        if (null != activityPanel) {
            activityPanel.show((int)curActivity);
        }
    }
    /// <summary>
    /// Parses a '#'-separated id list into one ActivityNode. For example, "101#102##103" yields one
    /// node with 101, 102 and 103. Blank pieces are skipped, and int.Parse accepts surrounding
    /// spaces, so " 102" also parses. It returns null for an empty string, and the node's list
    /// stays null when every piece is blank.
    /// </summary>
    public static List<ActivityNode> getActivitys(string item_indexs_)
    {
        string item_indexs = item_indexs_;
       
        List<ActivityNode> rlist = null;
        if (item_indexs != string.Empty)
        {
            rlist = new List<ActivityNode>();
            {
                ActivityNode item;
                item = new ActivityNode();
                var ss = item_indexs.Split('#');
               
                for (int i = 0; i < ss.Length; i++)
                {
                    if (!(String.IsNullOrEmpty(ss[i].Trim())))
                    {
                        if (item.activitys == null)
                            item.activitys = new List<int>();
                        item.activitys.Add(int.Parse(ss[i]));
                    }
                }

                rlist.Add(item);
            }
        }
        return rlist;
    } 
    /// <summary>
    /// Payload layout: [0] open state, [1] end time, [2] id-to-state dictionary. It keeps only ids
    /// that appear in the GatherCard entry of WelfareSysManager's configuration. If that entry is
    /// missing, the activity's table becomes empty but is still stored.
    /// </summary>
    void handleGatherCardStatusCmd(FromServerData serverData)
    {
        int state = (int)serverData.m_paraList[0];
        Dictionary<int,int> itemState = (Dictionary<int,int>)serverData.m_paraList[2];
        long _endTime = (long)serverData.m_paraList[1];
        if (null == progressData) {
            progressData = new Dictionary<int, Dictionary<int, ActivityMixServerData>>();
        }
        Dictionary<int, ActivityMixServerData> data = new Dictionary<int, ActivityMixServerData>();
        var activityData = WelfareSysManager.getInstance().GetActivityIndexDataByActivityType(GameClient.ActivityType.GatherCard);
        if (null != activityData)
        {
          List<ActivityNode> list = getActivitys(activityData.item_indexs_);
          foreach (var item in itemState)
          {
              if (null != list)
              {
                  // Uses only the first node, which is the only one getActivitys ever returns.
                  if (list[0].activitys.Contains(item.Key))
                  {
                      // No progress is set for gather cards, so GetActivityProgress returns the
                      // record's default progress for them.
                      ActivityMixServerData temp = new ActivityMixServerData();
                      temp.id = item.Key;
                      temp.state = (ActivityMixRewardState)item.Value;
                      data[temp.id] = temp;
                  }
              }
          }
        }
        progressData[(int)GameClient.ActivityType.GatherCard] = data;

        if (null == activityState) {
            activityState = new Dictionary<int, bool>();
        }

        activityState[(int)GameClient.ActivityType.GatherCard] = (1 == state);

        if (null == endTime) {
            endTime = new Dictionary<int, long>();
        }
        endTime[(int)GameClient.ActivityType.GatherCard] = _endTime;

        if (curActivity == GameClient.ActivityType.GatherCard && null != activityPanel) {
            activityPanel.show((int)curActivity);
        }
    }

    /// <summary>
    /// WingPower claim reply with payload [0] item id and [1] state. On state 2 it shows the
    /// configured reward items; the state is stored as received in either case.
    /// </summary>
    void HandleSportsGiftRewardCmd(FromServerData serverData) {
        int id = (int)serverData.m_paraList[0];
        int state = (int)serverData.m_paraList[1];
        if (2 == state) {
            SportsItemData data = CompetitiveActivityRewardItemsDataMap.getDataById(GameClient.ActivityType.WingPower, id);
            if (null != data && null != data.items) {
                RewardBoxDialogUIMgr.GetInstance().ShowDialog(data.items, false);
            }
        }
        if (null != progressData && progressData.ContainsKey((int)GameClient.ActivityType.WingPower)
            && progressData[(int)GameClient.ActivityType.WingPower].ContainsKey(id)) {
            progressData[(int)GameClient.ActivityType.WingPower][id].state = (ActivityMixRewardState)state;
        }
        if (null != activityPanel) {
            activityPanel.show((int)curActivity);
        }
    }

    /// <summary>
    /// Same as HandleSportsGiftRewardCmd, but it uses the BattleTrials reward table and progress
    /// entry.
    /// </summary>
    void HandleBattleTrialsRewardCmd(FromServerData serverData)
    {
        int id = (int)serverData.m_paraList[0];
        int state = (int)serverData.m_paraList[1];
        if (2 == state)
        {
            SportsItemData data = CompetitiveActivityRewardItemsDataMap.getDataById(GameClient.ActivityType.BattleTrials, id);
            if (null != data && null != data.items)
            {
                RewardBoxDialogUIMgr.GetInstance().ShowDialog(data.items, false);
            }
        }
        if (null != progressData && progressData.ContainsKey((int)GameClient.ActivityType.BattleTrials)
            && progressData[(int)GameClient.ActivityType.BattleTrials].ContainsKey(id))
        {
            progressData[(int)GameClient.ActivityType.BattleTrials][id].state = (ActivityMixRewardState)state;
        }
        if (null != activityPanel)
        {
            activityPanel.show((int)curActivity);
        }
    }
    /// <summary>
    /// On state 2 it shows the gather table's rewards. Entries whose count is not positive are
    /// dropped, so the dialog opens only if at least one reward has a count above zero.
    /// </summary>
    void handleGatherCardRewardCmd(FromServerData serverData) {
        int id = (int)serverData.m_paraList[0];
        int state = (int)serverData.m_paraList[1];
        if (2 == state) {
            GameClient.SGatherItemTable itemData = GameClient.getGatherItemTableData(id);
            if (null != itemData) 
            {
                List<GameClient.PlayerReward> rewards = itemData.getRewards();
                List<ItemNormalData> itemList = new List<ItemNormalData>();
                if (null != rewards)
                {
                    for (int i = 0; i < rewards.Count; i++)
                    {
                        if (rewards[i].reward_count_ > 0)
                            itemList.Add(PubMethod.GetItemNormalData(rewards[i]));
                    }
                    if (itemList.Count > 0)
                    {
                        RewardBoxDialogUIMgr.GetInstance().ShowDialog(itemList, false);
                    }
                }
            }
           
        }
        if (null != progressData && progressData.ContainsKey((int)GameClient.ActivityType.GatherCard)
            && progressData[(int)GameClient.ActivityType.GatherCard].ContainsKey(id)) {
            progressData[(int)GameClient.ActivityType.GatherCard][id].state = (ActivityMixRewardState)state;
        }
        if (null != activityPanel) {
            activityPanel.show((int)curActivity);
        }
    }

    /// <summary>
    /// Always false, independent of the event.
    /// </summary>
    public bool IsHasHandler(GameEvent evt) {
        return false;
    }
	
	/// <summary>
	/// Uses Unity's overloaded null check on gameObject, so a panel whose object was destroyed by
	/// the scene counts as missing and is rebuilt before show.
	/// </summary>
	private void show(GameClient.ActivityType type) {
        if (null == activityPanel || null == activityPanel.gameObject) {
            activityPanel = new UIActivityMixPanelScript();
        }
        activityPanel.show((int)type);
    }
	
	/// <summary>
	/// Asynchronous form of Enter: _params[0] must be the activity type boxed as an int, and obj is
	/// handed to the panel constructor when a new panel is needed. A null obj aborts the entry,
	/// leaving curActivity unchanged.
	/// </summary>
	private void EnterCallBack(UnityEngine.Object obj, params System.Object[] _params)
    {
        if (null == obj) { return; }
        GameClient.ActivityType type = (GameClient.ActivityType)(int)_params[0];
        if (opened(type)) {
            curActivity = type;
            if (null == activityPanel || null == activityPanel.gameObject)
            {
                activityPanel = new UIActivityMixPanelScript(obj);
            }
            activityPanel.show((int)type);

            if (null != endTime && endTime.ContainsKey((int)curActivity)) {
                // Seconds until the end, truncated to int. For example, an end of 1000 at server
                // time 940 gives 60, which Update then counts down locally without asking the
                // server again.
                leftTime = (int)(endTime[(int)curActivity] - GameClient.getDateSec());
            } else {
                leftTime = 0;
            }

            activityPanel.update(leftTime);
        } else {
            // A closed or expired activity only shows a fixed flash message and leaves curActivity
            // and the panel untouched.
            PublicDialogSys.GetInstance().ShowFlashDialog("系统已关闭");
        }
    }

    /// <summary>
    /// Makes type the current activity only if opened() passes, then shows the panel and primes the
    /// countdown in the same way as EnterCallBack.
    /// </summary>
    public void Enter(GameClient.ActivityType type) {
        if (opened(type)) {
            curActivity = type;
            show(curActivity);

            if (null != endTime && endTime.ContainsKey((int)curActivity)) {
                leftTime = (int)(endTime[(int)curActivity] - GameClient.getDateSec());
            } else {
                leftTime = 0;
            }
            
            activityPanel.update(leftTime);
        } else {
            PublicDialogSys.GetInstance().ShowFlashDialog("系统已关闭");
        }
    }

    private double timer = 0;
    private int leftTime = 0;
    /// <summary>
    /// Must be called once per frame by the owner; nothing ticks while no panel exists. For
    /// example, frames of 0.4 s bring timer to 0.4, 0.8 and then 1.2, which resets it to 0 and
    /// lowers leftTime from 10 to 9. The 0.2 s overshoot is discarded, so the countdown runs
    /// slightly slow, and it never goes below 0.
    /// </summary>
    public void Update() {
        if (null != activityPanel) {
            timer += Time.deltaTime;
            if (timer >= 1) {
                timer = 0;
                leftTime = Mathf.Max(leftTime - 1, 0);
                activityPanel.update(leftTime);
            }
        }
    }

    /// <summary>
    /// Unlike destroySelf, this also resets curActivity to 0, so later reward replies keyed by
    /// curActivity no longer match any activity.
    /// </summary>
    public void Exit() {
        if (null != activityPanel) {
            activityPanel.destroy();
            activityPanel = null;
        }
        curActivity = (GameClient.ActivityType)0;
    }

    /// <summary>
    /// Destroys the panel but keeps curActivity, so the getters still read the last activity's data
    /// afterwards.
    /// </summary>
    public void destroySelf() {
        if (null != activityPanel) {
            activityPanel.destroy();
            activityPanel = null;
        }
    }

    /// <summary>
    /// Like the two getters below, this reads from curActivity's table, so it gives the fallback
    /// whenever no activity has been entered.
    /// </summary>
    public ActivityMixServerData GetActivityData(int id) {
        if (null != progressData && progressData.ContainsKey((int)curActivity) && progressData[(int)curActivity].ContainsKey(id)) {
            ActivityMixServerData data = progressData[(int)curActivity][id];
            if (null != data) {
                return data;
            }
            
        }
        return null;
    }

    /// <summary>
    /// Returns 0 for unknown ids or before any status message, the same value as real zero
    /// progress.
    /// </summary>
    public int GetActivityProgress(int id) {
        if (null != progressData && progressData.ContainsKey((int)curActivity) && progressData[(int)curActivity].ContainsKey(id)) {
            ActivityMixServerData data = progressData[(int)curActivity][id];
            if (null != data) {
                return data.progress;
            }
        }
        return 0;
    }

    /// <summary>
    /// NotComplete is the fallback for unknown ids, so a missing record looks the same as an
    /// unreached goal.
    /// </summary>
    public ActivityMixRewardState GetActivityStatus(int id) {
        if (null != progressData && progressData.ContainsKey((int)curActivity) && progressData[(int)curActivity].ContainsKey(id)) {
            ActivityMixServerData data = progressData[(int)curActivity][id];
            if (null != data) {
                return data.state;
            }
        }
        return ActivityMixRewardState.NotComplete;
    }
    /// <summary>
    /// True only if at least one item is Complete, meaning claimable. Received or NotComplete items
    /// do not count, and an activity with no data yet reports false.
    /// </summary>
    public bool haveReward(GameClient.ActivityType type) {
        if (null != progressData && progressData.ContainsKey((int)type)) {
            foreach (var item in progressData[(int)type]) {
                if (item.Value.state == ActivityMixRewardState.Complete) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Open requires the server flag to be true, an end time to be present, and that end time to be
    /// strictly later than the current server second. For example, an end of 1000 at time 1000 is
    /// already closed.
    /// </summary>
    public bool opened(GameClient.ActivityType type) {
        if (null != activityState && activityState.ContainsKey((int)type) && activityState[(int)type] && endTime.ContainsKey((int)type)) {
            return endTime[(int)type] > GameClient.getDateSec();
        }
        return false;
    }

    /// <summary>
    /// Fortune and consume gifts send a commerce operation (type, 1, id) even though they also have
    /// reward-table entries. Other activities send their table prefix plus the id, and activities
    /// without a prefix send nothing. The result arrives later as a reward message, never as a
    /// return value.
    /// </summary>
    public void ClickGetReward(int id) {
        if(curActivity == GameClient.ActivityType.fortunegift || curActivity == GameClient.ActivityType.consumegift)
        {
            EldaRaCore.HandleGMCmd(string.Format("commerceAct_singleoperate {0} {1} {2}", (int)curActivity, 1, id));
            return;
        }
        if (m_getRewardCmd.ContainsKey((int)curActivity)) {
            EldaRaCore.HandleGMCmd(string.Format("{0} {1}", m_getRewardCmd[(int)curActivity], id));
        }
    }

    /// <summary>
    /// Jump targets are tried in order. Each attempt leaves the activity-mix system check and asks
    /// PubMethod.ChangeSysCheckOpen; an empty tip means the jump succeeded, so the welfare UI is
    /// hidden and the loop stops. Otherwise the check is re-entered so the mix system stays
    /// registered, and the last failing tip is shown. With no targets, dialogType picks a fixed
    /// dialog instead.
    /// </summary>
    public void ClickChangeSys(List<GameClient.ELimitSystemType> jumpSys, ActivityShowDialogType dialogType) {
        if (jumpSys.Count > 0) {
            string flashTip = string.Empty;
            for (int i = 0; i < jumpSys.Count; i++) {
                EldaRaCore.LeaveCheckSys(GameClient.ELimitSystemType.ESYS_ACTIVITY_MIX);
                flashTip = PubMethod.ChangeSysCheckOpen(jumpSys[i]);

                if (string.IsNullOrEmpty(flashTip)) {
                    WelfareSysManager.getInstance().hide();
                    break;
                }
                EldaRaCore.EnterCheckSys(GameClient.ELimitSystemType.ESYS_ACTIVITY_MIX);
            }
            if (!string.IsNullOrEmpty(flashTip)) {
                PublicDialogSys.GetInstance().ShowFlashDialog(flashTip);
            }
        } else if (dialogType == ActivityShowDialogType.BuyCoin) {
            // Coin buying goes through two gates: the VIP system must be open on the client, and
            // the server must not report it closed. A server tip is shown instead of leaving the
            // activity.
            if (PubMethod.CheckSysOpen(GameClient.ELimitSystemType.ESYS_VIP, true)) {
                string serverTip = PubMethod.IsServerCloseSys(GameClient.ELimitSystemType.ESYS_VIP, false);
                if (string.IsNullOrEmpty(serverTip)) {
                    EldaRaCore.LeaveCheckSys(GameClient.ELimitSystemType.ESYS_ACTIVITY_MIX);
                    PublicDialogSys.GetInstance().ShowSysTypeDialog(1, null);
                    WelfareSysManager.getInstance().hide();
                } else {
                    PublicDialogSys.GetInstance().ShowFlashDialog(serverTip);
                }
            }
        } else if (dialogType == ActivityShowDialogType.BuyEnergy) {
            EldaRaCore.LeaveCheckSys(GameClient.ELimitSystemType.ESYS_ACTIVITY_MIX);
            PublicDialogSys.GetInstance().ShowSysTypeDialog(7, null);
            WelfareSysManager.getInstance().hide();
        } else if (dialogType == ActivityShowDialogType.FirstCharge) {
            EldaRaCore.LeaveCheckSys(GameClient.ELimitSystemType.ESYS_ACTIVITY_MIX);
            FirstChargeSysManager.getInstance().show();
            WelfareSysManager.getInstance().hide();
        } else if (dialogType == ActivityShowDialogType.SignIn) {
            // Sign-in and sign-reward switch panes inside the welfare UI, so unlike the other
            // branches they neither leave the system check nor hide the welfare window.
            if (WelfareSysManager.getInstance().systemOpened(GameClient.ActivityType.Signin)) {
                WelfareSysManager.getInstance().showRightSystem(GameClient.ActivityType.Signin);
                WelfareSysManager.getInstance().showLeftBtn(GameClient.ActivityType.Signin);
            }
        } else if (dialogType == ActivityShowDialogType.SignReward) {
            if (WelfareSysManager.getInstance().systemOpened(GameClient.ActivityType.SignReward)) {
                WelfareSysManager.getInstance().showRightSystem(GameClient.ActivityType.SignReward);
                WelfareSysManager.getInstance().showLeftBtn(GameClient.ActivityType.SignReward);
            }
        } else if (dialogType == ActivityShowDialogType.FightRank) {
            // The ranking dialog opens only while the ranking is not over; otherwise a fixed flash
            // message is shown.
            if (!FightRankDialogMgr.GetInstance().isOver) {
                FightRankDialogMgr.GetInstance().Show();
                EldaRaCore.LeaveCheckSys(GameClient.ELimitSystemType.ESYS_ACTIVITY_MIX);
                WelfareSysManager.getInstance().hide();
            } else {
                PublicDialogSys.GetInstance().ShowFlashDialog("战力排行榜未开启");
            }
        } 
    }

    #region HandleGetStatusCmd
    /// <summary>
    /// Payload layout: [0] activity id, stored for the UI only when positive; [1] the type used as
    /// the progress key; [2] open state; [3] end time; [4] unit list. The open flag and end time
    /// always go under fortunegift, whatever [1] holds. This handler does not re-render the panel.
    /// </summary>
    private void HandleSynFortuneGiftStat(FromServerData serverData)
    {
        int activity_id = (int)serverData.m_paraList[0];
        if (activity_id > 0)
        {
            //赋值活动id
            FortuneGiftSysUI.activityId = activity_id;
        }

        GameClient.ActivityType type = (GameClient.ActivityType)(int)serverData.m_paraList[1];
        int state = (int)serverData.m_paraList[2];
        if (null == activityState)
        {
            activityState = new Dictionary<int, bool>();
        }
        activityState[(int)GameClient.ActivityType.fortunegift] = (1 == state);
        long _endTime = (long)serverData.m_paraList[3];
        if (null == endTime)
        {
            endTime = new Dictionary<int, long>();
        }
        endTime[(int)GameClient.ActivityType.fortunegift] = _endTime;
        List<FortuneGiftUnitStat> itemList = (List<FortuneGiftUnitStat>)serverData.m_paraList[4];
        if (null == progressData)
        {
            progressData = new Dictionary<int, Dictionary<int, ActivityMixServerData>>();
        }
        Dictionary<int, ActivityMixServerData> data = new Dictionary<int, ActivityMixServerData>();
        for (int i = 0; i < itemList.Count; i++)
        {
            ActivityMixServerData temp = new ActivityMixServerData();
            temp.id = itemList[i].guid_;
            // Server unit states 0 and 1 both show as not reached, 2 as claimable and 3 as
            // claimed. Unknown values fall back to NotComplete.
            switch (itemList[i].stat_)
            {
                case 0:
                case 1:
                    { temp.state = ActivityMixRewardState.NotComplete; }
                    break;
                case 2:
                    { temp.state = ActivityMixRewardState.Complete; }
                    break;
                case 3:
                    { temp.state = ActivityMixRewardState.Received; }
                    break;
                default:
                    { temp.state = ActivityMixRewardState.NotComplete; }
                    break;
            }
            temp.progress = itemList[i].progress_;
            data[temp.id] = temp;
        }
        progressData[(int)type] = data;
    }

    /// <summary>
    /// Payload layout: [1] activity type key, [2] item id. It shows the configured reward items,
    /// then marks the item Received under the type from the message, not under curActivity.
    /// </summary>
    private void HandleFortuneGiftReward(FromServerData serverData)
    {
        int result = (int)serverData.m_paraList[0];
        int type = (int)serverData.m_paraList[1];
        int id = (int)serverData.m_paraList[2];
        Fortunegift_reward item = Fortunegift_rewardDataMap.GetDataById(id);
        if (null != item)
        {
            if (null != item.items)
            {
                RewardBoxDialogUIMgr.GetInstance().ShowDialog(item.items, false);
            }
        }
        if (null != progressData && progressData.ContainsKey(type))
        {
            progressData[type][id].state = ActivityMixRewardState.Received;
        }
        if (null != activityPanel)
        {
            activityPanel.show((int)curActivity);
        }
    }

    /// <summary>
    /// Replaces a single unit with a new record built from the message. Ids not already in the
    /// fortunegift table are ignored, so new units appear only after the next full status. The
    /// panel is re-rendered either way.
    /// </summary>
    private void HandleSynFortuneGiftUnit(FromServerData serverData)
    {
        FortuneGiftUnitStat item = (FortuneGiftUnitStat)serverData.m_paraList[0];
        if (null == progressData)
        {
            return;
        }
        if (!progressData.ContainsKey((int)global::GameClient.ActivityType.fortunegift))
        {
            return;
        }
        int key = item.guid_;
        if (progressData[(int)global::GameClient.ActivityType.fortunegift].ContainsKey(key))
        {
            ActivityMixServerData temp = new ActivityMixServerData();
            temp.id = item.guid_;
            temp.progress = item.progress_;
            switch (item.stat_)
            {
                case 0:
                case 1:
                    { temp.state = ActivityMixRewardState.NotComplete; }
                    break;
                case 2:
                    { temp.state = ActivityMixRewardState.Complete; }
                    break;
                case 3:
                    { temp.state = ActivityMixRewardState.Received; }
                    break;
                default:
                    { temp.state = ActivityMixRewardState.NotComplete; }
                    break;
            }
            progressData[(int)global::GameClient.ActivityType.fortunegift][key] = temp;
        }
        if (null != activityPanel)
        {
            activityPanel.show((int)curActivity);
        }
    }

    /// <summary>
    /// Mirrors HandleSynFortuneGiftStat for consume gifts: the open flag and end time go under
    /// consumegift, while progress goes under the type in [1], and the panel is not re-rendered.
    /// </summary>
    private void HandleSynConsumeGiftStat(FromServerData serverData)
    {
        int activity_id = (int)serverData.m_paraList[0];
        if (activity_id > 0)
        {
            ConsumeGiftSysUI.activityId = activity_id;
        }

        GameClient.ActivityType type = (GameClient.ActivityType)(int)serverData.m_paraList[1];
        int state = (int)serverData.m_paraList[2];
        if (null == activityState)
        {
            activityState = new Dictionary<int, bool>();
        }
        activityState[(int)GameClient.ActivityType.consumegift] = (1 == state);
        long _endTime = (long)serverData.m_paraList[3];
        if (null == endTime)
        {
            endTime = new Dictionary<int, long>();
        }
        endTime[(int)GameClient.ActivityType.consumegift] = _endTime;
        List<ConsumeGiftUnitStat> itemList = (List<ConsumeGiftUnitStat>)serverData.m_paraList[4];

        if (null == progressData)
        {
			progressData = new Dictionary<int, Dictionary<int, ActivityMixServerData>>();
        }
        Dictionary<int, ActivityMixServerData> data = new Dictionary<int, ActivityMixServerData>();
        for (int i = 0; i < itemList.Count; i++)
        {
            ActivityMixServerData temp = new ActivityMixServerData();
            temp.id = itemList[i].guid_;
            switch (itemList[i].stat_)
            {
                case 0:
                case 1:
                    { temp.state = ActivityMixRewardState.NotComplete; }
                    break;
                case 2:
                    { temp.state = ActivityMixRewardState.Complete; }
                    break;
                case 3:
                    { temp.state = ActivityMixRewardState.Received; }
                    break;
                default:
                    { temp.state = ActivityMixRewardState.NotComplete; }
                    break;
            }
            temp.progress = itemList[i].progress_;
            data[temp.id] = temp;
        }
        progressData[(int)type] = data;
    }

    /// <summary>
    /// Mirrors HandleFortuneGiftReward, using the consume-gift reward table to show items before
    /// marking the item Received.
    /// </summary>
    private void HandleConsumeGiftReward(FromServerData serverData)
    {
        int result = (int)serverData.m_paraList[0];
        int type = (int)serverData.m_paraList[1];
        int id = (int)serverData.m_paraList[2];
        global::ConsumeGift_reward item = global::ConsumeGift_rewardDataMap.GetDataById(id);
        if (null != item)
        {
            if (null != item.items)
            {
                RewardBoxDialogUIMgr.GetInstance().ShowDialog(item.items, false);
            }
        }
        if (null != progressData && progressData.ContainsKey(type))
        {
            progressData[type][id].state = ActivityMixRewardState.Received;
        }
        if (null != activityPanel)
        {
            activityPanel.show((int)curActivity);
        }
    }

    /// <summary>
    /// Mirrors HandleSynFortuneGiftUnit for consume gifts: only units already known are replaced,
    /// and the panel is re-rendered whether or not one was.
    /// </summary>
    private void HandleSynConsumeGiftUnit(FromServerData serverData)
    {
        ConsumeGiftUnitStat item = (ConsumeGiftUnitStat)serverData.m_paraList[0];
        if (null == progressData)
        {
            return;
        }
        if (!progressData.ContainsKey((int)global::GameClient.ActivityType.consumegift))
        {
            return;
        }
        int key = item.guid_;
        if (progressData[(int)global::GameClient.ActivityType.consumegift].ContainsKey(key))
        {
            ActivityMixServerData temp = new ActivityMixServerData();
            temp.id = item.guid_;
            temp.progress = item.progress_;
            switch (item.stat_)
            {
                case 0:
                case 1:
                    { temp.state = ActivityMixRewardState.NotComplete; }
                    break;
                case 2:
                    { temp.state = ActivityMixRewardState.Complete; }
                    break;
                case 3:
                    { temp.state = ActivityMixRewardState.Received; }
                    break;
                default:
                    { temp.state = ActivityMixRewardState.NotComplete; }
                    break;
            }
            progressData[(int)global::GameClient.ActivityType.consumegift][key] = temp;
        }
        if (null != activityPanel)
        {
            activityPanel.show((int)curActivity);
        }
    }

    /// <summary>
    /// Forwards [0] picture directory, [1] message text and [2] end time to the discount UI.
    /// SetDate takes the message first and the picture directory second, so the order is swapped on
    /// purpose relative to the payload.
    /// </summary>
    private void HandleShopDiscountTimeInfo(FromServerData msg)
    {
        string pic_dir = (string)msg.m_paraList[0];
        string msg_ = (string)msg.m_paraList[1];
        long end_time = (long)msg.m_paraList[2];
        SoldesbyParisSysUI.GetInstance().SetDate(msg_, pic_dir, end_time);
    }
    #endregion

    /// <summary>
    /// Returns 0 when no activity is entered or after Exit.
    /// </summary>
    public GameClient.ActivityType GetActivityType()
    {
        return curActivity;
    }
}
