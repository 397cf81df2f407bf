using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using Xunit;

// Chat, friends, mail, nearby players (O1, O2, O5, O7), through the program as Player starts it: the lobby's buttons,
// the screens' clicks, the commands that reach the core and the core's answers as its callbacks.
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
        IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(record));
        Marshal.StructureToPtr(record, p, false);
        m_native.Add(p);
        return p;
    }

    static string Text(string name)
    {
        return Boot.Find(name).GetComponent<UILabel>().text;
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

    // O5: a mail the core delivers is listed and opened (its read state sent); its attachment is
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
        Assert.Equal("Gift", Text("Label_EMailName"));
        Assert.Equal("For you", Text("Label_EMailContent"));
        Assert.Equal(new[] { "modMailState 42" }, Boot.Sent());

        Boot.Click("Btn_Confirm");
        Assert.Equal(new[] { "getMailAccessory 42" }, Boot.Sent());
        Assert.Null(Boot.Find("EmailDetailDialog"));
        Boot.Core<ClientImport.ThandleGetMailAccessoryOK>("set_handleGetMailAccessoryOK")(core.local_client_id_, 42, 1, accessories);
        EngineLoop.RunFrames(5);
        Assert.Equal("500", Boot.Find("RewardBoxDialog").GetComponentByName<UILabel>("Label_ItemCount").text);
    }

    // O2: the friends the core reports are listed; stamina is sent to all of them and the core's
    // answer is told.
    [Fact]
    public void TheFriendListShowsTheCoresFriendsAndSendsThemAllStamina()
    {
        EldaRaCore core = FriendsWithZhao();
        Assert.Equal("Zhao", Text("NameLabel"));
        Assert.Equal("20", Text("LevelLabel"));

        Boot.Click("SendAllButton");
        Assert.Equal(new[] { "sendAllFriendsPower 1" }, Boot.Sent());
        Boot.Core<ClientImport.ThandleSendAllFriendsPower>("set_handleSendAllFriendsPower")(core.local_client_id_, 0);
        EngineLoop.RunFrames(5);
        Assert.Equal("赠送体力成功！", Flash());
    }

    // O2: stamina from a QQ friend (the core's flag) marks the QQ tab while the friends are shown;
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

    // O7: a player the core places in the lobby is listed by the nearby button; the player's menu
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
        Assert.Equal("Sun", Text("Label_Name"));
        Assert.Equal("33", Text("Label_Level"));

        Boot.Click("RoleInfoItem");
        Boot.Click("加为好友");
        Assert.Equal(new[] { "applyAddFriend Sun" }, Boot.Sent());
    }

    // O1: the mini chat opens the chat; a line typed is sent on the world channel, and a line the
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
}
