/*
 * Exercises the platform hooks through the running UI. Boot starts the client or brings it to the
 * lobby and clicks its buttons, Boot.Core fetches a core callback by its setter's name so a test
 * can deliver the core's answer, and Boot.Sent takes the text commands issued since the last call.
 * AndroidJavaHost.Calls records the Java calls the pay button makes, and Listener collects the
 * MSDK events raised on the event manager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// The platform SDK: the sign-in and the pay page answer through MSDKMgr
// as the SDK does; the real-name check is reported when the player comes back from it; the
// push switches (XG) are the core's, asked and turned over by text commands.
[Collection("GameClient")]
public class PlatformTests
{
    class Listener : IEventHandler
    {
        public readonly List<MSDKPara> Heard = new List<MSDKPara>();
        /// <summary>
        /// Casts every payload it is given, so an event of the registered type carrying anything
        /// but MSDKPara throws.
        /// </summary>
        public bool HandleMessage(GameEvent evt) { Heard.Add((MSDKPara)evt.Para); return false; }
        public bool IsHasHandler(GameEvent evt) { return true; }
    }

    [Fact]
    public void TheAccountSignedInAtTheSdkIsTheOneTheLoginKeepsItsServerFor()
    {
        EldaRaCore core = Boot.Start();
        // The tick suffix makes a fresh account each run, so gate history left from earlier runs
        // cannot satisfy the Single below.
        string account = "alice" + DateTime.Now.Ticks;
        SignInSdk.Login(account);
        Boot.RunUntil(() => Boot.Find("Btn_EnterGame") != null);
        Boot.Click("Btn_EnterGame");
        // Connect OK with 1, then player login with 0. The gate history must then hold exactly one
        // entry for the account, with server id 1.
        Boot.Core<ClientImport.ThandleConnectOK>("set_handleConnectOK")(core.local_client_id_, 1);
        Boot.Core<ClientImport.ThandlePlayerLogin>("set_handlePlayerLogin")(core.local_client_id_, 0);

        Assert.Equal(1, core.GetDataMgr().historyGateData.GetGateWayInfoList(account).Single().server_id_);
    }

    [Fact]
    public void APurchaseFromTheChargeScreenEndsUnpaid()
    {
        EldaRaCore core = Boot.ToLobby();
        core.GetEventMgr().SendEvent(new GameEvent { EvtType = EventMainType.ChangeSys, Para = new ChangeSysPara(ESubSys.ChargeSys) });
        Boot.RunUntil(() => Boot.Find("Button_Charge") != null);
        // The screen settles, earlier commands are taken and the Java call record is cleared, so
        // only the click's effects are checked.
        EngineLoop.RunFrames(2);
        Boot.Sent();
        var listener = new Listener();
        core.GetEventMgr().RegisterHandler(listener, EventMainType.MSDKEvent);
        AndroidJavaHost.Calls.Clear();

        Boot.Click("Button_Charge");
        // Single throws unless CallPay was made exactly once.
        Assert.Equal(new object[] { "Liu", "0" }, AndroidJavaHost.Calls.Single(call => call.Member == "CallPay").Args);
        MSDKPara closed = listener.Heard.Single();
        Assert.Equal(MSDKEvent.PayFinsh, closed.EventType);
        // The pay page closes unpaid: no command follows and the charge screen stays current.
        Assert.Equal(BillingSdk.Unpaid, closed.Para);
        Assert.Empty(Boot.Sent());
        Assert.Equal(ESubSys.ChargeSys, core.CurSubSys);
    }

    [Fact]
    public void AnUncheckedPlayerIsSentToTheCheckAndItIsReportedOnTheReturn()
    {
        EldaRaCore core = Boot.ToLobby();
        // A flag of 0 leaves the player unchecked, so the real-name button offers the check.
        Boot.Core<ClientImport.ThandleResetRealNameFlag>("set_handleResetRealNameFlag")(core.local_client_id_, 0);
        EngineLoop.RunFrames(2);
        Boot.Click("Button_Autonym");
        Assert.True(Boot.Shows("去验证"));
        Boot.Click("Btn_Open");
        Assert.DoesNotContain("finishRealNameRec", Boot.Sent());

        // OnApplicationPause with false is the return to the app. Only after it, and one frame, is
        // finishRealNameRec sent.
        Boot.Find("GameStart").SendMessage("OnApplicationPause", false);
        EngineLoop.RunFrames(1);
        Assert.Contains("finishRealNameRec", Boot.Sent());
    }

    [Fact]
    public void ThePushSwitchesShowTheCoresStateAndAClickAsksToTurnOneOver()
    {
        EldaRaCore core = Boot.ToLobby();
        Boot.Click("Sprite_HeadIcon");
        Boot.Click("tg_Setting");
        Boot.Click("Btn_Push");
        // Contains matches a whole command, so the trailing space is part of what must be sent.
        Assert.Contains("XGRequestSwitch ", Boot.Sent());
        // Six switch values; index 4 holds 0, so the stamina toggle shows off. Clicking it asks to
        // set index 4 to 1.
        Boot.Core<ClientImport.ThandleXGRequestSwitchRsp>("set_handleXGRequestSwitchRsp")(core.local_client_id_, 6, new[] { 1, 1, 1, 1, 0, 1 });
        EngineLoop.RunFrames(2);
        Assert.Equal("关", Boot.Find("tg_Stamina").GetComponentInChildren<UILabel>().text);

        Boot.Click("tg_Stamina");
        Assert.Contains("XGModifySwitch 4 1", Boot.Sent());
    }
}
