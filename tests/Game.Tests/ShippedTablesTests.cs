using System.Linq;
using UnityEngine;
using Xunit;

// The jobs that the tables shipped in Data/ unblock, through the game's own screens:
// the program starts and logs in as Player does (Boot) and reads the shipped tables, none written here.
[Collection("GameClient")]
public class ShippedTablesTests
{
    // A lobby button whose system the core's limit table locks above the player's level tells
    // the player with the second line of the system's dialog (DialogEditor's Talk_System).
    [Fact]
    public void ALockedLobbyButtonShowsItsNotOpenMessage()
    {
        EldaRaCore core = Boot.ToLobby();
        CoreHost.putLimitSystemData(new GameClient.SLimitSystemData { guid_ = (int)GameClient.ELimitSystemType.MAIL, limit_level_ = 30, system_name_ = "the mail", dialog_str_ = "Talk_System" });
        Boot.Click("Button_Mail");
        Assert.True(Boot.Shows("[ffe13a]Not open yet: come back stronger."));
        Assert.Equal(ESubSys.LOBBY, core.CurSubSys);
    }

    // A new player gets the core's random name in the name field, creates the role with it and,
    // once the core confirms it, reaches the lobby.
    [Fact]
    public void ANewPlayerCreatesARoleWithTheCoresRandomNameAndReachesTheLobby()
    {
        EldaRaCore core = Boot.ToLobby("");
        Boot.RunUntil(() => Boot.Sent().Any(c => c.StartsWith("randomName ")));
        Boot.Core<ClientImport.ThandleRandomName>("set_handleRandomName")(core.local_client_id_, "Mei");
        EngineLoop.RunFrames(5);
        Assert.Equal("Mei", Boot.Find("Input_Name").GetComponent<UIInput>().value);
        Boot.Click("Button_Submit");
        Assert.Contains("createPlayer Mei " + (int)GameClient.EPlayerProfession.EPP_Role2, Boot.Sent());

        Boot.Core<ClientImport.ThandleCreatePlayer>("set_handleCreatePlayer")(core.local_client_id_, "Mei", (byte)ECreatePlayerResult.PCR_Success);
        Boot.RunUntil(() => core.CurSubSys == ESubSys.LOBBY);
    }

    // The lobby's upgrade adviser shows its category, the category's title and, for the title,
    // its entry (Secretary, Secretary_TitleItems, Secretary_ListItems).
    [Fact]
    public void TheAdviserShowsItsCategoryTitleAndEntry()
    {
        Boot.ToLobby();
        Boot.Click("Button_Upgrade", 10);
        Assert.True(Boot.Shows("Grow stronger"));
        Assert.True(Boot.Shows("Train your heroes"));
        Assert.False(Boot.Shows("Hero levels"));

        Assert.True(UICamera.Click(Boot.Find("TitleLabel").transform.parent.gameObject));
        EngineLoop.RunFrames(5);
        Assert.True(Boot.Shows("Hero levels"));
    }

    // The settings' head icons are the profession's own and the usable ones of HeadIconData;
    // choosing one asks the core for it.
    [Fact]
    public void TheSettingsListTheHeadIconsAndOneIsChosen()
    {
        EldaRaCore core = Boot.ToLobby();
        Boot.LeaderCard(core);
        core.player_.player_pro_id_ = (byte)GameClient.EPlayerProfession.Player_Boy01;
        Boot.Click("Sprite_HeadIcon");
        Boot.Click("Btn_ChangeHeadIcon");
        Transform icons = Boot.Find("HeadIcons").transform;
        Assert.Equal(2, icons.childCount);

        Boot.Sent();
        Assert.True(UICamera.Click(icons.GetChild(1).gameObject));
        EngineLoop.RunFrames(5);
        Assert.Equal(new[] { "changeHeadIcon 101" }, Boot.Sent());
    }

    // The lobby's battle button shows a tip of LobbyTipsConfig for the player's level.
    [Fact]
    public void TheLobbyShowsATipAtItsBattleButton()
    {
        Boot.ToLobby();
        EngineLoop.RunFrames(120);
        Assert.Equal("The campaign waits beyond the battle button.", Boot.Text("Label_FightWarning"));
    }

    // A nearby player's menu offers the family invite, the join and the line-up
    // (RoleFunction's rows 3, 4 and 6 of the lobby's players) and each asks the core.
    [Fact]
    public void ANearbyPlayersMenuInvitesToTheFamilyJoinsHisAndAsksForHisLineUp()
    {
        EldaRaCore core = Boot.ToLobby();
        Boot.RunUntil(() => Boot.Find("LoadingSystem") == null);
        CommonBuildingsMgr.getInstance().SetCurSceneEnum(TGEnum.PlayerSceneEnum.LobbyPlayer); // as placing the player's own figure sets it
        var sun = new GameClient.Locate_PlayerInfo_Pack { id_ = 88, name_ = "Sun", lev_ = 33, family_name_ = "", pet_name_ = "" };
        Boot.Core<ClientImport.ThandleLocatePlayerGotoInfo>("set_handleLocatePlayerGotoInfo")(core.local_client_id_, 88, (int)TGEnum.PlayerSceneEnum.LobbyPlayer, 1f, 2f, Boot.Native(sun));
        Boot.Click("Button_NearBy", 30);
        Boot.Click("RoleInfoItem");
        Assert.Equal(new[] { "私聊", "加为好友", "切磋", "Invite to family", "Join family", "View line-up" },
            Boot.Find("RoleClickPanel").GetComponentsInChildren<UILabel>().Select(label => label.text).Where(text => text.Length > 0 && text != "Sun" && text != "33" && text != "暂未加入"));
        Boot.Sent();

        Boot.Click("Join family");
        Boot.Click("Button_NearBy", 30);
        Boot.Click("RoleInfoItem");
        Boot.Click("View line-up");
        Assert.Equal(new[] { "familyJoinRequestByPlayerId 88", "queryPersonalLineup 88" }, Boot.Sent());

        core.family_player_ = new GameClient.SFamilyPlayer_Pack { family_id_ = 7, rank_ = 1 };
        Boot.Click("Button_NearBy", 30);
        Boot.Click("RoleInfoItem");
        Boot.Click("Invite to family");
        Assert.Equal(new[] { "familyInviteJoinRequest Sun" }, Boot.Sent());
    }

    // The lucky cat and every screen's help: the lucky cat's help button shows its text of NPCWordInstruction.
    [Fact]
    public void TheLuckyCatsHelpShowsItsText()
    {
        EldaRaCore core = Boot.ToLobby();
        Boot.Message(core, EMsgCmdID.CMD_FOTUNE_CAT_DETAILINFO, 1, 0, 1000L, 100000L, 2000L, 0, 0, 1, 0, 50, 60, 500, 0);
        Boot.RunUntil(() => Boot.Find("Button_Tips") != null);
        Boot.Message(core, EMsgCmdID.CMD_FOTUNE_CAT_DETAILINFO, 1, 0, 1000L, 100000L, 2000L, 0, 0, 1, 0, 50, 60, 500, 0);
        Boot.Click("Button_Tips");
        Assert.True(Boot.Shows("Pay the cat's price and it pays back diamonds.\nThe higher the tier the more it may give."));
    }

    // Real-time PvP's ticker tells the fights of the core's random names with PvpRecordText's
    // lines (a win or a loss in the camp battle).
    [Fact]
    public void RealTimePvpsTickerTellsAFightOfTheCoresRandomNames()
    {
        EldaRaCore core = Boot.ToLobby();
        PVPNew.PVPSys.m_pvpOpenInfo = null;
        long now = (long)GameClient.getDateSec();
        CoreHost.putPvpMatch(new GameClient.SPvpData { pvp_type_ = 1, open_day_ = new int[7], ex_win_ = 3 }, now - 60, now + 600);
        Assert.True(PVPNew.PVPSys.PVPHasOpen());
        GameObject opening = new GameObject("Opening"); // art: the opening's clip
        opening.AddComponent<Animation>().clip = new AnimationClip { name = "Opening" };
        opening.transform.SetParent(Resources.Load<GameObject>("PVPSystem_HuLao_OP").transform);
        Assert.Equal(string.Empty, PubMethod.ChangeSysCheckOpen(PVPNew.PVPSys.m_pvpOpenInfo.limitType));
        Boot.RunUntil(() => core.CurSubSys == ESubSys.PVPSystem);
        Boot.Core<ClientImport.ThandleInitArenaSuccess>("set_handleInitArenaSuccess")(core.local_client_id_);
        Boot.RunUntil(() => Boot.Find("Btn_Match") != null);

        Boot.Core<ClientImport.ThandleRandomName>("set_handleRandomName")(core.local_client_id_, "Sun");
        Boot.Core<ClientImport.ThandleRandomName>("set_handleRandomName")(core.local_client_id_, "Wei");
        EngineLoop.RunFrames(30);
        Assert.True(Boot.Shows("Sun beat Wei.") || Boot.Shows("Sun lost to Wei."));
    }

    // The dice board's throw asks the core with millionaire.csv's first row (where the npc's
    // chase starts), from the board that the PvE list opens.
    [Fact]
    public void TheDiceBoardsThrowAsksTheCoreWithItsTablesFirstRow()
    {
        EldaRaCore core = Boot.ToLobby();
        Boot.Click("Button_PvE");
        Assert.True(UICamera.Click(Boot.Find("SpecialEnterSysDialog").GetComponentsInChildren<UILabel>().First(label => label.text == "Dice board").transform.parent.gameObject));
        Boot.RunUntil(() => Boot.Find("Button_ThrowDice") != null);
        Boot.Sent();
        Boot.Click("Button_ThrowDice");
        Assert.Equal(new[] { "rollTravelChinaDice 1 0" }, Boot.Sent());
    }

    // The warehouse (the warehouse NPC's talk opens it) shows a chest on each of its view's nodes
    // for the core's chest values, and a chest the donations have reached is claimed.
    [Fact]
    public void TheWarehouseShowsTheCoresChestsAndOneIsClaimed()
    {
        EldaRaCore core = Boot.ToLobby();
        core.family_player_ = new GameClient.SFamilyPlayer_Pack { family_id_ = 7 };
        core.family_player_active_ = new GameClient.SFamilyPlayer_Active { get_chest_reward = new int[10] };
        FamilyWareHouseSys.GetInstance().Enter();
        EngineLoop.RunFrames(30);
        Boot.Core<ClientImport.ThandleDonateChestInfo>("set_handleDonateChestInfo")(core.local_client_id_, 0, 100, 30, 3,
            new[] { 20, 50, 100, 0, 0, 0, 0, 0, 0, 0 }, 3, new[] { 1, 1, 1, 0, 0, 0, 0, 0, 0, 0 }, 0, new System.IntPtr[20]);
        EngineLoop.RunFrames(5);
        Assert.Equal(new[] { "20", "50", "100" }, Enumerable.Range(0, 3).Select(i => Boot.Text("Node" + i + "/Label")));
        Boot.Sent();
        Boot.Click("Node0/Box");
        Assert.Equal(new[] { "familyDonateChest 0" }, Boot.Sent());
    }

    // The farm's level (its view's lands) shows on each land the sign the code puts where the
    // core's farm holds no crop.
    [Fact]
    public void TheFarmShowsASignOnEachOfItsLands()
    {
        Boot.ToLobby();
        Boot.Click("Button_Farm", 60);
        Assert.All(Enumerable.Range(0, 20), i => Assert.NotNull(Boot.Find("Land" + i + "/Crop/Scene_HomeFarm_PaiZi")));
    }
}
