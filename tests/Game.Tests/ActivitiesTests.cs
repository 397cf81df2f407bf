using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Linq;
using UnityEngine;
using Xunit;

// Activities and welfare: the lobby's buttons, the screens, the commands that reach the
// core and the core's answers. The welfare hub's tabs come from the core's activity index, which a
// test puts in the stand-in (putActivityIndexItem); most events' tables come from the core's tables
// (the stand-in holds none), so the carnival, the holiday carnival and the activity points are also
// checked where the core's answers reach those screens: under the names and in the order they read.
[Collection("GameClient")]
public class ActivitiesTests
{
    class Listener : IEventHandler
    {
        public readonly List<FromServerData> Heard = new List<FromServerData>();
        public bool HandleMessage(GameEvent evt) { Heard.Add((FromServerData)evt.Para); return false; }
        public bool IsHasHandler(GameEvent evt) { return false; }
        public object[] Of(string cmd) { return Heard.Where(h => h.m_cmd == cmd).Select(h => h.m_paraList.ToArray()).SingleOrDefault(); }
    }

    EldaRaCore m_core;
    readonly Listener m_listener = new Listener();

    // The core and its client alone, with a listener for what it hands the screens.
    void Listen()
    {
        EngineLoop.Reset();
        GameClient.initGameClientEnv((text, level) => { }, "", "");
        GameClient.startLoadConfig();
        m_core = new EldaRaCore(new GameObject("Start").AddComponent<UIRoot>());
        m_core.initGameClient();
        m_core.GetEventMgr().RegisterHandler(m_listener, EventMainType.FromServer);
    }

    [Fact]
    public void ACompetitiveActivityAnswerReachesItsOwnScreenUnderItsNameAndOthersOnlyUnderTheCoresName()
    {
        Listen();
        var items = new List<GameClient.SActivityReward>();
        var item = new GameClient.SActivityReward();
        m_core.handleCompetitiveActivityInfo((int)GameClient.ActivityType.BattleTrials, 1, 900L, items);
        m_core.handleCompetitiveActivityInfo((int)GameClient.ActivityType.PlayPoint, 0, 700L, items);
        m_core.handleCompetitiveActivityInfo((int)GameClient.ActivityType.ActivityType_VipDay, 1, 500L, items);
        m_core.handleGetActivityReward((int)GameClient.ActivityType.WingPower, 4, 2);
        m_core.handleSendItemState((int)GameClient.ActivityType.PlayPoint, item);

        // the trials' and sports gift's screens read state, end time, items; the play-point screen the whole answer
        Assert.Equal(new object[] { 1, 900L, items }, m_listener.Of("HandleBattleTrialsStatusCmd"));
        Assert.Equal(new object[] { (int)GameClient.ActivityType.PlayPoint, 0, 700L, items }, m_listener.Of("handlePlayPointInfo"));
        Assert.Equal(new object[] { 4, 2 }, m_listener.Of("HandleSportsGiftRewardCmd"));
        Assert.Equal(new object[] { item }, m_listener.Of("handlePlayPointItemRefresh"));
        Assert.Null(m_listener.Of("HandleSportsGiftStatusCmd"));
        Assert.Null(m_listener.Of("HandleBattleTrialsRewardCmd"));
        Assert.Equal(3, m_listener.Heard.Count(h => h.m_cmd == "handleCompetitiveActivityInfo"));
    }

    // The lobby once its level has loaded (the core's global values those given).
    static EldaRaCore Lobby(params (string Name, double Value)[] coreGlobals)
    {
        EldaRaCore core = Boot.ToLobby("Liu", coreGlobals);
        Boot.RunUntil(() => Boot.Find("LoadingSystem") == null);
        Boot.Sent();
        return core;
    }

    // The lobby's reward button asks the core for the competitive activities and opens the
    // welfare hub; its back button closes it.
    [Fact]
    public void TheRewardButtonOpensTheWelfareHubAndItsBackButtonClosesIt()
    {
        Lobby();
        Boot.Click("Button_Reward", 30);
        Assert.NotNull(Boot.Find("WelfareSysPanel"));
        Assert.Contains("getCompetitiveActivityInfo", Boot.Sent());

        Boot.Click("Button_Back");
        Assert.Null(Boot.Find("WelfareSysPanel"));
    }

    // From the lobby's Activity button: the welfare panel opens over the lobby (it goes back
    // first, and the way back ends in the lobby).
    [Fact]
    public void TheActivityButtonOpensTheWelfarePanelOverTheLobby()
    {
        EldaRaCore core = Lobby();
        Boot.Click("Button_Activity", 30);
        Assert.NotNull(Boot.Find("WelfareSysPanel"));
        Assert.Equal(ESubSys.LOBBY, core.CurSubSys);
        Assert.NotNull(Boot.Find("LobbySystem"));
    }

    // The core's online-time status (5 minutes online, a reward at 10 minutes not yet taken)
    // shows the lobby's online button; the panel shows the time and the core's reward row, asks for
    // the status and claims the reward not yet taken, by its id; once the status has it ready, its
    // button claims it, and the core's answer (taken) shows its rewards. A hot update that adds a
    // reward at 20 minutes asks for the status again, and the lobby counts down to that reward.
    [Fact]
    public void TheOnlineRewardButtonShowsTheTimeOnlineAndClaimsTheRewardNotYetTaken()
    {
        EldaRaCore core = Lobby();
        Assert.Null(Boot.Find("Button_OnlineReward"));
        CoreHost.putOnlineRewardData(new GameClient.SOnlineRewardActivityItem { item_id_ = 1, award_seconds_ = 600, rewards_ = Rewards(5) });
        OnlineStatus(core, 300, 0);

        Boot.Click("Button_OnlineReward", 60);
        Assert.Equal("[CAEFFF]今日在线[-][5AFF7D]5[-][CAEFFF]分钟[-]", Boot.Text("Label_TotalTime"));
        Assert.Equal("10", Boot.Text("OnLineItem/Label_Time"));
        Assert.Equal("5", Boot.Text("Con_Items/0/Label_ItemCount"));
        Assert.Equal(new[] { "onlineGetStatus", "onlineGetAwardItem 1" }, Boot.Sent());
        OnlineStatus(core, 300, 1);
        Boot.Click("Button_Get");
        Assert.Equal(new[] { "onlineGetAwardItem 1", "onlineGetStatus" }, Boot.Sent());
        Boot.Core<ClientImport.THandleSingleOnlineRewardStatus>("set_handleSingleOnlineRewardStatus")(core.local_client_id_, 1, 600, 2);
        EngineLoop.RunFrames(5);
        Assert.Equal("5", Boot.Find("RewardBoxDialog").GetComponentByName<UILabel>("Label_ItemCount").text);

        CoreHost.putOnlineRewardData(new GameClient.SOnlineRewardActivityItem { item_id_ = 2, award_seconds_ = 1200, rewards_ = Rewards(5) });
        OnlineTableUpdated(core);
        Assert.Equal(new[] { "onlineGetStatus" }, Boot.Sent());
        OnlineStatus(core, 300, 2, 0);
        EngineLoop.RunFrames(1, 1.5f);
        Assert.Equal("14分59秒", Boot.Text("Label_RemainTime"));
    }

    // With the first reward taken and the second ready, opening the online panel claims the
    // second, by its item id. A hot update that leaves the second alone in the table: the status
    // that follows shows it in the first row.
    [Fact]
    public void TheOnlinePanelClaimsTheFirstRewardNotYetTakenByItsId()
    {
        EldaRaCore core = Lobby();
        CoreHost.putOnlineRewardData(new GameClient.SOnlineRewardActivityItem { item_id_ = 1, award_seconds_ = 600, rewards_ = Rewards(5) });
        CoreHost.putOnlineRewardData(new GameClient.SOnlineRewardActivityItem { item_id_ = 2, award_seconds_ = 1200, rewards_ = Rewards(5) });
        OnlineStatus(core, 1500, 2, 1);
        Boot.Sent();

        Boot.Click("Button_OnlineReward", 60);
        Assert.Contains("onlineGetAwardItem 2", Boot.Sent());

        CoreHost.putOnlineRewardData(null);
        CoreHost.putOnlineRewardData(new GameClient.SOnlineRewardActivityItem { item_id_ = 2, award_seconds_ = 1200, rewards_ = Rewards(5) });
        OnlineTableUpdated(core);
        OnlineStatus(core, 1500, 2, 1);
        Assert.Equal("20", Boot.Text("OnLineItem/Label_Time"));
    }

    // The core's online-time status: the seconds online, then each reward's state, the Nth reward
    // (item id N) at N times 10 minutes.
    static void OnlineStatus(EldaRaCore core, int online, params int[] states)
    {
        Boot.Core<ClientImport.THandleBeginOnlineRewardStatus>("set_handleBeginOnlineRewardStatus")(core.local_client_id_, online, 1);
        for (int i = 0; i < states.Length; i++)
            Boot.Core<ClientImport.THandleOnlineRewardStatus>("set_handleOnlineRewardStatus")(core.local_client_id_, i + 1, 600 * (i + 1), states[i]);
        Boot.Core<ClientImport.THandleEndOnlineRewardStatus>("set_handleEndOnlineRewardStatus")(core.local_client_id_);
        EngineLoop.RunFrames(5);
    }

    // The core's hot update of the online-time table, as the welfare hub hears it.
    static void OnlineTableUpdated(EldaRaCore core)
    {
        var types = new byte[100];
        types[0] = (byte)GameClient.ActivityType.ActivityType_OnLineTime;
        Boot.Core<ClientImport.ThandleCommerceConfigHotUpdate>("set_handleCommerceConfigHotUpdate")(core.local_client_id_, "OnlineReward.csv", types, 1);
        EngineLoop.RunFrames(5);
    }

    // A carnival's reward list as the core's tables hold it: that reward (money) alone.
    static IntPtr[] Rewards(int count)
    {
        var rewards = new IntPtr[10];
        rewards[0] = Boot.Native(new GameClient.PlayerReward { reward_type_ = 1, reward_count_ = count });
        return rewards;
    }

    // The core's carnival status (in its bonus phase, 25 hours left) shows the lobby's
    // carnival button; the panel counts the time down and lists the core's task (the server's
    // progress on it), and its target button shows the core's point reward; its close button closes it.
    [Fact]
    public void TheCarnivalButtonOpensTheCarnivalWithTheCoresTimeLeftTasksAndRewards()
    {
        EldaRaCore core = Lobby();
        Assert.Null(Boot.Find("Button_OpenActivity"));
        CoreHost.putCarnivalItemData(new GameClient.SCarnivalItemsData { mainType_ = 1, secondType_ = 1, completeValue_ = 3, c_desc_ = "Win three fights", id_ = 5,
            c_jumpSys_ = "", c_mainIcon_ = "", c_mainTitle_ = "", c_secondTitle_ = "Fights", showProgress_ = 1, startDay_ = 1, c_targetType_ = "0", rewards_ = Rewards(500) });
        CoreHost.putCarnivalConfigData(new GameClient.SCarnivalConfigData { maxPoint_ = 100, c_title_ = "Points", c_desc_ = "Collect", rewards_ = Rewards(800), check_points_ = new int[10] });
        Boot.Core<ClientImport.ThandleCarnivalItemStatus>("set_handleCarnivalItemStatus")(core.local_client_id_, 5, (int)GameClient.ECarnivalTaskStatus.TaskDoing, 1, 0);
        Boot.Core<ClientImport.ThandleCarnivalGlobaleStatus>("set_handleCarnivalGlobaleStatus")(core.local_client_id_, (int)GameClient.ECarnivalSystemStatus.SystemCarnivalBonus, 30, 0, 2, 25 * 3600, 0);
        EngineLoop.RunFrames(5);

        Boot.Click("Button_OpenActivity", 30);
        Assert.Equal("01:00:00", Boot.Text("Label_Countdown"));
        Assert.Equal(("Fights", "Win three fights", "1/3", "500"), (Boot.Text("Label_Title"), Boot.Text("Label_Description"), Boot.Text("Label_Progress"), Boot.Text("Label_ItemCount")));
        Boot.Click("Button_Target");
        Assert.Equal(("Points", "800"), (Boot.Text("Label_TipsTitle"), Boot.Text("Label_ItemCount")));
        Boot.Click("Button_Close");
        Assert.Null(Boot.Find("CarnivalPanel"));
    }

    // The server's holiday carnival (open, an hour left, the core's task 7 among the player's)
    // and the core's status show the lobby's button; the carnival counts the time down and lists
    // the core's task in progress (its go button), and its target button shows the core's point
    // reward; its close button closes it.
    [Fact]
    public void TheHolidayCarnivalButtonOpensTheCarnivalWithTheServersTimeLeftAndTheCoresTasks()
    {
        EldaRaCore core = Lobby();
        Assert.Null(Boot.Find("Button_FestiCarnival"));
        CoreHost.putHolidayCarnivalItemData(new GameClient.SHolidayCarnivalItemsData { mainType_ = 1, secondType_ = 1, completeValue_ = 2, c_desc_ = "Beat two bosses", id_ = 7,
            c_jumpSys_ = "", c_mainIcon_ = "", c_mainTitle_ = "", c_secondTitle_ = "Bosses", showProgress_ = 1, startDay_ = 1, c_targetType_ = "0", rewards_ = Rewards(300) });
        CoreHost.putHolidayCarnivalConfigData(new GameClient.SHolidayCarnivalConfigData { maxPoint_ = 100, c_title_ = "Feast points", c_desc_ = "Collect", index_ = 3, rewards_ = Rewards(900), check_points_ = new int[10] });
        Boot.Message(core, EMsgCmdID.CMD_HOILDAY_INFO, 1, 3, 100, 3600L);
        Boot.Message(core, EMsgCmdID.CMD_HOILDAY_DETAILINFO, 1u, 7);
        Boot.Core<ClientImport.ThandleHoildayCarnivalItemStatus>("set_handleHoildayCarnivalItemStatus")(core.local_client_id_, 7, (int)GameClient.ECarnivalTaskStatus.TaskDoing, 1, 0);
        Boot.Core<ClientImport.ThandleHoildayCarnivalGlobaleStatus>("set_handleHoildayCarnivalGlobaleStatus")(core.local_client_id_, (int)GameClient.ECarnivalSystemStatus.SystemCarnivalBonus, 30, 0, 2, 0, 0);
        EngineLoop.RunFrames(5);

        Boot.Click("Button_FestiCarnival", 30);
        Assert.Equal("01:00:00", Boot.Text("Label_Countdown"));
        Assert.Equal(("Bosses", "Beat two bosses", "300"), (Boot.Text("Label_Title"), Boot.Text("Label_Description"), Boot.Text("Label_ItemCount")));
        Assert.NotNull(Boot.Find("Button_Go"));
        Boot.Click("Button_Target");
        Assert.Equal(("Feast points", "900"), (Boot.Text("Label_TipsTitle"), Boot.Text("Label_ItemCount")));
        Boot.Click("Button_Close");
        Assert.Null(Boot.Find("Label_Countdown"));
    }

    // The core's zero-profit flag (ending in an hour) shows the lobby's zero-reward button,
    // whose prompt counts the hour down; its background closes it.
    [Fact]
    public void TheZeroRewardPromptCountsDownToTheCoresEndTime()
    {
        Lobby(("IDIPZeroProfitFlag", 1), ("IDIPZeroProfitEndTime", GameClient.getDateSec() + 3600));

        Boot.Click("Button_ZeroReward");
        Assert.StartsWith("00:59:5", Boot.Text("Label_Time"));
        Boot.Click("Sprite_BlackBg");
        Assert.Null(Boot.Find("Label_Time"));
    }

    // A message the core hands on as numbers (handleCommonMessage): each one boxed in native memory.
    static void CommonMessage(EldaRaCore core, GameClient.EDll2CS msg, params int[] numbers)
    {
        var objs = new IntPtr[30];
        for (int i = 0; i < numbers.Length; i++)
        {
            objs[i] = Marshal.AllocHGlobal(Marshal.SizeOf<GameClient.SIntObj>());
            Marshal.StructureToPtr(new GameClient.SIntObj { m_data = numbers[i] }, objs[i], false);
        }
        Boot.Core<ClientImport.ThandleCommonMessage>("set_handleCommonMessage")(core.local_client_id_, (int)msg, numbers.Length, objs);
        EngineLoop.RunFrames(5);
        Array.ForEach(objs, Marshal.FreeHGlobal);
    }

    // The core's pray-lots window (open from yesterday to tomorrow) shows the lobby's button;
    // entering asks for the window, and once the core confirms it, for the player's lots; the
    // core's lots open the screen (score, rank, the core's rank rewards: the first and 2nd to 5th
    // places), whose draw button asks for a draw; a draw with two hits shows the core's reward for
    // two hits.
    [Fact]
    public void ThePrayLotsPartyOpensWithTheCoresLotsAndDraws()
    {
        EldaRaCore core = Lobby();
        int now = (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
        CoreHost.putGlobalVar("GV_PrayLotsDaily_EndTime", 23.3);
        CoreHost.putItemData(new GameClient.SItemData { item_sid_ = 301, itemName_ = "Jade" });
        CoreHost.putPrayLotsRankData(1, new GameClient.SPrayLotsRankAward { m_RankBgn = 1, m_RankEnd = 1, m_RewardID = 301, m_RewardCount = 3 });
        CoreHost.putPrayLotsRankData(1, new GameClient.SPrayLotsRankAward { m_RankBgn = 2, m_RankEnd = 5, m_RewardID = 301, m_RewardCount = 1 });
        CoreHost.putPrayLotsHitReward(2, new GameClient.PlayerReward { reward_type_ = 1, reward_count_ = 50 });
        Assert.Null(Boot.Find("Button_Sortition"));
        CommonMessage(core, GameClient.EDll2CS.EDll2CS_GetPrayLotsInfo, now - 86400, now + 86400, 1);

        Boot.Click("Button_Sortition");
        Assert.Equal(new[] { "praylotsmsg 4 0" }, Boot.Sent());
        CommonMessage(core, GameClient.EDll2CS.EDll2CS_GetPrayLotsInfo, now - 86400, now + 86400, 1);
        Assert.Equal(new[] { "praylotsmsg 3 0" }, Boot.Sent());
        // 2 of 5 lots drawn, 120 points, first in the ranking
        CommonMessage(core, GameClient.EDll2CS.EDll2CS_RefreshPrayLots, 2, 5, 120, 0, 1);
        Assert.Equal("120", Boot.Text("lb_currScore"));
        Assert.Equal("1", Boot.Text("lb_rankingNum"));
        Assert.Equal("[FBE657]第一名[-] \n[DB4FF8]2-5名[-] \n", Boot.Text("lb_rewardDes"));
        Assert.Equal("[DB4FF8]Jade[-][DB4FF8]x1[-] \n", Boot.Text("lb_reward_02"));

        Boot.Click("Btn_Sortition");
        Assert.Equal(new[] { "praylotsmsg 1 0" }, Boot.Sent());
        CommonMessage(core, GameClient.EDll2CS.EDll2CS_RefreshPrayLots, 12375, 5, 150, 0, 2);
        EngineLoop.RunFrames(30);
        Assert.Equal("50", Boot.Find("RewardBoxDialog").GetComponentByName<UILabel>("Label_ItemCount").text);
    }

    // The server's time-limited god-card event (open, the player's and the server's scores)
    // shows the lobby's button, which opens the event with those scores; the event's end closes it.
    [Fact]
    public void TheTimeGodEventShowsTheServersScoresAndClosesWhenItEnds()
    {
        EldaRaCore core = Lobby();
        Assert.Null(Boot.Find("Button_TimeGod"));
        long now = (long)GameClient.getDateSec();
        // open, begin, end, remain, the player's score, the server's, no god scores, no top list
        Boot.Message(core, EMsgCmdID.CMD_TIME_LIMIT_GOD_CARD_INFO, 1, now - 60, now + 3600, 3600L, 30, 900, 0, 0);

        Boot.Click("Button_TimeGod");
        Assert.Equal("30", Boot.Text("Label_PlayerScore"));
        Assert.Equal("900", Boot.Text("Label_ServerScore"));
        Boot.Message(core, EMsgCmdID.CMD_TIME_LIMIT_GOD_CARD_INFO, 0);
        Assert.Null(Boot.Find("Label_PlayerScore"));
        Assert.Null(Boot.Find("Button_TimeGod"));
    }

    // The server's drop-ranking event, when its first field is 1, shows the lobby's button;
    // the event asks for its state and the rankings, and the answer shows the items gathered.
    [Fact]
    public void TheDropRankingEventAsksForItsRankingsAndShowsTheItemsGathered()
    {
        EldaRaCore core = Lobby();
        Assert.Null(Boot.Find("Button_DropItemRanking"));
        long now = (long)GameClient.getDateSec();
        // 1, 0, begin, end, now, the time left to claim, the gathered item, 12 gathered, no items
        Boot.Message(core, EMsgCmdID.CMD_DROP_RANK_ACTIVITY_INFO, 1, 0, now - 60, now + 3600, now, 0L, 7, 12, 0);

        Boot.Click("Button_DropItemRanking", 30);
        Assert.Equal(new[] { "getDropRankActivityInfo", "handleBillBoardTop", "getSortTop 5" }, Boot.Sent().Take(3));
        Boot.Message(core, EMsgCmdID.CMD_DROP_RANK_ACTIVITY_INFO, 1, 0, now - 60, now + 3600, now, 0L, 7, 12, 0);
        Assert.Equal("12", Boot.Text("Label_HaveItemCount"));
    }

    // The choose-a-reward gift's state as the server sends it: begin, end, state, config, the
    // activity (1: open), drawn, option 0 (a month card, a type, today's and 3 rewards to choose).
    static void SelectGiveState(EldaRaCore core, int chosen)
    {
        long now = (long)GameClient.getDateSec();
        Boot.Message(core, EMsgCmdID.CMD_COMOM_SYN_SELECT_GIVE_ACT, now - 60, now + 86400, 0, 30, 1, 0, 0, -1, chosen,
            1, 0, 100, 1, 0, 200, 1, 0, 300, 1, 0, 400);
    }

    // The server's choose-a-reward gift shows the lobby's button; the gift asks for its state,
    // and a reward chosen for tomorrow is confirmed to the server; once chosen, no other is.
    [Fact]
    public void TheChooseARewardGiftSendsTheRewardChosenForTomorrow()
    {
        EldaRaCore core = Lobby();
        Assert.Null(Boot.Find("SelectRewardGive"));
        SelectGiveState(core, -1);

        Boot.Click("SelectRewardGive", 30);
        Assert.Contains("commerceAct_singleoperate 56 0", Boot.Sent());
        SelectGiveState(core, -1);
        Boot.Click("RewardItem_Select2");
        Boot.Click("Button_SelectReward");
        Assert.Equal(new[] { "commerceAct_singleoperate 56 1 2" }, Boot.Sent());

        SelectGiveState(core, 2);
        Boot.Click("RewardItem_Select3");
        Assert.Equal("已经选择过了~", Flash());
    }

    // A state with nothing to choose for tomorrow (0) shows the gift without its choice.
    [Fact]
    public void TheChooseARewardGiftWithNoChoiceForTomorrowHidesTheChoice()
    {
        EldaRaCore core = Lobby();
        SelectGiveState(core, -1);
        Boot.Click("SelectRewardGive", 30);
        SelectGiveState(core, -1);
        Assert.NotNull(Boot.Find("Container_SelectReward"));

        SelectGiveState(core, 0);
        Assert.Null(Boot.Find("Container_SelectReward"));
        Assert.NotNull(Boot.Find("Container_ActivityOver"));
    }

    // The last notice, faded or not.
    static string Flash()
    {
        return EldaRaCore.GetIntance().GetUICameraGO().GetGameObjectByName("FlashDialog").GetComponentByName<UILabel>("Label_Content").text;
    }

    // The server's returning-player state shows the lobby's button, which opens the pack with
    // the time left (a day); its close button closes it.
    [Fact]
    public void TheReturningPlayerPackOpensFromTheLobbyWhileTheServerHasItOpen()
    {
        EldaRaCore core = Lobby();
        Assert.Null(Boot.Find("Button_RegressionPack"));
        long now = (long)GameClient.getDateSec();
        // no bound friend, open, a 7-day cycle, ends in a day, no tasks
        Boot.Message(core, EMsgCmdID.CMD_BACK_FLOW, 0, "", 1, 7, 1, 2, 3, 0, 0, 0, 0, 0f, 10, now + 86400, (byte)0, (byte)0, 0, 0, 0, 0);

        Boot.Click("Button_RegressionPack", 30);
        Assert.StartsWith("23:5", Boot.Text("Label_Countdown"));

        Boot.Click("Button_Close");
        Assert.Null(Boot.Find("RegressPackPanel"));
    }

    [Fact]
    public void TheCarnivalAnswersCarryWhatTheirScreensRead()
    {
        Listen();
        var info = new GameClient.HoildayActInfo();
        m_core.handleHoildayCarnivalInfo(info);
        m_core.HandleCarnivalItemStatusCmd(5, (int)GameClient.ECarnivalTaskStatus.TaskHadComplish, 3, 40);
        m_core.HandleHoildayCarnivalItemStatusCmd(6, (int)GameClient.ECarnivalTaskStatus.TaskHadGetBonus, 1, 50);

        Assert.Equal(new object[] { info }, m_listener.Of("hoildayCarnivalActInfo"));
        // a task's state, as the carnivals read it: the task, its progress, state and the points
        var task = (CarnivalServerData)m_listener.Of("HandleCarnivalItemStatusCmd")[0];
        Assert.Equal((5, 3, GameClient.ECarnivalTaskStatus.TaskHadComplish, 40), (task.id, task.progress, task.state, task.point));
        var festiTask = (FestiCarnivalServerData)m_listener.Of("HandleHoildayCarnivalItemStatusCmd")[0];
        Assert.Equal((6, 1, GameClient.ECarnivalTaskStatus.TaskHadGetBonus, 50), (festiTask.id, festiTask.progress, festiTask.state, festiTask.point));
    }

    // The core's index record of an activity (id 900, shown to all).
    static void Index(GameClient.ActivityType type, string description, string items = "")
    {
        CoreHost.putActivityIndexItem(new GameClient.SActivityIndexItem { title_ = "", description_ = description, item_indexs_ = items, icon_ = "", corner_mark_ = "", activity_id_ = 900, activity_type_ = (int)type, activity_show_ = 1 });
    }

    // The welfare hub with the core's index record of one activity (shown to all, with that
    // description) and the server's sort index running it: the reward button opens the hub on its
    // tab; the commands sent.
    static List<string> WelfareTab(EldaRaCore core, GameClient.ActivityType type, string description = "", string items = "")
    {
        Index(type, description, items);
        long now = (long)GameClient.getDateSec();
        Boot.Message(core, EMsgCmdID.CMD_ACTIVITY_SORT_INDEX, 0, 1, 900, (int)type, now - 60, now + 86400);
        Boot.Click("Button_Reward", 30);
        return Boot.Sent();
    }

    // The hub opens on the monthly sign-in with the count of the core's last sign-in (3 this
    // month, none today); the next day of the core's sign-in table signs in, and the core's answer
    // shows its reward.
    [Fact]
    public void TheWelfareHubOpensOnTheSignInAndSignsInTheNextDay()
    {
        EldaRaCore core = Lobby();
        var signIn = Boot.Core<ClientImport.ThandleSignIn>("set_handleSignIn");
        signIn(core.local_client_id_, 0, 0, 3);
        CoreHost.putSignInData(4, new GameClient.SSignInData { money_num_ = 5 });

        WelfareTab(core, GameClient.ActivityType.ActivityType_Sign);
        Assert.Equal("[85d8ff]本月已累计签到[-]3[85d8ff]次[-]", Boot.Text("Label_SignNumTips"));
        Boot.Click("4");
        Assert.Equal(new[] { "signIn" }, Boot.Sent());
        signIn(core.local_client_id_, 1, 0, 4);
        EngineLoop.RunFrames(5);
        Assert.NotNull(Boot.Find("RewardBoxDialog"));
    }

    // The login-days reward (3 days in the core's globals; the player made today, on day 2)
    // opens from the hub with a row a day, each with the core's rewards of that day; the first
    // day's button asks for its reward, and the core's answer shows it, and the day, taken in the
    // core, as received after the others.
    [Fact]
    public void TheLoginDaysRewardClaimsADayReachedAndShowsItReceived()
    {
        EldaRaCore core = Lobby();
        CoreHost.putGlobalVar("GV_SignActivityAllDay", 3);
        CoreHost.putGlobalVar("GV_ActInvalidDay", 7);
        CoreHost.putActivityReward(1, 0, 0, new GameClient.PlayerReward { reward_type_ = 1, reward_count_ = 5 });
        CoreHost.putActivityReward(2, 0, 0, new GameClient.PlayerReward { reward_type_ = 1, reward_count_ = 9 });
        IntPtr player = Boot.Native(new GameClient.SUserPlayer { playerID_ = 7, playerName_ = "Liu", create_time_ = (long)GameClient.getDateSec(), player_log_days_ = 2 });
        Boot.Core<ClientImport.ThandlePlayerInit>("set_handlePlayerInit")(core.local_client_id_, player, "Liu");

        WelfareTab(core, GameClient.ActivityType.ActivityType_DailyReward);
        Assert.True(Boot.Shows("第三天"));
        Assert.Equal("5", Boot.Text("DailyRewardItem/ItemGrid/RewardItemPrefab/Label_ItemCount"));
        Assert.True(Boot.Shows("9"));
        Boot.Click("Btn");
        Assert.Equal(new[] { "getSignActivityReward 1" }, Boot.Sent());
        CoreHost.putActivityReward(1, 0, 1, null);
        var rewards = new IntPtr[10];
        rewards[0] = Boot.Native(new GameClient.PlayerReward { reward_type_ = 1, reward_count_ = 5 });
        Boot.Core<ClientImport.ThandleSignActReward>("set_handleSignActReward")(core.local_client_id_, 1, rewards);
        EngineLoop.RunFrames(5);
        Assert.Equal("5", Boot.Find("RewardBoxDialog").GetComponentByName<UILabel>("Label_ItemCount").text);
        Assert.Equal("第一天", Boot.Find("Recieved").transform.parent.Find("DayText").GetComponent<UILabel>().text);
        Assert.Equal("第二天", Boot.Text("DailyRewardItem/DayText"));
    }

    // A hundred-day login reward names its hundredth day in numerals ("一百", the tens digit
    // zero).
    [Fact]
    public void TheLoginDaysRewardNamesTheHundredthDay()
    {
        EldaRaCore core = Lobby();
        CoreHost.putGlobalVar("GV_SignActivityAllDay", 100);
        CoreHost.putGlobalVar("GV_ActInvalidDay", 7);
        CoreHost.putActivityReward(100, 0, 0, new GameClient.PlayerReward { reward_type_ = 1, reward_count_ = 5 });
        IntPtr player = Boot.Native(new GameClient.SUserPlayer { playerID_ = 7, playerName_ = "Liu", create_time_ = (long)GameClient.getDateSec(), player_log_days_ = 100 });
        Boot.Core<ClientImport.ThandlePlayerInit>("set_handlePlayerInit")(core.local_client_id_, player, "Liu");

        WelfareTab(core, GameClient.ActivityType.ActivityType_DailyReward);
        Assert.True(Boot.Shows("第一百天"));
    }

    // A wing gift among the claimed day's rewards is used when the reward box closes; a
    // diamond reward whose id is an item's is not.
    [Fact]
    public void TheLoginDaysWingGiftIsUsedWhenTheRewardBoxCloses()
    {
        EldaRaCore core = Lobby();
        CoreHost.putGlobalVar("GV_SignActivityAllDay", 3);
        CoreHost.putGlobalVar("GV_ActInvalidDay", 7);
        IntPtr player = Boot.Native(new GameClient.SUserPlayer { playerID_ = 7, playerName_ = "Liu", create_time_ = (long)GameClient.getDateSec(), player_log_days_ = 2 });
        Boot.Core<ClientImport.ThandlePlayerInit>("set_handlePlayerInit")(core.local_client_id_, player, "Liu");
        CoreHost.putItemData(new GameClient.SItemData { item_sid_ = 303, item_effect_ = (byte)ItemEffect.ITEM_EFFECT_EQUIP_WINGS });
        CoreHost.putItemData(new GameClient.SItemData { item_sid_ = 304 });

        WelfareTab(core, GameClient.ActivityType.ActivityType_DailyReward);
        Boot.Click("Btn");
        var rewards = new IntPtr[10];
        rewards[0] = Boot.Native(new GameClient.PlayerReward { reward_type_ = (byte)GameClient.ERewardType.ERewardType_Money, reward_id_ = 304, reward_count_ = 5 });
        rewards[1] = Boot.Native(new GameClient.PlayerReward { reward_type_ = (byte)GameClient.ERewardType.ERewardType_Item, reward_id_ = 303, reward_count_ = 1 });
        Boot.Core<ClientImport.ThandleSignActReward>("set_handleSignActReward")(core.local_client_id_, 2, rewards);
        EngineLoop.RunFrames(60);
        Assert.DoesNotContain(Boot.Sent(), command => command.StartsWith("useItem"));
        Boot.Click("Button_Confirm");
        Assert.Equal(new[] { "useItem 303 1 1 1" }, Boot.Sent().Where(command => command.StartsWith("useItem")));
    }

    // The player's shop discount shows the hub's banner tab, which asks for the discount's
    // time; the server's answer shows its days.
    [Fact]
    public void TheShopDiscountBannerShowsTheServersDays()
    {
        EldaRaCore core = Lobby();
        CoreHost.putGlobalVar("ShopDiscountStat", 1);

        Assert.Contains("shopdiscount_time", WelfareTab(core, GameClient.ActivityType.ActivityType_WelfareShopDiscount, "Sale"));
        Boot.Message(core, EMsgCmdID.CMD_SHOP_DISCOUNT_INFO, "2026.12.13.10", "2026.12.20.22", 86400L);
        Assert.Equal("Sale", Boot.Text("Label_Description"));
        Assert.Equal("[32ffd1]12月13日10时-12月20日22时", Boot.Text("Label_TimeBeginEnd"));
    }

    // The server's shake event shows the lobby's beauty button, which opens the beauties of
    // the table. The one picked
    // listens after 4 s; one shake, then the valid 3 s, asks the core for the reward, whose
    // answer (50 of reward type 1, status 0) shows with her shake line; the back button closes all.
    [Fact]
    public void TheShakeEventOpensTheBeautiesOfItsTable()
    {
        EldaRaCore core = Lobby();
        Assert.Null(Boot.Find("Button_Beauty"));
        Boot.Message(core, EMsgCmdID.CMD_SHAKE_HEART_APPEAR);

        Boot.Click("Button_Beauty", 30);
        Boot.Click("Beauty0");
        EngineLoop.RunFrames(5, 1f);
        Input.SetAcceleration(Vector3.up * 3);
        EngineLoop.Step();
        Input.SetAcceleration(Vector3.zero);
        EngineLoop.RunFrames(20, 0.25f);
        Assert.Equal(new[] { "shakeReceiveReward 1" }, Boot.Sent());
        Boot.Message(core, EMsgCmdID.CMD_GET_SHAKE_REWARD, 1, 0, 50, 1, 0, 1);
        Assert.True(Boot.Shows("50") && Boot.Shows("好运来了"));
        Boot.Click("Button_Back");
        Assert.Null(Boot.Find("Beautys"));
    }

    // The server's strengthen promotion (open, two hours left, its row 1) opens from the hub
    // with the time left, the index's description and the icons of the core's row (put as Player
    // puts it); its button goes to the system the row names.
    [Fact]
    public void TheStrengthenPromotionOpensFromTheHubWithItsDescriptionAndTimeLeft()
    {
        EldaRaCore core = Lobby();
        CoreHost.putEnhancePromotion(new GameClient.SEnhancePromotion { id_ = 1, c_headIcon_ = "rank", c_childIcon_ = "painting", c_jumpSys_ = "Friend" });
        long now = (long)GameClient.getDateSec();
        Boot.Message(core, EMsgCmdID.CMD_ENHANCE_PROMOTION_MESSAGE, 1, now - 60, now + 7200, 7200L, 1, 1);

        WelfareTab(core, GameClient.ActivityType.ActivityType_EnhancePromotion, "Strengthen at half cost");
        Assert.Equal("倒计时:[32ffd1]02:00:00[-]", Boot.Text("Label_TimeCountDown"));
        Assert.Equal("Strengthen at half cost", Boot.Text("Label_Description"));
        Assert.Equal("rank", Boot.Find("Sprite_TitleIcon").GetComponent<UISprite>().spriteName);
        Boot.Click("Button_Go", 30);
        Assert.Equal(ESubSys.Friend, core.CurSubSys);
    }

    // The server's resource exchange (two hours left, item 5: exchangeable, 0 of 3 done, for
    // 10 souls, one coin) opens from the hub, the currencies named as SpecialItemInfoDataMap.csv
    // names them; its button asks to exchange item 5, and the server's success (item 5, 1) counts
    // one exchange.
    [Fact]
    public void TheResourceExchangeSendsTheExchangeAndCountsTheServersSuccess()
    {
        EldaRaCore core = Lobby();
        Boot.Message(core, EMsgCmdID.CMD_ITEM_EXCHANGE_ACTIVITY_INFO, 7200L, 1, 5, 1, 0, 3, 1, (byte)2, 0, 10f, 1, (byte)1, 3, 1f);

        WelfareTab(core, GameClient.ActivityType.ActivityType_ResourceExchange);
        Assert.Equal("[5aff7d]0/3[-]", Boot.Text("Label_Num"));
        Assert.Equal(new[] { "将魂*10 ", "金币*1 " }, new[] { Boot.Text("Label_Description_0"), Boot.Text("Label_Description_2") });
        Boot.Click("Btn");
        Assert.Equal(new[] { "exchangeItemExchangeRewards 5" }, Boot.Sent());
        Boot.Message(core, EMsgCmdID.CMD_ITEM_EXCHANGE_ACTIVITY_REWARD, 5, 1);
        Assert.Equal("[5aff7d]1/3[-]", Boot.Text("Label_Num"));
    }

    // The server's activity-points reward (open, two hours left, the table's tier 1 complete)
    // opens from the hub with the index's description, the time left and the tier, whose button
    // asks for its reward.
    [Fact]
    public void TheActivityPointsRewardOpensFromTheHubAndClaimsATierComplete()
    {
        EldaRaCore core = Lobby();
        long now = (long)GameClient.getDateSec();
        int type = (int)GameClient.ActivityType.ACTIVITY_PLAY_POINT_REWARD;
        Boot.Message(core, EMsgCmdID.CMD_LIMIT_TIME_COMPETITIVE_ACTIVIYT_INFO, type, 1, now + 7200, 1, 1, (int)EPlayPointState.Complete, 100, 100);

        WelfareTab(core, GameClient.ActivityType.ACTIVITY_PLAY_POINT_REWARD, "Points");
        Assert.True(Boot.Shows("Points"));
        Assert.StartsWith("倒计时[32ffd1]:01:59:", Boot.Text("Label_Time"));
        Assert.True(Boot.Shows("Spend 100 points"));
        Boot.Click("Button_Get");
        Assert.Equal(new[] { "getActivityReward " + type + " 1" }, Boot.Sent());
    }

    // The server's share gift (open for a day, one reward, ready to claim) opens from the hub
    // with the core's rewards of that gift, and asks for its state; its claim button asks for the
    // share status, and the server's answer (received) shows the gift as taken and its rewards.
    [Fact]
    public void TheShareGiftClaimsItsRewardAndShowsItTaken()
    {
        EldaRaCore core = Lobby();
        long now = (long)GameClient.getDateSec();
        // open, begin, end, remain, the activity, one reward (order 1: 5 of money), ready (1)
        Boot.Message(core, EMsgCmdID.CMD_SHARE_A_GIFT_INFO, 1, now - 60, now + 86400, 86400L, 7, 1, 1, 0, 0, 5f, (int)ActivityMixRewardState.Complete);
        CoreHost.putShareAGiftData(new GameClient.SShareGiftRewards { guid_ = 1, rewards_ = Rewards(5) });

        Assert.Contains("requestSharedAllInfo", WelfareTab(core, GameClient.ActivityType.ActivityType_ShareGift));
        Assert.Equal("5", Boot.Text("Con_Item/RewardItemPrefab/Label_ItemCount"));
        Boot.Click("Button_Get");
        Assert.Equal(new[] { "requestSharedStatus" }, Boot.Sent());
        Boot.Message(core, EMsgCmdID.CMD_SHARE_A_GIFT_CAN_REWARD, (int)ActivityMixRewardState.Received);
        Assert.NotNull(Boot.Find("Sprite_Complete"));
        Assert.Null(Boot.Find("Button_Get"));
        Assert.Equal("5", Boot.Find("RewardBoxDialog").GetComponentByName<UILabel>("Label_ItemCount").text);
    }

    // The server's drop-item exchange (a day left; offer 2: 3 exchanges left, for 1 coin, one
    // reward) opens from the hub; its button asks to exchange offer 2, and the server's success
    // (offer 2, 2 left) shows the exchanges left.
    [Fact]
    public void TheDropItemExchangeSendsTheExchangeAndShowsTheServersCountLeft()
    {
        EldaRaCore core = Lobby();
        Boot.Message(core, EMsgCmdID.CMD_COMOM_DROP_ACT_INFO, 1, 1, 86400L, 1, (byte)2, (byte)3, (byte)1, 1, (byte)1, 0, 1, 1, (byte)1, 0, 5);

        WelfareTab(core, GameClient.ActivityType.ActivityType_CrossArenaActivity, "Exchange");
        Assert.Equal("Exchange", Boot.Text("Label_Description"));
        Assert.Equal("剩余次数：3", Boot.Text("Label_LastTimes"));
        Boot.Click("Button_Exchange");
        Assert.Equal(new[] { "getDropReward 2" }, Boot.Sent());
        Boot.Message(core, EMsgCmdID.CMD_COMOM_DROP_ACT_REWARD_INFO, 0, (byte)2, (byte)1, 1, (byte)2, (byte)2, (byte)1);
        Assert.Equal("剩余次数：2", Boot.Text("Label_LastTimes"));
    }

    // An offer the server adds while the drop-item exchange is open (offer 4, one exchange
    // left) shows in a cell of its own beside offer 2.
    [Fact]
    public void TheDropItemExchangeShowsAnOfferTheServerAddsWhileOpen()
    {
        EldaRaCore core = Lobby();
        Boot.Message(core, EMsgCmdID.CMD_COMOM_DROP_ACT_INFO, 1, 1, 86400L, 1, (byte)2, (byte)3, (byte)1, 1, (byte)1, 0, 1, 1, (byte)1, 0, 5);
        WelfareTab(core, GameClient.ActivityType.ActivityType_CrossArenaActivity, "Exchange");

        Boot.Message(core, EMsgCmdID.CMD_COMOM_DROP_ACT_INFO, 1, 1, 86400L, 2, (byte)2, (byte)3, (byte)1, 1, (byte)1, 0, 1, 1, (byte)1, 0, 5,
            (byte)4, (byte)1, (byte)1, 1, (byte)1, 0, 1, 1, (byte)1, 0, 5);
        Assert.True(Boot.Shows("剩余次数：3"));
        Assert.True(Boot.Shows("剩余次数：1"));
    }

    // The core's status of a commerce event (the combat award: open, a day left, no items yet)
    // opens its tab from the hub with the index's description and a row for each of the index's
    // items that the core holds (item 7), with its rewards.
    [Fact]
    public void ACommerceEventOpensFromTheHubWithTheIndexsDescriptionAndItems()
    {
        EldaRaCore core = Lobby();
        Boot.Core<ClientImport.ThandleConsumeTotalStatus>("set_handleConsumeTotalStatus")(core.local_client_id_,
            (int)GameClient.ActivityType.ActivityType_CombatAward, 1, (long)GameClient.getDateSec() + 86400, new IntPtr[50], 0, 0);
        CoreHost.putActivityItem(new GameClient.SActivityItem { description_ = "Win 3 fights", item_id_ = 7, jump_sys_ = "", jump_talk_ = "", chest_rewards_ = Rewards(3) });

        WelfareTab(core, GameClient.ActivityType.ActivityType_CombatAward, "Fight on", "7#8");
        Assert.Equal("Fight on", Boot.Text("Label_Description"));
        Assert.True(Boot.Shows("Win 3 fights"));
        Assert.Equal("3", Boot.Text("Con_Item/RewardItemPrefab/Label_ItemCount"));
    }

    // The hub asks the core for the double drops; once the core reports them running
    // (activity 1), they open from the hub with their row of double_drop_reward_item, and its go
    // button leaves the hub for the campaign.
    [Fact]
    public void TheDoubleDropsOpenFromTheHubWithTheirTablesDescription()
    {
        EldaRaCore core = Lobby();
        Assert.Contains("getDropDoubleState", WelfareTab(core, GameClient.ActivityType.ActivityType_RewardDoubleActivity));
        Boot.Click("Button_Back");
        Boot.Core<ClientImport.ThandlePlayerDropDoubleState>("set_handlePlayerDropDoubleState")(core.local_client_id_, 1, 3600, 1);

        Boot.Click("Button_Reward", 30);
        Assert.Equal("Double drops in the campaign.", Boot.Text("Label_Description"));
        Boot.Click("Button_Go");
        Assert.Null(Boot.Find("WelfareSysPanel"));
    }

    // The server's extra-attempts event (open, a day left, one field open) opens from the hub
    // with the index's description; its go button leaves the hub.
    [Fact]
    public void TheExtraAttemptsEventOpensFromTheHubAndItsGoButtonLeavesIt()
    {
        EldaRaCore core = Lobby();
        long now = (long)GameClient.getDateSec();
        // open, begin, end, left, the activity, one field (type 1: open, doubled)
        Boot.Message(core, EMsgCmdID.CMD_ADDTIMES_ACTIVITY_INFO, 1, now - 60, now + 86400, 86400L, 3, 1, 1, 1, 1);

        WelfareTab(core, GameClient.ActivityType.ActivityType_AddChallengeCount, "More tries");
        Assert.Equal("More tries", Boot.Text("Label_Description"));
        Boot.Click("Button_Go");
        Assert.Null(Boot.Find("WelfareSysPanel"));
    }

    // The server's refresh-store event (open, a day left) opens from the hub with the index's
    // description; its go button leaves the hub for the shop (which has no shops from the core's
    // tables to show).
    [Fact]
    public void TheRefreshStoreEventOpensFromTheHubAndGoesToTheShop()
    {
        EldaRaCore core = Lobby();
        long now = (long)GameClient.getDateSec();
        Boot.Message(core, EMsgCmdID.CMD_VARIETY_STORE_INFO, 1, now - 60, now + 86400, 86400L);

        WelfareTab(core, GameClient.ActivityType.ActivityType_VarietyStore, "New wares");
        Assert.Equal("New wares", Boot.Text("Label_Description"));
        Boot.Click("Button_Go", 30);
        Assert.Null(Boot.Find("WelfareSysPanel"));
        Assert.Equal("没有任何商店可以查看", Flash());
    }

    // The core's double-drop event (activity 900 of its index, two hours left) opens from the
    // hub with that record's description, and its countdown runs from the core's data, not from
    // the hub's later events.
    [Fact]
    public void TheDoubleDropEventOpensFromTheHubWithItsRecordsDescriptionAndCountdown()
    {
        EldaRaCore core = Lobby();
        long now = (long)GameClient.getDateSec();
        Index(GameClient.ActivityType.ActivityType_AccLoginSendDouble, "Double drops");
        Boot.Core<ClientImport.ThandleDoubleDropActivityData>("set_handleDoubleDropActivityData")(core.local_client_id_, 900, now - 60, now + 7200, 7200, 0);
        EngineLoop.RunFrames(450);

        WelfareTab(core, GameClient.ActivityType.ActivityType_AccLoginSendDouble, "Double drops");
        Assert.Equal("Double drops", Boot.Text("Label_Description"));
        Assert.StartsWith("倒计时:[32ffd1]01:59:4", Boot.Text("Label_TimeCountDown"));
    }

    // The core's index showing the event showcase opens the hub on its picture.
    [Fact]
    public void TheEventShowcaseOpensFromTheHubOnItsPicture()
    {
        EldaRaCore core = Lobby();
        WelfareTab(core, GameClient.ActivityType.ActivityType_LimitedTimeShow);
        Assert.NotNull(Boot.Find("Texture_Show"));
    }

    // The core's open lucky day shows its tab; the hub opens on it and, with no draw state in
    // the core yet, asks for both draws' state and rewards.
    [Fact]
    public void TheLuckyDayOpensFromTheHubAndAsksForTheDrawsState()
    {
        EldaRaCore core = Lobby();
        int luckyDay = (int)GameClient.ActivityType.ActivityType_LuckyDay, jackpot = (int)GameClient.ActivityType.ActivityType_FortuneJackpot;
        Boot.Core<ClientImport.ThandleSetLuckActivityOpenFlag>("set_handleSetLuckActivityOpenFlag")(core.local_client_id_, luckyDay, 1);
        EngineLoop.RunFrames(5);

        var sent = WelfareTab(core, GameClient.ActivityType.ActivityType_LuckyDay);
        Assert.Equal(new[] { "requestLuckStatus " + luckyDay, "requestLuckStatus " + jackpot, "showLuck 0 " + luckyDay, "showLuck 0 " + jackpot }, sent.TakeLast(4));
    }

    // With the core's draw (its eight drop ids) and their rewards, the hub's lucky day shows
    // each card's reward in the draw's order, and asks for nothing; once the wash has turned the
    // cards over and shuffled them, a card picked draws it; a second card picked before the core
    // has answered the first draws nothing more.
    [Fact]
    public void TheLuckyDayShowsTheCoresRewardsOnItsCardsAndDrawsOneAfterTheWash()
    {
        EldaRaCore core = Lobby();
        int luckyDay = (int)GameClient.ActivityType.ActivityType_LuckyDay;
        Boot.Core<ClientImport.ThandleSetLuckActivityOpenFlag>("set_handleSetLuckActivityOpenFlag")(core.local_client_id_, luckyDay, 1);
        CoreHost.putSerialLuckActInfo(luckyDay, 0, 1, 0, new int[8], new[] { 8, 7, 6, 5, 4, 3, 2, 1 });
        for (int drop = 1; drop <= 8; drop++) CoreHost.putLuckRewardInfo(luckyDay, drop, new GameClient.PlayerReward { reward_type_ = 1, reward_count_ = drop * 100 });

        Assert.DoesNotContain(WelfareTab(core, GameClient.ActivityType.ActivityType_LuckyDay), c => c.StartsWith("requestLuckStatus"));
        Assert.Equal(new[] { "800", "700", "600", "500", "400", "300", "200", "100" }, Enumerable.Range(0, 8).Select(i => Boot.Find("LuckItem" + i).GetComponentInChildren<UILabel>().text));

        Boot.Click("WashBtn", 10);
        Boot.Click("LuckItem3/LuckItem3");
        Boot.Click("LuckItem5/LuckItem5");
        Assert.Equal(new[] { "getLuckReward 3 " + luckyDay }, Boot.Sent());
    }

    // The core's fight-rank status: the ranking ends in a day, the player's power (5000) and rank
    // (3), and the reward at 100 points ready to claim.
    static void FightRankStatus(EldaRaCore core)
    {
        IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf<GameClient.SFightRankData>());
        Marshal.StructureToPtr(new GameClient.SFightRankData { end_time_ = GameClient.getDateSec() + 86400, my_fight_ = 5000, my_rank_ = 3 }, data, false);
        var states = new IntPtr[20];
        states[0] = Marshal.AllocHGlobal(Marshal.SizeOf<GameClient.SFightRankState>());
        Marshal.StructureToPtr(new GameClient.SFightRankState { score_ = 100, state_ = 1 }, states[0], false);
        Boot.Core<ClientImport.ThandleFightRankStatus>("set_handleFightRankStatus")(core.local_client_id_, data, states, 1);
        EngineLoop.RunFrames(5);
        Marshal.FreeHGlobal(data);
        Marshal.FreeHGlobal(states[0]);
    }

    // The server's sort index running the combat-power ranking and the core's status show the
    // lobby's button; the ranking asks for the status and shows the player's power and rank, and
    // the core's rewards of the tier at 100 points, ready to claim, which its button asks for and shows.
    [Fact]
    public void TheCombatPowerRankingOpensWithThePlayersPowerAndRankAndClaimsAReward()
    {
        EldaRaCore core = Lobby();
        long now = (long)GameClient.getDateSec();
        Boot.Message(core, EMsgCmdID.CMD_ACTIVITY_SORT_INDEX, 0, 1, 901, (int)GameClient.ActivityType.ActTypeFightRank, now - 60, now + 86400);
        CoreHost.putFightRankReward(1, 100, new GameClient.PlayerReward { reward_type_ = 1, reward_count_ = 30 });
        Assert.Null(Boot.Find("Button_FightRank"));
        FightRankStatus(core);

        Boot.Click("Button_FightRank", 30);
        Assert.Contains("fightRankRequest", Boot.Sent());
        FightRankStatus(core);
        Assert.Equal("5000", Boot.Text("Label_MyFightNum"));
        Assert.Equal("[ffe957]3[-]", Boot.Text("Label_MyFightRank"));
        Assert.Equal("100", Boot.Text("Label_FightNum"));
        Assert.Equal("30", Boot.Text("RewardItem_Fight/ItemGrid/RewardItemPrefab/Label_ItemCount"));
        Boot.Click("Btn_Get");
        Assert.Equal(new[] { "fightRankReward 100" }, Boot.Sent());
        Assert.Equal("30", Boot.Find("RewardBoxDialog").GetComponentByName<UILabel>("Label_ItemCount").text);
    }

    // The ranking's five tab buttons bear the core's tabs' names, and each opens its own page: the
    // rank rewards with their text, the leaderboard asked of the core, the introduction of the card its
    // text names, the rules, '#' a line break.
    [Fact]
    public void EachCombatPowerRankingTabOpensItsOwnPage()
    {
        EldaRaCore core = Lobby();
        long now = (long)GameClient.getDateSec();
        Boot.Message(core, EMsgCmdID.CMD_ACTIVITY_SORT_INDEX, 0, 1, 901, (int)GameClient.ActivityType.ActTypeFightRank, now - 60, now + 86400);
        foreach (string type in new[] { "FightReward", "ActivityReward", "FightRank", "Rule" })
            CoreHost.putFightRankConfig(new GameClient.SFightRankConfig { type_ = type, name_ = type + " tab", info_ = type + "#text" });
        CoreHost.putFightRankConfig(new GameClient.SFightRankConfig { type_ = "Introduce", name_ = "Introduce tab", info_ = "1989" });
        CoreHost.putCardData(new GameClient.SCardData { card_sid_ = 1989, cardDesc_ = "Lord of Shu" });
        Boot.Core<ClientImport.ThandleAddCard>("set_handleAddCard")(core.local_client_id_, Boot.Native(new GameClient.SGameCard { card_sid_ = 1989, pskills_ = new IntPtr[4], pequips_ = new IntPtr[6] }));
        FightRankStatus(core);
        Boot.Click("Button_FightRank", 30);
        Assert.Equal(new[] { "FightReward tab", "ActivityReward tab", "FightRank tab", "Introduce tab", "Rule tab" }, Enumerable.Range(0, 5).Select(i => Boot.Text("TabBtn_" + i + "/Label")));
        Boot.Sent();

        Boot.Click("TabBtn_1/Sprite");
        Assert.Equal("ActivityReward#text", Boot.Text("Tab_Rewards/Label_Desc"));
        Boot.Click("TabBtn_2/Sprite");
        Assert.Equal(new[] { "getSixFightRankTop" }, Boot.Sent());
        var top = new IntPtr[50];
        top[0] = Boot.Native(new GameClient.SBillBoardData { sort_index = 1, playerName_ = "Cao", billboard_prop1_ = 9000 });
        Boot.Core<ClientImport.ThandleBillBoardTop>("set_handleBillBoardTop")(core.local_client_id_, 1, top);
        EngineLoop.RunFrames(5);
        Assert.Equal("Cao", Boot.Text("Tab_Rank/Panel_RankInfo/RankInfoBox/Label_Name"));
        Boot.Click("TabBtn_3/Sprite");
        Assert.Equal("Lord of Shu", Boot.Text("Tab_Introduce/Label_SimpleInfo"));
        Boot.Click("TabBtn_4/Sprite");
        Assert.Equal("Rule\r\ntext", Boot.Text("Tab_Rule/Label_Desc"));
    }
}
