using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using UnityEngine;
using Xunit;

// Chat, friends, mail, teams, nearby players, through the program as Player
// starts it: the lobby's buttons, the screens' clicks, the commands that reach the core and the
// core's answers as its callbacks.
[Collection("GameClient")]
public class SocialTests : IDisposable
{
    readonly List<IntPtr> m_native = new List<IntPtr>();

    public void Dispose()
    {
        m_native.ForEach(Marshal.FreeHGlobal);
    }

    // The lobby once its level has loaded.
    static EldaRaCore Lobby()
    {
        EldaRaCore core = Boot.ToLobby();
        Boot.RunUntil(() => Boot.Find("LoadingSystem") == null);
        Boot.Sent();
        return core;
    }

    // A record as the core hands it: a pointer to its native copy.
    IntPtr Native(object record)
    {
        IntPtr p = Boot.Native(record);
        m_native.Add(p);
        return p;
    }

    // The last notice, faded or not.
    static string Flash()
    {
        return EldaRaCore.GetIntance().GetUICameraGO().GetGameObjectByName("FlashDialog").GetComponentByName<UILabel>("Label_Content").text;
    }

    // The friend screen on its friends tab, with one friend the core reported.
    EldaRaCore FriendsWithZhao()
    {
        EldaRaCore core = Lobby();
        Boot.Click("Button_Friend", 30);
        Boot.Click("FriendsButton");
        IntPtr zhao = Native(new GameClient.SPlayerFriendInfo { name_ = "Zhao", friend_db_id_ = 77, level_ = 20, online_ = 1 });
        Boot.Core<ClientImport.ThandleAddFriendInfo>("set_handleAddFriendInfo")(core.local_client_id_, zhao);
        EngineLoop.RunFrames(5);
        Boot.Sent();
        return core;
    }

    // A mail the core delivers is listed and opened (its read state sent); its attachment is
    // taken with the confirm button, and the core's answer shows the reward.
    [Fact]
    public void TheMailListsANewMailOpensItAndTakesItsAttachment()
    {
        EldaRaCore core = Lobby();
        Boot.Click("Button_Mail", 30);
        Boot.Sent();
        var accessories = new IntPtr[50];
        accessories[0] = Native(new GameClient.PlayerReward { reward_type_ = 1, reward_count_ = 500 });
        // sent a minute ahead of this machine's clock (the core's time is Beijing time, UTC+8): the
        // core stand-in keeps mail for 0 days
        long sent = (long)(DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds - 8 * 3600 + 60;
        var mail = new GameClient.SPlayerMail { mail_sid_ = 42, sender_ = "GM", theme_ = "Gift", content_ = "For you", time_ = sent };
        Boot.Core<ClientImport.ThandleNewMail>("set_handleNewMail")(core.local_client_id_, mail, 1, accessories);
        EngineLoop.RunFrames(5);
        Assert.Equal("Gift", Boot.Text("Label_EMailName"));
        Assert.Equal("For you", Boot.Text("Label_EMailContent"));
        Assert.Equal(new[] { "modMailState 42" }, Boot.Sent());

        Boot.Click("Btn_Confirm");
        Assert.Equal(new[] { "getMailAccessory 42" }, Boot.Sent());
        Assert.Null(Boot.Find("EmailDetailDialog"));
        Boot.Core<ClientImport.ThandleGetMailAccessoryOK>("set_handleGetMailAccessoryOK")(core.local_client_id_, 42, 1, accessories);
        EngineLoop.RunFrames(5);
        Assert.Equal("500", Boot.Find("RewardBoxDialog").GetComponentByName<UILabel>("Label_ItemCount").text);
    }

    // The friends the core reports are listed; stamina is sent to all of them and the core's
    // answer is told.
    [Fact]
    public void TheFriendListShowsTheCoresFriendsAndSendsThemAllStamina()
    {
        EldaRaCore core = FriendsWithZhao();
        Assert.Equal("Zhao", Boot.Text("NameLabel"));
        Assert.Equal("20", Boot.Text("LevelLabel"));

        Boot.Click("SendAllButton");
        Assert.Equal(new[] { "sendAllFriendsPower 1" }, Boot.Sent());
        Boot.Core<ClientImport.ThandleSendAllFriendsPower>("set_handleSendAllFriendsPower")(core.local_client_id_, 0);
        EngineLoop.RunFrames(5);
        Assert.Equal("赠送体力成功！", Flash());
    }

    // Stamina from a QQ friend (the core's flag) marks the QQ tab while the friends are shown;
    // all the stamina is asked for from the friends list, and the core's answer is told.
    [Fact]
    public void StaminaFromAQqFriendMarksTheQqTabAndAllOfItIsAskedForFromTheShownList()
    {
        EldaRaCore core = FriendsWithZhao();
        Boot.Core<ClientImport.ThandleUpdateFriendPower>("set_handleUpdateFriendPower")(core.local_client_id_, 77L, 5, 0, 1);
        EngineLoop.RunFrames(5);
        Assert.True(EldaRaCore.GetIntance().GetUICameraGO().GetGameObjectByName("QQFriendsButton").GetGameObjectByName("RedDot").activeSelf);
        Assert.False(Boot.Find("FriendsButton").GetGameObjectByName("RedDot").activeSelf);

        Boot.Click("ReceiveAllButton");
        Assert.Equal(new[] { "receieveAllPower 1" }, Boot.Sent());
        Boot.Core<ClientImport.ThandleReceieveAllPower>("set_handleReceieveAllPower")(core.local_client_id_, 6, 0);
        EngineLoop.RunFrames(5);
        Assert.Equal("没有可领取体力", Flash());
    }

    // A player the core places in the lobby is listed by the nearby button; the player's menu
    // asks the core to add them as a friend.
    [Fact]
    public void ANearbyPlayerTheCorePlacesIsListedAndAddedAsAFriend()
    {
        EldaRaCore core = Lobby();
        // the lobby's players' scene, as placing the player's own figure sets it (the stand-in's
        // lobby level holds no figure)
        CommonBuildingsMgr.getInstance().SetCurSceneEnum(TGEnum.PlayerSceneEnum.LobbyPlayer);
        IntPtr sun = Native(new GameClient.Locate_PlayerInfo_Pack { id_ = 88, name_ = "Sun", lev_ = 33, family_name_ = "", pet_name_ = "" });
        Boot.Core<ClientImport.ThandleLocatePlayerGotoInfo>("set_handleLocatePlayerGotoInfo")(core.local_client_id_, 88, (int)TGEnum.PlayerSceneEnum.LobbyPlayer, 1f, 2f, sun);
        Boot.Click("Button_NearBy", 30);
        Assert.Equal("Sun", Boot.Text("Label_Name"));
        Assert.Equal("33", Boot.Text("Label_Level"));

        Boot.Click("RoleInfoItem");
        Boot.Click("加为好友");
        Assert.Equal(new[] { "applyAddFriend Sun" }, Boot.Sent());
    }

    // The mini chat opens the chat; a line typed is sent on the world channel, and a line the
    // core delivers is shown.
    [Fact]
    public void TheChatSendsTheLineTypedAndShowsTheLinesTheCoreDelivers()
    {
        EldaRaCore core = Lobby();
        Boot.Click("Sprite_Bg", 30);
        Assert.True(UIInput.Type(Boot.Find("Input_Content"), "hello", false));
        Boot.Click("Btn_Submit");
        Assert.Equal(new[] { "send_chat " + (int)EChatType.EChatType_World + " null 0 hello" }, Boot.Sent());

        var line = new GameClient.SChatInfo { chat_type_ = (byte)EChatType.EChatType_World, src_id_ = 77, src_name_ = "Zhao", content_ = "hi there" };
        Boot.Core<ClientImport.ThandleChatMessage>("set_handleChatMessage")(core.local_client_id_, Native(line));
        EngineLoop.RunFrames(10);
        Assert.Contains(EngineLoop.Roots, root => Array.Exists(root.GetComponentsInChildren<UILabel>(), label => label.text.Contains("hi there")));
    }

    // A team link in a line the core delivers joins that team when touched.
    [Fact]
    public void ATeamLinkInAChatLineAsksToJoinTheTeam()
    {
        EldaRaCore core = Lobby();
        Boot.Click("Sprite_Bg", 30);
        var line = new GameClient.SChatInfo { chat_type_ = (byte)EChatType.EChatType_World, src_name_ = "Zhao", content_ = "[url=JoinTeam#5]Join us[/url]" };
        Boot.Core<ClientImport.ThandleChatMessage>("set_handleChatMessage")(core.local_client_id_, Native(line));
        EngineLoop.RunFrames(10);

        Assert.True(UICamera.Click(Boot.Find("ChatInfoSimpleInPlus").GetGameObjectByName("Label_Content")));
        EngineLoop.RunFrames(5);
        Assert.Equal(new[] { "team_join 5" }, Boot.Sent());
        Assert.Equal("请求已发送", Flash());
    }

    // The chat settings choose the mini chat's channels: world lines are shown there until the
    // world channel is unchecked.
    [Fact]
    public void TheMiniChatShowsOnlyTheChannelsChosenInItsSettings()
    {
        EldaRaCore core = Lobby();
        void WorldLine(string text)
        {
            var line = new GameClient.SChatInfo { chat_type_ = (byte)EChatType.EChatType_World, src_name_ = "Zhao", content_ = text };
            Boot.Core<ClientImport.ThandleChatMessage>("set_handleChatMessage")(core.local_client_id_, Native(line));
            EngineLoop.RunFrames(10);
        }
        bool InMini(string text) => Boot.Find("ChatDialogMini").GetComponentsInChildren<UILabel>().Any(label => label.text.Contains(text));
        WorldLine("first");
        Assert.True(InMini("first"));

        Boot.Click("Btn_Setting", 30);
        Assert.True(UICamera.Click(Boot.Find("ChatDialogSetting").GetComponentsInChildren<UILabel>().First(label => label.text == "世界频道").transform.parent.gameObject));
        Boot.Click("Btn_Confirm");
        WorldLine("second");
        Assert.False(InMini("second"));
    }

    // The friend search asks the core for recommendations and opens with its answer; then it
    // asks for the name typed, and refuses a friend's name or the player's own.
    [Fact]
    public void TheFriendSearchSendsTheNameTypedAndRefusesAFriendsOrTheOwnName()
    {
        EldaRaCore core = FriendsWithZhao();
        Boot.Click("SearchFriendsButton");
        Assert.Equal(new[] { "searchFriends " }, Boot.Sent());
        Boot.Core<ClientImport.ThandleSearchFriendsResult>("set_handleSearchFriendsResult")(core.local_client_id_, 0, new IntPtr[20]);
        EngineLoop.RunFrames(5);
        GameObject search = Boot.Find("SearchFriendUI");
        void Search(string name)
        {
            UIInput.Type(search.GetGameObjectByName("InputField"), name, false);
            Assert.True(UICamera.Click(search.GetGameObjectByName("SearchButton")));
            EngineLoop.RunFrames(5);
        }

        Search("Wei");
        Assert.Equal(new[] { "searchFriend Wei" }, Boot.Sent());
        Search("Zhao");
        Assert.Equal("已经是好友", Flash());
        Search("Liu");
        Assert.Equal("查找对象不能为自己", Flash());
        Assert.Empty(Boot.Sent());
    }

    // The friend screen's call-back list shows the QQ friends that the core marks as lapsed;
    // calling one asks the core for a code, which its answer hands back.
    [Fact]
    public void TheCallBackListShowsTheLapsedQqFriendsAndCallsOne()
    {
        EldaRaCore core = FriendsWithZhao();
        foreach (var qq in new[] { ("qian", 1), ("sun", 0) })
        {
            IntPtr friend = Native(new GameClient.SPlayerFriendInfo { name_ = qq.Item1, level_ = 30, can_callback = qq.Item2, need_refresh = 1 });
            Boot.Core<ClientImport.ThandleUpdateQQFriends>("set_handleUpdateQQFriends")(core.local_client_id_, friend);
        }
        Boot.Click("btn_CBFriends", 10);
        GameObject list = Boot.Find("SummonFriendsSys(Clone)");
        Assert.Equal(new[] { "qian" }, list.GetComponentsInChildren<UIIcon>().Select(icon => icon.lb_name.text));
        Assert.False(list.GetGameObjectByName("lb_noFriend").activeSelf);

        Assert.True(UICamera.Click(list.GetGameObjectByName("btn_call")));
        EngineLoop.RunFrames(5);
        Assert.Equal(new[] { "friendCallback qian" }, Boot.Sent());
        Boot.Message(core, EMsgCmdID.CMD_REPORT_SQ_INVITE_INFO, 1, "qian", "CODE42");
        Assert.Equal("CODE42", SummonFriendsSys.GetIns().CbFriendsCDK["qian"]);
    }

    // The bind-by-code screen has one caller, the returning-player pack, which hides its
    // call-friend button; the core's bind answer is kept as the bound friend all the same.
    [Fact]
    public void TheBindScreensOnlyEntryIsHiddenAndTheCoresBindAnswerIsKept()
    {
        EldaRaCore core = Lobby();
        long now = (long)GameClient.getDateSec();
        Boot.Message(core, EMsgCmdID.CMD_BACK_FLOW, 0, "", 1, 7, 1, 2, 3, 0, 0, 0, 0, 0f, 10, now + 86400, (byte)0, (byte)0, 0, 0, 0, 0);
        Boot.Click("Button_RegressionPack", 30);
        Assert.False(Boot.Find("Button_Target").GetGameObjectByName("Button_Friend").activeSelf);

        Boot.Message(core, EMsgCmdID.CMD_SQ_INVITE_CALLBACK, 1, "qian");
        Assert.Equal("qian", GameClient.game_client_.bind_friend_open_id_);
        Assert.Null(Boot.Find("BindFriendSys"));
    }

    // The bind-by-code screen, opened by its system, stays on its bind step when the core's
    // answer to the bind is a failure: the bound friend's panel shows only on success.
    [Fact]
    public void AFailedBindDoesNotShowTheBoundFriendsPanel()
    {
        EldaRaCore core = Lobby();
        BindFriendSys.GetIns().OpenUI();
        EngineLoop.RunFrames(5);
        Assert.NotNull(Boot.Find("UIFind"));
        Boot.Message(core, EMsgCmdID.CMD_SQ_INVITE_CALLBACK, 2, "qian");
        Assert.Null(Boot.Find("UIBindInfo"));
        Assert.Equal("", core.bind_friend_open_id_);
    }

    // The core's record of the player's team (the player, Liu, has the id 0 in the core) with
    // these members, the first led, the one named by id having joined or left.
    void Team(EldaRaCore core, long memberId, byte joinFlag, params GameClient.KTeamPartner_Pack[] members)
    {
        IntPtr team = Native(new GameClient.KTeamInfo_Pack { leaderName_ = members[0].playerName_, id_ = 5, scene_id_ = 1, leader_id_ = members[0].p_id_ });
        IntPtr[] partners = new IntPtr[10];
        for (int i = 0; i < members.Length; i++) partners[i] = Native(members[i]);
        Boot.Core<ClientImport.ThandleTeamTeamInfo>("set_handleTeamTeamInfo")(core.local_client_id_, 0, team, members.Length, partners, memberId, joinFlag);
        EngineLoop.RunFrames(5);
    }

    static GameClient.KTeamPartner_Pack Member(string name, long id, bool leader)
    {
        return new GameClient.KTeamPartner_Pack { playerName_ = name, familyName_ = "", p_id_ = id, lev_ = 30, leader_flag_ = leader ? 1 : 0 };
    }

    // The lobby's team tab creates a team; the core's answer opens the player's team with its
    // leader, who invites a friend from the invitation's friend list.
    [Fact]
    public void TheLobbyTeamTabCreatesATeamWhoseLeaderInvitesAFriend()
    {
        EldaRaCore core = Lobby();
        IntPtr zhao = Native(new GameClient.SPlayerFriendInfo { name_ = "Zhao", friend_db_id_ = 77, level_ = 20 });
        Boot.Core<ClientImport.ThandleAddFriendInfo>("set_handleAddFriendInfo")(core.local_client_id_, zhao);
        Boot.Click("Btn_Team");
        Boot.Click("Btn_Creat");
        Assert.Equal(new[] { "team_create 0" }, Boot.Sent());
        Team(core, 0, 1, Member("Liu", 0, true));
        Boot.Core<ClientImport.ThandleTeamCreateRsp>("set_handleTeamCreateRsp")(core.local_client_id_, 0);
        EngineLoop.RunFrames(5);
        Assert.Equal("Liu", Boot.Find("MyTeamSys").GetComponentByName<UILabel>("nameLabel").text);
        Boot.Sent();

        Boot.Click("Btn_InvirationPlayer");
        Assert.True(UICamera.Click(Boot.Find("InvirationPanel").GetGameObjectByName("Btn_Friend")));
        GameObject friend = Boot.Find("InvirationFriendItem");
        Assert.Equal("Zhao", friend.GetComponentByName<UILabel>("nameLabel").text);
        Assert.True(UICamera.Click(friend.GetGameObjectByName("Btn_Entry")));
        EngineLoop.RunFrames(5);
        Assert.Equal(new[] { "familyBrowseMembersRequest 0 0", "team_invite 0 Zhao" }, Boot.Sent());

        Boot.Click("Btn_MyTeamAuto");
        Assert.Equal(new[] { "team_auto_match 1 1 1 0 0" }, Boot.Sent());
        Assert.Equal("开始自动匹配", Flash());
    }

    // The leader's goal panel offers the team scenes of team_scenes.
    [Fact]
    public void TheLeadersGoalPanelOffersTheTeamScenes()
    {
        EldaRaCore core = Lobby();
        Team(core, 0, 1, Member("Liu", 0, true));
        Boot.Click("Btn_Team");
        Boot.Click("Btn_Team");
        Boot.Click("Btn_GoalSetUp");
        Assert.True(Boot.Shows("Team dungeon"));
    }

    // A member who does not lead is refused the leader's actions; the core's word that the
    // leader kicked them is told and closes their team screen.
    [Fact]
    public void AMemberIsRefusedTheLeadersActionsAndIsKicked()
    {
        EldaRaCore core = Lobby();
        Team(core, 0, 1, Member("Wei", 90, true), Member("Liu", 0, false));
        Assert.Equal("加入Wei队伍", Flash());
        Boot.Click("Btn_Team");
        Boot.Click("Btn_Team");
        Boot.Click("Btn_InvirationPlayer");
        Assert.Equal("只有队长可以执行此操作", Flash());

        Boot.Core<ClientImport.ThandleTeamKicked>("set_handleTeamKicked")(core.local_client_id_, 0);
        EngineLoop.RunFrames(5);
        Assert.Equal("您被踢出了队伍", Flash());
        Assert.Null(Boot.Find("MyTeamSys"));
        Assert.True(Boot.Find("Panel_Task").activeSelf);
    }

    // A player the core reports joining the leader's team is told and listed on the lobby's
    // team tab, where the leader kicks them from their row's menu.
    [Fact]
    public void AJoinedMemberIsListedOnTheLobbyTeamTabAndKickedByTheLeader()
    {
        EldaRaCore core = Lobby();
        Team(core, 77, 1, Member("Liu", 0, true), Member("Zhao", 77, false));
        Assert.Equal("Zhao加入队伍", Flash());
        Boot.Sent();

        Boot.Click("Btn_Team");
        GameObject row = Boot.Find("Panel_Team").GetComponentsInChildren<UILabel>().Single(label => label.name == "nameLabel" && label.text == "Zhao").transform.parent.gameObject;
        Assert.True(UICamera.Click(row));
        Boot.Click("Btn_Leave");
        Assert.Equal(new[] { "team_kick_partner 77" }, Boot.Sent());
        Assert.Equal("踢出玩家Zhao", Flash());
    }

    // A player without a team browses the teams from the lobby's team tab and asks to join
    // one; the core's answer is told. An invitation the core delivers is accepted from the
    // invited list.
    [Fact]
    public void APlayerWithoutATeamAsksToJoinABrowsedTeamAndAcceptsAnInvitation()
    {
        EldaRaCore core = Lobby();
        Boot.Click("Btn_Team");
        Boot.Click("Btn_Join");
        Assert.Contains("team_browse_teams 0", Boot.Sent());
        var teams = new IntPtr[100];
        teams[0] = Native(new GameClient.KTeamInfo_Pack { leaderName_ = "Wei", id_ = 5, leader_id_ = 90, leader_lev_ = 40, partner_count_ = 2 });
        Boot.Core<ClientImport.ThandleTeamBrowseTeamsRsp>("set_handleTeamBrowseTeamsRsp")(core.local_client_id_, 0, 1, teams);
        EngineLoop.RunFrames(5);
        GameObject team = Boot.Find("JoinTeamItem");
        Assert.Equal("Wei", team.GetComponentByName<UILabel>("nameLabel").text);
        Assert.True(UICamera.Click(team.GetGameObjectByName("Btn_Entry")));
        EngineLoop.RunFrames(5);
        Assert.Equal(new[] { "team_join 5" }, Boot.Sent());
        Boot.Core<ClientImport.ThandleTeamJoinRsp>("set_handleTeamJoinRsp")(core.local_client_id_, 107);
        EngineLoop.RunFrames(5);
        Assert.Equal("已申请该队伍，等待队长处理", Flash());

        Boot.Core<ClientImport.ThandleTeamInvitePartner>("set_handleTeamInvitePartner")(core.local_client_id_, Native(new GameClient.KTeamInfo_Pack { leaderName_ = "Sun", id_ = 6, leader_id_ = 91 }));
        EngineLoop.RunFrames(5);
        Assert.True(Boot.Find("Btn_Team").GetGameObjectByName("haveReward").activeSelf);
        Boot.Click("Btn_InvitedTeam");
        Assert.True(UICamera.Click(Boot.Find("InvirationTeamItem").GetGameObjectByName("Btn_Entry")));
        EngineLoop.RunFrames(5);
        Assert.Equal(new[] { "team_accept_invite 91 6" }, Boot.Sent());
    }
}
