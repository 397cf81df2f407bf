using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using EVDEFEN.Data;
using UnityEngine;
using Xunit;

// The family (guild) jobs, each entered as the program enters it (the lobby's Family
// button and the family NPCs call the entries used here), its buttons clicked, the core's answers
// delivered through GameClientAdapter's callbacks, the screen read and the commands the core was
// handed checked; then the rules they rest on.
[Collection("GameClient")]
public class FamilyTests : IDisposable
{
    EldaRaCore m_core;
    readonly List<IntPtr> m_native = new List<IntPtr>();

    // The game as GameStart starts it: the core and its managers, the client, the sub-systems and
    // the tables (read from the shipped sharedata), each frame ticked as GameStart.Update ticks it.
    public FamilyTests()
    {
        EngineLoop.Reset();
        // The screens' singletons hold the objects and the event manager of the last run; the
        // program runs once, so each test starts with none, as the program does.
        foreach (Type type in new[] { typeof(FamilyListSys), typeof(Family.FamilySysChamber.FamilySysChamber), typeof(FamilyWareHouseSys), typeof(FamilySalaryUI),
            typeof(FamilyBulidMgrSys), typeof(FamilyRoleHandleMgr), typeof(RoleClickManager), typeof(RoleFunctionManager), typeof(PublicDialogSys), typeof(ResourcesLackSys),
            typeof(FamilyExpelHandleMgr), typeof(FamilyGodBlessSys), typeof(FamilyRobberSys) })
        {
            foreach (var field in type.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
            {
                if (field.FieldType == type || field.FieldType == typeof(FamilyListSysUI)) field.SetValue(null, null);
            }
        }
        Boot.ResetSingletons();
        Boot.EmptyCore();
        GameClient.initGameClientEnv((text, level) => { }, "", "");
        GameClient.startLoadConfig();
        m_core = new EldaRaCore(new GameObject("GameStart").AddComponent<UIRoot>());
        m_core.CreateManagers();
        m_core.initGameClient();
        GameClient.game_client_ = m_core; // the program's one client
        m_core.player_ = new GameClient.SUserPlayer { player_level_ = 30 };
        m_core.GetSubSysMgr().CreateSubSystems(0);
        m_core.StartLoadConfig();
        Frames(300);
        Sent();
    }

    public void Dispose()
    {
        m_native.ForEach(Marshal.FreeHGlobal);
    }

    void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            EngineLoop.Step(1f / 30);
            double time = Time.time;
            m_core.GetResourceMgr().Update();
            TimerHelper.Update(time);
            GameClient.gameClientUpdate();
            m_core.GetSubSysMgr().Update(time);
        }
    }

    // The text commands the game handed the core since the last call (the core stand-in keeps them).
    static string[] Sent() => CoreHost.TakeTextInputs().Split('\n', StringSplitOptions.RemoveEmptyEntries);

    static T Core<T>(string setter) => Marshal.GetDelegateForFunctionPointer<T>(TestClient.CoreCallback(setter));

    // A record as the core hands it: a pointer to its native copy.
    IntPtr Native(object record)
    {
        IntPtr p = Boot.Native(record);
        m_native.Add(p);
        return p;
    }

    static IEnumerable<GameObject> Active(GameObject go)
    {
        if (!go.activeSelf) yield break;
        yield return go;
        foreach (Transform child in go.transform)
            foreach (GameObject found in Active(child.gameObject)) yield return found;
    }

    static string PathOf(GameObject go) => go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;

    // An active object by its name or the end of its path, as Player's click finds it.
    static GameObject Find(string nameOrPath) =>
        EngineLoop.Roots.SelectMany(Active).First(go => go.name == nameOrPath || ("/" + PathOf(go)).EndsWith("/" + nameOrPath));

    static List<string> Texts(string under = null) =>
        (under == null ? EngineLoop.Roots.SelectMany(Active) : Active(Find(under))).Select(go => go.GetComponent<UILabel>()).Where(l => l != null && l.text != "").Select(l => l.text).ToList();

    void Click(string nameOrPath)
    {
        Assert.True(UICamera.Click(Find(nameOrPath)));
        Frames(30);
    }

    void InFamily(int rank)
    {
        m_core.family_player_ = new GameClient.SFamilyPlayer_Pack { family_id_ = 7, rank_ = rank, player_id_ = 100, name_ = "Liu" };
        m_core.family_player_active_ = new GameClient.SFamilyPlayer_Active { get_chest_reward = new int[10], salary_ = 50 };
        m_core.family_data_ = new GameClient.SFamily_FamilyInfo_Pack { family_id_ = 7, family_name_ = "Shu", leader_name_ = "Liu", notice_ = "hold<br>fast", lev_ = 2, member_num_ = 2 };
        m_core.family_active_ = new GameClient.SFamily_Active { build_lev_ = new int[10] };
    }

    static string[] Table(string file) =>
        File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data/StreamingAssets/sharedata", file)).TrimEnd('\n').Split('\n');

    [Fact]
    public void TheFamilyListBrowsesShowsTheFamiliesAndCreatesOne()
    {
        m_core.family_player_ = new GameClient.SFamilyPlayer_Pack();
        FamilyListSys.GetInstance().SetActive(true, 1); // the lobby's Family button without a family
        Frames(30);
        Assert.Equal(new[] { "familyMyApplies", "familyBrowseFamiliesRequest 0 0 0" }, Sent());

        var families = new IntPtr[20];
        families[0] = Native(new GameClient.SFamily_FamilyBase { guid_ = 7, name_ = "Wei", leader_name_ = "Cao", lev_ = 3, num_ = 12 });
        families[1] = Native(new GameClient.SFamily_FamilyBase { guid_ = 8, name_ = "Shu", leader_name_ = "Liu", family_limit_type = 1, family_limit_value = 30 });
        Core<ClientImport.ThandleBrowseFamiliesRsp>("set_handleBrowseFamiliesRsp")(m_core.local_client_id_, 0, 2, 2, families);
        Frames(30);
        Assert.Equal(new[] { "7", "Wei", "3级", "12/0", "Cao", "无限制", "8", "Shu" }, Texts("FamilyList").Take(8));
        Assert.Equal(new[] { "familyFamilyInfoRequest 7" }, Sent());

        Click("Button_CreateFamily");
        UIInput.Type(Find("FamilyName/Input_Info"), "Han", false);
        UIInput.Type(Find("FamilyNotice/Input_Info"), "all welcome", false);
        Click("Button_Create");
        Assert.Contains("创建新的军团", Find("TextDialogOfFamily/Label_Content").GetComponent<UILabel>().text);
        Click("TextDialogOfFamily/Btn_Right");
        Assert.Equal(new[] { "familyCreateRequest 1 Han all welcome" }, Sent());
    }

    [Fact]
    public void TheHallListsItsMembersAndExpelsOneAfterAsking()
    {
        InFamily(1);
        Family.FamilySysChamber.FamilySysChamber.Getinstance().EnterSys(0, Family.FamilySysChamber.FalimyChamberFuncType.FamilyInfo); // the Family button in a family
        Frames(30);
        Assert.Contains("familyBrowseMembersRequest 7 -1", Sent());
        Assert.Equal("hold fast", Find("FamilyInfo/Label_Notice").GetComponent<UILabel>().text);

        var members = new IntPtr[200];
        members[0] = Native(new GameClient.SFamilyPlayer_Pack { family_id_ = 7, rank_ = 1, player_id_ = 100, name_ = "Liu", lev_ = 30, online_ = 1 });
        members[1] = Native(new GameClient.SFamilyPlayer_Pack { family_id_ = 7, rank_ = 5, player_id_ = 101, name_ = "Zhang", lev_ = 20, online_ = 1 });
        Core<ClientImport.ThandleFamilyBrowseMembersRsp>("set_handleFamilyBrowseMembersRsp")(m_core.local_client_id_, 0, 1, 2, members);
        Frames(30);
        Sent();
        List<string> online = Texts("OnLineMemberScroll");
        Assert.Equal(new[] { "Liu", "30级", "Leader", "Zhang", "20级", "Member" }, online);

        GameObject zhang = Active(Find("OnLineMemberScroll")).First(go => go.GetComponent<UILabel>()?.text == "Zhang").transform.parent.gameObject;
        Assert.True(UICamera.Click(zhang));
        Frames(30);
        Click("Button_KickOut");
        Assert.Equal("Expel Zhang from the family?", Find("TextDialogOfPublic/Type_Normal/Label_Content").GetComponent<UILabel>().text);
        Click("TextDialogOfPublic/Btn_Right");
        Assert.Equal(new[] { "familyDismissGuy 101" }, Sent());
    }

    // A members reply that failed before any list came leaves the hall's list empty, selects
    // no one and, as after every reply, asks for the family's info.
    [Fact]
    public void AFailedMembersReplyLeavesTheHallsListEmpty()
    {
        InFamily(1);
        Family.FamilySysChamber.FamilySysChamber.Getinstance().EnterSys(0, Family.FamilySysChamber.FalimyChamberFuncType.FamilyInfo);
        Frames(30);
        Sent();
        Core<ClientImport.ThandleFamilyBrowseMembersRsp>("set_handleFamilyBrowseMembersRsp")(m_core.local_client_id_, 1, 0, 0, new IntPtr[200]);
        Frames(30);
        Assert.Empty(Texts("OnLineMemberScroll"));
        Assert.Equal(new[] { "familyFamilyInfoRequest 7" }, Sent());
    }

    // The hall's activities and gifts are the rows of the gift table (its prayer and
    // invasion, its salary and donation); a gift's button opens its screen.
    [Fact]
    public void TheHallListsTheActivitiesAndGiftsOfItsTable()
    {
        InFamily(5);
        Family.FamilySysChamber.FamilySysChamber.Getinstance().EnterSys(0, Family.FamilySysChamber.FalimyChamberFuncType.FamilyInfo);
        Frames(30);
        Click("Toggle_Activity");
        Assert.Equal(new[] { "Prayer", "Blessings", "Invasion", "Defence" }, Texts("ActivityInfo").Where(t => t != "Go"));
        Click("Toggle_Gift");
        Assert.Equal(new[] { "Salary", "Wages", "Donation", "Contributions" }, Texts("GiftInfoMain").Where(t => t != "Collect" && t != "Donate"));

        Click("GiftInfoMain/GiftList/GiftInfo/Button_Open");
        Assert.NotNull(Find("FamilySalary"));
    }

    // The hall's second gift opens the warehouse, its second activity the barbarian invasion.
    [Fact]
    public void TheHallsSecondGiftAndActivityOpenTheWarehouseAndTheInvasion()
    {
        InFamily(5);
        Family.FamilySysChamber.FamilySysChamber.Getinstance().EnterSys(0, Family.FamilySysChamber.FalimyChamberFuncType.FamilyInfo);
        Frames(30);
        Click("Toggle_Gift");
        Sent();
        Assert.True(UICamera.Click(EngineLoop.Roots.SelectMany(Active).Where(go => go.name == "Button_Open").ElementAt(1)));
        Frames(30);
        Assert.Equal(new[] { "familyActiveData", "familyDonateChestInfo" }, Sent());

        Family.FamilySysChamber.FamilySysChamber.Getinstance().EnterSys(0, Family.FamilySysChamber.FalimyChamberFuncType.FamilyInfo);
        Frames(30);
        Click("Toggle_Activity");
        Assert.True(UICamera.Click(EngineLoop.Roots.SelectMany(Active).Where(go => go.name == "Button_Open").ElementAt(1)));
        Frames(60);
        Assert.Equal(ESubSys.Barbarianbreakout, m_core.CurSubSys);
    }

    // The hall's events are the core's log lines, each written by FamilyHistroyLogConfig's
    // template (template 7: a building raised, named by the level table).
    [Fact]
    public void TheHallsEventsAreTheCoresLogLinesInTheirTemplates()
    {
        InFamily(5);
        Family.FamilySysChamber.FamilySysChamber.Getinstance().EnterSys(0, Family.FamilySysChamber.FalimyChamberFuncType.FamilyInfo);
        Frames(30);
        Click("Toggle_Member");
        Sent();
        Click("Toggle_FamilyEvent");
        Assert.Equal(new[] { "familyBrowseLog -1 1" }, Sent());

        var logs = new IntPtr[20];
        logs[0] = Native(new GameClient.SFamily_Log_Pack { template_ = 7, param1_ = "Liu", param2_ = "1", param3_ = "", param4_ = "" });
        Core<ClientImport.ThandleFamilyBrowseLogRsp>("set_handleFamilyBrowseLogRsp")(m_core.local_client_id_, 0, 1, 1, logs);
        Frames(30);
        Assert.Contains(Texts(), text => text.EndsWith(" Liu raised the Warehouse."));
    }

    [Fact]
    public void ABuildingIsRaisedOnlyByARankThatMayAndWhenTheTablesAllowIt()
    {
        InFamily(5);
        Family.FamilySysChamber.FamilySysChamber.Getinstance().EnterSys(0, Family.FamilySysChamber.FalimyChamberFuncType.FamilyInfo);
        Frames(30);
        Click("Toggle_UpLevel");
        Assert.Equal(new[] { "Chamber", "Chamber", "Welfare", "Welfare", "WorkShop", "WorkShop" }, Texts("FamilyBuildMgrSys").Take(6));

        Click("Button_LevelUp");
        Assert.Contains("权限不足，无法升级", Texts());
        // the leader may, but the core's level table (none in the stand-in) sets no cost to pay
        m_core.family_player_.rank_ = 1;
        Click("Button_LevelUp");
        Assert.Contains("条件不足，无法升级", Texts());
        Assert.DoesNotContain(Sent(), c => c.StartsWith("familyLevUp"));
    }

    // The warehouse shows its chest's progress and each donation at the core's price (one short
    // of diamonds refused), and donates.
    [Fact]
    public void TheWarehouseShowsTheChestsProgressAndDonates()
    {
        InFamily(5);
        CoreHost.putFamilyTableCell(new GameClient.FamilyTableCell { lev_ = 2 });
        CoreHost.putPlayerBuyCurrencyCost((int)Reward_Type.REWARD_TYPE_DONATE_COIN_INDEX, 2, 200); // the day's second donation
        CoreHost.putPlayerBuyCurrencyCost((int)Reward_Type.REWARD_TYPE_DONATE_DIAMOND_INDEX, 2, 50);
        m_core.player_.coin_ = 500;
        FamilyWareHouseSys.GetInstance().Enter(); // the hall's coin button and the warehouse NPC
        Frames(30);
        Assert.Equal(new[] { "familyActiveData", "familyDonateChestInfo" }, Sent());

        Core<ClientImport.ThandleFamilyActiveData>("set_handleFamilyActiveData")(m_core.local_client_id_,
            Native(new GameClient.SFamily_Active { last_save_ = 1, build_lev_ = new int[10], coin_ = 300 }),
            Native(new GameClient.SFamilyPlayer_Active { last_save_ = 1, get_chest_reward = new int[10], donate_times_ = 1 }));
        var rewards = new IntPtr[20]; // the chests' rewards in turn, as many a chest as its count
        rewards[0] = Native(new GameClient.PlayerReward { reward_type_ = (int)GameClient.ERewardType.ERewardType_Coin, reward_count_ = 100 });
        rewards[1] = Native(new GameClient.PlayerReward { reward_type_ = (int)GameClient.ERewardType.ERewardType_Money, reward_count_ = 20 });
        rewards[2] = Native(new GameClient.PlayerReward { reward_type_ = (int)GameClient.ERewardType.ERewardType_Coin, reward_count_ = 500 });
        Core<ClientImport.ThandleDonateChestInfo>("set_handleDonateChestInfo")(m_core.local_client_id_, 0, 100, 30, 3,
            new[] { 20, 50, 100, 0, 0, 0, 0, 0, 0, 0 }, 3, new[] { 1, 2, 0, 0, 0, 0, 0, 0, 0, 0 }, 3, rewards);
        Frames(30);
        Assert.Equal("30/100", Find("BoxValue").GetComponent<UILabel>().text);
        Assert.Equal("[e0edf3]4[-]/5", Find("Label_DonateCount").GetComponent<UILabel>().text);

        Assert.Equal("200", Find("CoinDonate_Coin/Label_Coin").GetComponent<UILabel>().text);
        Assert.Equal("[ff3a68]50[-]", Find("CoinDonate_Money/Label_Coin").GetComponent<UILabel>().text); // short of diamonds
        Click("Node1/Box"); // the second chest, 20 short of its 50: its rewards previewed
        Assert.Equal(new[] { "20", "钻石", "500", "金币", "20积分" }, Texts("TimeGodRewardsPanel"));
        Assert.Empty(Sent());

        Click("CoinDonate_Coin/Button_Donate");
        Assert.Equal(new[] { "familyDonate 0" }, Sent());
        Click("CoinDonate_Money/Button_Donate");
        Assert.Equal("钻石不足", Find("TipWindowDialog/Label_Title").GetComponent<UILabel>().text);
        Assert.Empty(Sent());
    }

    [Fact]
    public void TheSalaryIsClaimedOnce()
    {
        InFamily(5);
        FamilySalaryUI.GetInstance().openUI(); // the salary NPC's dialog
        Frames(30);
        Click("GetCoin");
        Assert.Equal(new[] { "familyObtainSalary" }, Sent());
        Assert.False(Find("FamilySalary").transform.Find("GetCoin").gameObject.activeSelf);
        Assert.True(Find("NoGetCoin").activeSelf);
    }

    [Fact]
    public void ThePrayerOpensOnlyWhileTheCoreSaysItIsOn()
    {
        InFamily(5);
        FamilyExpelHandleMgr.GetInstance(); // the lobby creates it; it answers "familyEnterPray"
        Core<ClientImport.ThandleFamilyEnterPrayRsp>("set_handleFamilyEnterPrayRsp")(m_core.local_client_id_, 0, Native(new GameClient.FamilyPray_Active { pray_num_ = 2 }));
        Frames(30);
        // the core stand-in has no family activity on, so the prayer screen is not entered
        Assert.Contains("军团祭祀未开启！", Texts());
        Assert.Equal(ESubSys.NONESYS, m_core.CurSubSys);
        Assert.Equal(2, m_core.family_pray_.pray_num_);

        CoreHost.putFamilyActivityOpen(0, 1);
        Core<ClientImport.ThandleFamilyEnterPrayRsp>("set_handleFamilyEnterPrayRsp")(m_core.local_client_id_, 0, Native(new GameClient.FamilyPray_Active { pray_num_ = 2 }));
        Frames(30);
        Assert.Equal(ESubSys.FamilyFeteSys, m_core.CurSubSys);
        Assert.Contains("familyPrayLogs", Sent());
        Assert.Contains("为军团祈福吧", Texts()); // FamilyFeteConfigMap's talk, while no prayer is logged
    }

    // From the lobby: the core's answer opens the prayer, whose screen shows the logs the core
    // sends. The prayer's level (not in the repository) hands out its figure ZuoCi, which the
    // screen waits for; the table of its texts ships (FamilyFeteConfigMap.csv).
    [Fact]
    public void ThePrayerShowsItsScreenWithTheLogsTheCoreSends()
    {
        EldaRaCore core = InTheLobbyInAFamily(0);
        Core<ClientImport.ThandleFamilyEnterPrayRsp>("set_handleFamilyEnterPrayRsp")(core.local_client_id_, 0, Native(new GameClient.FamilyPray_Active { pray_num_ = 2 }));
        EngineLoop.RunFrames(5);
        Assert.Contains("familyPrayLogs", Boot.Sent());

        Core<ClientImport.ThandleFamilyPrayLog>("set_handleFamilyPrayLog")(core.local_client_id_, 5, "Zhao", 3, 0, new IntPtr[10], IntPtr.Zero);
        EngineLoop.RunFrames(5);
        Assert.Equal("Zhao祭祀3次：", Boot.Text("Label_FeteInfo"));
        Assert.NotNull(Boot.Find("Button_Fete"));
    }

    [Fact]
    public void TheGodIsChallengedOnceEveryFiveSecondsAndAnOpenedChestIsRefused()
    {
        EldaRaCore core = InTheBlessing();
        CoreHost.putFamilyActivityOpen(1, 0); // the blessing ends as the player walks to the statue
        Bless(2);
        Assert.True(Boot.Shows("活动已结束"));
        Assert.Contains("familyGodBlessReq 2", Boot.Sent());

        CoreHost.putFamilyActivityOpen(1, 1);
        Core<ClientImport.ThandleFamilyStartBless>("set_handleFamilyStartBless")(core.local_client_id_, 1, 10, 0, 500, 0, new IntPtr[10]);
        Bless(2);
        Assert.True(Boot.Shows("挑战战神冷却时间5秒"));
        Assert.DoesNotContain("familyGodBlessReq 2", Boot.Sent());
        EngineLoop.RunFrames(150);
        Bless(2);
        Assert.Contains("familyGodBlessReq 2", Boot.Sent());

        Core<ClientImport.ThandleFamilyChestReward>("set_handleFamilyChestReward")(core.local_client_id_, (int)GameClient.EOperateBlessChestRet.FAMILY_ACTIVE_CHEST_GETED, 0, new IntPtr[10]);
        EngineLoop.RunFrames(5);
        Assert.True(Boot.Shows("宝箱已经打开过，将好运留给其他团员吧。"));
    }

    [Fact]
    public void RobbersWaitForTheActivityAndAFightOverTheLimitIsRefused()
    {
        InFamily(5);
        FamilyRobberSys.getinstance().Enter(true); // the lobby on the family level
        Frames(330);
        Assert.Empty(Sent()); // it asks every 10 seconds whether the activity is on; the core says no

        Core<ClientImport.ThandleReqFightRobber>("set_handleReqFightRobber")(m_core.local_client_id_, 72);
        Frames(5);
        Assert.Contains("挑战次数已达上限，无法再次攻击！", Texts());
        Assert.Equal(ESubSys.NONESYS, m_core.CurSubSys);
    }

    // The lobby as the program enters it, the player in family 7 (the core's answer to the lobby's
    // "familyPlayerInfoRequest 0"; its id is the core's player id, getPlayerDBId, 0 in the stand-in)
    // and those family activities on.
    EldaRaCore InTheLobbyInAFamily(params int[] activitiesOn)
    {
        Boot.PlaceLobbyLevel(); // the player's figure
        EldaRaCore core = Boot.ToLobby();
        foreach (int type in activitiesOn) CoreHost.putFamilyActivityOpen(type, 1);
        Core<ClientImport.ThandleFamilyPlayerInfoRsp>("set_handleFamilyPlayerInfoRsp")(core.local_client_id_, 0, 1,
            Native(new GameClient.SFamilyPlayer_Pack { family_id_ = 7, rank_ = 5, name_ = "Liu" }), Native(new GameClient.SFamilyPlayer_Active { get_chest_reward = new int[10] }));
        core.family_data_ = new GameClient.SFamily_FamilyInfo_Pack { family_id_ = 7, family_name_ = "Shu", leader_name_ = "Liu", notice_ = "", lev_ = 2, member_num_ = 2 };
        EngineLoop.RunFrames(2, 31f); // the lobby checks its timed buttons every minute
        Boot.Sent();
        return core;
    }

    // Frames until the game hands the core that command (the activities ask every 10 seconds
    // whether they are on); the commands it handed meanwhile.
    static List<string> SentUntil(string command)
    {
        var sent = new List<string>();
        Boot.RunUntil(() => { sent.AddRange(Boot.Sent()); return sent.Contains(command); });
        return sent;
    }

    // The lobby's blessing button (shown while the blessing is on) leads to the family level, where
    // the blessing is entered when the core says it is on.
    EldaRaCore InTheBlessing()
    {
        EldaRaCore core = InTheLobbyInAFamily(1);
        Boot.Click("Button_FamilyGodBless");
        Assert.Equal(LevelIdx.FAMILY, LobbySceneMgr.m_curIdx);
        Assert.DoesNotContain("familyEnterActive 2", SentUntil("familyEnterActive 1"));
        Core<ClientImport.ThandleFamilyEnterActive>("set_handleFamilyEnterActive")(core.local_client_id_, 0, 1);
        EngineLoop.RunFrames(5);
        return core;
    }

    // The god's statue touched: the player's figure walks to it (its place reported to the core),
    // and its dialog's button of that blessing is clicked.
    static void Bless(int type)
    {
        Assert.True(UICamera.Tap(Boot.Find("Npc_Home_Statue")));
        Boot.RunUntil(() => Boot.Find("ButtonPanel/Button" + type) != null);
        Boot.Click("ButtonPanel/Button" + type);
    }

    [Fact]
    public void TheBlessingsLobbyButtonLeadsToTheFamilyLevelWhereTheEventIsEnteredAndTheGodChallenged()
    {
        EldaRaCore core = InTheBlessing();
        Assert.Equal(new[] { "familyBlessPlayerInfo" }, Boot.Sent());

        // chests on the scene's first two spawn points, each opened by walking to it
        var chests = new IntPtr[10];
        chests[0] = Native(new GameClient.SFamily_ChestInfo { chest_id = 9 });
        chests[1] = Native(new GameClient.SFamily_ChestInfo { chest_id = 10, pos_id = 1 });
        Core<ClientImport.ThandleFamilyFreshChests>("set_handleFamilyFreshChests")(core.local_client_id_, 2, chests);
        Core<ClientImport.ThandleFamilyBlesssPlayerInfo>("set_handleFamilyBlessPlayerInfo")(core.local_client_id_, 0, 0, new int[10], 1, 1, 1, true);
        EngineLoop.RunFrames(5);
        Assert.True(UICamera.Tap(Boot.Find("BlessBox_10")));
        Assert.DoesNotContain("familyBlessChest 9", SentUntil("familyBlessChest 10"));
        Assert.True(UICamera.Tap(Boot.Find("BlessBox_9")));
        Assert.DoesNotContain("familyBlessChest 10", SentUntil("familyBlessChest 9"));

        Bless(1);
        Assert.Contains("familyGodBlessReq 1", Boot.Sent());
        Core<ClientImport.ThandleFamilyStartBless>("set_handleFamilyStartBless")(core.local_client_id_, 1, 10, 1, 500, 0, new IntPtr[10]);
        EngineLoop.RunFrames(30);
        Assert.Equal("10", Boot.Find("Label_PlayerLevel").GetComponent<UILabel>().text);
        Assert.Equal("500", Boot.Find("Label_FightNumValue").GetComponent<UISpriteLabel>().text);
    }

    [Fact]
    public void TheHallsEnterButtonLeadsToTheFamilyLevelWhereAClickedRobberIsChallengedWhileTheirActivityIsOn()
    {
        EldaRaCore core = InTheLobbyInAFamily(2);
        Boot.Click("Button_Family");
        Boot.Click("Button_EnterFamily");
        Assert.Equal(LevelIdx.FAMILY, LobbySceneMgr.m_curIdx);
        Assert.DoesNotContain("familyEnterActive 1", SentUntil("familyEnterActive 2"));
        Core<ClientImport.ThandleFamilyEnterActive>("set_handleFamilyEnterActive")(core.local_client_id_, 0, 2);
        EngineLoop.RunFrames(5);
        Assert.Equal(new[] { "familyRobberInfo", "familyRobberDetails" }, Boot.Sent());

        // a robber on the scene's first spawn point, on a field of the core's table
        CoreHost.putFightField(new GameClient.SFightFieldData { field_id_ = 501, icon_ = "Robber", fieldName_ = "Robbers" });
        var robbers = new IntPtr[20];
        robbers[0] = Native(new GameClient.SFamily_RobberInfo { node_id = 501, robber_id = 3 });
        Core<ClientImport.ThandleRobberInfo>("set_handleRobberInfo")(core.local_client_id_, 0, 1, 1, robbers);
        EngineLoop.RunFrames(5);
        Assert.True(UICamera.Tap(Boot.Find("Robber3"))); // touched, and reached by the player's figure
        Assert.Equal(new[] { "familyReqFightRobber 3" }, SentUntil("familyReqFightRobber 3"));
        // the player's own hero in the bag
        int leader = core.getPlayerCardSid();
        core.card_bag_.addGameCard(new GameCard { card_data_ = new GameClient.SCardData { card_sid_ = leader }, game_card_ = new GameClient.SGameCard { card_sid_ = leader, card_level_ = 1, card_star_level_ = 1 } });
        Core<ClientImport.ThandleReqFightRobber>("set_handleReqFightRobber")(core.local_client_id_, 0);
        SentUntil("requestScene FamilyRobberScene"); // the line-up for the fight asks for the robbers' scene
        Assert.Equal(ESubSys.RobberHeroChooseSys, core.CurSubSys);
        // started: the line-up, then the fight; the core's answer, the robber's field, opens the battle
        Boot.Click("NextBtn");
        Assert.Equal(new[] { "unequipCard 2 0", "equipCard 2 " + leader + " 11", "familyStartFightRobber " }, Boot.Sent());
        core.HandleCreateFieldCmd(new GameClient.SFightFieldData { field_id_ = 501 }, 0, 0, 0);
        Boot.RunUntil(() => core.CurSubSys == ESubSys.FIELD);
    }

    // The invasion's map shows the core's cities (the first's two battles, one passed and one open,
    // and its first kill); a touched city shows its panel, whose dispatch leads through the line-up
    // (the leader in health) back to the map, which sends the fight for that city.
    [Fact]
    public void TheFamilysSouthNpcOpensTheBarbarianInvasionWhoseMemberPlanAsksTheCore()
    {
        EldaRaCore core = InTheLobbyInAFamily();
        int[] fields = new int[10];
        fields[0] = 601;
        fields[1] = 602;
        CoreHost.putSouthAttackData(new GameClient.SSouthAttack { m_nID = 1, m_nFieldID = fields, m_pName = "Jianning", m_pDes = "Rebels", m_pContent = "Hold", m_pModelName = "Npc_Nanman" });
        CoreHost.putSouthData(601, new GameClient.SouthData { m_ucState = 2 });
        CoreHost.putSouthData(602, new GameClient.SouthData { m_ucState = 3 });
        CoreHost.putSouthTrunkData(1, new GameClient.SouthTrunkData { m_pFirstBoold = "Zhao" });
        int leader = core.getPlayerCardSid();
        core.card_bag_.addGameCard(new GameCard { card_data_ = new GameClient.SCardData { card_sid_ = leader }, game_card_ = new GameClient.SGameCard { card_sid_ = leader, card_level_ = 1, card_star_level_ = 1 } });
        CoreHost.putSouthCardHPRate(leader, 0, 1);
        Assert.Equal("", PubMethod.ChangeSysCheckOpen(new ChangeSysPara(ESubSys.SOUTH))); // the South NPC's dialog
        EngineLoop.RunFrames(60);
        Assert.Equal(ESubSys.Barbarianbreakout, core.CurSubSys);
        Assert.Equal(new[] { "Zhao", "1 /2" }, Texts("Citys/City1"));
        Boot.Sent();

        Boot.Click("Btn_MemberPlan");
        Assert.Equal(new[] { "southMemberRate" }, Boot.Sent());
        Assert.DoesNotContain(EngineLoop.Roots.SelectMany(Active), go => go.name == "RewardPanel");
        Core<ClientImport.ThandleRefreshSouth>("set_handleRefreshSouth")(core.local_client_id_, 0); // the members' progress
        EngineLoop.RunFrames(30);
        Assert.NotNull(Find("BarbarianbreakoutSys/RewardPanel"));

        Assert.True(UICamera.Tap(Find("CityPoint1")));
        EngineLoop.RunFrames(5);
        Assert.Equal("Jianning", Texts("CityInfoPanel")[0]);
        Boot.Click("Btn_Go", 30);
        Assert.Equal(ESubSys.FORMATION, core.CurSubSys);
        Boot.Click("Button_UpDown");
        Boot.Click("FormationSys_New/Button", 60);
        Assert.Equal(ESubSys.Barbarianbreakout, core.CurSubSys);
        Assert.Contains("southAttackFight 1", Boot.Sent());
    }

    // A second city the core opens while the invasion is shown (its refresh of all the data)
    // stands beside the first, and is touched there.
    [Fact]
    public void TheInvasionShowsTheCityTheCoreOpensWhileItIsShown()
    {
        EldaRaCore core = InTheLobbyInAFamily();
        int[] fields = new int[10];
        fields[0] = 601;
        CoreHost.putSouthAttackData(new GameClient.SSouthAttack { m_nID = 1, m_nFieldID = fields, m_pName = "Jianning", m_pDes = "", m_pContent = "", m_pModelName = "Npc_Nanman" });
        Assert.Equal("", PubMethod.ChangeSysCheckOpen(new ChangeSysPara(ESubSys.SOUTH)));
        EngineLoop.RunFrames(60);
        Assert.Equal(ESubSys.Barbarianbreakout, core.CurSubSys);

        int[] fields2 = new int[10];
        fields2[0] = 602;
        CoreHost.putSouthAttackData(new GameClient.SSouthAttack { m_nID = 2, m_nFieldID = fields2, m_pName = "Yongchang", m_pDes = "", m_pContent = "", m_pModelName = "Npc_Nanman" });
        Core<ClientImport.ThandleRefreshSouth>("set_handleRefreshSouth")(core.local_client_id_, 1);
        EngineLoop.RunFrames(5);
        Assert.True(UICamera.Tap(Find("CityPoint2")));
        EngineLoop.RunFrames(5);
        Assert.Equal("Yongchang", Texts("CityInfoPanel")[0]);
    }

    // The invasion's rewards are the core's: a city's box lists its won wave's, the bounty list
    // and the plot theirs, and each claim, once the core answers it, opens the reward box with them.
    [Fact]
    public void TheInvasionsBoxBountiesAndPlotShowTheCoresRewardsAndEachClaimOpensTheRewardBox()
    {
        EldaRaCore core = InTheLobbyInAFamily();
        int[] fields = new int[10];
        fields[0] = 601;
        CoreHost.putSouthAttackData(new GameClient.SSouthAttack { m_nID = 1, m_nFieldID = fields, m_pName = "Jianning", m_pDes = "", m_pContent = "", m_pModelName = "Npc_Nanman" });
        CoreHost.putSouthData(601, new GameClient.SouthData { m_ucState = 1 }); // won, its box to claim
        CoreHost.putSouthAttackReward(601, new GameClient.PlayerReward { reward_type_ = 1, reward_count_ = 601 });
        CoreHost.putSouthAchmentData(new GameClient.SouthAchment { m_pDes = "Slay", m_nID = 1, m_nTypeValue = 3, m_nRewardID = 700 });
        CoreHost.putSouthArchData(1, new GameClient.SouthArchData { m_nCount = 3, m_status = 1 }); // reached, to claim
        CoreHost.putSouthAttackReward(700, new GameClient.PlayerReward { reward_type_ = 1, reward_count_ = 700 });
        CoreHost.putSouthSecret(1, 5, 1); // the city's plot 5, its reward to claim
        CoreHost.putSouthSecretRandom(5, new GameClient.SouthSecretRandom { m_pDesTitle = "Ambush", m_pDesContent1 = "", m_pDesContent2 = "Raid", m_nRewardId = 800, m_nCard_id = new int[10] });
        CoreHost.putSouthAttackReward(800, new GameClient.PlayerReward { reward_type_ = 1, reward_count_ = 800 });
        Assert.Equal("", PubMethod.ChangeSysCheckOpen(new ChangeSysPara(ESubSys.SOUTH)));
        EngineLoop.RunFrames(60);
        var refresh = Core<ClientImport.ThandleRefreshSouth>("set_handleRefreshSouth");
        Boot.Sent();

        Boot.Click("City1/RewardBox");
        Assert.Equal(new[] { "601", "第1波奖励", "1/1" }, Texts("BoxRewardPanel/ListGrid"));
        Boot.Click("BoxRewardItem/Btn");
        Assert.Equal(new[] { "southGetReward 601" }, Boot.Sent());
        refresh(core.local_client_id_, 3);
        EngineLoop.RunFrames(5);
        Assert.Equal(new[] { "601", "金币" }, Texts("RewardBoxDialog/RewardsList"));
        Boot.Click("Button_Confirm");
        Boot.Click("BoxRewardPanel/Btn_Close");

        Boot.Click("Btn_Reward");
        Assert.Equal(new[] { "700", "Slay", "3/3" }, Texts("RewardPanel/ListGrid"));
        Boot.Click("BoxRewardItem/Btn");
        Assert.Equal(new[] { "getAchmentReward 1" }, Boot.Sent());
        refresh(core.local_client_id_, 2);
        EngineLoop.RunFrames(5);
        Assert.Equal(new[] { "700", "金币" }, Texts("RewardBoxDialog/RewardsList"));
        Boot.Click("Button_Confirm");
        Boot.Click("RewardPanel/Btn_Close");

        Boot.Click("City1/PlotGo");
        Assert.Equal(new[] { "800", "Raid", "领 取", "Ambush" }, Texts("PlotInfoPanel"));
        Boot.Click("Btn_reward");
        Assert.Equal(new[] { "southGetSecReward 1" }, Boot.Sent());
        refresh(core.local_client_id_, 8);
        EngineLoop.RunFrames(5);
        Assert.Equal(new[] { "800", "金币" }, Texts("RewardBoxDialog/RewardsList"));
    }

    // The invasion's report has a tab per city; the first city's tab lists its battles, the newest
    // first, each against the opponent the core holds for its field.
    [Fact]
    public void TheInvasionsReportHasATabPerCityListingItsBattlesWithTheirOpponents()
    {
        EldaRaCore core = InTheLobbyInAFamily();
        Boot.LeaderCard(core);
        for (int city = 1; city <= 7; city++)
        {
            int[] fields = new int[10];
            fields[0] = 600 + city;
            fields[1] = 610 + city;
            CoreHost.putSouthAttackData(new GameClient.SSouthAttack { m_nID = city, m_nFieldID = fields, m_pName = "", m_pModelName = "Npc_Nanman" });
        }
        CoreHost.putSouthData(601, new GameClient.SouthData { m_ucState = 2, m_pReplaye = "1" });
        CoreHost.putSouthData(611, new GameClient.SouthData { m_ucState = 1, m_pReplaye = "2" });
        CoreHost.putSouthField(new GameClient.SFightFieldData { field_id_ = 601, fieldName_ = "Menghuo", fight_ablity = 900 });
        CoreHost.putSouthField(new GameClient.SFightFieldData { field_id_ = 611, fieldName_ = "Zhurong", fight_ablity = 1200 });
        CoreHost.putSouthAttackReward(611, new GameClient.PlayerReward { reward_type_ = 1, reward_count_ = 611 });
        CoreHost.putSouthData(603, new GameClient.SouthData { m_ucState = 3, m_pReplaye = "3" }); // the third city's wave, lost
        CoreHost.putSouthField(new GameClient.SFightFieldData { field_id_ = 603, fieldName_ = "Meng", fight_ablity = 800 });
        Assert.Equal("", PubMethod.ChangeSysCheckOpen(new ChangeSysPara(ESubSys.SOUTH)));
        EngineLoop.RunFrames(60);

        Boot.Click("Btn_Report");
        Boot.Click("Btn_City1");
        Assert.Equal(new[] { "第2波", "第1波" }, Texts("ListGrid").Where(t => t.StartsWith("第")));
        Assert.Equal(new[] { "0", "Zhurong", "1200" }, Texts("ListGrid/1/ThereHeroInfo"));
        Assert.Equal(new[] { "0", "Menghuo", "900" }, Texts("ListGrid/0/ThereHeroInfo"));
        Assert.Equal(new[] { "611" }, Texts("ListGrid/1/RewardGO"));
        // the same row shows the lost wave, its rewards hidden with its RewardGO
        Boot.Click("Btn_City3");
        Assert.Equal(new[] { "第1波", "[ff3a68]全军覆灭[-]" }, Texts("ListGrid/1").Take(2));
        Assert.DoesNotContain("611", Texts("ListGrid"));
    }

    [Fact]
    public void AnInvitationIsAskedAboutAndAcceptedAndTheQueueKeepsTheNewestThree()
    {
        RoleClickManager.getInstance(); // the lobby's player menu, which hands invitations on
        var invite = Core<ClientImport.ThandleFamilyInviteJoinRequest>("set_handleFamilyInviteJoinRequest");
        foreach (string name in new[] { "A", "B", "C", "D" })
        {
            invite(m_core.local_client_id_, Native(new GameClient.SFamilyPlayer_Pack { name_ = name, player_id_ = 3 }),
                Native(new GameClient.SFamily_FamilyInfo_Pack { family_id_ = 7, family_name_ = "Wei" }));
        }
        Frames(30);
        Assert.Equal(new[] { "B", "C", "D" }, m_core.family_invite_queue_.Select(i => i.inviter_.name_));
        Assert.Equal("[ffe957]D[85d8ff]邀请你加入军团[5aff7d]【Wei】", Find("TextDialogOfPublic/Type_Normal/Label_Content").GetComponent<UILabel>().text);

        Click("TextDialogOfPublic/Btn_Right");
        Assert.Equal(new[] { "familyInviteAccept 7 3" }, Sent());
    }

    [Fact]
    public void ARefreshWithNoFamilyClearsTheCachedOne()
    {
        InFamily(2);
        Core<ClientImport.ThandleFreshFamily>("set_handleFreshFamily")(m_core.local_client_id_, IntPtr.Zero);
        Assert.Null(m_core.family_data_);
    }

    [Fact]
    public void APlayerExpelledOnTheFamilyLevelIsSentBackToTheLobby()
    {
        EldaRaCore core = InTheLobbyInAFamily();
        Boot.Click("Button_Family");
        Boot.Click("Button_EnterFamily", 30);
        Assert.Equal(LevelIdx.FAMILY, LobbySceneMgr.m_curIdx);
        Core<ClientImport.ThandleFamilyDismissMembersRsp>("set_handleFamilyDismissMembersRsp")(core.local_client_id_, 0, 1, new long[10]);
        EngineLoop.RunFrames(30);
        Assert.Equal(LevelIdx.LOBBY, LobbySceneMgr.m_curIdx);
        Assert.Equal(0, core.family_player_.family_id_);
    }

    [Fact]
    public void TheListRefusesApplyingOverTheLimitASearchThatIsNoNumberAndANameWithSpaces()
    {
        m_core.family_player_ = new GameClient.SFamilyPlayer_Pack();
        FamilyListSys.GetInstance().SetActive(true, 1);
        Frames(30);
        var families = new IntPtr[20];
        families[0] = Native(new GameClient.SFamily_FamilyBase { guid_ = 7, name_ = "Wei", leader_name_ = "Cao" });
        Core<ClientImport.ThandleBrowseFamiliesRsp>("set_handleBrowseFamiliesRsp")(m_core.local_client_id_, 0, 1, 1, families);
        Frames(30);
        Sent();

        // the core allows as many applications as its GV_Family_APPLY_NUM, none in the stand-in
        Click("Button_RandomApply");
        Assert.Contains("No more applications allowed", Texts());
        UIInput.Type(Find("FamilyListSys/Input_Info"), "abc", false);
        Click("Button_Search");
        Assert.Contains("输入序号有误！", Texts());
        Assert.Empty(Sent());
        UIInput.Type(Find("FamilyListSys/Input_Info"), "9", false);
        Click("Button_Search");
        Assert.Equal(new[] { "familySearchByIDRequest 9" }, Sent());
        var found = new IntPtr[50];
        found[0] = Native(new GameClient.SFamily_FamilyBase { guid_ = 9, name_ = "Han" });
        Core<ClientImport.ThandleSearchFamilyRsp>("set_handleSearchFamilyRsp")(m_core.local_client_id_, 0, found);
        Frames(30);
        Click("FamilyInfo"); // the found family, not among the browsed ones, shows its notice
        Core<ClientImport.ThandleFamilyFamilyInfoRsp>("set_handleFamilyFamilyInfoRsp")(m_core.local_client_id_, 0,
            Native(new GameClient.SFamily_FamilyInfo_Pack { family_id_ = 9, family_name_ = "Han", notice_ = "all welcome" }), Native(new GameClient.SFamily_Active { build_lev_ = new int[10] }));
        Frames(30);
        Assert.Equal("all welcome", Find("Label_Notice").GetComponent<UILabel>().text);
        Sent();

        Click("Button_CreateFamily");
        Click("Button_Create");
        Assert.Contains("军团名称不能为空！", Texts());
        UIInput.Type(Find("FamilyName/Input_Info"), "Han Wei", false);
        Click("Button_Create");
        Assert.Contains("A family name takes no spaces and needs the creation level", Texts());
        Assert.DoesNotContain(Texts(), t => t.Contains("创建新的军团")); // no confirmation of the cost asked
        Assert.Empty(Sent());
    }

    [Fact]
    public void TheLeaderLeavesOnlyAloneAndAMemberLeavesAfterAsking()
    {
        InFamily(1);
        Family.FamilySysChamber.FamilySysChamber.Getinstance().EnterSys(0, Family.FamilySysChamber.FalimyChamberFuncType.MemberInfo);
        Frames(30);
        var members = new IntPtr[200];
        members[0] = Native(new GameClient.SFamilyPlayer_Pack { family_id_ = 7, rank_ = 1, player_id_ = 100, name_ = "Liu" });
        members[1] = Native(new GameClient.SFamilyPlayer_Pack { family_id_ = 7, rank_ = 5, player_id_ = 101, name_ = "Zhang" });
        Core<ClientImport.ThandleFamilyBrowseMembersRsp>("set_handleFamilyBrowseMembersRsp")(m_core.local_client_id_, 0, 1, 2, members);
        Frames(30);
        Sent();

        Click("Button_OutFamily");
        Assert.Contains("The leader hands the lead over before leaving", Texts());
        Assert.Empty(Sent());

        m_core.family_player_.rank_ = 5;
        Click("Button_OutFamily");
        Assert.Equal("Leave the family?", Find("TextDialogOfPublic/Type_Normal/Label_Content").GetComponent<UILabel>().text);
        Click("TextDialogOfPublic/Btn_Right");
        Assert.Equal(new[] { "familyLeaveRequest" }, Sent());
        m_core.family_pray_ = new GameClient.FamilyPray_Active();
        Core<ClientImport.ThandleFamilyLeaveRsp>("set_handleFamilyLeaveRsp")(m_core.local_client_id_, 0);
        Frames(30);
        Assert.Contains("You left the family", Texts());
        Assert.Equal(0, m_core.family_player_.family_id_);
        Assert.Null(m_core.family_pray_); // the family's state is dropped with it
    }

    [Fact]
    public void TheShippedMessageTableHoldsEveryMessageTheFamilyScreensShow()
    {
        var log = TGLocalDataManager.GetLocalDataMap<FamilySysLogDataMap>();
        // (handle type, highest index) as the list, the hall and the member panel ask for them
        var asked = new Dictionary<FamilyHandleType, int>
        {
            { FamilyHandleType.CreateFamily, 1 }, { FamilyHandleType.ApplyJoinFamily, 3 }, { FamilyHandleType.HandleApplies, 1 },
            { FamilyHandleType.FindMemberInfo, 0 }, { FamilyHandleType.ExitFamily, 2 }, { FamilyHandleType.AppointRank, 1 },
            { FamilyHandleType.KickOutFamily, 0 }, { FamilyHandleType.RetireRank, 0 }, { FamilyHandleType.DestroyFamily, 2 },
        };
        foreach (var pair in asked)
        {
            for (int i = 0; i <= pair.Value; i++)
            {
                Assert.NotNull(log.GetLogData(pair.Key, i));
            }
        }
        // confirmations are two-button dialogs whose right button sends the request
        Assert.Equal(FamilyLogType.TextDialog, log.GetLogData(FamilyHandleType.ExitFamily, 0).m_type);
        Assert.Null(log.GetLogData(FamilyHandleType.FindMemberInfo, 1));
        Assert.Equal("Leader", TGLocalDataManager.GetLocalDataMap<FamilySysRankLimitDataMap>().GetRankLimitData(1).m_rankName);
    }

    [Fact]
    public void ColumnsSortUpOrDownLettersWithoutCaseAndAPrefixFirst()
    {
        List<string> Sorted(bool increasing, params string[] names)
        {
            var helpers = names.Select(n => new FamilySortHelper { SortType = FamilySortType.String, SortStr = n, Data = n, IncreasingSort = increasing }).ToList();
            helpers.Sort();
            return helpers.Select(h => (string)h.Data).ToList();
        }
        List<int> SortedLevels(bool increasing, params int[] levels)
        {
            var helpers = levels.Select(l => new FamilySortHelper { SortType = FamilySortType.Int, SortInt = l, Data = l, IncreasingSort = increasing }).ToList();
            helpers.Sort();
            return helpers.Select(h => (int)h.Data).ToList();
        }

        Assert.Equal(new[] { "ab", "Abc", "b" }, Sorted(true, "b", "Abc", "ab"));
        Assert.Equal(new[] { "b", "Abc", "ab" }, Sorted(false, "b", "ab", "Abc"));
        Assert.Equal(new[] { 1, 2, 3 }, SortedLevels(true, 2, 3, 1));
        Assert.Equal(new[] { 3, 2, 1 }, SortedLevels(false, 2, 3, 1));
    }

    // The rank caps of the family's level (put as Player puts them) show in the hall, and a
    // member is appointed to a rank while its cap has room: the confirmation sends the appointment.
    [Fact]
    public void AMemberIsAppointedToARankWhileTheCapOfTheFamilysLevelHasRoom()
    {
        CoreHost.putFamilyRankMemberNum(2, (int)Family.FamilySysChamber.MemberLevel.RankAssist, 1);
        InFamily(1);
        Family.FamilySysChamber.FamilySysChamber.Getinstance().EnterSys(0, Family.FamilySysChamber.FalimyChamberFuncType.FamilyInfo);
        Frames(30);
        Assert.Equal("0 / 1", Find("FamilyInfo/Label_RankAssist").GetComponent<UILabel>().text);
        var members = new IntPtr[200];
        members[0] = Native(new GameClient.SFamilyPlayer_Pack { family_id_ = 7, rank_ = 1, player_id_ = 100, name_ = "Liu" });
        members[1] = Native(new GameClient.SFamilyPlayer_Pack { family_id_ = 7, rank_ = 5, player_id_ = 101, name_ = "Zhang" });
        Core<ClientImport.ThandleFamilyBrowseMembersRsp>("set_handleFamilyBrowseMembersRsp")(m_core.local_client_id_, 0, 1, 2, members);
        Click("Toggle_Member");
        Sent();

        Assert.True(UICamera.Click(Active(Find("MemberScroll")).First(go => go.GetComponent<UILabel>()?.text == "Zhang").transform.parent.gameObject));
        Frames(30);
        Click("Button_Appoint");
        Click("Grid/AppointBtn"); // the first rank the leader may appoint
        Assert.Equal("Appoint Zhang as Assistant?", Find("TextDialogOfPublic/Type_Normal/Label_Content").GetComponent<UILabel>().text);
        Click("TextDialogOfPublic/Btn_Right");
        Assert.Equal(new[] { "familyMemberRankAppoint 101 2 1" }, Sent());
    }

    // The leader raises the chamber at the costs of the level's row (put as Player puts it),
    // shown against the family's coin and stone; the confirmation sends the level-up, whose result
    // shows when the core answers.
    [Fact]
    public void TheLeaderRaisesTheChamberAtTheCostsOfItsLevelsRow()
    {
        InFamily(1);
        CoreHost.putFamilyTableCell(new GameClient.FamilyTableCell { lev_ = 2, build_lev_coin_costs = new[] { 300, 0, 0, 0, 0, 0, 0, 0, 0, 0 },
            build_lev_stone_costs = new[] { 200, 0, 0, 0, 0, 0, 0, 0, 0, 0 }, warehouse_coin_max_ = 1000, warehouse_stone_max_ = 1000 });
        Family.FamilySysChamber.FamilySysChamber.Getinstance().EnterSys(0, Family.FamilySysChamber.FalimyChamberFuncType.FamilyInfo);
        Frames(30);
        Click("Toggle_UpLevel");
        Core<ClientImport.ThandleFamilyActiveData>("set_handleFamilyActiveData")(m_core.local_client_id_,
            Native(new GameClient.SFamily_Active { last_save_ = 1, build_lev_ = new int[10], coin_ = 500, stone_ = 500 }), IntPtr.Zero);
        Frames(30);
        Assert.Equal("500/1000", Find("WelfarePanel/Label_Coin").GetComponent<UILabel>().text);
        // the welfare of the chamber's row in FamilyBulidWelfare.csv at the family's level (2), its fourth slot hidden
        Assert.Equal(new[] { "More members", "Bigger warehouse", "Higher salary" }, Texts("Welfares"));
        Assert.Equal("300", Find("label_upLevCoin").GetComponent<UILabel>().text);

        Sent();
        Click("Button_LevelUp");
        Assert.Equal("200", Find("Dialog/Label_HuFu").GetComponent<UILabel>().text);
        Click("Button_Submit");
        Assert.Equal(new[] { "familyLevUp 0" }, Sent());
        Core<ClientImport.ThandleFamilyLevUpRsp>("set_handleFamilyLevUpRsp")(m_core.local_client_id_, 0, 0, 3);
        Frames(30);
        Assert.Equal(new[] { "1级", "2级" }, Texts("BuildUpParticle"));
    }

    // The Welfare and WorkShop tabs list the functions FamilyLevelUpDataConfig.csv counts in
    // each (1 and 2); a function the core holds raised shows its level, the cost of its level's row
    // (put as Player puts it) and its welfare line (FamilyBulidWelfare.csv); below its building's
    // top level (put as Player puts it) its level-up is sent, at that level it is full.
    [Fact]
    public void TheWelfareAndWorkShopTabsListTheirFunctionsWithLevelAndCost()
    {
        InFamily(1);
        CoreHost.putFamilyTableCell(new GameClient.FamilyTableCell { lev_ = 1, build_open_infos = new[] { 1, 1, 1, 1, 1, 1, 1, 1, 0, 0 },
            build_lev_coin_costs = new[] { 0, 0, 0, 0, 0, 0, 0, 160, 0, 0 }, build_lev_stone_costs = new int[10] });
        CoreHost.putFamilyBuildMaxLev((int)GameClient.SFamily_Active.Family_Build_Def.CaoMaJiao, 2); // the salary's
        CoreHost.putFamilyBuildMaxLev((int)GameClient.SFamily_Active.Family_Build_Def.YaoDing, 1); // the prayer's
        Family.FamilySysChamber.FamilySysChamber.Getinstance().EnterSys(0, Family.FamilySysChamber.FalimyChamberFuncType.FamilyInfo);
        Frames(30);
        Click("Toggle_UpLevel");
        Core<ClientImport.ThandleFamilyActiveData>("set_handleFamilyActiveData")(m_core.local_client_id_,
            Native(new GameClient.SFamily_Active { last_save_ = 1, build_lev_ = new[] { 0, 1, 1, 1, 1, 1, 1, 1, 0, 0 }, coin_ = 200 }), IntPtr.Zero);
        Frames(30);
        int Listed() => Find("WorkShopPanel/Table").transform.childCount;
        Click("Button_Welfare");
        Assert.Equal(Table("FamilyLevelUpDataConfig.csv").Count(row => row.EndsWith(",1")), Listed());
        Click("WorkShopItem"); // the salary's
        Assert.Equal(new[] { "1级", "GetSalary", "160", "0", "Higher salary" }, Texts("WorkShopElementPanel"));
        Sent();
        Click("GetCoin");
        Assert.Equal(new[] { "familyLevUp 7" }, Sent());
        Click("WorkShopElementPanel/Button_Close"); // the panel's own close leaves the screen open
        Assert.DoesNotContain(EngineLoop.Roots.SelectMany(Active), go => go.name == "WorkShopElementPanel");
        Assert.True(UICamera.Click(Find("WorkShopPanel/Table").transform.GetChild(1).gameObject)); // the prayer's
        Frames(30);
        Click("NoGetCoin");
        Assert.Contains("等级已满", Texts());
        Click("Button_WorkShop");
        Assert.Equal(Table("FamilyLevelUpDataConfig.csv").Count(row => row.EndsWith(",2")), Listed());
        Click("FamilyBuildMgrSys/Button_Close");
        Assert.DoesNotContain(EngineLoop.Roots.SelectMany(Active), go => go.name == "FamilyBuildMgrSys");
    }

    // The prayer's row of the prayer building's level (put as Player puts it) fills the prayer
    // screen: the family's prayers left, the player's own, the cost against his prayer coins; its
    // button starts a prayer.
    [Fact]
    public void ThePrayerRowOfItsBuildingsLevelFillsTheScreenAndItsButtonPrays()
    {
        InFamily(5);
        FamilyExpelHandleMgr.GetInstance(); // the lobby creates it; it answers "familyEnterPray"
        CoreHost.putFamilyActivityOpen(0, 1);
        CoreHost.putFamilyPrayCell(1, new GameClient.FamilyPrayCell { max_pray_ = 20, person_pray_times = 5, pray_cost_ = 10 });
        m_core.family_active_.build_lev_[(int)GameClient.SFamily_Active.Family_Build_Def.Family_Build_FetePray] = 1;
        m_core.family_player_active_.pray_num = 3;
        m_core.family_player_activeset_ = new GameClient.Family_PlayerActiveSet();
        m_core.player_.family_pray_coin_ = 50;
        Core<ClientImport.ThandleFamilyEnterPrayRsp>("set_handleFamilyEnterPrayRsp")(m_core.local_client_id_, 0, Native(new GameClient.FamilyPray_Active { pray_num_ = 2 }));
        Frames(30);
        Assert.Equal("本场祭祀次数 18/20", Find("Label_Title").GetComponent<UILabel>().text);
        Assert.Equal("个人次数：3/5", Find("Label_LastTime").GetComponent<UILabel>().text);
        Assert.Equal("[caefff]50[-]/10", Find("Label_Contr").GetComponent<UILabel>().text);

        Sent();
        Click("Button_Fete");
        Assert.Equal(new[] { "familyStartPray 1" }, Sent());
    }
}
