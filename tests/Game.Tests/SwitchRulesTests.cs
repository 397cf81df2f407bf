using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// How the sub-system manager behind EldaRaCore switches screens on ChangeSys events.
[Collection("GameClient")]
public class SwitchRulesTests
{
    class Screen : SubSysBase
    {
        readonly List<string> m_log;
        public Screen(ESubSys id, List<string> log) : base(id) { m_log = log; }
        public override void EnterSys(double time, ChangeSysPara para) { base.EnterSys(time, para); m_log.Add($"enter {(int)m_subSysType} from {(int)para.m_lastSys}"); }
        public override void ExitSys() { base.ExitSys(); m_log.Add($"exit {(int)m_subSysType}"); }
        public override void UpdateSys(double time) { base.UpdateSys(time); m_log.Add($"update {(int)m_subSysType}"); }
    }

    readonly EldaRaCore m_core;
    readonly SubSysMgr m_subSys;
    readonly List<string> m_log = new List<string>();

    public SwitchRulesTests()
    {
        m_core = Boot.Start();
        m_subSys = m_core.GetSubSysMgr();
        m_subSys.Register(new Screen(ESubSys.STAR, m_log));
        m_subSys.Register(new Screen(ESubSys.Carnival, m_log));
    }

    void Ask(ESubSys target)
    {
        m_core.GetEventMgr().SendEvent(new GameEvent { EvtType = EventMainType.ChangeSys, Para = new ChangeSysPara(target) });
    }

    [Fact]
    public void ASwitchWaitsForTheNextUpdateAndRunsOnceLeavingTheCurrentSystemFirst()
    {
        Ask(ESubSys.STAR);
        Assert.Equal(ESubSys.LOGIN, m_core.CurSubSys);
        m_subSys.Update(1);
        Ask(ESubSys.Carnival);
        m_subSys.Update(2);
        m_subSys.Update(3);

        Assert.Equal(ESubSys.Carnival, m_core.CurSubSys);
        Assert.Equal(new[] { "enter 12 from 1", "update 12", "exit 12", "enter 14 from 12", "update 14", "update 14" }, m_log);
    }

    [Fact]
    public void ASwitchToASystemNoSubSystemAnswersIsRefusedAndTheCurrentOneStays()
    {
        Ask(ESubSys.STAR);
        m_subSys.Update(1);
        Ask(ESubSys.ChatSys);
        m_subSys.Update(2);

        Assert.Equal(ESubSys.STAR, m_core.CurSubSys);
        Assert.Equal(new[] { "enter 12 from 1", "update 12", "update 12" }, m_log);
    }

    [Fact]
    public void ABackRequestReturnsToTheSystemTheCurrentOneWasEnteredFrom()
    {
        Ask(ESubSys.STAR);
        m_subSys.Update(1);
        Ask(ESubSys.Carnival);
        m_subSys.Update(2);
        PubMethod.NormalBackToLastSysCall();
        m_subSys.Update(3);

        Assert.Equal(ESubSys.STAR, m_core.CurSubSys);
        Assert.Equal("enter 12 from 14", m_log.Last(line => line.StartsWith("enter")));
    }
}
