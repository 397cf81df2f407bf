using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using Xunit;

// O2: the friend screen reads the stamina answers with the QQ flag first (1 = the QQ list), then
// the rest as the core hands them.
[Collection("GameClient")]
public class SocialTests
{
    class Listener : IEventHandler
    {
        public readonly List<FromServerData> Heard = new List<FromServerData>();
        public bool HandleMessage(GameEvent evt) { Heard.Add((FromServerData)evt.Para); return true; }
        public bool IsHasHandler(GameEvent evt) { return true; }
    }

    [Fact]
    public void TheStaminaAnswersReachTheFriendScreenWithTheQqFlagFirst()
    {
        EngineLoop.Reset();
        GameClient.initGameClientEnv((text, level) => { }, "", "");
        GameClient.startLoadConfig();
        var core = new EldaRaCore(new GameObject("Start").AddComponent<UIRoot>());
        core.initGameClient();
        var listener = new Listener();
        core.GetEventMgr().RegisterHandler(listener, EventMainType.FromServer);

        // a QQ friend (sender 77) sent 5 stamina, state 0; all stamina taken from the QQ list, state 6
        Marshal.GetDelegateForFunctionPointer<ClientImport.ThandleUpdateFriendPower>(TestClient.CoreCallback("set_handleUpdateFriendPower"))(core.local_client_id_, 77L, 5, 0, 1);
        Marshal.GetDelegateForFunctionPointer<ClientImport.ThandleReceieveAllPower>(TestClient.CoreCallback("set_handleReceieveAllPower"))(core.local_client_id_, 6, 1);

        Assert.Equal("HandleUpdateFriendPowerCmd", listener.Heard[0].m_cmd);
        Assert.Equal(new object[] { 1, 77L, 5, 0 }, listener.Heard[0].m_paraList);
        Assert.Equal("HandleReceieveAllPowerCmd", listener.Heard[1].m_cmd);
        Assert.Equal(new object[] { 1, 6 }, listener.Heard[1].m_paraList);
    }
}
