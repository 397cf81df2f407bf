using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using UnityEngine;
using Xunit;

// PvP, arena, conquest, leaderboards, through the program as Player starts it: the
// lobby, the limit system's switch (PubMethod.ChangeSysCheckOpen, what the NPCs and buttons call),
// the core's answers as its callbacks or EldaRaCore's overrides deliver them.
[Collection("GameClient")]
public class PvpTests
{
    // The conquest opened from the lobby through its lock check; the commands sent before it are taken.
    static EldaRaCore Conquest()
    {
        EldaRaCore core = Boot.ToLobby();
        EngineLoop.RunFrames(5);
        Boot.Sent();
        Assert.Equal(string.Empty, PubMethod.ChangeSysCheckOpen(GameClient.ELimitSystemType.ELST_CONQUEST));
        Boot.RunUntil(() => core.CurSubSys == ESubSys.Conquer);
        return core;
    }

    static IntPtr[] Pointers(int size, params IntPtr[] first)
    {
        IntPtr[] all = new IntPtr[size];
        first.CopyTo(all, 0);
        return all;
    }

    // The labels of the leaderboard's row i.
    static string[] Row(int i, params string[] labels)
    {
        Transform row = Boot.Find("Grid").transform.GetChild(i);
        return labels.Select(label => row.Find(label).GetComponent<UILabel>().text).ToArray();
    }

    // The texts of the labels under that object, in the screen's order.
    static string[] Labels(string under) => Boot.Find(under).GetComponentsInChildren<UILabel>().Select(label => label.text).ToArray();

    // What a lobby NPC's or button's choice does: the limit system's switch; then the screen and
    // the requests it sends (the core takes them at its next update).
    static void Open(GameClient.ELimitSystemType limitType, string screen)
    {
        EngineLoop.RunFrames(5);
        Boot.Sent();
        Assert.Equal(string.Empty, PubMethod.ChangeSysCheckOpen(limitType));
        Boot.RunUntil(() => Boot.Find(screen) != null, 300);
        EngineLoop.RunFrames(2);
    }

    static GameClient.SChallegeInfo Challenger => new GameClient.SChallegeInfo { db_player_id_ = 9, sort_index_ = 1, playerName_ = "Cao", player_level_ = 30, fability_ = 1234 };

    // The arena through the limit system's switch, its scene standing, the core's answers to
    // the requests it sends (challegeInit, getChalleges): one challenger.
    static void OpenArena(EldaRaCore core)
    {
        Open(GameClient.ELimitSystemType.ARENA, "ArenaRankSystem");
        Assert.Equal(ESubSys.Arena, core.CurSubSys);
        Assert.Equal(new[] { "challegeInit", "getChalleges" }, Boot.Sent().Where(c => c.Contains("hallege")));
        core.handleChallegeInitCmd();
        core.handleRankedArenaChallengeList(new List<GameClient.SChallegeInfo> { Challenger }, new Dictionary<long, Dictionary<int, ChallegeCardInfo>> { { 9L, new Dictionary<int, ChallegeCardInfo>() } });
        EngineLoop.RunFrames(5);
    }

    [Fact]
    public void TheArenaLoadsItsLadderFromTheCoreAndAChallengeWithNoAttemptsLeftOffersToBuyOne()
    {
        EldaRaCore core = Boot.ToLobby();
        OpenArena(core);
        Assert.Null(Boot.Find("LoadingSystem"));
        Assert.Equal("Cao", Boot.Find("0").transform.Find("Label_PlayerName").GetComponent<UILabel>().text);
        Assert.Equal("1234", Boot.Find("0").transform.Find("SpriteLabel_BattleValue").GetComponent<UILabel>().text);
        // a list of four: one on each of the ladder's stands
        var four = new[] { "Cao", "Sun", "Ma", "Zhang" }.Select((name, i) => new GameClient.SChallegeInfo { db_player_id_ = 9 + i, sort_index_ = 1 + i, playerName_ = name }).ToList();
        core.handleRankedArenaChallengeList(four, four.ToDictionary(c => c.db_player_id_, c => new Dictionary<int, ChallegeCardInfo>()));
        EngineLoop.RunFrames(5);
        Assert.Equal(new[] { "Cao", "Sun", "Ma", "Zhang" }, new[] { "0", "1", "2", "3" }.Select(box => Boot.Find(box)?.transform.Find("Label_PlayerName").GetComponent<UILabel>().text));

        // the core reports no attempts left: the challenge is not sent, buying one is offered
        Boot.Click("Btn_Attack");
        Assert.NotNull(Boot.Find("BuyChallegeCount"));
        Assert.DoesNotContain(Boot.Sent(), c => c.StartsWith("requestChallege"));
        // and with today's purchases used up (the core reports none), buying one is not sent either
        Boot.Click("Button_Submit");
        Assert.NotNull(Boot.Find("TipWindowDialog"));
        Assert.DoesNotContain("addChallegeCount", Boot.Sent());

        // the ladder's list button opens the leaderboard on the arena's board
        Boot.Click("Button_RankList");
        Boot.RunUntil(() => core.CurSubSys == ESubSys.RanklingList);
        Assert.Contains("getChallegeTop", Boot.Sent());
    }

    // The ladder's list shrinks from four to one: back from the daily rewards, only the one stands.
    [Fact]
    public void TheArenasLadderShowsOnlyTheCoresLastListBackFromTheDailyRewards()
    {
        EldaRaCore core = Boot.ToLobby();
        OpenArena(core);
        var four = new[] { "Cao", "Sun", "Ma", "Zhang" }.Select((name, i) => new GameClient.SChallegeInfo { db_player_id_ = 9 + i, sort_index_ = 1 + i, playerName_ = name }).ToList();
        core.handleRankedArenaChallengeList(four, four.ToDictionary(c => c.db_player_id_, c => new Dictionary<int, ChallegeCardInfo>()));
        EngineLoop.RunFrames(5);
        core.handleRankedArenaChallengeList(new List<GameClient.SChallegeInfo> { Challenger }, new Dictionary<long, Dictionary<int, ChallegeCardInfo>> { { 9L, new Dictionary<int, ChallegeCardInfo>() } });
        EngineLoop.RunFrames(5);

        Boot.Click("Button_Daily");
        Boot.Click("DailyRewardPanel/Button_Back");
        Assert.Equal("Cao", Boot.Find("0").transform.Find("Label_PlayerName").GetComponent<UILabel>().text);
        Assert.Equal(new string[] { null, null, null }, new[] { "1", "2", "3" }.Select(box => Boot.Find(box)?.transform.Find("Label_PlayerName")?.GetComponent<UILabel>().text));
    }

    [Fact]
    public void TheArenasWorshipOfAllIsAskedOfTheCoreAndItsRewardShown()
    {
        // the core's record of the player holds its database id (7, as the login's record)
        EldaRaCore core = Boot.ToLobby("Liu", ("PlayerDBId", 7));
        OpenArena(core);
        Boot.Click("Button_WorShip");
        Assert.Contains("challegeWorship 0", Boot.Sent());

        core.handleWorshipReward(1, 2, 5);
        EngineLoop.RunFrames(5);
        Assert.Equal("5", Boot.Find("RewardBoxDialog").transform.Find("RewardsList/RewardItemPrefab/Label_ItemCount").GetComponent<UILabel>().text);
    }

    [Fact]
    public void APlayerRankedBelowTwentyWorshipsATopTenPlayerAndIsRefusedOnceTheCoreRecordsIt()
    {
        EldaRaCore core = Boot.ToLobby("Liu", ("PlayerDBId", 7));
        // the core's arena record of the player: rank 50, no one worshipped yet
        CoreHost.putChallegeInfo(new GameClient.SChallegePlayer { rank_ = 50, vec_worship_ = new long[10] });
        OpenArena(core);
        Boot.Click("Btn_WorShip");
        Assert.Contains("challegeWorship 9", Boot.Sent());

        // the core has recorded the worship of player 9: the button still standing is refused
        CoreHost.putChallegeInfo(new GameClient.SChallegePlayer { rank_ = 50, vec_worship_ = new long[] { 9, 0, 0, 0, 0, 0, 0, 0, 0, 0 } });
        Boot.Click("Btn_WorShip");
        Assert.True(Boot.Shows("已经膜拜过该玩家"));
        Assert.DoesNotContain("challegeWorship 9", Boot.Sent());
    }

    // The arena's daily and rank rewards are the core's tiers, each titled by what it asks and
    // showing its rewards.
    [Fact]
    public void TheArenasDailyAndRankRewardsListTheCoresTiersWithTheirRewards()
    {
        EldaRaCore core = Boot.ToLobby();
        CoreHost.putChallegeInfo(new GameClient.SChallegePlayer { rank_ = 40, history_best_rank_ = 40, daily_grade_ = 60 });
        CoreHost.putChallegeEverydayReward(new GameClient.SChallegeEverydayReward { guid_ = 1, reputation_ = 50, all_awards_ = Pointers(10, Boot.Native(new GameClient.PlayerReward { reward_type_ = 1, reward_count_ = 150 })) });
        CoreHost.putChallegeMaxSortReward(new GameClient.SChallegeMaxSortReward { rank_ = 20, guid_ = 1, color_atlas_ = "Gold", all_awards_ = Pointers(10, Boot.Native(new GameClient.PlayerReward { reward_type_ = 2, reward_count_ = 2000 })) });
        OpenArena(core);

        Boot.Click("Button_Daily");
        Assert.Equal(new[] { "声望达到50", "150" }, Labels("DailyRewardPanel/RewardList/0"));
        Boot.Click("Button_Reward");
        Assert.Equal(new[] { "排名达到20", "2000" }, Labels("RankingRewardPanel/RewardList/0"));
    }

    [Fact]
    public void TheLeaderboardShowsTheArenasBoardFirstAndAsksEachBoardByItsNumber()
    {
        EldaRaCore core = Boot.ToLobby();
        Open(GameClient.ELimitSystemType.ELIMITSYSTEM_RANK, "RankingSys");
        Assert.Equal(new[] { "getChallegeTop", "challegeInit" }, Boot.Sent().Where(c => c.Contains("hallege")));

        Boot.Core<ClientImport.ThandleChallegeTop>("set_handleChallegeTop")(core.local_client_id_, 1, Pointers(50, Boot.Native(Challenger)));
        EngineLoop.RunFrames(5);
        Assert.Equal(new[] { "Cao", "30级", "1234" }, Row(0, "Lable_PlayerName", "Label_Level", "Label_Score"));

        // the guilds' board is board 9: its rows are guilds
        Boot.Click("Btn_Fanily");
        Assert.Contains("getSortTop 9", Boot.Sent());
        var guild = new GameClient.SBillBoardData { sort_index = 1, playerName_ = "Sun", family_name_ = "Wu", player_fight_ = 5000, billboard_type_ = 9, family_id_ = 3 };
        Boot.Core<ClientImport.ThandleBillBoardTop>("set_handleBillBoardTop")(core.local_client_id_, 1, Pointers(50, Boot.Native(guild)));
        EngineLoop.RunFrames(5);
        Assert.Equal(new[] { "Wu", "Sun", "5000" }, Row(0, "Lable_PlayerName", "Label_Level", "Label_Score"));
    }

    // A board's answer that comes after another tab was chosen is kept for its own board: it is
    // not shown on the tab chosen since, and its tab shows it without asking again.
    [Fact]
    public void ABoardsLateAnswerIsKeptForItsOwnBoardNotTheTabChosenSince()
    {
        EldaRaCore core = Boot.ToLobby();
        Open(GameClient.ELimitSystemType.ELIMITSYSTEM_RANK, "RankingSys");
        Boot.Click("Btn_Ability");
        Assert.Contains("getAbilityTop", Boot.Sent());
        Boot.Click("Btn_Fanily");
        Assert.Contains("getSortTop 9", Boot.Sent());

        // the heroes' power board (1) answers while the guilds' tab is open
        var hero = new GameClient.SBillBoardData { sort_index = 1, playerName_ = "Ma", player_level = 40, billboard_prop1_ = 777, billboard_type_ = 1, db_player_id_ = 5 };
        Boot.Core<ClientImport.ThandleBillBoardTop>("set_handleBillBoardTop")(core.local_client_id_, 1, Pointers(50, Boot.Native(hero)));
        EngineLoop.RunFrames(5);
        Assert.False(Boot.Shows("Ma"));

        Boot.Click("Btn_Ability");
        Assert.DoesNotContain("getAbilityTop", Boot.Sent());
        Assert.Equal("Ma", Row(0, "Lable_PlayerName")[0]);
    }

    [Fact]
    public void TheConquestSyncsWithTheCoreTakesAJoinAndShowsItsRanking()
    {
        EldaRaCore core = Conquest();
        EngineLoop.RunFrames(2);
        Assert.Contains(Boot.Sent(), c => c.StartsWith("conquerSyncInfo 0 "));

        // the core's sync: the join stage; the screen opens on its apply page, the entrants against
        // the core's config, and takes its loading screen down
        CoreHost.putConquerConf(new SConquerConf { max_conqueror_ = 64, open_days_ = new int[7] });
        var info = new SConquerInfo { token_ = 5, stage_ = (byte)EConquerStage.EConquerStage_Join, conqueror_count_ = 3 };
        Boot.Core<ClientImport.ThandleConquerSyncInfo>("set_handleConquerSyncInfo")(core.local_client_id_, Boot.Native(info), IntPtr.Zero, 0);
        EngineLoop.RunFrames(3);
        Assert.Equal("3/64", Boot.Text("Sprite_renshu/Label_Num"));
        Assert.Null(Boot.Find("LoadingSystem"));

        Boot.Click("Button_Apply");
        Assert.Contains("conquerJoin", Boot.Sent());
        Boot.Core<ClientImport.ThandleConquerJoin>("set_handleConquerJoin")(core.local_client_id_, 0, 1, 4);
        EngineLoop.RunFrames(2);
        Assert.Equal("报名成功", Boot.Text("Label_Content"));
        Assert.Contains("conquerGetFormation", Boot.Sent());

        Boot.Click("Button_Rank");
        Assert.Contains("conquerSyncRankList", Boot.Sent());
        var me = new SconquerRankList { sort_index = 2, playerName_ = "Liu" };
        var first = new SconquerRankList { sort_index = 1, playerName_ = "Ma", db_player_id_ = 11 };
        Boot.Core<ClientImport.ThandleConquerRankList>("set_handleConquerRankList")(core.local_client_id_, 0, 1, Boot.Native(me), Pointers(50, Boot.Native(first)));
        EngineLoop.RunFrames(2);
        Assert.Equal(new[] { "Ma" }, Row(0, "Lable_PlayerName"));
        Assert.Equal("Liu", Boot.Find("MyRankingInfo").transform.Find("Lable_PlayerName").GetComponent<UILabel>().text);
    }

    [Fact]
    public void ADuelInvitationShowsThePkButtonAndItsDialogAnswersTheCore()
    {
        EldaRaCore core = Boot.ToLobby();
        EngineLoop.RunFrames(5);
        Boot.Sent();
        long end = (long)GameClient.getDateSec() + 30;
        var rival = new GameClient.Locate_PlayerInfo_Pack { id_ = 9, name_ = "Cao", lev_ = 30, com_fight_ability_ = 1234, family_name_ = "Wei", pet_name_ = "" };
        long[] ends = new long[10];
        ends[0] = end;
        Boot.Core<ClientImport.ThandleUpdatePvpReceiveList>("set_handleUpdatePvpReceiveList")(core.local_client_id_, ends, Pointers(10, Boot.Native(rival)));
        EngineLoop.RunFrames(2);
        Assert.Matches("^(29|30)秒$", Boot.Find("Btn_PK").transform.Find("Label_RemainTime").GetComponent<UILabel>().text);

        Boot.Click("Btn_PK");
        Assert.True(Boot.Shows("Cao"));
        Boot.Click("Btn_OK");
        Assert.Contains("responseApplyPvp 9 " + end + " 1", Boot.Sent());

        // the invitation withdrawn while its dialog is open: its answer says so and sends nothing
        Boot.Click("Btn_PK");
        Boot.Core<ClientImport.ThandleUpdatePvpReceiveList>("set_handleUpdatePvpReceiveList")(core.local_client_id_, new long[10], Pointers(10));
        EngineLoop.RunFrames(2);
        Boot.Click("Btn_OK");
        Assert.True(Boot.Shows("切磋数据错误。"));
        Assert.Empty(Boot.Sent());
    }

    [Fact]
    public void APlayersMenuInTheLobbySendsADuelInvitation()
    {
        EldaRaCore core = Boot.ToLobby();
        Boot.RunUntil(() => Boot.Find("LoadingSystem") == null);
        // a player the core places in the lobby, in the lobby players' scene, listed by the nearby button
        CommonBuildingsMgr.getInstance().SetCurSceneEnum(TGEnum.PlayerSceneEnum.LobbyPlayer);
        var sun = new GameClient.Locate_PlayerInfo_Pack { id_ = 88, name_ = "Sun", lev_ = 33, family_name_ = "", pet_name_ = "" };
        Boot.Core<ClientImport.ThandleLocatePlayerGotoInfo>("set_handleLocatePlayerGotoInfo")(core.local_client_id_, 88, (int)TGEnum.PlayerSceneEnum.LobbyPlayer, 1f, 2f, Boot.Native(sun));
        Boot.Click("Button_NearBy", 30);
        Boot.Click("RoleInfoItem");
        Boot.Sent();

        Boot.Click("切磋");
        Assert.Equal(new[] { "requestApplyPvp 88" }, Boot.Sent());
        Assert.True(Boot.Shows("战书已下达，请耐心等待。"));
    }

    [Fact]
    public void RealTimePvpStaysClosedWhileTheCoreReportsNoMatchOpen()
    {
        EldaRaCore core = Boot.ToLobby();
        EngineLoop.RunFrames(5);
        Assert.Equal("不在活动时间内，敬请等待", PubMethod.ChangeSysCheckOpen(GameClient.ELimitSystemType.ELIMITSYSTEM_FAMILYQT_GLORIA));

        // a switch into it, as a PvP field's close makes, finds the match over and goes back
        core.GetEventMgr().SendEvent(new GameEvent { EvtType = EventMainType.ChangeSys, Para = new PVPNew.PVPSysPara(true, 0, PVPNew.EPVPEnterState.Normal) });
        EngineLoop.RunFrames(30);
        Assert.True(Boot.Shows("活动已结束"));
        Assert.Equal(ESubSys.LOBBY, core.CurSubSys);
    }

    [Fact]
    public void RealTimePvpOpensInTheCoresMatchAndAFoundOpponentLeadsToTheHeroPick()
    {
        EldaRaCore core = Boot.ToLobby();
        // the core's open match: real-time PvP's first kind (server type 1), open for ten minutes more
        PVPNew.PVPSys.m_pvpOpenInfo = null;
        long now = (long)GameClient.getDateSec();
        CoreHost.putPvpMatch(new GameClient.SPvpData { pvp_type_ = 1, open_day_ = new int[7], ex_win_ = 3 }, now - 60, now + 600);
        Assert.True(PVPNew.PVPSys.PVPHasOpen());
        Assert.True(Boot.Shows("虎牢关之战已开启，前往参战吧！")); // PVPUiInfo.csv's welcome, once an opening
        CoreHost.putHuLaoPvpInfo(new GameClient.SPlayerArena { camp_flag_ = 2, win_count_ = 1 }); // the player's record in it

        Assert.Equal(string.Empty, PubMethod.ChangeSysCheckOpen(PVPNew.PVPSys.m_pvpOpenInfo.limitType));
        Boot.RunUntil(() => core.CurSubSys == ESubSys.PVPSystem);
        // the core reports the player's place in the arena ready: the screen, after its opening
        Boot.Core<ClientImport.ThandleInitArenaSuccess>("set_handleInitArenaSuccess")(core.local_client_id_);
        Boot.RunUntil(() => Boot.Find("Btn_Match") != null);
        Boot.Sent();
        Assert.Equal(new[] { "一血奖励", "连胜奖励" }, new[] { Boot.Text("Label_FirstBlood"), Boot.Text("Label_HolyShit") });
        // its board: the core's rows and the player's own, each with its camp, name, wins and losses
        Boot.Click("Btn_RankList");
        Assert.Contains("getPvpboard 0", Boot.Sent());
        var cao = new GameClient.SArena { sort_index_ = 1, player_id_ = 9, playerName_ = "Cao", camp_flag_ = 2, win_count_ = 12, fail_count_ = 3 };
        Boot.Core<ClientImport.ThandleShowPvpBoardList>("set_handleShowPvpBoardList")(core.local_client_id_, 2, 0, 1, Pointers(20, Boot.Native(cao)));
        EngineLoop.RunFrames(2);
        string[] Columns(string row) => Boot.Find(row).transform.Find("Label_Cols").Cast<Transform>().Select(c => c.GetComponent<UILabel>().text).ToArray();
        Assert.Equal(new[] { "排名", "阵营", "玩家昵称", "胜场", "败场" }, Columns("RankingDialogTitleFor5Col"));
        Assert.Equal(new[] { "吕布军", "Cao", "12", "3" }, Columns("RankingList/RankingDialogItemFor5Col"));
        Assert.Equal(new[] { "吕布军", "Liu", "1", "0" }, Columns("MyRankingInfoPos/RankingDialogItemFor5Col"));
        Boot.Click("Btn_Match");
        Assert.Contains("startPvpMatch 0", Boot.Sent());

        // an opponent found, and the pick entered: the hero pick against him
        Boot.Core<ClientImport.ThandleStartPvp>("set_handleStartPvp")(core.local_client_id_, 9, 1);
        Assert.Equal("匹配成功", Boot.Text("Label_Match"));
        Boot.Core<ClientImport.ThandleEnterPvpPick>("set_handleEnterPvpPick")(core.local_client_id_, 1);
        Boot.RunUntil(() => Boot.Sent().Contains("inPvpPick"), 600);
        Assert.Equal(ESubSys.PVPHeroChooseSys, core.CurSubSys);
    }

    // The real-time PvP board pads a short page with placeholder rows up to ten; a later page of
    // ten rows leaves none of them shown.
    [Fact]
    public void ARealTimePvpBoardOfTenRowsShowsNoPlaceholderOfAnEarlierShortOne()
    {
        EldaRaCore core = Boot.ToLobby();
        PVPNew.PVPSys.m_pvpOpenInfo = null;
        long now = (long)GameClient.getDateSec();
        CoreHost.putPvpMatch(new GameClient.SPvpData { pvp_type_ = 1, open_day_ = new int[7], ex_win_ = 3 }, now - 60, now + 600);
        Assert.True(PVPNew.PVPSys.PVPHasOpen());
        CoreHost.putHuLaoPvpInfo(new GameClient.SPlayerArena { camp_flag_ = 2 });
        Assert.Equal(string.Empty, PubMethod.ChangeSysCheckOpen(PVPNew.PVPSys.m_pvpOpenInfo.limitType));
        Boot.RunUntil(() => core.CurSubSys == ESubSys.PVPSystem);
        Boot.Core<ClientImport.ThandleInitArenaSuccess>("set_handleInitArenaSuccess")(core.local_client_id_);
        Boot.RunUntil(() => Boot.Find("Btn_Match") != null);
        Boot.Click("Btn_RankList");
        var board = Boot.Core<ClientImport.ThandleShowPvpBoardList>("set_handleShowPvpBoardList");
        IntPtr Arena(int rank) => Boot.Native(new GameClient.SArena { sort_index_ = rank, player_id_ = 8 + rank, playerName_ = "P" + rank });
        board(core.local_client_id_, 2, 0, 1, Pointers(20, Arena(1)));
        board(core.local_client_id_, 2, 0, 10, Pointers(20, Enumerable.Range(1, 10).Select(Arena).ToArray()));
        EngineLoop.RunFrames(2);
        Assert.DoesNotContain(Boot.Find("RankingList").transform.Cast<Transform>(), row => row.gameObject.activeSelf && row.name.StartsWith("RankingDialogItemForNone"));
    }

    // The real-time PvP board's gift previews the core's rewards of its drop type (under their
    // plan, without error), and its records panel (a first blood too) and rolling record show the
    // core's records in their texts.
    [Fact]
    public void TheRealTimePvpBoardsGiftRecordsAndRollingRecordShowTheCoresRows()
    {
        EldaRaCore core = Boot.ToLobby();
        PVPNew.PVPSys.m_pvpOpenInfo = null;
        long now = (long)GameClient.getDateSec();
        CoreHost.putPvpMatch(new GameClient.SPvpData { pvp_type_ = 1, open_day_ = new int[7], ex_win_ = 3, drop_type1_ = 4 }, now - 60, now + 600);
        Assert.True(PVPNew.PVPSys.PVPHasOpen());
        CoreHost.putHuLaoPvpInfo(new GameClient.SPlayerArena { camp_flag_ = 2 }); // no win yet: the first gift is previewed
        CoreHost.putHuLaoExReward(4, new GameClient.PlayerReward { reward_type_ = 1, reward_count_ = 400 });
        CoreHost.putPvpFightRecord(new GameClient.SPvpRecord { record_type_ = 0, record_str_ = "Cao" });
        CoreHost.putPvpFightRecord(new GameClient.SPvpRecord { record_type_ = 5, record_str_ = "Ma" }); // a first blood, one name as the panel gives
        CoreHost.putNowMatchPvpRollRecord(new GameClient.SPvpRollRecord { record_type_ = 0, camp_flag_ = 2, src_name_ = "Zhang", target_name_ = "Ma" });
        Assert.Equal(string.Empty, PubMethod.ChangeSysCheckOpen(PVPNew.PVPSys.m_pvpOpenInfo.limitType));
        Boot.RunUntil(() => core.CurSubSys == ESubSys.PVPSystem);
        Boot.Core<ClientImport.ThandleInitArenaSuccess>("set_handleInitArenaSuccess")(core.local_client_id_);
        Boot.RunUntil(() => Boot.Find("Btn_Match") != null);

        var errors = new System.IO.StringWriter(); // the plan's table ships (RewardSpeciallShowConfig.csv)
        System.IO.TextWriter console = Console.Error;
        Console.SetError(errors);
        Boot.Click("Btn_FirstBlood");
        Console.SetError(console);
        Assert.DoesNotContain("RewardSpecialShowConfigMap", errors.ToString());
        Assert.Equal("400", Boot.Text("Panel_Reward/Rewards/0/Label_ItemCount"));
        Boot.Click("Btn_Record");
        Assert.Equal("Beat Cao.", Boot.Text("Panel_Record/List/0/Label_Info"));
        Assert.Equal("First blood: Ma.", Boot.Text("Panel_Record/List/1/Label_Info"));
        Boot.Core<ClientImport.ThandleReportPvpRollRecord>("set_handleReportPvpRollRecord")(core.local_client_id_); // the server's new rolling records
        EngineLoop.RunFrames(30);
        Assert.Equal("Zhang beat Ma.", Boot.Text("RollRecordInfoBox/Label"));
    }

    [Fact]
    public void TheConquestTakesABetOnLastTopThreeAndTheCoreConfirmsIt()
    {
        EldaRaCore core = Conquest();
        EngineLoop.RunFrames(2);

        // the join stage with last time's top three: betting is offered
        var info = new SConquerInfo { token_ = 5, stage_ = (byte)EConquerStage.EConquerStage_Join, conqueror_count_ = 3 };
        var top3 = new SConquerPeakTop3Info { top3_ = Pointers(3, Boot.Native(new SconquerRankList { sort_index = 1, playerName_ = "Ma", db_player_id_ = 11 })) };
        Boot.Core<ClientImport.ThandleConquerSyncInfo>("set_handleConquerSyncInfo")(core.local_client_id_, Boot.Native(info), Boot.Native(top3), 0);
        EngineLoop.RunFrames(2);
        Boot.Sent();
        Boot.Click("Button_Bet");
        Assert.Contains("conquerGetBetInfo", Boot.Sent());

        var first = new SConquerBetInfo { theOdds_ = 150, info_ = Boot.Native(new SConquerorInfo { id_ = 11, playerName_ = "Ma" }) };
        var second = new SConquerBetInfo { info_ = Boot.Native(new SConquerorInfo { id_ = 12, playerName_ = "Zhang" }) };
        Boot.Core<ClientImport.ThandleConquerGetBetInfo>("set_handleConquerGetBetInfo")(core.local_client_id_, 0, -1, 100, 200, 2, Pointers(20, Boot.Native(first), Boot.Native(second)));
        EngineLoop.RunFrames(2);
        Transform rows = Boot.Find("BetList").transform;
        Assert.Equal(new[] { "1.5", "无人下注" }, new[] { 0, 1 }.Select(i => rows.GetChild(i).Find("Label_PeiLv").GetComponent<UILabel>().text));

        // the second's normal bet; the core's answer puts its result last
        Assert.True(UICamera.Click(rows.GetChild(1).Find("Btn_0").gameObject));
        EngineLoop.RunFrames(2);
        Assert.Contains("conquerBetIn 1 1", Boot.Sent());
        Boot.Core<ClientImport.ThandleConquerBetIn>("set_handleConquerBetIn")(core.local_client_id_, 1, 1, 0);
        EngineLoop.RunFrames(2);
        Assert.True(Boot.Shows("下注成功"));
        Assert.Contains("conquerGetBetInfo", Boot.Sent());
    }

    // The knockout stage opens on its log, which asks the core again every ten seconds while
    // the round is fought.
    [Fact]
    public void TheKnockoutLogAsksTheCoreAgainWhileTheRoundIsFought()
    {
        EldaRaCore core = Conquest();
        var info = new SConquerInfo { token_ = 5, stage_ = (byte)EConquerStage.EConquerStage_Elimination, joined_ = 1, round_ = 1 };
        Boot.Core<ClientImport.ThandleConquerSyncInfo>("set_handleConquerSyncInfo")(core.local_client_id_, Boot.Native(info), IntPtr.Zero, 0);
        EngineLoop.RunFrames(2);
        Assert.Contains("conquerLogInfo 0 20", Boot.Sent());

        var log = new SConquerLogInfo { name1_ = "Ma", name2_ = "Zhang", score_ = 3 };
        Boot.Core<ClientImport.ThandleConquerLogInfo>("set_handleConquerLogInfo")(core.local_client_id_, 0, 1, Pointers(20, Boot.Native(log)));
        EngineLoop.RunFrames(2);
        Boot.Sent();
        EngineLoop.RunFrames(330);
        Assert.Contains("conquerLogInfo 0 20", Boot.Sent());
    }

    [Fact]
    public void AKnockoutRoundsBeginningMakesAJoinedPlayerAskForThePeaksInfo()
    {
        EldaRaCore core = Conquest();
        var info = new SConquerInfo { token_ = 5, stage_ = (byte)EConquerStage.EConquerStage_Peak, joined_ = 1 };
        Boot.Core<ClientImport.ThandleConquerSyncInfo>("set_handleConquerSyncInfo")(core.local_client_id_, Boot.Native(info), IntPtr.Zero, 0);
        EngineLoop.RunFrames(2);
        Boot.Sent();

        Boot.Core<ClientImport.ThandleConquerBeginRound>("set_handleConquerBeginRound")(core.local_client_id_, (byte)EConquerStage.EConquerStage_Peak, 1, 3);
        EngineLoop.RunFrames(2);
        Assert.Contains("conquerSyncPeakInfo", Boot.Sent());
    }

    [Fact]
    public void TheConquestsShopListsTheCoresOffersAndBuysOne()
    {
        EldaRaCore core = Conquest();
        var info = new SConquerInfo { token_ = 5, stage_ = (byte)EConquerStage.EConquerStage_Join };
        Boot.Core<ClientImport.ThandleConquerSyncInfo>("set_handleConquerSyncInfo")(core.local_client_id_, Boot.Native(info), IntPtr.Zero, 0);
        EngineLoop.RunFrames(2);
        Boot.Sent();

        Boot.Click("Button_Exchange");
        Assert.Contains("conquerShopInfo", Boot.Sent());
        var offer = new SConquerShopInfo { item_sid_ = 301, max_times_ = 5,
            cost_items_ = Boot.Native(new GameClient.PlayerReward { reward_type_ = 1, reward_id_ = 2, reward_count_ = 10 }),
            reward_items_ = Boot.Native(new GameClient.PlayerReward { reward_type_ = 1, reward_id_ = 3, reward_count_ = 1 }) };
        Boot.Core<ClientImport.ThandleConquerShopInfo>("set_handleConquerShopInfo")(core.local_client_id_, 0, 1, Pointers(30, Boot.Native(offer)));
        EngineLoop.RunFrames(2);
        Assert.Equal(new[] { "金币*10 ", "金币*1 " }, new[] { Boot.Text("Label_Description_0"), Boot.Text("Label_Description_2") });

        Boot.Click("Btn");
        Assert.Contains("conquerShopBuy 301", Boot.Sent());
        Boot.Core<ClientImport.ThandleConquerShopBuy>("set_handleConquerShopBuy")(core.local_client_id_, 0, 301);
        EngineLoop.RunFrames(2);
        Assert.Equal("1", Boot.Find("RewardBoxDialog").transform.Find("RewardsList/RewardItemPrefab/Label_ItemCount").GetComponent<UILabel>().text);
    }

    // The challenger's defence opened from his portrait, closed and opened again: one dialog
    // stands under the UI camera, not the first one hidden beside the second.
    [Fact]
    public void TheArenasDefenceDialogOpenedAgainReplacesTheClosedOne()
    {
        EldaRaCore core = Boot.ToLobby();
        OpenArena(core);
        Boot.Click("Btn_Player");
        Boot.Click("Btn_Close");
        Boot.Click("Btn_Player");
        Transform camera = Boot.Find("PlayerFormationInfoDialog").transform.parent;
        Assert.Equal(1, camera.Cast<Transform>().Count(t => t.name == "PlayerFormationInfoDialog"));
    }

    [Fact]
    public void TheArenasRecordListsTheCoresFights()
    {
        EldaRaCore core = Boot.ToLobby();
        OpenArena(core);
        Boot.Click("Button_ChallegeRecord");
        Assert.Contains("getChallegeLogs", Boot.Sent());

        var lost = new GameClient.SChallegeLog { log_id_ = 1, playerName_ = "Cao", fight_result_ = 3, log_time_ = GameClient.getDateSec() - 7300, rank_change_ = 2 };
        core.HandleChallegeLogsCmd(new List<GameClient.SChallegeLog> { lost });
        EngineLoop.RunFrames(5);
        // a lost defence two hours ago: the rank it cost, the time rounded up to hours, a revenge offered
        Transform record = Boot.Find("RecordInfo").transform;
        Assert.Equal(new[] { "↓2", "Cao", "3小时前", "防守失败" }, new[] { "Label_CurrentNumValue", "Label_PlayerName", "Label_ChallegeTime", "Label_Result" }.Select(label => record.Find(label).GetComponent<UILabel>().text));
        Assert.NotNull(Boot.Find("Button_Revenge"));
    }

    [Fact]
    public void TheHeroPickPassesATurnWithNoHeroToPickAndARivalsLeavingEndsIt()
    {
        EldaRaCore core = Boot.ToLobby();
        // the match found, as the real-time PvP hands on to the pick: the rival picks first
        core.GetEventMgr().SendEvent(new GameEvent { EvtType = EventMainType.ChangeSys, Para = new PVPHeroChooseSysPara(true, 0, 77, FieldEnterType.PVP_Player, 103) });
        Boot.RunUntil(() => Boot.Sent().Contains("inPvpPick"), 600);
        Assert.Equal(ESubSys.PVPHeroChooseSys, core.CurSubSys);

        // the rival's picks: this side's turn, and with no hero of its own it passes at once
        Boot.Core<ClientImport.ThandleShowPvpPickList>("set_handleShowPvpPickList")(core.local_client_id_, 0, 1, Pointers(8, Boot.Native(new GameClient.SCardDisplayInfo { card_sid_ = 1001, level_ = 10 })));
        EngineLoop.RunFrames(2);
        Assert.Contains("PickPvpCard 0 0", Boot.Sent());

        // the rival leaves: this side wins, and goes back to the real-time PvP
        Boot.Core<ClientImport.ThandleRivalLeave>("set_handleRivalLeave")(core.local_client_id_, 1);
        Assert.True(Boot.Shows("对手逃跑了！"));
        Boot.RunUntil(() => core.CurSubSys == ESubSys.PVPSystem);
    }

    [Fact]
    public void AKnockoutBattlesReplayIsAskedOfTheCoreByItsRecord()
    {
        EldaRaCore core = Conquest();
        var info = new SConquerInfo { token_ = 5, stage_ = (byte)EConquerStage.EConquerStage_Elimination, joined_ = 1, round_ = 1 };
        Boot.Core<ClientImport.ThandleConquerSyncInfo>("set_handleConquerSyncInfo")(core.local_client_id_, Boot.Native(info), IntPtr.Zero, 0);

        // the core's battle of this player, under way, with its record; the fight tab lists it
        var battle = new SConquerBattleInfo {
            base_info_ = Boot.Native(new SConquerorBattleBaseInfo { id_ = 4, stage_ = EConquerStage.EConquerStage_Elimination, round_ = 1, status_ = EConquerBattleStatus.Fighting }),
            conqueror1_ = Boot.Native(new SConquerorInfo { id_ = 7, playerName_ = "Liu" }), conqueror2_ = Boot.Native(new SConquerorInfo { id_ = 11, playerName_ = "Ma" }),
            unit1_ = Boot.Native(new SConquerBattleUnit { cards_ = new IntPtr[3] }), unit2_ = Boot.Native(new SConquerBattleUnit { cards_ = new IntPtr[3] }),
            result_ = Boot.Native(new SConquerorBattleResult { record_id_ = "R42" }) };
        Boot.Core<ClientImport.ThandleConquerSyncBattleInfo>("set_handleConquerSyncBattleInfo")(core.local_client_id_, 0, 4, Boot.Native(new SConquerBattleList { batt_list_ = Pointers(13, Boot.Native(battle)) }));
        EngineLoop.RunFrames(2);
        Assert.Contains("conquerLogInfo 0 20", Boot.Sent());
        Boot.Core<ClientImport.ThandleConquerLogInfo>("set_handleConquerLogInfo")(core.local_client_id_, 0, 0, new IntPtr[20]);
        EngineLoop.RunFrames(2);

        Assert.True(UICamera.Click(Boot.Find("TabBtn_1").transform.Find("Sprite").gameObject));
        EngineLoop.RunFrames(2);
        Assert.Equal(new[] { "Liu", "Ma" }, new[] { Boot.Text("Label_Name1"), Boot.Text("Label_Name2") });
        Boot.Click("Sprite_Movie_1");
        Assert.Contains("requestBattleReplay 1 R42", Boot.Sent());
    }

    [Fact]
    public void TheConquestsFightTabAsksAPlayerWhoHasNotJoinedToJoinFirst()
    {
        EldaRaCore core = Conquest();
        var info = new SConquerInfo { token_ = 5, stage_ = (byte)EConquerStage.EConquerStage_Join };
        Boot.Core<ClientImport.ThandleConquerSyncInfo>("set_handleConquerSyncInfo")(core.local_client_id_, Boot.Native(info), IntPtr.Zero, 0);
        EngineLoop.RunFrames(2);

        Assert.True(UICamera.Click(Boot.Find("TabBtn_1").transform.Find("Sprite").gameObject));
        Assert.True(Boot.Shows("请先报名"));
        Assert.NotNull(Boot.Find("ConquerApplyUI"));
    }
}
