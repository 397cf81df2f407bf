using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// A1, A6, A8, A16, A20: the core's activity answers reach the event screens under the names and in
// the order those screens read (ActivityMixSysManager, PlayPointRewardManager, ShareGiftMgr,
// FestiCarnivalSysManager).
[Collection("GameClient")]
public class ActivitiesTests
{
    class Listener : IEventHandler
    {
        public readonly List<FromServerData> Heard = new List<FromServerData>();
        public bool HandleMessage(GameEvent evt) { Heard.Add((FromServerData)evt.Para); return false; }
        public bool IsHasHandler(GameEvent evt) { return false; }
        public object[] Of(string cmd) { return Heard.Where(h => h.m_cmd == cmd).Select(h => h.m_paraList.ToArray()).SingleOrDefault(); }
    }

    readonly EldaRaCore m_core;
    readonly Listener m_listener = new Listener();

    public ActivitiesTests()
    {
        EngineLoop.Reset();
        GameClient.initGameClientEnv((text, level) => { }, "", "");
        GameClient.startLoadConfig();
        m_core = new EldaRaCore(new GameObject("Start").AddComponent<UIRoot>());
        m_core.initGameClient();
        m_core.GetEventMgr().RegisterHandler(m_listener, EventMainType.FromServer);
    }

    [Fact]
    public void ACompetitiveActivityAnswerReachesItsOwnScreenUnderItsNameAndOthersOnlyUnderTheCoresName()
    {
        var items = new List<GameClient.SActivityReward>();
        var item = new GameClient.SActivityReward();
        m_core.handleCompetitiveActivityInfo((int)GameClient.ActivityType.BattleTrials, 1, 900L, items);
        m_core.handleCompetitiveActivityInfo((int)GameClient.ActivityType.PlayPoint, 0, 700L, items);
        m_core.handleCompetitiveActivityInfo((int)GameClient.ActivityType.ActivityType_VipDay, 1, 500L, items);
        m_core.handleGetActivityReward((int)GameClient.ActivityType.WingPower, 4, 2);
        m_core.handleSendItemState((int)GameClient.ActivityType.PlayPoint, item);

        // the trials' and sports gift's screens read state, end time, items; the play-point screen the whole answer
        Assert.Equal(new object[] { 1, 900L, items }, m_listener.Of("HandleBattleTrialsStatusCmd"));
        Assert.Equal(new object[] { (int)GameClient.ActivityType.PlayPoint, 0, 700L, items }, m_listener.Of("handlePlayPointInfo"));
        Assert.Equal(new object[] { 4, 2 }, m_listener.Of("HandleSportsGiftRewardCmd"));
        Assert.Equal(new object[] { item }, m_listener.Of("handlePlayPointItemRefresh"));
        Assert.Null(m_listener.Of("HandleSportsGiftStatusCmd"));
        Assert.Null(m_listener.Of("HandleBattleTrialsRewardCmd"));
        Assert.Equal(3, m_listener.Heard.Count(h => h.m_cmd == "handleCompetitiveActivityInfo"));
    }

    [Fact]
    public void TheShareGiftAndHolidayCarnivalAnswersCarryWhatTheirScreensRead()
    {
        var rewards = new Dictionary<int, GameClient.PlayerReward> { { 1, new GameClient.PlayerReward() } };
        var act = new GameClient.ActData { act_id = 7, open_flag = true, begin_time = 10, end_time = 20, remain_time = 5 };
        m_core.handleShareAGiftAllInfo(new GameClient.ShareAGiftData { cur_act_info = act, reward_info = rewards }, 1);
        m_core.handleShareAGiftStatus(2);
        var info = new GameClient.HoildayActInfo();
        m_core.handleHoildayCarnivalInfo(info);

        Assert.Equal(new object[] { 7, true, 10L, 20L, 5L, rewards, 1 }, m_listener.Of("HandleShareGiftStatusCmd"));
        Assert.Equal(new object[] { 2 }, m_listener.Of("HandleShareGiftRewardCmd"));
        Assert.Equal(new object[] { info }, m_listener.Of("hoildayCarnivalActInfo"));
    }
}
