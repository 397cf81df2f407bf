using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using UnityEngine;
using Xunit;
using static GameClient;

// Mini-games: the program started as Player starts it and signed in to the lobby, its
// player's profession given (Boot.PlaceLobbyLevel, Boot.ToLobby), then each game's screen reached as the program reaches it, its buttons clicked,
// the commands it sends read from the core stand-in and the core's answers delivered through
// GameClientAdapter's callbacks.
[Collection("GameClient")]
public class MiniGamesTests : IDisposable
{
    readonly EldaRaCore m_core;
    readonly List<IntPtr> m_native = new List<IntPtr>();

    public MiniGamesTests()
    {
        Boot.PlaceLobbyLevel();
        m_core = Boot.ToLobby();
        m_core.player_.player_level_ = 60;
        m_core.player_.money_ = 1000;
        // (the lobby's own requests once it stands)
        Frames();
        Sent();
    }

    public void Dispose()
    {
        m_native.ForEach(Marshal.FreeHGlobal);
    }

    void Frames(int n = 30) => EngineLoop.RunFrames(n);

    // The text commands that reached the core since the last call.
    List<string> Sent()
    {
        Frames(1);
        return Boot.Sent();
    }

    static GameObject Find(string name) => Boot.Find(name) ?? throw new InvalidOperationException(name + " is not on the screen");

    static string Label(string name) => Find(name).GetComponent<UILabel>().text;

    static void Click(string name) => Boot.Click(name);

    static T Core<T>(string setter) => Boot.Core<T>(setter);

    // A message of the server's activity module, as the core hands it on: line, module, command,
    // then the fields the adapter reads.
    void Message(EMsgCmdID cmd, params object[] fields)
    {
        Boot.Message(m_core, cmd, fields);
        Frames(25);
    }

    // A record of the core's in native memory.
    IntPtr Native<T>(T value)
    {
        IntPtr p = Boot.Native(value);
        m_native.Add(p);
        return p;
    }

    // The lobby opens the lucky cat once the core's answer says it runs; the answer fills the
    // screen, a buy asks for the current tier and the won diamonds roll in.
    [Fact]
    public void TheLuckyCatShowsTheTierBuysItAndRollsTheWonDiamonds()
    {
        Assert.Equal("", PubMethod.ChangeSysCheckOpen(ELimitSystemType.LUCKY_CAT));
        Frames();
        Assert.Equal(ESubSys.LuckyCat, m_core.CurSubSys);
        Assert.Contains("requestFortuneCat 1 0", Sent());

        // open, begin, end, now, tier 0, no wins yet; tiers 0 (50, 60-500) and 1 (100, 120-900)
        Message(EMsgCmdID.CMD_FOTUNE_CAT_DETAILINFO, 1, 0, 1000L, 100000L, 2000L, 0, 0,
            2, 0, 50, 60, 500, 0, 1, 100, 120, 900, 0);
        Assert.Equal("50", Label("needNum_label"));
        Assert.Equal("500", Label("getMaxNum_label"));
        Assert.Equal("1000", Label("haveNum_label"));

        Click("Button_buy");
        Assert.Contains("requestFortuneCat 2 0", Sent());
        Message(EMsgCmdID.CMD_UPDATE_FORTUNE_CAT, 1, 0, 0, 333);
        Frames(240);
        Assert.Equal("333", Label("num"));
        Assert.Equal("100", Label("needNum_label"));
    }

    // The snatch's state as the core hands it: running, 3 draws made, luck 12; the five boxes'
    // states; one draw 20 diamonds, ten 180; the 13 rewards of the wheel and the grand prize.
    object[] SnatchInfo()
    {
        var fields = new List<object> { 9, 1, 3, 12, 1000L, 100000L, 2000L, 5 };
        for (int box = 1; box <= 5; box++) fields.AddRange(new object[] { box, 1 });
        fields.AddRange(new object[] { 2, 1, 2, 20f, 10, 2, 180f, 1, 0, 13 });
        for (int i = 0; i < 13; i++) fields.AddRange(new object[] { 0, 1, 100f * (i + 1) });
        fields.AddRange(new object[] { 0, 2, 888f });
        return fields.ToArray();
    }

    // The one-yuan snatch opens from the lobby when the core says it runs, shows its wheel,
    // costs and luck, and a single draw asks the core for one.
    [Fact]
    public void TheSnatchShowsItsWheelAndCostsAndADrawAsksForOne()
    {
        Assert.Equal("", PubMethod.ChangeSysCheckOpen(ELimitSystemType.INDIANA));
        Frames();
        Assert.Equal(ESubSys.Indiana, m_core.CurSubSys);
        Assert.Contains("requestSnatchInfo 1", Sent());

        Message(EMsgCmdID.CMD_SNATCH_AWARD_INFO_RESPONE, SnatchInfo());
        Assert.Equal("20", Label("oneDiamondlabel"));
        Assert.Equal("180", Label("tenDiamondlabel"));
        Assert.Equal("888", Label("rewardItems/0/Label_ItemCount"));
        Assert.Equal("1300", Label("rewardItems/13/Label_ItemCount"));

        Click("Btn_one");
        Assert.Contains("requestSnatchAward 1", Sent());
    }

    // The slots stand in the family's temple: the core has handed the family's buildings, then the
    // lobby opens them.
    void OpenSlots()
    {
        var active = new SFamily_Active { build_lev_ = new int[10] };
        active.build_lev_[(int)SFamily_Active.Family_Build_Def.Build_CDragonTemple] = 2;
        Core<ClientImport.ThandleFamilyPrayActive>("set_handleFamilyPrayActive")(m_core.local_client_id_, IntPtr.Zero, Native(active));
        Assert.Equal("", PubMethod.ChangeSysCheckOpen(ELimitSystemType.ELST_SLOT_SYS));
        Frames();
    }

    // The slots screen shows the spins left; a result from the core sets them and stands on
    // the reels until it is collected, and then a spin with spins left asks the core for one; back
    // goes to the lobby.
    [Fact]
    public void TheSlotsShowTheSpinsLeftAndASpinAsksTheCore()
    {
        OpenSlots();
        Assert.Equal(ESubSys.Slots, m_core.CurSubSys);
        Assert.Equal("0", Label("NumberLabel"));

        Core<ClientImport.ThandleSlotResult>("set_handleSlotResult")(m_core.local_client_id_, new SSlotResult { num_ = 2, left_play_num_ = 4, left_reset_num = 1 });
        Frames();
        Assert.Equal("4", Label("NumberLabel"));
        Assert.Equal("1", Label("resetLabel"));
        Assert.Null(Boot.Find("Btn_Enter"));

        Click("Btn_GetReward");
        Assert.Contains("rewardSlot", Sent());
        Click("Btn_Enter");
        Assert.Contains("playSlot", Sent());
        Click("Button_Back");
        Assert.Equal(ESubSys.LOBBY, m_core.CurSubSys);
        Assert.NotNull(Boot.Find("LobbySystem"));
    }

    // A message the core hands on as numbers (handleCommonMessage): each one boxed in native memory.
    void CommonMessage(EDll2CS msg, params int[] numbers)
    {
        var objs = new IntPtr[30];
        for (int i = 0; i < numbers.Length; i++) objs[i] = Native(new SIntObj { m_data = numbers[i] });
        Core<ClientImport.ThandleCommonMessage>("set_handleCommonMessage")(m_core.local_client_id_, (int)msg, numbers.Length, objs);
        Frames();
    }

    // A random event of the campaign map starts rock-paper-scissors; the chosen gesture goes
    // to the core, and its answer plays the duel and opens the reward screen.
    [Fact]
    public void RockPaperScissorsSendsTheGestureAndShowsTheDuelAndTheReward()
    {
        bool fightShown = true;
        MiniGamesSys.GetInstance().EnterSys((int)ESceneObjGameType.SOGameType_ScissorsAndBrick, show => fightShown = show);
        Frames();
        Assert.NotNull(Boot.Find("MainUI"));

        Click("Btn_Stone");
        Click("Btn_Choose");
        Assert.Contains("sceneEventGame 1 0 1", Sent());

        // the player's stone (1) won (0): the other side showed cloth (2)
        CommonMessage(EDll2CS.EDll2CS_SceneGameResult, 1, 1, 0);
        Assert.Equal("caidingke_shitou", Find("VS/Mine").GetComponent<UISprite>().spriteName);
        Assert.Equal("caidingke_bu", Find("VS/Their").GetComponent<UISprite>().spriteName);
        Frames(60);
        Assert.Null(Boot.Find("VS"));
        Assert.NotNull(Boot.Find("MiniGameRewardUI"));
    }

    // The equip master opens from its table (EquipMasterData) and a confirmed quit reports the game ended.
    [Fact]
    public void TheEquipMasterOpensFromItsTableAndAQuitReportsTheGame()
    {
        MiniGamesSys.GetInstance().EnterSys((int)ESceneObjGameType.SOGameType_AForger, show => { });
        Frames();
        Click("Button_Back");
        Click("Btn_Right");
        // (the campaign map's sub-system updates the game each frame)
        MiniGamesSys.GetInstance().UpdateSys(0);
        Assert.Contains("sceneEventGame 5 1 0", Sent());
    }

    // The cooking wine game opens from its table (CookingWineData) and a confirmed quit reports the game ended.
    [Fact]
    public void TheCookingWineOpensFromItsTableAndAQuitReportsTheGame()
    {
        MiniGamesSys.GetInstance().EnterSys((int)ESceneObjGameType.SOGameType_DrunkKing, show => { });
        Frames();
        Click("Button_Back");
        Click("Btn_Right");
        MiniGamesSys.GetInstance().UpdateSys(0);
        Assert.Contains("sceneEventGame 7 1 0", Sent());
    }

    // The quiz opens on one of the five questions of its table (FAQData) and a confirmed quit reports the game ended.
    [Fact]
    public void TheQuizOpensOnAQuestionOfItsTableAndAQuitReportsTheGame()
    {
        MiniGamesSys.GetInstance().EnterSys((int)ESceneObjGameType.SOGameType_Quiz, show => { });
        Frames();
        Assert.Matches("^Question [1-5]$", Label("Question_Label"));
        Click("Button_Back");
        Click("Btn_Right");
        MiniGamesSys.GetInstance().UpdateSys(0);
        Assert.Contains("sceneEventGame 6 1 0", Sent());
    }

    // The quiz asks five questions of its table, each answer marked as its row's right one
    // (FAQData: the first) or not, a question left past its time (15 seconds) as wrong, and after
    // the fifth the count of right answers goes to the core.
    [Fact]
    public void TheQuizAsksFiveQuestionsAndReportsTheRightAnswers()
    {
        MiniGamesSys.GetInstance().EnterSys((int)ESceneObjGameType.SOGameType_Quiz, show => { });
        Frames();
        Assert.Equal("Answer A", Label("AnswerLabel"));
        foreach (int answer in new[] { 0, 1, -1, 0, 0 })
        {
            Assert.Matches("^Question [1-5]$", Label("Question_Label"));
            if (answer >= 0) Click("Answer_" + answer);
            // (the campaign map's sub-system updates the game each frame)
            for (int frame = 0; frame < (answer >= 0 ? 40 : 16 * 30); frame++)
            {
                MiniGamesSys.GetInstance().UpdateSys(0);
                Frames(1);
            }
        }
        Assert.Contains("sceneEventGame 6 0 3", Sent());
    }

    // An answer in a question's last second (of its 15) is marked once and the quiz goes on
    // to the second question, not past it.
    [Fact]
    public void TheQuizGoesOnToTheNextQuestionAfterAnAnswerInItsLastSecond()
    {
        MiniGamesSys.GetInstance().EnterSys((int)ESceneObjGameType.SOGameType_Quiz, show => { });
        Frames();
        for (int frame = 0; frame < 14 * 30 + 15; frame++)
        {
            MiniGamesSys.GetInstance().UpdateSys(0);
            Frames(1);
        }
        Click("Answer_0");
        for (int frame = 0; frame < 60; frame++)
        {
            MiniGamesSys.GetInstance().UpdateSys(0);
            Frames(1);
        }
        Assert.Equal("二", Label("QuestionTitle"));
    }

    // The card duel opens in its arena and shows the duels left today from the core's answer;
    // with none left, a start is refused (a start with duels left: EngineInUseTests); its rules show
    // SwearingDescriptionDataMap's page.
    [Fact]
    public void TheCardDuelShowsTheDuelsLeftAndRefusesAStartWithNoneLeft()
    {
        Assert.Equal("", PubMethod.ChangeSysCheckOpen(ELimitSystemType.ELST_SWEARING_PK));
        Frames();
        Assert.Equal(ESubSys.SwearingPkSys, m_core.CurSubSys);
        Assert.Contains("getLectureSysInfo", Sent());

        m_core.player_.play_lecture_times_ = 3;
        Core<ClientImport.ThandleSendLectureSysInfo>("set_handleSendLectureSysInfo")(m_core.local_client_id_, 100, 3, 0, 10);
        Frames();
        Assert.Equal("0/3", Label("Label_LeftTime"));

        Click("Button_Start");
        Assert.True(Shows("今日已达上限"));
        Assert.NotNull(Boot.Find("Button_Start"));

        Click("Button_Info");
        Assert.True(Shows("Play a card of the round's theme.\nAnger makes the next blow harder.\n"));
    }

    // In a started duel (its two figures, cards 1237 and 1418, in the core) the player plays the
    // first card dealt from SwearingCard.csv each round until a round is won or lost: the loser's
    // health bar drops by the winning card's damage, the winner's stays full.
    [Fact]
    public void ACardDuelsRoundIsWonOrLostAndTheLosersHealthDrops()
    {
        CoreHost.putCardData(new SCardData { card_sid_ = 1237, cardRes_ = "Leader" });
        CoreHost.putCardData(new SCardData { card_sid_ = 1418, cardRes_ = "Sage" });
        Assert.Equal("", PubMethod.ChangeSysCheckOpen(ELimitSystemType.ELST_SWEARING_PK));
        Frames();
        Core<ClientImport.ThandleSendLectureSysInfo>("set_handleSendLectureSysInfo")(m_core.local_client_id_, 100, 3, 0, 10);
        Click("Button_Start");
        Boot.RunUntil(() => Boot.Find("Con_PlayerInfo_Left") != null);
        float Hp(string side) => Find(side + "/Slider_Hp").GetComponent<UISprite>().fillAmount;

        Boot.RunUntil(() =>
        {
            GameObject card = Boot.Find("Con_PlayerInfo_Left/Button_Card01");
            if (card != null) UICamera.Click(card);
            return Hp("Con_PlayerInfo_Left") < 1 || Hp("Con_PlayerInfo_Right") < 1;
        });
        float[] hp = { Hp("Con_PlayerInfo_Left"), Hp("Con_PlayerInfo_Right") };
        Assert.Contains(1f, hp);
        var damages = TGLocalDataManager.getInstance().GetDataMap<SwearingCardDataMap>().dataList.Select(card => card.hpHurt);
        Assert.Contains((int)Math.Round(100 * (1 - hp.Min())), damages);
    }

    // The dice board's state as the core hands it (handleRollTravelChinaDice).
    void TravelAnswer(int result, int dice, int index, int travelTimes)
    {
        Core<ClientImport.ThandleRollTravelChinaDice>("set_handleRollTravelChinaDice")(m_core.local_client_id_, result,
            dice, 1, index, 1, travelTimes, 5, 0, 3, 20, 0, 1, 3);
        Frames();
    }

    // The dice board asks the core for its state when the board has loaded, shows the throws
    // left and the rounds; a throw asks the core, whose answer walks the player's figure the thrown
    // number of squares to the square's reward (the core's squares of the round); with the reward
    // taken the npc throws and the next throw asks the core again; a throw the core refuses moves nothing.
    // A throw to the last square wins: confirmed, the three-round prize shows the core's round
    // rewards, the board is asked for its state and the figure stands on square 1 again; a chosen
    // prize asks the core, whose answer shows that reward.
    [Fact]
    public void TheDiceBoardWalksTheThrownSquaresToTheSquaresRewardAndThrowsAgain()
    {
        for (int i = 1; i <= 8; i++) CoreHost.putTravelChinaItem(1, new CTravelChinaItems { index_ = i, player_rewards_ = new IntPtr[10] });
        IntPtr[] gold = new IntPtr[10];
        gold[0] = Native(new PlayerReward { reward_type_ = 1, reward_count_ = 50 });
        IntPtr[] prizes = new IntPtr[10];
        for (int i = 0; i < 5; i++) prizes[i] = Native(new PlayerReward { reward_type_ = 1, reward_count_ = 1000 * (i + 1) });
        CoreHost.putTravelChinaDataInfo(new STravelChinaDataInfo { player_rewards_ = prizes });
        CoreHost.putTravelChinaItem(1, new CTravelChinaItems { type_ = (int)ETravelChinaItemsType.ETCIT_Lucky, index_ = 7, sign_ = 1, player_rewards_ = gold });
        Assert.Equal("", PubMethod.ChangeSysCheckOpen(ELimitSystemType.ELST_TRAVEL_IN_CHINA));
        Frames();
        Assert.Equal(ESubSys.TravelChina, m_core.CurSubSys);
        Assert.Contains("rollTravelChinaDice 0 0", Sent());
        for (int i = 1; i <= 8; i++) Find("TP_" + i).transform.position = new Vector3(i, 0, 0);

        TravelAnswer(0, 0, 2, 4);
        Assert.Equal("4", Label("Label_PlayPoint"));
        Assert.Equal("1/3", Label("Label_Round"));

        // a throw of 5 from square 2: the figure walks to square 7, whose reward shows
        Click("Button_ThrowDice");
        Assert.Contains("rollTravelChinaDice 1 0", Sent());
        TravelAnswer(0, 5, 2, 3);
        Frames(300);
        Assert.Equal(new Vector3(7, 0, 0), Find("TravelInChina_Player(Clone)").transform.position);
        Assert.Equal("50", Label("Label_ItemCount"));

        // the reward taken, the npc (on square 1, five behind) throws, and the player throws again
        Click("Button_Confirm");
        Frames(300);
        Assert.Contains(Sent(), command => command.StartsWith("npcTravelChinaDice "));
        Click("Button_ThrowDice");
        Assert.Contains("rollTravelChinaDice 1 0", Sent());

        // the core refuses a throw with none left: its reason shows, the figure stays
        TravelAnswer(9, 2, 7, 0);
        Frames(300);
        Assert.True(Shows("游历次数不足"));
        Assert.Equal(new Vector3(7, 0, 0), Find("TravelInChina_Player(Clone)").transform.position);

        Click("Button_ThrowDice");
        TravelAnswer(0, 1, 7, 2);
        Frames(300);
        Click("ResultWinBox/Offset/BG");
        Frames(120);
        Assert.Equal("5000", Label("Button_ForGift/Label"));
        Assert.Contains("rollTravelChinaDice 0 0", Sent());
        Assert.Equal(new Vector3(1, 0, 0), Find("TravelInChina_Player(Clone)").transform.position);
        Click("Button_ForDiamond");
        Assert.Contains("chooseTravelChinaRewards 1", Sent());
        Core<ClientImport.ThandleChooseTravelChinaRewards>("set_handleChooseTravelChinaRewards")(m_core.local_client_id_, 0, 1, 1);
        Frames();
        Assert.Equal("2000", Label("Label_ItemCount"));
    }

    // The mine, entered from the lobby, asks the core for the player's own mine, the others'
    // and the robbery log; the own answer shows the mine's state, the own area the player's figure
    // under the title the core holds, and the log gets a row a robbery; back, and back again, go to the lobby.
    [Fact]
    public void TheMineAsksForTheMinersShowsTheOwnMineAndListsTheRobbers()
    {
        CoreHost.putEuipSmartName(new SSmartNameData { smart_name_ = "矿王" });
        Assert.Equal("", PubMethod.ChangeSysCheckOpen(ELimitSystemType.ELST_CRYPT));
        Frames();
        Assert.Equal(ESubSys.MineSys, m_core.CurSubSys);
        Assert.Subset(new HashSet<string>(Sent()), new HashSet<string> { "mine_get_rob_logs 0", "mine_search_players 0", "mine_search_players 1" });

        // before the core's answers: no log to list, no own mine to enter
        Click("Button_MineRecord");
        Assert.True(Shows("暂无记录！"));
        Click("Button_Mine");
        Assert.True(Shows("服务器玩家挖矿数据未获取"));

        // the player's own miner (a search of kind 0)
        Core<ClientImport.ThandleSearchMinersRsp>("set_handleSearchMinersRsp")(m_core.local_client_id_, 0, Native(new SMineMiner_Pack { p_id_ = 7, lev_ = 60, prof_ = (int)EPlayerProfession.Player_Boy01, playerName_ = "Liu" }), new IntPtr[8]);
        Frames();
        Assert.Equal("可以开采", Label("Label_Info"));
        Click("Button_Mine");
        Frames(60);
        Assert.True(Shows("矿王"));

        var logs = new IntPtr[20];
        logs[0] = Native(new SMineRobbedLog_Pack { log_id_ = 3, robber_name_ = "Cao", s_p_id = 9, s_lev_ = 40, profit_num_ = 30 });
        CoreHost.putMiningReward(0, new PlayerReward { reward_type_ = 1, reward_count_ = 100 }); // the mineral's reward, which a row needs
        Core<ClientImport.ThandleMineGetRobLogsRsp>("set_handleMineGetRobLogsRsp")(m_core.local_client_id_, 1, logs);
        Click("Button_MineRecord");
        Assert.Equal(1, Find("ScrollView_Items").transform.childCount);
        Assert.Equal(new[] { "Cao", "40", "30" }, new[] { "RecordItem/Label_PlayerName", "RecordItem/Label_PlayerLevel", "GetReward/Label_RewardCount0" }.Select(Label));

        Click("Button_Back");
        Click("Button_Back");
        Frames(60);
        Assert.Equal(ESubSys.LOBBY, m_core.CurSubSys);
        Assert.NotNull(Boot.Find("LobbySystem"));
    }

    // Whether a label on the screen shows the text.
    static bool Shows(string text) => EngineLoop.Roots.SelectMany(r => r.GetComponentsInChildren<UILabel>()).Any(l => l.text == text);

    // The farm, entered from the lobby, on its level (not in the repository: its lands ship as views).
    void FarmScene()
    {
        Assert.Equal("", PubMethod.ChangeSysCheckOpen(ELimitSystemType.ELST_FARM));
        Frames(60);
    }

    // The farm, entered from the lobby, asks the core for the player's farm, shows the seeds
    // the core counts, buys advanced seeds, and a refreshed own farm asks for its wish tree.
    [Fact]
    public void TheFarmShowsTheSeedsBuysSeedsAndAsksForItsWishTree()
    {
        FarmScene();
        Assert.Equal(ESubSys.FarmSys, m_core.CurSubSys);
        Assert.Contains("refreshFarmInfo 0", Sent());

        Core<ClientImport.ThandleRefreshSeedInfo>("set_handleRefreshSeedInfo")(m_core.local_client_id_, 5, 2);
        Frames();
        Assert.Equal("5", Label("Label_LowLevelSeed"));
        Assert.Equal("2", Label("Label_HighLevelSeed"));

        Click("Btn_BuySeed");
        Click("Btn_Buy");
        Assert.Contains("buyAdvanceSeed 1", Sent());

        Core<ClientImport.ThandleRefreshFarm>("set_handleRefreshFarm")(m_core.local_client_id_, 0);
        Assert.Contains("getWishingTreeInfo 0", Sent());
    }

    // The farm's back reloads the lobby's level, whose scene comes back whole: the player's
    // figure, its path and its camera, which takes a touch.
    [Fact]
    public void AfterTheFarmsBackTheLobbysSceneIsWholeAndTakesATouch()
    {
        Click("Button_Farm");
        Frames(60);
        Assert.Equal(ESubSys.FarmSys, m_core.CurSubSys);
        Click("Button_Back");
        Frames(120);
        Assert.Equal(ESubSys.LOBBY, m_core.CurSubSys);
        Assert.Equal("Liu", Label("LobbyCharLabel"));
        AssertTheLobbysSceneIsWhole();
    }

    // The card duel, from the lobby's PvE list, loads its own level; after its Back the
    // lobby's scene is built again: its path and its camera, which takes a touch.
    [Fact]
    public void AfterTheCardDuelsBackTheLobbysSceneIsWholeAndTakesATouch()
    {
        Click("Button_PvE");
        UILabel entrance = Find("SpecialEnterSysDialog").GetComponentsInChildren<UILabel>().First(label => label.text == "Card duel");
        Assert.True(UICamera.Click(entrance.transform.parent.gameObject));
        Frames(60);
        Assert.Equal(ESubSys.SwearingPkSys, m_core.CurSubSys);
        Click("SwearingPKStartPanel/Button_Back");
        Frames(120);
        Assert.Equal(ESubSys.LOBBY, m_core.CurSubSys);
        AssertTheLobbysSceneIsWhole();
    }

    // The lobby's level built again: its path and its camera, which takes a touch.
    void AssertTheLobbysSceneIsWhole()
    {
        Assert.NotNull(Find("Scene_Dating/PathNodes"));
        Assert.NotNull(Find("Looby3DCamera"));
        Assert.True(UICamera.Tap(Find("Scene_Dating/NPC")));
    }

    // A tap on one of the farm's areas (0 ground, 1 land, 2 wish tree, 3 pond); the camera zooms to it.
    void TapFarmArea(int area)
    {
        Assert.True(UICamera.Tap(Find("Collider" + area)));
        Frames(120);
    }

    // A tap on the farm's land area zooms to the lands and shows the buttons of the player's own
    // and the core's lands; a touch on a ripe land opens its harvest, whose confirmation asks the
    // core to reap it, and one on a land the core holds none of tells its opening condition; the
    // buff button shows the core's buff (its price and reward), the time and the purchases left of
    // the one bought (the core's record of it), and buys it until the day's cap is reached.
    [Fact]
    public void TheLandAreaShowsThePlayersLandsAndATouchHarvestsOrTellsTheCondition()
    {
        IntPtr[] coins = new IntPtr[10];
        coins[0] = Native(new PlayerReward { reward_type_ = 1, reward_count_ = 100 });
        CoreHost.putFarmBufferTable(1, new SFarmBuffer { m_pBufferName = "Harvest", m_nTime = 60, m_nCost = 50, m_pBufferDes = "Faster", reward_ = coins });
        CoreHost.putFarmBuffer(new SBuffData { m_nBufferID = 1, m_nBeginTime = (int)getDateSec() - 90 }); // bought by the player (database id 0)
        CoreHost.putGlobalVar("GV_FarmMaxBuffer", 2);
        CoreHost.putFarmPlantsData(new FarmData { m_nID = 1, m_pPlantsName = "Wheat", m_nOutputPerSeed = 5, m_nSeedNo = 2, m_PlantState = 1 });
        CoreHost.putFarmInfo(0, new FarmDataInfo { m_ucID = 1, m_ucPlantID = 1 });
        CoreHost.putFarmConfigData(2, new SFarmConfig { m_nCondition1 = 1, m_nCondition2 = 30 });
        FarmScene();
        Assert.Null(Boot.Find("MyBtnList/Btn_Reward"));
        TapFarmArea(1);
        Assert.NotNull(Find("MyBtnList/Btn_Reward"));
        Assert.True(Find("LandItem/Sprite_CropState").activeSelf);

        Assert.True(UICamera.Tap(Find("Land0/Collider")));
        Frames();
        Assert.Equal("Wheat", Label("SeedInfoDialog/Label_RewardName"));
        Click("Btn_Confirm");
        Assert.Contains("reapFarm 1", Sent());

        Assert.True(UICamera.Tap(Find("Land1/Collider")));
        Frames();
        Assert.True(Shows("主角达到30级开启"));

        Click("Button_Buff");
        Assert.Equal("50", Label("PersonalBuffPanel/Label_Cost"));
        Assert.Equal("100", Label("PersonalBuffPanel/ItemList/RewardItemPrefab/Label_ItemCount"));
        Assert.Equal("1", Label("PersonalBuffPanel/Label_RemainTimes"));
        Assert.StartsWith("00:5", Label("PersonalBuffPanel/Label_Time"));
        Assert.StartsWith("00:5", Label("BuffTime/Label_BuffTime"));
        Click("Btn_Open");
        Assert.Contains("buyFarmBuff 1", Sent());
        CoreHost.putGlobalVar("GV_FarmMaxBuffer", 1);
        Click("Btn_Open");
        Assert.True(Shows("购买次数已达上限"));
        Assert.DoesNotContain("buyFarmBuff 1", Sent());
    }

    // A tap on the farm's wish tree zooms to it and asks the core for the player's tree; the
    // core's answer shows the tree's level and wishes, and a wish past the day's count (the
    // core's global value, 0 from its stand-in) is refused.
    [Fact]
    public void TheWishTreeShowsTheCoresTreeAndRefusesAWishPastTheDaysCount()
    {
        FarmScene();
        Sent();
        TapFarmArea(2);
        Assert.Contains("getWishingTreeInfo 0", Sent());

        Core<ClientImport.ThandleWishingTreeInfo>("set_handleWishingTreeInfo")(m_core.local_client_id_, 0, 3, 2, 0, 0, 10, 0, 0, 0, 0, new long[20], new long[20]);
        Frames();
        Assert.Equal("3/10", Label("Label_SliderValue"));
        Assert.Equal("2级", Label("Label_WishTreeLevel"));

        Click("Button_MyWish");
        Assert.True(Shows("今日许愿次数已达上限"));
        Assert.DoesNotContain("doWishingTreeReward 0", Sent());
    }

    // The core's next answer for the player's own tree, ripe now (state 1) and its wish no
    // longer waiting, stops the wish countdown of the answer before: its button stays a harvest.
    [Fact]
    public void ARipeOwnTreeKeepsItsHarvestButtonPastAnEarlierWishCountdown()
    {
        FarmScene();
        TapFarmArea(2);
        var info = Core<ClientImport.ThandleWishingTreeInfo>("set_handleWishingTreeInfo");
        info(m_core.local_client_id_, 0, 3, 2, 0, 0, 10, 0, 0, (long)GameClient.getDateSec() + 2, 0, new long[20], new long[20]);
        Frames();
        info(m_core.local_client_id_, 0, 3, 2, 1, 0, 10, 0, 0, 0, 0, new long[20], new long[20]);
        Frames(120);
        Assert.Equal("[f5f5f5]收 获[-]", Find("Button_MyWish").GetComponentByName<UILabel>("Label").text);
    }

    // The farm asks the core for the pond's settings; a tap on the pond opens the fishing
    // screen with the vitality and the costs, a rod refresh the player can pay for asks the core,
    // and the first rod it hands out shows the guide and tells the core it was seen.
    [Fact]
    public void ThePondShowsTheCoresSettingsRefreshesARodAndShowsTheGuideOnce()
    {
        FarmScene();
        Assert.Contains("getFishPondConfigInfo", Sent());
        // vitality 5, guide not seen, a refresh 100 coins, at most 10, 10 held, a vitality 20 and
        // the best rod 50 diamonds, no free refresh
        Message(EMsgCmdID.CMD_FISH_POND_APPEAR, 5, 0, 100, 10, 10, 20, 50, 0);
        TapFarmArea(3);
        Assert.Equal("5/10", Label("vitalityLabel"));
        Assert.Equal("100", Label("resetLabel"));
        Assert.Equal("50", Label("CoinLabel"));

        m_core.player_.coin_ = 100;
        Click("Btn_Reset");
        Assert.Contains("getFishPondFishingRodInfo 0", Sent());
        Message(EMsgCmdID.CMD_FISHING_ROD_INFO, 1, 0, 0);
        Assert.Contains("fishGuideOK", Sent());
    }

    // A rod the core hands out casts; the ring's clip (the placeholder's, over at once) ends
    // unanswered, a miss the core is told of, and a tap on the ring, still shown, asks nothing more.
    [Fact]
    public void ACastsMissIsTheOneResultTheCoreIsAskedFor()
    {
        FarmScene();
        Message(EMsgCmdID.CMD_FISH_POND_APPEAR, 5, 1, 100, 10, 10, 20, 50, 0);
        TapFarmArea(3);
        m_core.player_.coin_ = 100;
        Click("Btn_Reset");
        Message(EMsgCmdID.CMD_FISHING_ROD_INFO, 1, 0, 0);
        Assert.Equal("getFishPondFishingRewards 0", Sent().Last());

        Click("cricle");
        Assert.Empty(Sent());
    }

    // Refused before the core is asked: a spin with none left today, a lucky-cat buy and a snatch
    // draw the player's diamonds do not cover.
    [Fact]
    public void ASpinWithNoneLeftAndABuyOrDrawThePlayerCannotPayAreNotAskedOfTheCore()
    {
        OpenSlots();
        Click("Btn_Enter");
        Assert.True(Shows("今日抽奖次数已达上限"));
        Assert.DoesNotContain("playSlot", Sent());

        m_core.player_.money_ = 10;
        Assert.Equal("", PubMethod.ChangeSysCheckOpen(ELimitSystemType.LUCKY_CAT));
        Frames();
        Message(EMsgCmdID.CMD_FOTUNE_CAT_DETAILINFO, 1, 0, 1000L, 100000L, 2000L, 0, 0, 1, 0, 50, 60, 500, 0);
        Click("Button_buy");
        Assert.DoesNotContain("requestFortuneCat 2 0", Sent());

        Assert.Equal("", PubMethod.ChangeSysCheckOpen(ELimitSystemType.INDIANA));
        Frames();
        Message(EMsgCmdID.CMD_SNATCH_AWARD_INFO_RESPONE, SnatchInfo());
        Click("Btn_one");
        Assert.DoesNotContain("requestSnatchAward 1", Sent());
    }

    // The pond refuses a start before a rod is chosen, and asks no rod refresh the player's coins
    // do not cover.
    [Fact]
    public void ThePondRefusesAStartWithoutARodAndARefreshThePlayerCannotPay()
    {
        FarmScene();
        Message(EMsgCmdID.CMD_FISH_POND_APPEAR, 5, 1, 100, 10, 10, 20, 50, 0);
        TapFarmArea(3);
        Sent();

        Click("Btn_Star");
        Assert.True(Shows("还没有选择鱼竿哦"));
        m_core.player_.coin_ = 99;
        Click("Btn_Reset");
        Assert.DoesNotContain("getFishPondFishingRodInfo 0", Sent());
    }
}
