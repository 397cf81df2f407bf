using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The start, the login and the lobby, through the program as Player starts it.
[Collection("GameClient")]
public class LobbyTests
{
    [Fact]
    public void AFirstStartWaitsForTheCoresPrologueThenAsksForTheUserDataAndCreatesThePlayer()
    {
        EldaRaCore core = Boot.Start(prologueSeen: false);
        Boot.Core<ClientImport.ThandlePlayerLogin>("set_handlePlayerLogin")(core.local_client_id_, 0);
        Boot.RunUntil(() => Boot.Sent().Contains("requestUserData"));

        Boot.UserData(core, "");
        Boot.RunUntil(() => Boot.Sent().Contains("createPlayer 我 1"), 10);
        Assert.Equal(ESubSys.PreLoginSys, core.CurSubSys);
    }

    [Fact]
    public void ADeviceThatPlayedThePrologueBootsToTheLoginScreen()
    {
        EldaRaCore core = Boot.Start();
        Assert.Equal(ESubSys.LOGIN, core.CurSubSys);
        Assert.NotNull(Boot.Find("LoginSys"));
        Assert.Null(Boot.Find("Btn_EnterGame"));

        SignInSdk.Login("tester");
        Boot.RunUntil(() => Boot.Find("Btn_EnterGame") != null);
        Assert.Equal("local", Boot.Find("Label_SeverName").GetComponent<UILabel>().text);
    }

    [Fact]
    public void ALoginThroughTheCoresAnswersLeadsToTheLobby()
    {
        EldaRaCore core = Boot.ToLobby();
        Assert.NotNull(Boot.Find("LobbySystem"));
        Boot.LeaderCard(core);
        LazyUpMgr.GetInstance().CheckLazyUpEvent(); // the lobby's refresh of its reminders
    }

    // The lobby's camera fade: a fade that the end of another starts (a fade-in after the fade-out)
    // plays to its own end.
    [Fact]
    public void AFadeStartedWhenTheCameraFadeEndsPlaysToItsEnd()
    {
        Boot.ToLobby();
        CameraFader fader = Boot.Find("CameraFader1").GetComponent<CameraFader>();
        bool fadedIn = false;
        fader.PlayCameraFade(0f, 1f, 0.1f, () => fader.PlayCameraFade(1f, 0f, 0.1f, () => fadedIn = true));
        EngineLoop.RunFrames(15);
        Assert.True(fadedIn);
    }

    // The head opens the settings with the player's record and the leader's card, the figure table blank.
    [Fact]
    public void TheHeadInTheLobbyOpensTheSettings()
    {
        EldaRaCore core = Boot.ToLobby();
        Boot.LeaderCard(core);
        Boot.Click("Sprite_HeadIcon");
        Assert.Equal(ESubSys.SettingSys, core.CurSubSys);
        Assert.Equal("Liu", Boot.Find("Label_LeadName").GetComponent<UILabel>().text);
    }

    // The generals' screen, opened by the menu button the core's table of systems maps to it,
    // goes back to the lobby once its close has played.
    [Fact]
    public void TheGeneralsScreensBackGoesToTheLobby()
    {
        EldaRaCore core = Boot.ToLobby();
        CoreHost.putLimitSystemData(new GameClient.SLimitSystemData { guid_ = (int)GameClient.ELimitSystemType.ELST_SYS_GENERAL, npc_name_ = "Button_Player" });
        Boot.Click("Button_Player", 30);
        Assert.Equal(ESubSys.General, core.CurSubSys);
        Boot.Click("GeneralSys/Button_Back", 60);
        Assert.Equal(ESubSys.LOBBY, core.CurSubSys);
        Assert.NotNull(Boot.Find("LobbySystem"));
    }

    [Fact]
    public void ALoginTheServerRefusesAsksForNoUserData()
    {
        EldaRaCore core = Boot.Start();
        SignInSdk.Login("tester");
        Boot.RunUntil(() => Boot.Find("Btn_EnterGame") != null);
        Boot.Click("Btn_EnterGame");
        Boot.Core<ClientImport.ThandleConnectOK>("set_handleConnectOK")(core.local_client_id_, 1);
        Boot.Core<ClientImport.ThandlePlayerLogin>("set_handlePlayerLogin")(core.local_client_id_, 1);
        EngineLoop.RunFrames(5);

        Assert.DoesNotContain("requestUserData", Boot.Sent());
        Assert.Equal(ESubSys.LOGIN, core.CurSubSys);
    }

    // A text command waits for the client's next update and reaches the core in its order.
    [Fact]
    public void TextCommandsReachTheCoreAtTheNextUpdateInTheirOrder()
    {
        Boot.Start();
        EldaRaCore.HandleGMCmd("randomName");
        EldaRaCore.HandleGMCmd("createPlayer Liu 1");
        Assert.Empty(Boot.Sent());

        EngineLoop.Step();
        Assert.Equal(new[] { "randomName", "createPlayer Liu 1" }, Boot.Sent());
    }

    // A lobby button that names its system switches to it.
    [Fact]
    public void TheLobbysMailButtonOpensTheMail()
    {
        EldaRaCore core = Boot.ToLobby();
        Boot.Click("Button_Mail");
        Assert.Equal(ESubSys.Email, core.CurSubSys);
    }

    // A player without a name creates the role: the name typed is sent with the profession
    // picked; a name's CJK characters pass only as MatchName.csv lists them (traditional ones).
    [Fact]
    public void APlayerWithoutANameCreatesTheRoleWithTheNameTyped()
    {
        EldaRaCore core = Boot.ToLobby("");
        Boot.Click("Role3/unSelected/Texture");
        Assert.True(UIInput.Type(Boot.Find("Input_Name"), "刘备", false));
        Boot.Click("Button_Submit");
        Assert.True(Boot.Shows("暫不支持簡體中文输入法取名，請輸入繁體中文"));
        Assert.True(UIInput.Type(Boot.Find("Input_Name"), "劉備", false));
        Boot.Click("Button_Submit");
        Assert.Equal(new[] { "createPlayer 劉備 " + (int)GameClient.EPlayerProfession.Player_Boy02 }, Boot.Sent().Where(c => c.StartsWith("createPlayer")));

        UIInput.Type(Boot.Find("Input_Name"), "", false);
        Boot.Click("Button_Submit");
        Assert.DoesNotContain(Boot.Sent(), c => c.StartsWith("createPlayer"));
    }

    // The top bar shows the currencies as the core reports them.
    [Fact]
    public void TheTopBarShowsTheCoinsAndDiamondsTheCoreReports()
    {
        EldaRaCore core = Boot.ToLobby();
        Boot.Core<ClientImport.ThandleCoinChange>("set_handleCoinChange")(core.local_client_id_, 1200);
        Boot.Core<ClientImport.ThandleMoneyChange>("set_handleMoneyChange")(core.local_client_id_, 35, 0);
        Assert.Equal("1200", Boot.Find("Label_GoldCount").GetComponent<UILabel>().text);
        Assert.Equal("35", Boot.Find("Label_DiamondCount").GetComponent<UILabel>().text);
    }

    // Stamina is not bought while the player holds the most the global value allows.
    [Fact]
    public void StaminaIsNotBoughtAtItsCap()
    {
        Boot.ToLobby();
        Boot.Click("Btn_AddPower");
        Boot.Click("Btn_Right");
        Assert.DoesNotContain("buyPlayerPoint", Boot.Sent());
        Assert.True(Boot.Shows("当前体力已达上限，无法购买！"));
    }

    // The real-name button stands while the core marks the reward open, and claims it.
    [Fact]
    public void TheRealNameRewardIsClaimedFromItsLobbyButton()
    {
        EldaRaCore core = Boot.ToLobby();
        Assert.Null(Boot.Find("Button_Autonym"));
        Boot.Core<ClientImport.ThandleResetRealNameFlag>("set_handleResetRealNameFlag")(core.local_client_id_, 1);
        EngineLoop.RunFrames(2);
        Boot.Click("Button_Autonym");
        Assert.True(Boot.Shows("领 取"));
        Boot.Click("Btn_Open");
        Assert.Contains("getRealNameReward", Boot.Sent());
    }

    // The core's answers reach the lobby as it reads them, in another order than
    // their callbacks take them: the lucky cat's and the snatch's buttons stand while the core
    // says they run, and the cat's asks for the screen's info.
    [Fact]
    public void TheLuckyCatAndSnatchButtonsStandWhileTheCoreSaysTheyRun()
    {
        EldaRaCore core = Boot.ToLobby();
        Assert.Null(Boot.Find("Button_LuckyCat"));
        // open, limit type, begin, end, now; the snatch's id, state 1 (running), draws, luck, begin, end, now
        Boot.Message(core, EMsgCmdID.CMD_FOTUNE_CAT_SIMPLEINFO, 1, 0, 1000L, 100000L, 2000L);
        Boot.Message(core, EMsgCmdID.CMD_SNATCH_SIMPLE_INFO_RESPONE, 9, 1, 3, 12, 1000L, 100000L, 2000L);
        Assert.NotNull(Boot.Find("Button_Indiana"));
        Boot.Click("Button_LuckyCat");
        Assert.Contains("requestFortuneCat 1 0", Boot.Sent());

        Boot.Message(core, EMsgCmdID.CMD_FOTUNE_CAT_SIMPLEINFO, 0, 0, 1000L, 100000L, 2000L);
        Assert.Null(Boot.Find("Button_LuckyCat"));
    }

    // The lobby's upgrade button opens the secretary's advice.
    [Fact]
    public void TheUpgradeButtonOpensTheSecretary()
    {
        Boot.ToLobby();
        Boot.Click("Button_Upgrade");
        Assert.NotNull(Boot.Find("SecretaryDialog"));
    }

    // A gift code typed in the settings' exchange goes to the core.
    [Fact]
    public void AGiftCodeIsSentForExchange()
    {
        Boot.ToLobby();
        Boot.Click("Sprite_HeadIcon");
        Boot.Click("Btn_DuiHuan");
        Assert.True(UIInput.Type(Boot.Find("ExchangeInfo").GetComponentInChildren<UIInput>().gameObject, "CODE42", false));
        Boot.Click("btn_submit");
        Assert.Contains("activatecode_exchange CODE42", Boot.Sent());
    }

    // The quests and the schedule open on their ChangeSys and go back to the lobby.
    [Theory]
    [InlineData(ESubSys.DailyTask, "DailyTaskSys")]
    [InlineData(ESubSys.Schedule, "ScheduleDialog")]
    public void TheQuestScreensOpenAndGoBackToTheLobby(ESubSys screen, string root)
    {
        EldaRaCore core = Boot.ToLobby();
        core.GetEventMgr().SendEvent(new GameEvent { EvtType = EventMainType.ChangeSys, Para = new ChangeSysPara(screen) });
        EngineLoop.RunFrames(5);
        Assert.NotNull(Boot.Find(root));

        Boot.Click("Button_Back");
        Assert.Equal(ESubSys.LOBBY, core.CurSubSys);
    }

    // The loading screen tells the update check, then the tables' loading, and is gone at the login.
    [Fact]
    public void TheLoadingScreenTellsWhatLoadsUntilTheLogin()
    {
        EldaRaCore core = Boot.Start(prologueSeen: false);
        Assert.True(Boot.Shows("检测文件更新..."));
        Boot.Core<ClientImport.ThandlePlayerLogin>("set_handlePlayerLogin")(core.local_client_id_, 0);
        EngineLoop.RunFrames(5);
        Assert.True(Boot.Shows("加载配置中,此过程不消耗流量"));

        Boot.Start();
        EngineLoop.RunFrames(3);
        Assert.Null(Boot.Find("LoadingSystem"));
    }

    // The lobby's PvE button lists its table's entrances; an open one without an NPC opens its system.
    [Fact]
    public void ThePvEButtonListsItsEntrancesAndOneOpensItsSystem()
    {
        EldaRaCore core = Boot.ToLobby();
        Boot.Click("Button_PvE");
        Assert.True(Boot.Shows("Campaign"));
        Assert.False(Boot.Shows("Arena"));

        Assert.True(UICamera.Click(Boot.Find("SpecialEnterSysDialog").transform.Find("ScrollView/0").gameObject));
        EngineLoop.RunFrames(60);
        Assert.Equal(ESubSys.FightFieldMapSys, core.CurSubSys);
    }

    // The settings' rename, without the rename card it needs, sends the name typed once its
    // price in diamonds is confirmed, and not while the diamonds held are short of the core's price.
    [Fact]
    public void ARenameIsSentOnlyWhenThePriceIsCoveredAndConfirmed()
    {
        EldaRaCore core = Boot.ToLobby("Liu", ("GV_PlayerReName_Cost", 30), ("GV_PlayerReName_ItemCost", 1));
        Boot.Core<ClientImport.ThandleMoneyChange>("set_handleMoneyChange")(core.local_client_id_, 20, 0);
        Boot.Click("Sprite_HeadIcon");
        Boot.Click("Btn_ChangeName");
        Assert.True(UIInput.Type(Boot.Find("Input_Name"), "Zhao", false));
        Boot.Click("Btn_Confirm");
        Assert.DoesNotContain(Boot.Sent(), command => command.StartsWith("updatePlayerName"));
        Assert.True(ResourcesLackSys.GetInstance().showed());
        Boot.Click("Btn_Left");

        Boot.Core<ClientImport.ThandleMoneyChange>("set_handleMoneyChange")(core.local_client_id_, 35, 0);
        Boot.Click("Btn_Confirm");
        Boot.Click("Btn_Left");
        Assert.Contains("updatePlayerName Zhao", Boot.Sent());
    }

    // A player at the guide's first step (the core's record of the player) sees the guide's
    // hand and mask on the lobby button the step names; the click on it saves the step to the core.
    [Fact]
    public void TheGuidePointsAtTheButtonItsStepNamesAndItsClickSavesTheStep()
    {
        Boot.ToLobby("Liu", ("PlayerGuideIndex", 0));
        Boot.RunUntil(() => Boot.Find("Panel_GuideSystem") != null && Boot.Find("Sprite_Hand") != null);
        Assert.True(GuideSys.GetInstance().GuideUI.m_btn.transform.IsChildOf(Boot.Find("Button_Family").transform));
        Assert.Contains("setGuideIndex 1", Boot.Sent());

        Boot.Click("Button_Family");
        Assert.Contains("updatePlayerGuideIndex 1", Boot.Sent());
        Assert.Null(Boot.Find("Panel_GuideSystem"));
    }

    // After the core's level-up the lobby foreshows the systems of the nearest level above the
    // player's in the level-up table; the button opens the foreshow, whose close shows the next one.
    [Fact]
    public void TheForeshowTellsTheSystemsOfTheNextLevelOneAfterAnother()
    {
        EldaRaCore core = Boot.ToLobby();
        Boot.Core<ClientImport.ThandlePlayerLevelUp>("set_handlePlayerLevelUp")(core.local_client_id_, 0, 1, 0);
        EngineLoop.RunFrames(2);
        Assert.True(Boot.Shows("shop at 5"));

        Boot.Click("ForeshowBtn");
        Assert.True(Boot.Shows("the shop"));
        Boot.Click("Btn_Close");
        Assert.True(Boot.Shows("arena at 5"));
    }

    // A system the auto guide names, open at the player's level in the core's limit-system
    // table, is announced on entering the lobby by its name, marked as told to the core, and closed.
    [Fact]
    public void TheLobbyAnnouncesASystemThatOpenedAtThePlayersLevel()
    {
        EldaRaCore core = Boot.ToLobby();
        CoreHost.putLimitSystemData(new GameClient.SLimitSystemData { guid_ = (int)GameClient.ELimitSystemType.ARENA, limit_level_ = 2, npc_name_ = "Npc_LvBu", system_name_ = "the arena" });
        Boot.Core<ClientImport.ThandlePlayerLevelUp>("set_handlePlayerLevelUp")(core.local_client_id_, 1, 2, 0);
        core.GetEventMgr().SendEvent(new GameEvent { EvtType = EventMainType.ChangeSys, Para = new ChangeSysPara(ESubSys.DailyTask) });
        EngineLoop.RunFrames(5);
        Boot.Click("Button_Back");
        Boot.RunUntil(() => Boot.Shows("the arena"));
        Assert.Contains("setFirstTipsFlag autoguide_2", Boot.Sent());

        Boot.Click("Btn_Center");
        Assert.False(Boot.Shows("the arena"));
    }

    // At a level-up: the core reports the rise on the quests screen (its level table puts each
    // level's caps), the level-up dialog shows it and, once closed, the unlock dialog the new system.
    [Fact]
    public void ALevelUpOnTheQuestsScreenShowsTheSystemItOpened()
    {
        EldaRaCore core = Boot.ToLobby();
        CoreHost.putLimitSystemData(new GameClient.SLimitSystemData { guid_ = (int)GameClient.ELimitSystemType.ARENA, limit_level_ = 2, npc_name_ = "Npc_LvBu", system_name_ = "the arena" });
        CoreHost.putPlayerExpData(1, new GameClient.SPlayerExpData { play_point_max_ = 60, card_level_max_ = 10 });
        CoreHost.putPlayerExpData(2, new GameClient.SPlayerExpData { play_point_max_ = 62, card_level_max_ = 12 });
        core.GetEventMgr().SendEvent(new GameEvent { EvtType = EventMainType.ChangeSys, Para = new ChangeSysPara(ESubSys.DailyTask) });
        EngineLoop.RunFrames(5);
        Boot.Core<ClientImport.ThandlePlayerLevelUp>("set_handlePlayerLevelUp")(core.local_client_id_, 1, 2, 0);
        Boot.RunUntil(() => Boot.Find("Btn_CloseBg") != null);
        Assert.Equal(2, core.player_.player_level_);
        Assert.False(Boot.Shows("the arena"));

        EngineLoop.RunFrames(1, 2.5f);
        Boot.Click("Btn_CloseBg");
        Boot.RunUntil(() => Boot.Shows("the arena"));
    }

    // The lobby's level (a scene, not in the repository: the test puts the NPC node it holds,
    // and the player's profession the core's record of a created player holds) gets the player's
    // figure named over its head and the NPC's tag; a touch on the NPC shows the NPC's talk (the
    // dialog table) for its systems (the core's limit table).
    [Fact]
    public void TheLobbysLevelGetsThePlayersFigureAndTheNpcsAndAClickedNpcTalks()
    {
        Boot.PlaceLobbyLevel("Npc_LvBu");
        EldaRaCore core = Boot.ToLobby();
        EngineLoop.RunFrames(5);
        Assert.Equal("Liu", Boot.Find("LobbyCharLabel").GetComponentInChildren<UILabel>().text);
        Assert.True(Boot.Shows("<竞技场>"));

        CoreHost.putLimitSystemData(new GameClient.SLimitSystemData { guid_ = (int)GameClient.ELimitSystemType.ARENA, npc_name_ = "Npc_LvBu", dialog_str_ = "Talk_System", btn_name_ = "the arena" });
        Assert.True(UICamera.Tap(Boot.Find("Npc_LvBu")));
        EngineLoop.RunFrames(2);
        Assert.True(Boot.Shows("What brings you here?"));
    }

    // The main and the branch quest the core adds show in the lobby's tracker (Panel_Task); a
    // quest the core then reports done shows its reward mark (not the selection's) and is claimed
    // from its box.
    [Fact]
    public void TheQuestsTheCoreAddsShowInTheTrackerAndTheirBoxClaimsADoneOne()
    {
        EldaRaCore core = Boot.ToLobby();
        var addQuest = Boot.Core<ClientImport.ThandleAddQuest>("set_handleAddQuest");
        addQuest(core.local_client_id_, Boot.Native(new GameClient.SQuestData { quest_sid_ = 11, quest_type_ = 0, questTitle_ = "Main", questDesc_ = "the pass" }));
        addQuest(core.local_client_id_, Boot.Native(new GameClient.SQuestData { quest_sid_ = 12, quest_type_ = 3, questTitle_ = "Branch", questDesc_ = "the well" }));
        EngineLoop.RunFrames(5);
        string[] titles = Boot.Find("Panel_Task").GetComponentsInChildren<UILabel>().Where(label => label.name == "Label_Title" && label.gameObject.activeInHierarchy).Select(label => label.text).ToArray();
        Assert.Equal(new[] { "Main", "Branch" }, titles);

        Boot.Core<ClientImport.ThandleQuestState>("set_handleQuestState")(core.local_client_id_, 12, 2);
        EngineLoop.RunFrames(5);
        GameObject branch = Boot.Find("Panel_Task").GetComponentsInChildren<UILabel>().Single(label => label.text == "Branch").transform.parent.gameObject;
        Assert.True(branch.GetGameObjectByName("Sprite_Reward").activeSelf);
        Assert.False(branch.GetGameObjectByName("Sprite_Select").activeSelf);
        Assert.True(UICamera.Click(branch));
        EngineLoop.RunFrames(5);
        Assert.Contains("finishQuest 12", Boot.Sent());
    }
}
