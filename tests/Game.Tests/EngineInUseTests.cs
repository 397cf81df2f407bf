using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in as the program uses it: what Unity does with a missing file, a
// destroyed script's coroutines, the placeholders of the art and levels that are not in the
// repository, and their blank animations, each through the job that stopped on it.
[Collection("GameClient")]
public class EngineInUseTests
{
    // What the program logged (the console, errors included) while run ran.
    static string Logged(Action run)
    {
        var log = new StringWriter();
        TextWriter console = Console.Out, errors = Console.Error;
        Console.SetOut(log);
        Console.SetError(log);
        try
        {
            run();
        }
        finally
        {
            Console.SetOut(console);
            Console.SetError(errors);
        }
        return log.ToString();
    }

    // A fresh device (no update list, no activity config list saved): the update check reads
    // the missing list as none, and entering the game reports no activity configs to the core.
    [Fact]
    public void AFreshStartChecksTheUpdateWithoutErrorAndReportsNoActivityConfigs()
    {
        File.Delete(Application.persistentDataPath + "/ActivityResourceVersion.xml");
        File.Delete(Application.persistentDataPath + "/1.0.0/ResourceVersion.xml");
        var sent = new List<string>();
        string log = Logged(() =>
        {
            EldaRaCore core = Boot.Start();
            SignInSdk.Login("tester");
            Boot.RunUntil(() => Boot.Find("Btn_EnterGame") != null);
            Boot.Click("Btn_EnterGame");
            Boot.Core<ClientImport.ThandleConnectOK>("set_handleConnectOK")(core.local_client_id_, 1);
            Boot.Core<ClientImport.ThandlePlayerLogin>("set_handlePlayerLogin")(core.local_client_id_, 0);
            Boot.UserData(core, "Liu");
            Boot.RunUntil(() => { sent.AddRange(Boot.Sent()); return core.CurSubSys == ESubSys.LOBBY; });
        });

        Assert.DoesNotContain("Exception", log);
        Assert.Contains("sendActivityFileName ", sent);
    }

    // A card duel with duels left starts: its screen takes each side's cards by probing their
    // names (Button_Card01, 02, ...) until one is missing, which the placeholder standing in for
    // its art ends, and the game runs on.
    [Fact]
    public void ACardDuelWithDuelsLeftStartsWithTheCardsItFinds()
    {
        EldaRaCore core = Boot.ToLobby();
        core.player_.player_level_ = 60;
        Assert.Equal("", PubMethod.ChangeSysCheckOpen(GameClient.ELimitSystemType.ELST_SWEARING_PK));
        Boot.RunUntil(() => Boot.Find("Button_Start") != null);
        Boot.Core<ClientImport.ThandleSendLectureSysInfo>("set_handleSendLectureSysInfo")(core.local_client_id_, 100, 3, 0, 10);

        Boot.Click("Button_Start", 30);
        Assert.Null(Boot.Find("Button_Start"));
        // the duel's screen (shown after the countdown) holds the cards its two sides found
        Assert.Contains(EngineLoop.Roots.SelectMany(root => root.GetComponentsInChildren<Transform>(true)), t => t.name == "Button_Card01");
    }

    // The lobby's level is not in the repository: the placeholder level hands out its scene root
    // (Scene_Dating), so the lobby stands on it at the login, and a VIP change finds its shops.
    [Fact]
    public void TheLobbyStandsOnItsPlaceholderLevelAndTakesAVipChange()
    {
        EldaRaCore core = null;
        string log = Logged(() =>
        {
            core = Boot.ToLobby();
            Boot.Core<ClientImport.ThandleVipChange>("set_handleVipChange")(core.local_client_id_, 2);
            EngineLoop.RunFrames(5);
        });

        Assert.DoesNotContain("找不到大厅", log);
        Assert.DoesNotContain("Exception", log);
        Assert.NotNull(Boot.Find("Scene_Dating"));
    }

    // The zero-reward prompt (the core's zero-profit flag on) closed in the frame that its countdown
    // would tick in: its countdown, a coroutine of its panel, stops with it, as the prompt goes.
    [Fact]
    public void TheZeroRewardPromptsCountdownStopsWhenThePromptIsClosed()
    {
        Boot.ToLobby("Liu", ("IDIPZeroProfitFlag", 1), ("IDIPZeroProfitEndTime", GameClient.getDateSec() + 3600));
        Boot.RunUntil(() => Boot.Find("LoadingSystem") == null);
        Boot.Click("Button_ZeroReward");
        string shown = Boot.Text("Label_Time");
        Boot.RunUntil(() => Boot.Text("Label_Time") != shown);
        float tick = Time.time;
        Boot.RunUntil(() => Time.time + EngineLoop.DefaultDeltaTime >= tick + 1f);

        string log = Logged(() => Boot.Click("Sprite_BlackBg", 2));

        Assert.DoesNotContain("Exception", log);
        Assert.Null(Boot.Find("Label_Time"));
    }
}
