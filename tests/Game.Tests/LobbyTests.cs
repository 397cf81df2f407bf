using System.Linq;
using UnityEngine;
using Xunit;

// The start, the login and the lobby (jobs L1-L6, B1-B12), through the program as Player starts it.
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
    }

    [Fact]
    public void TheHeadInTheLobbyOpensTheSettings()
    {
        EldaRaCore core = Boot.ToLobby();
        Boot.Click("Sprite_HeadIcon");
        Assert.Equal(ESubSys.SettingSys, core.CurSubSys);
    }
}
