/*
 * Drives the client side of the fight-power ranking activity. A lazily created singleton listens
 * for server events and keeps the latest ranking data, the per-goal reward states and a countdown.
 * It pushes them into a FightRankDialogUI and into a FightRankDetailUI built on demand. Show loads
 * the dialog asset asynchronously, and ShowCallBack builds the UI and opens the default reward
 * tab. HandleMessage routes server replies to the handlers, which refresh whatever UI exists and
 * broadcast lobby events. UpdateSys must be ticked every frame to count leftTime down once per
 * second and to close everything when the activity ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class FightRankDialogMgr : IEventHandler, IFightRankDialogCallback
{
    /// <summary>
    /// Single shared instance, created on the first GetInstance call; the constructor's event
    /// registration and initial request happen only then.
    /// </summary>
    private static FightRankDialogMgr instance;

    /// <summary>
    /// Accumulates frame time in UpdateSys and is reset to zero each time it reaches one second.
    /// </summary>
    private double timer;

    GameClient.SFightRankData sFightRankData;
    /// <summary>
    /// Maps each reward goal to the state byte sent by the server. The keys define which rows the
    /// reward tab shows, and a value of 1 is what CheckShowRedTips counts.
    /// </summary>
    Dictionary<int, byte> statesDict;
    /// <summary>
    /// Remaining activity time, set from end_time_ minus the client clock and decremented by one
    /// per UpdateSys tick; at or below zero the activity is treated as over.
    /// </summary>
    double leftTime;

    FightRankDialogUI fightRankDialogUI;
    FightRankDetailUI fightRankDetailUI;

    /// <summary>
    /// Tab currently shown. ChangeTab only rebuilds when the requested tab differs from this, so
    /// setting it to None forces a rebuild.
    /// </summary>
    EFightRankDialogType curType;
    /// <summary>
    /// Tab opened each time the dialog is shown.
    /// </summary>
    EFightRankDialogType defaultType;

    //1v n 是否结束
    public bool isOver;

    private FightRankDialogMgr()
    {
        // Registers for FromServer events before sending the initial request, so the reply to
        // fightRankRequest can reach HandleMessage.
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, new EventMainType[] { EventMainType.FromServer });
        timer = 0;
        leftTime = 0;
        defaultType = EFightRankDialogType.FightReward;
        curType = EFightRankDialogType.None;
        // Starts as over, so there is no countdown or red tip until a status reply arrives.
        isOver = true;
        EldaRaCore.HandleGMCmd("fightRankRequest");
    }

    public static FightRankDialogMgr GetInstance()
    {
        if (instance == null)
        {
            instance = new FightRankDialogMgr();
        }
        return instance;
    }

    public bool CheckShowRedTips()
    {
        bool enableShow = false;
        // Returns true only while the activity is running and at least one goal's state is 1. For
        // example, states {10:2, 20:1} give true, while a null dictionary or isOver gives false.
        if (isOver == false && statesDict != null)
        {
            var itr = statesDict.GetEnumerator();
            while (itr.MoveNext())
            {
                if (itr.Current.Value== 1)
                {
                    enableShow = true;
                    break;
                }
            }
        }
        return enableShow;
    }

    public bool FileHotUpdate()
    {
        bool update = false;
        // Acts only when the dialog is built and visible, and skips the FightRank tab because that
        // tab's data comes from a server round trip. Returns whether a rebuild happened.
        if (fightRankDialogUI != null && fightRankDialogUI.gameObject.activeSelf == true)
        {
            if (curType != EFightRankDialogType.FightRank)
            {
                // Saving the tab and then clearing curType lets ChangeTab pass its inequality
                // check and redraw the same tab.
                EFightRankDialogType lastType = curType;
                curType = EFightRankDialogType.None; // 强制更新
                ChangeTab(lastType);
                update = true;
            }
        }
        return update;
    }

    //Enter
    public void Show()
    {
        // Loading is asynchronous; the dialog appears only when ShowCallBack runs with a non-null
        // asset.
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath("FightRankDialog/FightRankDialog", ShowCallBack);
    }

    private void ShowCallBack(Object obj, params object[] _params)
    {
        if (obj == null)
        {
            return;
        }
        // Requests fresh status on every open. The reply arrives later through HandleMessage and
        // refreshes the UI built below.
        EldaRaCore.HandleGMCmd("fightRankRequest");
        // Reuses the existing dialog unless it was never built or its GameObject has been
        // destroyed.
        if (fightRankDialogUI == null || fightRankDialogUI.gameObject == null)
        {
            fightRankDialogUI = new FightRankDialogUI(obj, this);
        }
        ChangeTab(defaultType);
        LobbySceneMgr.GetInstance().ShowSceneFake(true);
    }

    //Destroy
    public void DestroyRes()
    {
        if (fightRankDialogUI != null)
        {
            fightRankDialogUI.Destroy();
            fightRankDialogUI = null;
        }

        if (fightRankDetailUI != null)
        {
            fightRankDetailUI.Destroy();
            fightRankDetailUI = null;
        }
        // Leaving curType different from defaultType means the ChangeTab(defaultType) in the next
        // ShowCallBack passes its inequality check and rebuilds the reward tab.
        curType = EFightRankDialogType.ActivityReward;
        // Undoes the ShowSceneFake(true) applied when the dialog opened.
        LobbySceneMgr.GetInstance().ShowSceneFake(false);
    }

    public void UpdateSys(double time)
    {
        // Uses Time.deltaTime rather than the time argument, so the countdown advances once per
        // second of accumulated frame time.
        timer += Time.deltaTime;
        if (timer >= 1)
        {
            timer = 0;
            if (isOver == false)
            {
                // While time remains, this decrements by one and updates the label. At zero,
                // RefreshOverState marks the activity over, and later ticks then do nothing.
                if (leftTime > 0)
                {
                    leftTime--;
                    RefreshLeftTime();
                }
                else
                {
                    RefreshOverState();
                }
            }
        }
    }

    private void RefreshLeftTime()
    {
        // Skipped while the dialog is closed; the value is truncated to a whole number for
        // display.
        if (fightRankDialogUI != null && leftTime >= 0)
        {
            fightRankDialogUI.RefreshLeftTime((int)leftTime);
        }
    }

    private void RefreshOverState()
    {
        // The activity is over when time has run out or when the activity type's ID is missing
        // from the welfare system's activitySortMap. The lobby is notified in either case.
        isOver = leftTime <= 0 || !WelfareSysManager.getInstance().activitySortMap.ContainsKey(WelfareSysManager.getInstance().getActivityIDByActivityType(GameClient.ActivityType.ActTypeFightRank)); ;
        GameEvent evt = new GameEvent();
        evt.EvtType = EventMainType.SystemMessageEvent;
        evt.Para = "RefreshFightRankBtnInLobby";
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
        if (isOver)
        {
            // Ending the activity also resets curType and the lobby scene state through
            // DestroyRes.
            DestroyRes();
        }
    }

    private void RefreshRedTips()
    {
        if (fightRankDialogUI != null)
        {
            // The red tip sits on the reward tab, and the event sent below lets other screens
            // refresh their own tips.
            fightRankDialogUI.ShowRedTips(EFightRankDialogType.FightReward, CheckShowRedTips());
        }

        GameEvent evt = new GameEvent();
        evt.EvtType = EventMainType.SystemMessageEvent;
        evt.Para = "RefreshRedTipsForFightRank";
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
    }

    //Refresh FightReward
    /// <summary>
    /// 1v1活动开启情况，协议在服务器启动、玩家登录、隔天时刷新一次
    /// </summary>
    private void HandleFightRankStatusCmd(GameClient.SFightRankData data,Dictionary<int, byte> states)
    {
        // Both values are stored even while the dialog is closed, so a later ChangeTab or OnDetail
        // can use them.
        sFightRankData = data;
        statesDict = states;
        if (data != null)
        {
            // For example, an end_time_ of 5000 and a current time of 4400 give a leftTime of 600.
            // With null data the previous leftTime is kept.
            leftTime = data.end_time_ - GameClient.getDateSec();
        }
        // Runs before the UI update, so if the activity has ended, DestroyRes clears
        // fightRankDialogUI and the block below is skipped.
        RefreshOverState();
        if (fightRankDialogUI != null && sFightRankData != null)
        {
            FightRankDialogData fightRankDialogData = new FightRankDialogData();
            fightRankDialogData.myFightNum = sFightRankData.my_fight_.ToString();
            // A positive rank is wrapped in a color tag; zero or a negative rank shows the
            // fallback text.
            fightRankDialogData.myFightRank = sFightRankData.my_rank_ > 0 ? string.Format("[ffe957]{0}[-]", sFightRankData.my_rank_) : "未上榜";
            fightRankDialogUI.RefreshBottom(fightRankDialogData);
            RefreshLeftTime();
            fightRankDialogUI.RefreshFightRewardState(statesDict);
        }
        RefreshRedTips();
    }

    //Refresh FightRank
    /// <summary>
    /// 1v1战力排行榜
    /// </summary>
    private void handleBillBoardTop(List<GameClient.SBillBoardData> sBillBoardData)
    {
        // This list is the reply to the getSixFightRankTop request sent by ChangeTab; if the
        // dialog was closed in the meantime, it is dropped.
        if (sBillBoardData != null && fightRankDialogUI != null)
        {
            List<FightRankRankInfoBoxData> list = new List<FightRankRankInfoBoxData>();
            for (int i = 0; i < sBillBoardData.Count; i++)
            {
                FightRankRankInfoBoxData data = new FightRankRankInfoBoxData();
                // The displayed fight number comes from billboard_prop1_.
                data.fightNum = sBillBoardData[i].billboard_prop1_.ToString();
                data.level = sBillBoardData[i].player_level.ToString();
                data.name = sBillBoardData[i].playerName_;
                data.rank = sBillBoardData[i].sort_index;
                list.Add(data);
            }
            fightRankDialogUI.ChangeTab(EFightRankDialogType.FightRank, list);
        }
    }

    //Refresh FightReward
    /// <summary>
    /// 1v1获取奖励
    /// </summary>
    private void HandleFightRankRewardCmd(int goal, byte result)
    {
        // Only goals that are already known are updated; an unknown goal is not added, though the
        // UI is still told about it.
        if (statesDict != null && statesDict.ContainsKey(goal))
        {
            statesDict[goal] = result;
        }
        if (fightRankDialogUI != null)
        {
            fightRankDialogUI.RefreshFightRewardState(goal, result);
        }
        RefreshRedTips();
    }

    public void ChangeTab(EFightRankDialogType type)
    {
        // Does nothing while the dialog is closed or when the same tab is requested again.
        if (fightRankDialogUI != null && curType != type)
        {
            curType = type;
            if (curType == EFightRankDialogType.FightRank)
            {
                // The rank tab is filled later by handleBillBoardTop when the server replies.
                EldaRaCore.HandleGMCmd("getSixFightRankTop");
            }
            else if (curType == EFightRankDialogType.FightReward)
            {
                // Without status data, curType still changes but nothing is drawn.
                if (statesDict != null)
                {
                    List<FightRankRewardData> rewards = new List<FightRankRewardData>();
                    var itr = statesDict.GetEnumerator();
                    while (itr.MoveNext())
                    {
                        FightRankRewardData data = new FightRankRewardData();
                        // Each reward row uses type 1 and its goal key to look up its item list.
                        data.type = 1;
                        data.goal = itr.Current.Key;
                        data.items = EldaRaCore.GetIntance().getFightRankReward(data.type, data.goal);
                        rewards.Add(data);
                    }
                    fightRankDialogUI.ChangeTab(EFightRankDialogType.FightReward, rewards);
                    fightRankDialogUI.RefreshFightRewardState(statesDict);
                }
            }
            else
            {
                // Other tabs receive no data list.
                fightRankDialogUI.ChangeTab(curType, null);
            }
        }
    }

    public void OnDetail()
    {
        // Built on first use and rebuilt if its GameObject has been destroyed; otherwise the
        // existing one is reused.
        if (fightRankDetailUI == null || fightRankDetailUI.gameObject == null)
        {
            fightRankDetailUI = new FightRankDetailUI();
        }
        FightRankDetailData fightRankDetailData = new FightRankDetailData();
        // Player fields stay unset when there is no player, and the rank fields keep their
        // defaults until a status reply has arrived.
        var player = EldaRaCore.GetIntance().player_;
        if (player != null)
        {
            fightRankDetailData.headIcon = PubMethod.GetPlayerIconMaterialById(player.headIcon_id_);
            fightRankDetailData.level = player.player_level_.ToString();
            fightRankDetailData.vip = player.player_vip_level_.ToString();
            fightRankDetailData.name = player.playerName_;
        }
        if (sFightRankData != null)
        {
            fightRankDetailData.rank = sFightRankData.my_rank_ > 0 ? string.Format("[ffe957]{0}[-]", sFightRankData.my_rank_) : "未上榜";
            fightRankDetailData.fightNum = sFightRankData.my_fight_.ToString();
        }
        List<NormalCardHeadData> normalCardHeadDatas= new List<NormalCardHeadData>();
        // Asks LazyUpChecker for the top six cards and converts each one into head data for the
        // detail panel's grid.
        List<GameCard> topcards = LazyUpChecker.GetTopCard(6, true);
        for (int i = 0; i < topcards.Count; i++)
        {
            GameCard card = topcards[i];
            NormalCardHeadData normalCardHeadData = PubMethod.GetNormalCardHeadData(card.card_data_, card.game_card_.card_star_level_,
                card.game_card_.card_official_rank_, card.game_card_.card_level_,false);
            normalCardHeadDatas.Add(normalCardHeadData);
        }
        fightRankDetailData.cards = normalCardHeadDatas;
        fightRankDetailUI.SetData(fightRankDetailData);
    }

    public void OnClose()
    {
        DestroyRes();
    }

    public bool HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            // Payloads are read by position in m_paraList, so each command must carry its values
            // in the order they are cast here.
            var data = evt.Para as FromServerData;
            if (data.m_cmd == "HandleFightRankStatusCmd")
            {
                var sFightRankDataTemp = (GameClient.SFightRankData)data.m_paraList[0];
                // This local shadows the field; the field itself is assigned inside
                // HandleFightRankStatusCmd.
                var statesDict = (Dictionary<int, byte>)data.m_paraList[1];
                HandleFightRankStatusCmd(sFightRankDataTemp, statesDict);
            }
            else if (data.m_cmd == "handleBillBoardTop")
            {
                var list = (List<GameClient.SBillBoardData>)data.m_paraList[0];
                handleBillBoardTop(list);
            }
            else if (data.m_cmd == "HandleFightRankRewardCmd")
            {
                var goal = (int)data.m_paraList[0];
                var result = (byte)data.m_paraList[1];
                HandleFightRankRewardCmd(goal, result);
            }
            else if (data.m_cmd == "HandleRestStatusCmd")
            {
                // Re-checks whether the activity has ended, without any new data.
                RefreshOverState();
            }
        }
        // Always reports the event as not consumed, and IsHasHandler accepts every event.
        return false;
    }

    public bool IsHasHandler(GameEvent evt)
    {
        return true;
    }
}
