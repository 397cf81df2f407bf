using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The battle and the PvE screens through the program's own joins. The program starts as
// Player starts it and logs in (Boot); the core's battle callbacks come as EldaRaCore's overrides;
// the tables the battle reads are the shipped ones (Data/), the children of the prefabs that the
// screens count the shipped views (Data/Resources/Views.txt), the levels' anchors the placeholder
// levels'.
[Collection("GameClient")]
public class BattleTests : IDisposable
{
    const int FieldId = 101;

    readonly EldaRaCore m_core;
    readonly List<string> m_sent = new List<string>();
    readonly Dictionary<int, Vector3> m_lobbyPaths = LobbyPlayerInfo.m_playerAINode;

    public BattleTests()
    {
        m_core = Boot.ToLobby();
    }

    public void Dispose()
    {
        LobbyPlayerInfo.m_playerAINode = m_lobbyPaths;
    }

    // Frames of the engine; the commands the core was handed on them are kept.
    void Frames(int count)
    {
        EngineLoop.RunFrames(count);
        m_sent.AddRange(Boot.Sent());
    }

    // A battle of the field on the player's first settings: speed 1.2, no auto-fight.
    void EnterField(GameClient.ESceneType sceneType)
    {
        PreserveSetting.GetInstance().SetFightSpeedIdx(0);
        PreserveSetting.GetInstance().SetAutoFight(false);
        Switch(new FieldSysPara(true) { m_fieldID = FieldId, m_sceneType = sceneType }, 60);
        byte myTeam = m_core.GetDataMgr().m_localTeamID;
        m_core.AddClientUnitCmd(1, new GameClient.SCardData { card_sid_ = 11, cardName_ = "Mine", cardRes_ = "Card_Mine" }, myTeam, 1, 0, 0, 0);
        m_core.AddClientUnitCmd(2, new GameClient.SCardData { card_sid_ = 12, cardName_ = "Foe", cardRes_ = "Card_Foe" }, (byte)(1 - myTeam), 1, 0, 0, 0);
        m_core.HandleFieldOKCmd();
        Frames(120);
    }

    static GameObject Active(string name) => Boot.Find(name);

    static GameClient.FieldReward NoRewards() => new GameClient.FieldReward { other_reward_ = new List<GameClient.PlayerReward>(), card_exp_ = new List<GameClient.SCardExpReward>(), ex_other_rewards_ = new List<GameClient.PlayerReward>() };

    // The lobby's PvE list (SpecialSysEnterConfig.csv): its entrance of that name opens its system.
    void FromThePvEList(string entrance, int frames)
    {
        Boot.Click("Button_PvE");
        UILabel box = Active("SpecialEnterSysDialog").GetComponentsInChildren<UILabel>().First(label => label.text == entrance);
        Assert.True(UICamera.Click(box.transform.parent.gameObject));
        Frames(frames);
    }

    void Switch(ChangeSysPara para, int frames = 30)
    {
        m_core.GetEventMgr().SendEvent(new GameEvent { EvtType = EventMainType.ChangeSys, Para = para });
        Frames(frames);
    }

    // The player's first battle, entered before any chapter was chosen on the map, runs to
    // its result and lands on the campaign map, which shows its first chapter (the map's shipped tables).
    [Fact]
    public void ABattleRunsFromTheCoresCallbacksToItsResultAndBackToTheCampaignMap()
    {
        EnterField(GameClient.ESceneType.ESCENE_NORMALFIELD);
        Assert.Equal(ESubSys.FIELD, m_core.CurSubSys);
        Assert.Contains("start", m_sent);
        Assert.NotNull(Active("BattleSystem"));
        Assert.NotNull(Active("hero_FRONT1_MY_TEAM_1_11"));

        m_core.HandleRoundBeginCmd(1, 0, new List<GameClientUnit>());
        var skill = new GameClient.SSkillData { skill_id_ = 1001, skill_raw_id_ = 1001, skillName_ = "Slash", skillRes_ = "Slash" };
        m_core.ShowAttackCmd(1, skill, new List<GameClient.DamageShowData> { new GameClient.DamageShowData { stage_id_ = 1, damage_info_ = new GameClient.SDamageInfo { target_id_ = 2, damage_sum_ = 100 } } }, new List<GameClient.SStateOperation>());
        Frames(60);
        m_core.HandleUnitAttackEndCmd(1);
        m_core.HandleUnitDeadCmd(2);
        Frames(60);
        m_core.HandleFieldResultsCmd(3, 0, NoRewards(), 1f);
        Frames(300);
        Assert.NotNull(Active("ShowRewardBattleWinPanel"));

        Assert.True(UICamera.Click(Active("ShowRewardBattleWinPanel/Btn_Continue")));
        Frames(30);
        m_core.HandleFieldCloseCmd();
        Frames(120);
        Assert.Equal(ESubSys.FightFieldMapSys, m_core.CurSubSys);
        Assert.Equal("Chapter One", Active("FightFieldChapterPanel/Label_Name").GetComponent<UILabel>().text);
    }

    static List<string> Names(string parent) => Active(parent).transform.Cast<Transform>().Where(child => child.gameObject.activeSelf).Select(child => child.name).ToList();

    [Fact]
    public void TheSpeedButtonCyclesTheThreeSpeedsForTheCoreAndTheClock()
    {
        EnterField(GameClient.ESceneType.ESCENE_NORMALFIELD);
        m_sent.Clear();
        for (int i = 0; i < 3; i++)
        {
            Assert.True(UICamera.Click(Active("LeftBottomBtns/Button_BattleSpeed")));
            Frames(2);
        }
        Assert.Equal(new[] { "accelerate 1.5", "accelerate 2", "accelerate 1.2" }, m_sent.Where(c => c.StartsWith("accelerate")));
        Assert.Equal(1.2f, Time.timeScale);
    }

    // A round the core begins with 10 s to choose, its unit added as the core adds it: the turn
    // order shows over the hero, and at speed 2 the countdown runs on the battle's clock, as the
    // core's does: 4 s of it in 2 s.
    [Fact]
    public void ARoundShowsTheTurnOrderAndCountsDownOnTheBattlesClock()
    {
        PreserveSetting.GetInstance().SetFightSpeedIdx(2);
        PreserveSetting.GetInstance().SetAutoFight(false);
        Switch(new FieldSysPara(true) { m_fieldID = FieldId, m_sceneType = GameClient.ESceneType.ESCENE_NORMALFIELD }, 60);
        Boot.Core<ClientImport.ThandleAddUnit>("set_handleAddUnit")(m_core.local_client_id_, 1, new GameClient.SCardData { card_sid_ = 11, cardRes_ = "Card_Mine" }, m_core.GetDataMgr().m_localTeamID, 1, 0, 0, 0, 0, 0, 0);
        m_core.HandleFieldOKCmd();
        Frames(120);
        Assert.Equal(2f, Time.timeScale);
        m_core.HandleRoundBeginCmd(1, 10, new List<GameClientUnit>());
        Frames(60);
        Assert.Equal("sequence_1", Active("1HP/SpeedBox/Sprite_Speed").GetComponent<UISprite>().spriteName);
        Assert.Equal("6", Active("Label_RemainAttackTime").GetComponent<UISpriteLabel>().text);
    }

    [Fact]
    public void PausingStopsTheCoreAndTheClockUntilContinueAndQuittingClosesTheField()
    {
        EnterField(GameClient.ESceneType.ESCENE_NORMALFIELD);
        m_sent.Clear();
        Assert.True(UICamera.Click(Active("LeftBottomBtns/Button_Pause")));
        Frames(2);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(UICamera.Click(Active("BattleSetting/ContinueBtn")));
        Frames(2);
        Assert.Equal(new[] { "accelerate 0", "accelerate 1.2" }, m_sent.Where(c => c.StartsWith("accelerate")));
        Assert.Equal(1.2f, Time.timeScale);
        Assert.True(UICamera.Click(Active("LeftBottomBtns/Button_Pause")));
        Assert.True(UICamera.Click(Active("BattleSetting/QuitBtn")));
        Frames(2);
        Assert.Contains("closeField", m_sent);
    }

    // The arena's fight, as the player reaches it: arena, line-up, the field the core creates; the
    // field fights by itself, ends back in the arena, whose back button goes to the lobby.
    [Fact]
    public void AnArenaFieldFightsByItselfAndGoesBackToTheArenaWhoseBackGoesToTheLobby()
    {
        LineUp();
        Switch(new ChangeSysPara(true, ESubSys.Arena));
        Switch(new FormationSysPara(true, FieldEnterType.EntetType_ArenaChallege, "attackUser 5", 100));
        Assert.Equal(ESubSys.FORMATION, m_core.CurSubSys);
        EnterField(GameClient.ESceneType.ESCENE_ARENA);
        Assert.Contains("autoFight 1", m_sent);
        m_core.HandleFieldCloseCmd();
        Frames(120);
        Assert.Equal(ESubSys.Arena, m_core.CurSubSys);
        Assert.True(UICamera.Click(Active("ArenaRankSystem/Button_Back")));
        Frames(5);
        Assert.Equal(ESubSys.LOBBY, m_core.CurSubSys);
    }

    [Fact]
    public void AMopUpShowsItsBattlesOneByOneThenTheEnd()
    {
        Switch(new PrepareSysPara(true, new GameClient.SSceneData(), new GameClient.SFightFieldData { field_id_ = FieldId }));
        Assert.Equal(ESubSys.PREPARE, m_core.CurSubSys);
        var battle = new GameClient.FieldReward { other_reward_ = new List<GameClient.PlayerReward>(), card_exp_ = new List<GameClient.SCardExpReward>(), ex_other_rewards_ = new List<GameClient.PlayerReward>(), player_inc_exp_ = 30, old_coin_ = 100, new_coin_ = 150 };
        m_core.HandleMopUpNodeEndCmd(new GameClient.MopUpReward { old_level_ = 10, new_level_ = 10, other_reward_ = new List<GameClient.FieldReward> { battle, battle } });
        Frames(9);
        Assert.Equal(new[] { "0" }, Names("Panel_MopUpList"));
        Assert.Null(Active("MopupResultDialog(Clone)/Btn_Close"));
        Frames(60);
        Assert.Equal(new[] { "0", "1", "2" }, Names("Panel_MopUpList"));
        Assert.True(UICamera.Click(Active("MopupResultDialog(Clone)/Btn_Close")));
        Assert.Null(Active("Panel_MopUpList"));
    }

    // The campaign map asks for the scene events; the core's list (two games, 2 and 3 of
    // them, after no new one) shows their count on its button, which lists each game that often,
    // named by the core's table with its rewards; a guess cup's Go starts it, the chosen cup goes to
    // the core, and its answer shows the won reward under the cup and on the reward screen.
    [Fact]
    public void TheCampaignMapOpensOnItsChaptersAndListsTheCoresSceneEvents()
    {
        int level = m_core.player_.player_level_;
        CoreHost.putSceneGameItem(1, 30, 0, 10, "Roshambo", "", "Rock beats scissors", "", "");
        CoreHost.putSceneGameItem(2, 30, 0, 20, "Guess cup", "", "Find the ball", "", "");
        foreach (int coins in new[] { 300, 200, 100 }) CoreHost.putSceneGameReward(2, level, 2, new GameClient.PlayerReward { reward_type_ = 1, reward_count_ = coins });
        CoreHost.putSceneGameReward(2, level, 1, new GameClient.PlayerReward { reward_type_ = 1, reward_count_ = 300 });
        Switch(new SceneSysPara(true));
        Assert.Equal(ESubSys.FightFieldMapSys, m_core.CurSubSys);
        Assert.NotNull(Active("FightFieldChapterPanel"));
        Assert.Contains("sceneEventGame -1 0 0", m_sent);

        var objs = new IntPtr[30];
        objs[0] = Boot.Native(new GameClient.SIntObj { m_data = -1 });
        objs[1] = Boot.Native(new GameClient.SIntObj { m_data = 2 });
        objs[2] = Boot.Native(new GameClient.SEventData { m_count = 2, m_type = 1 });
        objs[3] = Boot.Native(new GameClient.SEventData { m_count = 3, m_type = 2 });
        Boot.Core<ClientImport.ThandleCommonMessage>("set_handleCommonMessage")(m_core.local_client_id_, (int)GameClient.EDll2CS.EDll2CS_GetAllSceneEvent, 4, objs);
        Frames(5);
        Assert.Equal("5", Active("Btn_EventList/Label").GetComponent<UILabel>().text);
        Boot.Click("Btn_EventList");
        List<Transform> rows = Active("EventListPanel/Grid").transform.Cast<Transform>().ToList();
        Assert.Equal(new[] { "Roshambo", "Roshambo", "Guess cup", "Guess cup", "Guess cup" }, rows.Select(row => row.Find("TitleLabel").GetComponent<UILabel>().text));
        Assert.Equal("200", rows[4].Find("Items/Item1/Label_ItemCount").GetComponent<UILabel>().text);

        Assert.True(UICamera.Click(rows[4].Find("Btn_GO").gameObject));
        Frames(30);
        Boot.Click("Cup2");
        Boot.Click("Btn_OK");
        Frames(1);
        Assert.Contains("sceneEventGame 2 0 1", m_sent);
        // the ball under the second cup (1): the first reward (0)
        objs = new IntPtr[30];
        for (int i = 0; i < 3; i++) objs[i] = Boot.Native(new GameClient.SIntObj { m_data = new[] { 2, 1, 0 }[i] });
        Boot.Core<ClientImport.ThandleCommonMessage>("set_handleCommonMessage")(m_core.local_client_id_, (int)GameClient.EDll2CS.EDll2CS_SceneGameResult, 3, objs);
        Frames(60);
        Assert.Equal("300", Active("RewardShow/Item1/Label_ItemCount").GetComponent<UILabel>().text);
        Assert.Equal("300", Active("MiniGameRewardUI/Grid/Item0/Label_ItemCount").GetComponent<UILabel>().text);
    }

    // The campaign map, from the lobby's battle button, is left by its back and lobby buttons for the lobby.
    [Theory]
    [InlineData("Button_Back")]
    [InlineData("Button_Lobby")]
    public void TheCampaignMapsBackAndLobbyButtonsGoToTheLobby(string button)
    {
        Boot.Click("Button_Battle", 30);
        Assert.Equal(ESubSys.FightFieldMapSys, m_core.CurSubSys);
        Boot.Click("FightFieldChapterPanel/" + button, 30);
        Assert.Equal(ESubSys.LOBBY, m_core.CurSubSys);
        Assert.NotNull(Active("LobbySystem"));
    }

    // The elite campaign, from the lobby's PvE list, opens on the elite map's chapter; the normal
    // map's button goes back to its chapter (the map the next entry remembers).
    [Fact]
    public void TheEliteCampaignOpensOnItsChapter()
    {
        FromThePvEList("Elite campaign", 30);
        Assert.Equal(ESubSys.FightFieldMapSys, m_core.CurSubSys);
        Assert.Equal("Elite One", Active("FightFieldChapterPanel/Label_Name").GetComponent<UILabel>().text);
        Boot.Click("Button_Normal", 30);
        Assert.Equal("Chapter One", Active("FightFieldChapterPanel/Label_Name").GetComponent<UILabel>().text);
    }

    [Fact]
    public void TheTrainingPlatformsAskForThePlayersPlatforms()
    {
        FromThePvEList("Training platforms", 30);
        Assert.Equal(ESubSys.PracticedSys, m_core.CurSubSys);
        Assert.Contains("getPracticedSysInfo", m_sent);
    }

    // The adventure hub: the two timed scenes are closed while the core knows no daily window for
    // them, the other boxes are not open yet and say so when pressed; back goes to the lobby.
    [Fact]
    public void TheAdventureHubShowsItsBoxesClosedAndBackGoesToTheLobby()
    {
        FromThePvEList("Adventure hub", 5);
        Assert.Equal(ESubSys.RiskActivity, m_core.CurSubSys);
        Assert.Equal("未开启", Active("Btn_RiskBox0/Label_State").GetComponent<UILabel>().text);
        Assert.Equal("暂未开放", Active("Btn_RiskBox3/Label_State").GetComponent<UILabel>().text);
        Boot.Click("Btn_RiskBox3");
        Assert.True(Boot.Shows("暂未开放，敬请期待"));
        Boot.Click("Button_Back");
        Assert.Equal(ESubSys.LOBBY, m_core.CurSubSys);
    }

    // The player's own hero (the leader) in the bag; its sid.
    int LineUp()
    {
        int leader = m_core.getPlayerCardSid();
        m_core.card_bag_.addGameCard(new GameCard { card_data_ = new GameClient.SCardData { card_sid_ = leader }, game_card_ = new GameClient.SGameCard { card_sid_ = leader, card_level_ = 1, card_star_level_ = 1 } });
        return leader;
    }

    // The line-up before an arena challenge: the player's own hero stands in it, the start sends
    // the line-up and then the challenge; with every hero withdrawn the start is refused.
    [Fact]
    public void TheFormationSendsTheLineUpThenTheFightAndRefusesAnEmptyOne()
    {
        int leader = LineUp();
        Switch(new FormationSysPara(true, FieldEnterType.EntetType_ArenaChallege, "attackUser 5", 100));
        Assert.Equal(ESubSys.FORMATION, m_core.CurSubSys);
        m_sent.Clear();

        Assert.True(UICamera.Click(Active("FormationSys_New/Button")));
        Frames(2);
        Assert.Equal(new[] { "unequipCard 100 0", "equipCard 100 " + leader + " 11", "attackUser 5" }, m_sent);

        m_sent.Clear();
        Assert.True(UICamera.Click(Active("Button_UpDown")));
        Assert.True(UICamera.Click(Active("FormationSys_New/Button")));
        Frames(2);
        Assert.True(Boot.Shows("请选择上阵武将！"));
        Assert.DoesNotContain("attackUser 5", m_sent);
    }

    // The team dungeon: a monster the core does not lock for the player is refused; one it locks
    // is fought through the formation, which sends the dungeon's fight command.
    [Fact]
    public void TheTeamDungeonFightsAMonsterTheCoreLockedThroughTheFormation()
    {
        LobbyPlayerInfo.m_playerAINode = new Dictionary<int, Vector3>(); // the lobby level's paths, whose art is not here
        LineUp();
        TeamMatchPveSys.ChangeToMatchPveSys();
        Frames(60);
        Assert.Equal(ESubSys.TeamMatchPveSys, m_core.CurSubSys);

        m_core.handleDungeonLockMonsterRsp(1, 3, 2, 10);
        Frames(2);
        Assert.True(Boot.Shows("目标正在被其他玩家挑战。"));
        m_core.handleDungeonLockMonsterRsp(0, 3, 2, 10);
        Frames(30);
        Assert.Equal(ESubSys.FORMATION, m_core.CurSubSys);
        Assert.True(UICamera.Click(Active("FormationSys_New/Button")));
        Frames(2);
        Assert.Contains("dungeon_fight_monster 3 2", m_sent);
    }

    // The team dungeon's point lottery: a draw the core grants runs its animation to the end though
    // the points change meanwhile; then its buttons come back and its prize is shown.
    [Fact]
    public void APointLotteryDrawEndsOnItsPrizeThoughThePointsChangeMeanwhile()
    {
        PublicDialogSys.GetInstance().ShowSysTypeDialog((int)ESysTypeDialog.PointLottery);
        Frames(2);
        Assert.Contains("dungeon_show_lottery", m_sent);
        var rewards = new List<GameClient.PlayerReward> { new GameClient.PlayerReward { reward_type_ = 1, reward_count_ = 100 }, new GameClient.PlayerReward { reward_type_ = 1, reward_count_ = 7 } };
        m_core.handleDungeonShowLotteryRsp(2, rewards);
        Frames(2);
        Boot.Click("Btn_LotteryOne");
        Frames(1);
        Assert.Contains("dungeon_lottery", m_sent);

        m_core.handleDungeonLotteryRsp(2, rewards[1]);
        Frames(2);
        Assert.Null(Active("Btn_LotteryOne"));
        m_core.handleDungeonLotteryCoinChange(0);
        Frames(900);
        Assert.NotNull(Active("Btn_LotteryOne"));
        Assert.Equal("7", Active("RewardBoxDialog").GetComponentByName<UILabel>("Label_ItemCount").text);
    }

    // A story dialogue the core opens in a battle: its lines show one by one on the plot panel,
    // and past the last one the battle answers the core.
    [Fact]
    public void AStoryDialogueShowsItsLinesOneByOneThenAnswersTheCore()
    {
        EnterField(GameClient.ESceneType.ESCENE_NORMALFIELD);
        m_core.HandleDialog(new GameClient.SDialogData { dialog_sid_ = 9, dialog_type_ = (int)EDialogType.EDT_TEXT, contextStr_ = "Plot_Field" }, 0, 0, 0);
        Frames(30);
        Assert.Equal("Forward!", Active("PlotDialog/Label_Dialog").GetComponent<UILabel>().text);
        Assert.True(UICamera.Click(Active("PlotDialog/Collider")));
        Assert.Equal("Never.", Active("PlotDialog/Label_Dialog").GetComponent<UILabel>().text);
        m_sent.Clear();
        Assert.True(UICamera.Click(Active("PlotDialog/Collider")));
        Frames(2);
        Assert.Contains("dialogResponse 9 0", m_sent);
        Assert.Null(Active("PlotDialog"));
    }

    // The hero legend, opened from the lobby's PvE list: the sweep asks the core, and the core's
    // answer shows how many stages the sweep passed and its spoils.
    [Fact]
    public void TheHeroLegendSweepsThroughTheCoreAndShowsTheStagesPassed()
    {
        FromThePvEList("Hero legend", 60);
        Assert.Equal(ESubSys.HeroFieldSys, m_core.CurSubSys);
        m_sent.Clear();
        Assert.True(UICamera.Click(Active("HeroLegendSys/Btn_MopUp")));
        Frames(2);
        Assert.Equal(new[] { "generalMopUp" }, m_sent);

        m_core.HandleMopUpNodeEndCmd(new GameClient.MopUpReward { other_reward_ = new List<GameClient.FieldReward>() });
        Frames(5);
        Assert.True(Boot.Shows("[85d8ff]您一路过关斩将，闯过[ffe957] 0 [-]关，获得战利品如下："));
    }

    // A field warning the core raises in a battle: the warning plays, then the battle answers the
    // core and the warning's button stays, showing its tips when pressed.
    [Fact]
    public void AFieldWarningPlaysThenAnswersTheCoreAndItsButtonShowsTheTips()
    {
        EnterField(GameClient.ESceneType.ESCENE_NORMALFIELD);
        m_sent.Clear();
        m_core.HandleDialog(new GameClient.SDialogData { dialog_sid_ = 4, dialog_type_ = (int)EDialogType.EDT_FIELD_DANGER, contextStr_ = "W1" }, 0, 0, 0);
        Frames(30);
        Assert.Contains("dialogResponse 4 0", m_sent);
        Assert.False(Boot.Shows("Beat him fast"));
        Assert.True(UICamera.Click(Active("FieldWarnningBtn")));
        Assert.True(Boot.Shows("Beat him fast"));
    }

    // A stage's start: without the energy its start and end cost it stays on the prepare screen;
    // with it the formation opens, and its start asks the core for the stage's node.
    [Fact]
    public void AStageStartsThroughTheFormationOnlyWithEnoughEnergy()
    {
        LineUp();
        var field = new GameClient.SFightFieldData { field_id_ = FieldId, scene_node_id_ = 3, start_play_point_ = 6, end_play_point_ = 4 };
        Switch(new PrepareSysPara(true, new GameClient.SSceneData(), field));
        m_core.player_.play_point_ = 9;
        Assert.True(UICamera.Click(Active("Button_Fight")));
        Frames(5);
        Assert.Equal(ESubSys.PREPARE, m_core.CurSubSys);

        m_core.player_.play_point_ = 10;
        Assert.True(UICamera.Click(Active("Button_Fight")));
        Frames(30);
        Assert.Equal(ESubSys.FORMATION, m_core.CurSubSys);
        m_sent.Clear();
        Assert.True(UICamera.Click(Active("FormationSys_New/Button")));
        Frames(2);
        Assert.Contains("requestNode 3", m_sent);
    }

    // The auto-fight button asks the core; the core's answer lights it and keeps the choice for
    // the next battle; pressed again it asks for manual play, from the next round.
    [Fact]
    public void TheAutoFightButtonAsksTheCoreWhoseAnswerLightsItAndIsKept()
    {
        EnterField(GameClient.ESceneType.ESCENE_NORMALFIELD);
        m_sent.Clear();
        Assert.True(UICamera.Click(Active("LeftBottomBtns/Button_AutoAttack")));
        Frames(2);
        Assert.Equal(new[] { "autoFight 1" }, m_sent.Where(c => c.StartsWith("autoFight")));
        m_core.HandleAutoFightCmd(1);
        Frames(2);
        Assert.Equal("button1_1", Active("Button_AutoAttack/Sprite_AutoIcon").GetComponent<UISprite>().spriteName);
        Assert.True(PreserveSetting.GetInstance().GetAutoFight());

        Assert.True(UICamera.Click(Active("LeftBottomBtns/Button_AutoAttack")));
        Frames(2);
        Assert.True(Boot.Shows("下回合切换手动操作。"));
        Assert.Equal(new[] { "autoFight 1", "autoFight 0" }, m_sent.Where(c => c.StartsWith("autoFight")));
    }

    // A lost boss battle offers the ways to grow stronger: after its hero button the field, once the
    // core closes it, goes to the heroes rather than back where the fight began.
    [Fact]
    public void ALostBossBattlesHeroButtonLeavesTheClosedFieldForTheHeroes()
    {
        EnterField(GameClient.ESceneType.ESCENE_BOSSCOME);
        m_core.HandleFieldResultsCmd(0, 0, NoRewards(), 1f);
        Frames(300);
        Assert.True(UICamera.Click(Active("UpgradeBox/Btn_Card")));
        Frames(2);
        m_core.HandleFieldCloseCmd();
        Frames(120);
        Assert.Equal(ESubSys.CARD, m_core.CurSubSys);
    }

    // The expedition: with the core's scene 4001 it loads its level and asks for the three
    // opponents; the core's answer shows each one's stars, and picking one sends its index.
    [Fact]
    public void TheExpeditionAsksForItsOpponentsShowsTheirStarsAndSendsThePick()
    {
        CoreHost.putSceneData(new GameClient.SSceneData { scene_data_id_ = 4001, sceneName_ = "Expedition", nodeIDMax_ = 3 });
        CoreHost.putGlobalVar("GV_Expedition_star_hard", 7);
        Switch(new ChangeSysPara(true, ESubSys.Expedition), 60);
        Assert.Contains("updateExpInfo", m_sent);
        m_core.HandleExpeditionSelectInfoCmd();
        Frames(5);
        Transform hard = Active("ExpeditionLevelPick/Items").transform.GetChild(2);
        Assert.Equal("7", hard.Find("SpriteLabel_StarNum").GetComponent<UISpriteLabel>().text);
        m_sent.Clear();
        UICamera.Click(hard.gameObject);
        Frames(2);
        Assert.Contains("selectExpIndex 2", m_sent);
    }
    // The mystery valley, opened from the lobby's PvE list: with the
    // core's scene 401, its activity open all day and its field, the scene's card opens the field
    // panel; the field goes through the prepare screen and the formation, whose start asks the core
    // for the field's node, and the core's field opens the battle.
    [Fact]
    public void TheMysteryValleysSceneOpensItsFieldWhichAsksTheCoreForItsNode()
    {
        m_core.player_.player_pro_id_ = 1; // a leader, whom the valley's limit on heroes lets through
        LineUp();
        CoreHost.putSceneData(new GameClient.SSceneData { scene_data_id_ = 401, sceneName_ = "Relic401", sceneTitle_ = "Relic" });
        CoreHost.putActivtyData(new GameClient.SActivtyData { scene_data_id_ = 401, act_type_ = (int)GameClient.ESkillActType.JiaXu, open_flag_ = 1, adviceDesc_ = "Bring archers*Mind the traps" });
        CoreHost.putFightField(new GameClient.SFightFieldData { field_id_ = FieldId, scene_data_id_ = 401, scene_node_id_ = 1, fieldName_ = "Tomb", icon_ = "Tomb1", start_play_point_ = 6, end_play_point_ = 4 });
        FromThePvEList("Mystery valley", 60);
        Assert.Equal(ESubSys.MysteryValley, m_core.CurSubSys);
        UILabel card = Active("ScenesPanel").GetComponentsInChildren<UILabel>().First(label => label.text == "点击前往");
        Assert.True(UICamera.Click(card.transform.parent.gameObject));
        Frames(5);
        Assert.True(Boot.Shows("Tomb"));
        Assert.True(Boot.Shows("10"));
        Assert.True(UICamera.Click(Active("FieldsPanel/Grid").transform.GetChild(0).gameObject));
        Frames(30);
        Assert.Equal(ESubSys.PREPARE, m_core.CurSubSys);
        m_core.player_.play_point_ = 10;
        FightFromThePrepareScreen();
    }

    // The mystery valley with four open scenes, one more than its three card slots, shows a card
    // for each.
    [Fact]
    public void TheMysteryValleyShowsACardForEachOfFourScenes()
    {
        for (int scene = 401; scene <= 404; scene++)
        {
            CoreHost.putSceneData(new GameClient.SSceneData { scene_data_id_ = scene, sceneName_ = "Relic" + scene, sceneTitle_ = "Relic" });
            CoreHost.putActivtyData(new GameClient.SActivtyData { scene_data_id_ = scene, act_type_ = (int)GameClient.ESkillActType.JiaXu, open_flag_ = 1, adviceDesc_ = "Bring archers*Mind the traps" });
        }
        FromThePvEList("Mystery valley", 60);
        Assert.Equal(4, Active("ScenesPanel").GetComponentsInChildren<UILabel>().Count(label => label.text == "点击前往"));
    }

    // The prepare screen's fight goes to the formation, whose start asks the core for the node;
    // the core's field opens the battle.
    void FightFromThePrepareScreen()
    {
        Assert.True(UICamera.Click(Active("Button_Fight")));
        Frames(30);
        m_sent.Clear();
        Assert.True(UICamera.Click(Active("FormationSys_New/Button")));
        Frames(2);
        Assert.Contains("requestNode 1", m_sent);
        m_core.HandleCreateFieldCmd(new GameClient.SFightFieldData { field_id_ = FieldId }, 0, 0, 0);
        Frames(30);
        Assert.Equal(ESubSys.FIELD, m_core.CurSubSys);
    }

    // The activity hunting grounds, opened from the lobby's PvE list: the core's scene 301, open all
    // day, shows its boss, the boss's introduction and its field; the field goes through the prepare screen and the
    // formation, whose start asks the core for the node, and the core's field opens the battle.
    [Fact]
    public void TheHuntingGroundsShowTheirBossAndFightItsFieldThroughTheCore()
    {
        LineUp();
        CoreHost.putSceneData(new GameClient.SSceneData { scene_data_id_ = 301, sceneName_ = "Hunt301", sceneTitle_ = "Tiger King" });
        CoreHost.putActivtyData(new GameClient.SActivtyData { scene_data_id_ = 301, open_flag_ = 1 });
        CoreHost.putFightField(new GameClient.SFightFieldData { field_id_ = FieldId, scene_data_id_ = 301, scene_node_id_ = 1, icon_ = "Hunt1", start_play_point_ = 6, end_play_point_ = 4 });
        FromThePvEList("Hunting grounds", 60);
        Assert.Equal(ESubSys.ActivityScene, m_core.CurSubSys);
        Assert.True(Boot.Shows("Tiger King"));
        Assert.True(UICamera.Click(Active("Button_BossInfo"))); // the boss's introduction (BossIntroduceDataMap)
        Frames(5);
        Assert.True(Boot.Shows("He hits hard: bring healers."));
        m_core.player_.play_point_ = 10;
        Assert.True(UICamera.Click(Active("ActivityScenePanel/Grid").transform.GetChild(0).gameObject));
        Frames(30);
        Assert.Equal(ESubSys.PREPARE, m_core.CurSubSys);
        FightFromThePrepareScreen();
    }

    // The hunting grounds while their scene is closed: no field list, the activity's time text
    // (timeDesc_) shows on its background.
    [Fact]
    public void ClosedHuntingGroundsShowTheirActivitysTimeText()
    {
        CoreHost.putSceneData(new GameClient.SSceneData { scene_data_id_ = 301, sceneName_ = "Hunt301", sceneTitle_ = "Tiger King" });
        CoreHost.putActivtyData(new GameClient.SActivtyData { scene_data_id_ = 301, timeDesc_ = "Opens at 20:00" });
        CoreHost.putFightField(new GameClient.SFightFieldData { field_id_ = FieldId, scene_data_id_ = 301, scene_node_id_ = 1, icon_ = "Hunt1" });
        FromThePvEList("Hunting grounds", 60);
        Assert.Equal(ESubSys.ActivityScene, m_core.CurSubSys);
        Assert.Equal("Opens at 20:00", Boot.Text("ActivityScenePanel/Label_OpenDes"));
        Assert.NotNull(Active("ActivityScenePanel/Sprite_Background"));
    }

    // A field other than 101, which has no opera to preload, preloads the units the core holds
    // for it (their resources the shipped unit_depends table's), starts and ends: the field, its
    // unit and its ready signal come as the core hands them, held back until the level has loaded.
    [Fact]
    public void AnotherFieldPreloadsTheUnitsTheCoreHoldsForItStartsAndEnds()
    {
        CoreHost.putFightField(new GameClient.SFightFieldData { field_id_ = 102, field_type_ = (int)GameClient.ESceneType.ESCENE_NORMALFIELD });
        CoreHost.putFieldUnits(102, new[] { 11 }, new[] { 12 });
        LineUp();
        Switch(new PrepareSysPara(true, new GameClient.SSceneData(), new GameClient.SFightFieldData { field_id_ = 102, scene_node_id_ = 1 }));
        m_core.player_.play_point_ = 10;
        Assert.True(UICamera.Click(Active("Button_Fight")));
        Frames(30);
        Assert.True(UICamera.Click(Active("FormationSys_New/Button")));
        int client = m_core.local_client_id_;
        Boot.Core<ClientImport.ThandleCreateField>("set_handleCreateField")(client, new GameClient.SFightFieldData { field_id_ = 102 }, 0, 7, 0);
        Boot.Core<ClientImport.ThandleAddUnit>("set_handleAddUnit")(client, 1, new GameClient.SCardData { card_sid_ = 11, cardRes_ = "Card_Mine" }, 0, 1, 0, 0, 0, 0, 0, 0);
        Boot.Core<ClientImport.ThandleFieldOK>("set_handleFieldOK")(client);
        Frames(300);
        Assert.Contains("start", m_sent);
        Assert.NotNull(Active("hero_FRONT1_MY_TEAM_1_11"));
        m_core.HandleFieldResultsCmd(3, 0, NoRewards(), 1f);
        Frames(300);
        Assert.NotNull(Active("ShowRewardBattleWinPanel"));
    }

    // The campaign map shows a chapter's stars as the core holds the player's record of its
    // field (101, the primary one of node 1 of the scene "1"); with all of them its chest opens to
    // be claimed, and once the core holds it taken it reads taken.
    [Fact]
    public void TheCampaignMapShowsAChaptersStarsAndItsChestOpensWithAllOfThem()
    {
        CoreHost.putSceneData(new GameClient.SSceneData { scene_data_id_ = 1, sceneName_ = "1" });
        CoreHost.putFightField(new GameClient.SFightFieldData { field_id_ = FieldId, scene_data_id_ = 1, scene_node_id_ = 1, is_primary_ = 1 });
        CoreHost.putUserFieldData(FieldId, 3, 0, (int)GameClient.EFieldOpenState.EFS_OPENED, 0);
        Switch(new SceneSysPara(true));
        Assert.Equal("3/3", Active("FightFieldChapterPanel/Label_Star").GetComponent<UILabel>().text);
        Assert.True(UICamera.Click(Active("FightFieldChapterPanel/Sprite_Gift")));
        Assert.Equal("可领取宝箱", Active("RewardBoxPanel/Label_Tips").GetComponent<UILabel>().text);
        m_sent.Clear();
        Assert.True(UICamera.Click(Active("RewardBoxPanel/Button_Get")));
        Frames(2);
        Assert.Contains("getSceneChest 1", m_sent);

        CoreHost.putSceneChestState(1, 1); // the core's record of the chest taken, then its answer
        Boot.Core<ClientImport.ThandleGetSceneChestReward>("set_handleGetSceneChestReward")(m_core.local_client_id_, 0, new IntPtr[6]);
        Frames(5);
        Assert.Equal("box3_1", Active("FightFieldChapterPanel/Sprite_Gift").GetComponent<UISprite>().spriteName);
        Assert.True(UICamera.Click(Active("FightFieldChapterPanel/Sprite_Gift")));
        Assert.Equal("宝箱已领取", Active("RewardBoxPanel/Label_Tips").GetComponent<UILabel>().text);
    }

    // The expedition's rival the core holds for its node shows, his squad his line-up's cards,
    // and his challenge goes to the line-up, which holds the heroes the core counts alive (their
    // health put); its start asks the core for the expedition's fight.
    [Fact]
    public void TheExpeditionsChallengeTakesTheHeroesTheCoreCountsAliveAndAsksForTheFight()
    {
        m_core.card_bag_.addGameCard(new GameCard { card_data_ = new GameClient.SCardData { card_sid_ = 1001 }, game_card_ = new GameClient.SGameCard { card_sid_ = 1001, card_level_ = 1, card_star_level_ = 1 } });
        CoreHost.putSceneData(new GameClient.SSceneData { scene_data_id_ = 4001, sceneName_ = "Expedition", nodeIDMax_ = 3 });
        CoreHost.putExpeditionInfo(1, new GameClient.SExpeditionInfo { playerName_ = "Cao", player_level_ = 20 });
        CoreHost.putCardData(new GameClient.SCardData { card_sid_ = 2001, cardName_ = "Xu" });
        CoreHost.putExpeditionCard(1, new GameClient.SCardDisplayInfo { card_sid_ = 2001, level_ = 18 });
        CoreHost.putPlayerCardDeadFlag(1001, 1, 0.5f);
        Switch(new ChangeSysPara(true, ESubSys.Expedition), 60);
        Boot.Core<ClientImport.ThandleExpedtionNode>("set_handleExpedtionNode")(m_core.local_client_id_, 1, 0);
        Boot.Core<ClientImport.ThandleFinishCreateExpedition>("set_handleFinishCreateExpedition")(m_core.local_client_id_);
        Frames(5);
        Assert.Equal("Cao", Active("Label_DefenderName").GetComponent<UILabel>().text);
        Assert.True(UICamera.Click(Active("Btn_Challenge")));
        Assert.True(Boot.Shows("Xu") && Boot.Shows("18")); // his line-up's card, its level
        Assert.True(UICamera.Click(Active("EnemySquadDialog/Btn_Fight")));
        Frames(30);
        Assert.True(UICamera.Click(Active("HeroInList0")));
        Assert.True(UICamera.Click(Active("HeroInSlot0")));
        m_sent.Clear();
        Assert.True(UICamera.Click(Active("FormationSys_New/Button")));
        Frames(2);
        Assert.Contains("requestExpedition", m_sent);
    }
}
