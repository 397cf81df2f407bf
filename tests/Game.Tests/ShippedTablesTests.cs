using System.Linq;
using UnityEngine;
using Xunit;

// The jobs that the tables shipped in Data/ unblock (issue 24), through the game's own screens:
// the program starts and logs in as Player does (Boot) and reads the shipped tables, none written here.
[Collection("GameClient")]
public class ShippedTablesTests
{
    // B4: a lobby button whose system the core's limit table locks above the player's level tells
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

    // L3: a new player gets the core's random name in the name field, creates the role with it and,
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

    // B5: the lobby's upgrade adviser shows its category, the category's title and, for the title,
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

    // B8: the settings' head icons are the profession's own and the usable ones of HeadIconData;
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
}
