using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using Xunit;

// The native core's answers reach the screens as FromServer events that EldaRaCore
// pumps, named after the callback and carrying its arguments, or what the listeners read instead.
[Collection("GameClient")]
public class CoreAnswerTests
{
    class Listener : IEventHandler
    {
        public readonly List<FromServerData> Heard = new List<FromServerData>();
        public bool HandleMessage(GameEvent evt) { Heard.Add((FromServerData)evt.Para); return true; }
        public bool IsHasHandler(GameEvent evt) { return true; }
    }

    [Fact]
    public void ACallbackOfTheCoreBecomesAFromServerEventNamedAfterItWithItsArguments()
    {
        EngineLoop.Reset();
        GameClient.initGameClientEnv((text, level) => { }, "", "");
        GameClient.startLoadConfig();
        var core = new EldaRaCore(new GameObject("Start").AddComponent<UIRoot>());
        core.initGameClient();
        var listener = new Listener();
        core.GetEventMgr().RegisterHandler(listener, EventMainType.FromServer);

        Marshal.GetDelegateForFunctionPointer<ClientImport.ThandlePlayerLogin>(TestClient.CoreCallback("set_handlePlayerLogin"))(core.local_client_id_, 0);
        core.HandleCreateFieldCmd(new GameClient.SFightFieldData { field_id_ = 9 }, 1, 5, 6);

        Assert.Equal("HandlePlayerLoginCmd", listener.Heard[0].m_cmd);
        Assert.Equal(new object[] { 0 }, listener.Heard[0].m_paraList);
        // the listeners of a created field read its id and the local team as a byte
        Assert.Equal(new object[] { 9, (byte)1, 5, 6 }, listener.Heard[1].m_paraList);
    }
}
